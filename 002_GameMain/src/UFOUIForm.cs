/*
 * A popup that grants coins equal to the maximum cart income over 120 seconds. The player claims
 * it by watching a rewarded video, by paying 3 diamonds, or simply by closing the form. Display
 * resets the visuals and starts a coroutine that scales the panel in over 0.2 seconds and then
 * shows the amount. Every claim path runs GetReward and then CloseUIForm. GetReward adds the coins
 * and, with about 70% probability, requests an interstitial. A value of 2 or 3 in the random field
 * sets m_showSpeed, which Hiding later turns into a speed effect.
 */
using DG.Tweening;
using GameFramework.Event;
using GameMain;
using System.Collections;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;
using UnityGameFramework.Runtime;

public class UFOUIForm : BaseUIForm
{
    /// <summary>
    /// The first instance to run Awake keeps this slot; later instances do not replace it.
    /// </summary>
    public static UFOUIForm Instance { get; private set; }

    public CanvasGroup m_cgMask;
    public CanvasGroup m_cgTip;
    public Button m_btnFreeGetAdmob;
    public Button m_btnDiamond;
    public Button m_btnClose;
    public GameObject[] m_goRewards;
    public GameObject m_goRewardEffect;
    public Text m_txtDiamond;

    public GameObject m_goGetRewardPanel;
    public GameObject m_goBottomMask;

    public Text m_txtMaxCarIcome;

    public static void OpenThisUIForm()
    {
        UIManager.GetInstance().ShowUIForms(nameof(UFOUIForm));
    }

    public static void CloseThisUIForm()
    {
        UIManager.GetInstance().CloseUIForms(nameof(UFOUIForm));
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        // Listeners are attached once per instance in Awake, so repeated Display calls do not
        // stack handlers.
        m_btnFreeGetAdmob.onClick.AddListener(OnClickedFreeGetAdmobButton);
        m_btnDiamond.onClick.AddListener(OnClickedDiamondButton);
        m_btnClose.onClick.AddListener(OnClickedCloseButton);
    }

    public override void Display()
    {
        base.Display();
        m_goRewardEffect.SetActive(false);
        m_goGetRewardPanel.gameObject.SetActive(false);
        m_cgMask.gameObject.SetActive(true);
        m_goBottomMask.gameObject.SetActive(true);
        for (int i = 0; i < m_goRewards.Length; i++)
        {
            m_goRewards[i].SetActive(false);
        }

        // Stopping by name before starting ends any run still in progress, so reopening restarts
        // the scale-in instead of running two coroutines.
        StopCoroutine("StartShowUFOUIForm");
        StartCoroutine("StartShowUFOUIForm");
    }

    /// <summary>
    /// Only the values 2 and 3 change behaviour; they set m_showSpeed in the claim handlers.
    /// </summary>
    public int random = 0;
    public bool m_showSpeed = false;

    public override void Hiding()
    {
        base.Hiding();
        if (m_showSpeed)
        {
            // The flag is cleared first, so the effect can spawn at most once per hide.
            m_showSpeed = false;
            if (PropSpeedEffect.m_enable == false)
            {
                // The as cast yields null when the stored entry is not a GameObject, and then
                // nothing is spawned.
                GameObject go = GameEntry.OtherData["SpeedEffectAnimation"] as GameObject;
                if (go != null)
                {
                    GameObject.Instantiate(go);
                }
            }
        }
    }

    IEnumerator StartShowUFOUIForm()
    {
        m_goBottomMask.gameObject.SetActive(true);
        float percent = 0;
        float starTime = Time.time;
        float needTime = 0.2f;
        //弹窗动画
        m_goGetRewardPanel.gameObject.SetActive(true);
        percent = 0;
        starTime = Time.time;
        // The loop exits once percent exceeds 1. Vector3.Lerp clamps its factor to [0,1], so the
        // final frame leaves the scale at exactly one.
        while (percent <= 1f)
        {
            percent = (Time.time - starTime) / needTime;
            m_goGetRewardPanel.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, percent);
            yield return 0;
        }

        RandomReward();
        // The bottom mask stays up during the scale-in and is removed only after the reward amount
        // is displayed.
        m_goBottomMask.gameObject.SetActive(false);
    }

    public void OnClickedFreeGetAdmobButton()
    {
        // In the editor the reward is granted at once, and the provider dispatch below still runs
        // afterwards.
        if (Application.isEditor)
        {
            ExcuteAdmob();
        }
        GameEntry.MyAdmobComponent.OnClickedRewardBasedVideoAdmobUFOButton(this);
    }

    /// <summary>
    /// 点击视频领取奖励
    /// </summary>
    public void ExcuteAdmob()
    {
        switch (random)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                m_showSpeed = true;
                break;
            case 3:
                m_showSpeed = true;
                break;
            case 4:
                break;
        }

        GetReward();
        CloseUIForm();
    }

    /// <summary>
    /// 钻石领取 减少广告率
    /// </summary>
    public void OnClickedDiamondButton()
    {
        switch (random)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                m_showSpeed = true;
                break;
            case 3:
                m_showSpeed = true;
                break;
            case 4:
                break;
        }

        // With fewer than 3 diamonds nothing is granted and the form stays open, though the switch
        // above may already have set m_showSpeed.
        if (ArchiveManager.Diamonds >= 3)
        {
            ArchiveManager.Diamonds -= 3;
            MainUIForm.Current?.UpdateMoney();
            GetReward();
            CloseUIForm();
        }
    }

    public void OnClickedCloseButton()
    {
        // Closing also grants the full reward, the same as the video and diamond paths.
        GetReward();
        CloseUIForm();
    }

    public void RandomReward()
    {
        //120为视频时间
        m_txtMaxCarIcome.text =
            Unit2String.StringToUnit(GameEntry.OtherData.GetMaxCarIncome(120));
        m_goRewardEffect.SetActive(true);
    }

    /// <summary>
    /// 结算奖励
    /// </summary>
    public void GetReward()
    {
        // This grants the same GetMaxCarIncome(120) amount that RandomReward displayed, so the two
        // match unless income changed in between.
        ArchiveManager.Coin = ArchiveManager.Coin.Addtion(GameEntry.OtherData.GetMaxCarIncome(120));
        GetAnimationManager.instance.GetCoinAnimation();
        MainUIForm.Current?.UpdateMoney();
        // Random.value lies in [0,1], so an interstitial is requested on about 70% of claims.
        if (Random.value <= 0.7f)
        {
            GameEntry.MyAdmobComponent.OnClickedTriggerUIInterstitialAdmobButton(gameObject);
        }
    }
}

/*
 * Runs a six-slot prize wheel popup. Init fills each slot's icon and labels from GameControl's
 * turntable list. A spin can be paid with a free count, with gems or through the ad button. Each
 * spin path toggles canSpin, then Turntable rolls a number, picks the slot whose threshold it
 * falls under and starts Run, which steps a highlight frame around the ring and toggles canSpin
 * back. The landed slot is saved to ArchiveManager.Kuang so the next spin starts there, and speed
 * rewards set a flag that OnDisable checks when the form goes away.
 */
using DG.Tweening;
using GameMain;
using System.Collections;
using System.Collections.Generic;
using SUIFW;
using UnityEngine;
using UnityEngine.UI;

public class TurntableUIForm : BaseUIForm
{
    /// <summary>
    /// Keeps the first form that wakes; later instances do not replace it, so Current points at
    /// that one.
    /// </summary>
    private static TurntableUIForm _instance;
    public static TurntableUIForm Current
    {
        get { return _instance; }
    }
    public Transform bg;
    public Button closeBtn;
    public Button freeBtn;
    public Text freeText;
    public Button DBtn;
    public Text DText;
    public List<Image> images;
    public GameObject EFF;
    public List<Image> rewards;
    public List<GameObject> kuang;
    public List<Text> texts1;
    public List<Text> texts2;
    public List<Text> texts3;
    public List<Text> texts4;
    public List<Sprite> sprites;
    public List<Text> units;
    public bool m_showSpeed;

    /// <summary>
    /// Tween jumps bg to startPoint (y -1400) and slides it to target (y -60); Cloce slides it back
    /// before closing.
    /// </summary>
    private Vector3 target = new Vector3(0, -60f, 0);
    private Vector3 startPoint = new Vector3(0, -1400, 0);
    private List<Turntable> turntables = new List<Turntable>();
    /// <summary>
    /// One cached 0.25 s wait is reused for every highlight step in Run, so a spin lasts steps ×
    /// 0.25 s, e.g. 9 steps take 2.25 s.
    /// </summary>
    private WaitForSeconds waitForSeconds = new WaitForSeconds(0.25f);
    /// <summary>
    /// Added to orderInLayer × 10 in Init to set the inner canvas order, e.g. orderInLayer 3 gives
    /// 32.
    /// </summary>
    private int baseSortingOrder = 2;
    private int DBtnId;
    /// <summary>
    /// Spin entry points toggle this before spinning and Run toggles it back after landing, so it
    /// stays false while the wheel is moving.
    /// </summary>
    private bool canSpin = true;
    /// <summary>
    /// Set only by the first guided Display; it makes the next ad-button press start the guided
    /// spin instead of going to the ad component.
    /// </summary>
    private bool m_isExcuteGuide;

    private TurntableUIForm()
    {

    }
    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }

        CurrentUIType.UIForms_Type = UIFormType.PopUp;
        CurrentUIType.UIForms_ShowMode = UIFormShowMode.ReverseChange;
        CurrentUIType.UIForm_LucencyType = UIFormLucenyType.ImPenetrable;
    }
    private void Start()
    {
        // DBtnId indexes GameControl.Instance.buttonInfos to find the gem price of a spin.
        DBtnId = DBtn.GetComponent<DBtn>().id;
        UtilsUGUI.SetOnClick(DBtn.gameObject, go => DOnClick());
        UtilsUGUI.SetOnClick(closeBtn.gameObject, Cloce);
        // closeEvent from the base form is pointed at the same handler, so that path also slides
        // the panel out before closing.
        closeEvent = Cloce;
    }

    public void OnEnable()
    {
        // Reset on each show, so only a speed reward won during this opening triggers the effect
        // in OnDisable.
        m_showSpeed = false;
    }

    /// <summary>
    /// 当界面关闭的时候做变量恢复
    /// </summary>
    private void OnDisable()
    {
        // 判断是否执行过加速功能, 当界面关闭的时候，表示已经添加了，toast提示框架由全局来管理
        if (m_showSpeed)
        {
            m_showSpeed = false;

            // 如果toast没有加速道具提示，那么
            if (!PropSpeedEffect.m_enable)
            {
                // The effect prefab is looked up in GameEntry.OtherData by key and spawned only if
                // it is found.
                GameObject obj = GameEntry.OtherData["SpeedEffectAnimation"] as GameObject;
                if (obj != null)
                {
                    Instantiate(obj);
                }
            }
        }
    }

    public override void Display()
    {
        base.Display();
        Debug.LogError("00000000000000");
        // FinishedTurnTableGuide is set before the guide check, so the guided branch is reached at
        // most once; later displays take the else branch and show the free count.
        if (!GameEntry.OtherData.FinishedTurnTableGuide)
        {
            Debug.LogError("1111111111111111111");
            GameEntry.OtherData.FinishedTurnTableGuide = true;
            if (SuperMineGuideTip.Instance.IsTurnTableGuide)
            {
                // The PlayerPrefs key is a second once-only guard stored on the device; the guided
                // branch hides the free count and points the hand at the ad button.
                if (PlayerPrefs.GetInt("FirstEnterTurnTable0", 0) == 0)
                {
                    PlayerPrefs.SetInt("FirstEnterTurnTable0", 1);
                    Debug.LogError("22222222222222");
                    SuperMineGuideTip.Instance.ShowOrHideGuideTip(false, null, MainMenuGuideType.SuperMiner);
                    freeText.gameObject.SetActive(false);
                    SuperMineGuideTip.Instance.m_goTurnTableMasks[1].SetActive(false);
                    SuperMineGuideTip.Instance.m_goTurnTableMasks[2].SetActive(true);
                    SuperMineGuideTip.Instance.StartCoroutine(SuperMineGuideTip.Instance.MoveHand(SuperMineGuideTip.Instance.m_tfTuranTableAdmobButton));
                    // With this set, the next ad-button press runs ExcuteTurnTableGuide, a spin
                    // that spends no free count, no gems and no ad.
                    m_isExcuteGuide = true;
                }
            }
            else
            {
                freeText.gameObject.SetActive(true);
            }
        }
        else
        {
            freeText.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Guided first spin: toggles canSpin and spins, then ends the guide state, removes its mask
    /// and hand, and shows the free count again.
    /// </summary>
    private void ExcuteTurnTableGuide()
    {
        SetText();
        canSpin = !canSpin;
        Turntable();
        freeText.gameObject.SetActive(true);
        SuperMineGuideTip.Instance.m_goTurnTableMasks[2].SetActive(false);
        SuperMineGuideTip.Instance.IsTurnTableGuide = false;
        SuperMineGuideTip.IsGuide = false;
        SuperMineGuideTip.Instance.HideHand();
    }
    private void SetText()
    {
        // Shows the remaining free spins over a fixed 3, e.g. TurntableCount 2 gives "2/3".
        freeText.text = ArchiveManager.TurntableCount + "/3";
    }
    public void Init()
    {
        // The list is taken from GameControl only on the first Init; the field then refers to that
        // same list object on later calls.
        if(turntables.Count==0)
        {
            turntables = GameControl.Instance.turntables;
        }
       
        SetText();

        // Restores the highlight frame and effect to the slot where the last spin stopped, so the
        // wheel opens where it was left.
        EFF.transform.localPosition = rewards[ArchiveManager.Kuang].transform.parent.localPosition;
        kuang[ArchiveManager.Kuang].SetActive(true);
        // Loops over rewards.Count, so turntables and texts1 to texts4 need at least as many
        // entries as rewards.
        for (int i = 0; i < rewards.Count; i++)
        {
            // Each type picks a sprite and fills one label group; counts are seconds, e.g. 300 on
            // Income_5min shows "5minutes" and 14400 on Income_4Hour shows "4hours".
            switch (turntables[i].type)
            {
                case TurntablrType.Diamond:
                    rewards[i].sprite = sprites[0];
                    texts1[i].text = turntables[i].count.ToString();
                    texts1[i].gameObject.SetActive(true);
                    break;
                case TurntablrType.Car:
                    rewards[i].sprite = sprites[1];
                    texts1[i].text = turntables[i].count.ToString();
                    texts1[i].gameObject.SetActive(true);
                    break;
                case TurntablrType.Speed_2:
                    rewards[i].sprite = sprites[2];
                    texts2[i].text = turntables[i].count+"s";
                    texts2[i].gameObject.SetActive(true);
                    texts3[i].text = "×2";
                    texts3[i].gameObject.SetActive(true);
                    break;
                case TurntablrType.Income_5:
                    rewards[i].sprite = sprites[3];
                    texts2[i].text = turntables[i].count + "s";
                    texts2[i].gameObject.SetActive(true);
                    texts3[i].text = "×3";
                    texts3[i].gameObject.SetActive(true);
                    break;
                case TurntablrType.Income_5min:
                    rewards[i].sprite = sprites[4];
                    texts4[i].text = (turntables[i].count/60d) + "minutes";
                    texts4[i].gameObject.SetActive(true);
                    break;
                case TurntablrType.Income_4Hour:
                    rewards[i].sprite = sprites[4];
                    texts4[i].text = (turntables[i].count / 60d/60d) + "hours";
                    texts4[i].gameObject.SetActive(true);
                    break;
            }
        }

        transform.Find("bg/GameObject").GetComponent<Canvas>().sortingOrder = baseSortingOrder + orderInLayer * 10;
        Tween();
        Debug.LogError("更新语言");
        // Fires LanguageEvent synchronously through FireNow once the labels are filled.
        GameEntry.Event.FireNow(this, new LanguageEvent(this, true));
    }

    public void FreeOnClick()
    {
        // A free spin needs no spin in progress and a free count above zero; the count drops by
        // one before the wheel turns.
        if (!canSpin) return;

        if (ArchiveManager.TurntableCount == 0) return;

        canSpin = !canSpin;
        ArchiveManager.TurntableCount--;
        SetText();
        Turntable();
    }

    /// <summary>
    /// The ad reward's spin: it spends no free spin and no gems.
    /// </summary>
    public void ExcuteAdmob()
    {
        // Only a running spin blocks this path.
        if (!canSpin) return;

        canSpin = !canSpin;
        Turntable();
    }

    public void OnClickedTurntableAdmobButton()
    {
        // The guided spin runs once; after that the press is handed to the ad component with this
        // form as the target.
        if (m_isExcuteGuide)
        {
            m_isExcuteGuide = false;
            ExcuteTurnTableGuide();
        }
        else 
        {
            GameEntry.MyAdmobComponent.OnClickedTurntableAdmobButton(this);
            SuperMineGuideTip.Instance.HideHand();
        }
    }

    private void DOnClick()
    {
        // Affordability is checked before canSpin, so an unaffordable press opens the VIP form
        // even while a spin runs; the price is cast to int when deducted.
        if (ArchiveManager.Diamonds >= GameControl.Instance.buttonInfos[DBtnId].diamonds)
        {
            if (!canSpin) return;

            canSpin = !canSpin;
            ArchiveManager.Diamonds -= (int)GameControl.Instance.buttonInfos[DBtnId].diamonds;
            MainUIForm.Current.UpdateMoney();
            Turntable();
        }
        else
        {
            MainUIForm.Current.OpenVip();
        }

        SuperMineGuideTip.Instance.HideHand();
    }

    private void Turntable()
    {
        // The close button stays hidden until Run finishes, so it cannot close the form mid-spin.
        closeBtn.gameObject.SetActive(false);
        // Random.Range with ints excludes the max, so the roll is 0 to 100 inclusive.
        int probability = Random.Range(0, 101);
        print("随机数" + probability);
        Debug.LogError("随机数："+ probability);

        int num = 0;
        // Thresholds are read in order as ascending cumulative bounds: with 10, 30, 50, 70 and 90,
        // a roll of 42 lands on slot 2 and any roll of 90 or more lands on slot 5.
        if (probability < turntables[0].probability)
        {
            num = 0;
        }
        else if (probability < turntables[1].probability)
        {
            num = 1;
        }
        else if (probability < turntables[2].probability)
        {
            num = 2;
        }
        else if (probability < turntables[3].probability)
        {
            num = 3;
        }
        else if (probability < turntables[4].probability)
        {
            num = 4;
        }
        else
        {
            num = 5;
        }
        Debug.LogWarning("奖品" + num);
        // steps is how many moves forward from the current slot reach the target on a ring of six.
        // If the target is the same slot, it takes a full lap of 6.
        int steps = num;
        if (num > ArchiveManager.Kuang)
        {
            steps = num - ArchiveManager.Kuang;
        }
        else if (num < ArchiveManager.Kuang)
        {
            steps = 6 + (num - ArchiveManager.Kuang);
        }
        else
        {
            steps = 6;
        }
        // Six extra steps add one full lap; e.g. from Kuang 4 to slot 1, steps is 3 and Run moves
        // 9 times, ending on (4 + 9) % 6 = 1.
        StartCoroutine(Run(num, steps + 6));
    }
    private IEnumerator Run(int num,int steps)
    {
        for (int i = 0; i < steps; i++)
        {
            for(int j = 0; j < kuang.Count; j++)
            {
                kuang[j].SetActive(false);
            }
            // k is (Kuang + i + 1) mod 6; Kuang still holds the start slot here because it is
            // updated only after the loop.
            int k = ArchiveManager.Kuang + i + 1 >= 6 ? (ArchiveManager.Kuang + i + 1) % 6 : ArchiveManager.Kuang + i + 1;
            kuang[k].SetActive(true);
            EFF.transform.localPosition = kuang[k].transform.parent.localPosition;
            yield return waitForSeconds;
        }
        // Saved so the next Init and the next spin start from the landed slot.
        ArchiveManager.Kuang = num;
        OpenUIForm("Get1UIForm");

        // The slot index is passed as the reward type, with the amount taken from that slot's
        // count.
        Get1UIForm.Current.Init((TurntablrType)num, turntables[num].count, UnitType.Default);
        canSpin = !canSpin;
        
        // Speed rewards add time from GameControl's props table rather than the slot count, and
        // set m_showSpeed for OnDisable.
        switch((TurntablrType)num)
        {
            case TurntablrType.Speed_2:
                GameEntry.OtherData.AddX2SpeedeCountDonwTime((float)GameControl.Instance.props[0].time);
                m_showSpeed = true;
                break;
            case TurntablrType.Income_5:
                GameEntry.OtherData.AddX3IncomeCountDonwTime((float)GameControl.Instance.props[1].time);
                m_showSpeed = true;
                break;
        }
        closeBtn.gameObject.SetActive(true);
    }
    public void Tween()
    {
        MainUIForm.Current.Top(true);
        bg.localPosition = startPoint;
        bg.DOLocalMove(target, 0.25f);
    }
    private void Cloce(GameObject gameObject)
    {
        MainUIForm.Current.Top(false);
        // CloseUIForm runs in OnComplete, so the form stays open until the 0.25 s slide-out ends.
        bg.DOLocalMove(startPoint, 0.25f).OnComplete(() =>
        {
            CloseUIForm();
        });
        SuperMineGuideTip.Instance.HideHand();
    }
}

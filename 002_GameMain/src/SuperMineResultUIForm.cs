/*
 * Super mine result panel that shows income and diamond text and opens or closes with a delayed
 * scale animation. It also offers an ad reward that is added to ArchiveManager.Coin. Both the ad
 * success path and the close button close the panel and play coin and diamond animations,
 * depending on GameEntry.OtherData.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SuperMineResultUIForm : MonoBehaviour
{
    public static SuperMineResultUIForm Instance { get; private set; }

    public GameObject m_goSuperMineEffect;
    public Text m_txtAdmobIncomeCount;
    public Text m_txtIncome;
    public Text m_txtDiamond;
    public Text m_txtAdmobIncome;
    public Image m_imageMask;
    public Transform m_tfPanel;
    public Image m_imageBottomMask;
    /// <summary>
    /// Set by OnAdmobStatusChanged and reset on enable and whenever the panel opens.
    /// </summary>
    public bool m_currentClickedAdmob;
    /// <summary>
    /// Ad reward as a string, built in SetSuperMineResultPanel.
    /// </summary>
    public string m_admobIncome;
    public ParticleSystemRenderer m_ps;
    public bool IsShow;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void OnEnable()
    {
        m_currentClickedAdmob = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Editor-only P key toggles the panel, using the mask's enabled state as the open state.
        if (Input.GetKeyDown(KeyCode.P) && Application.isEditor)
        {
            SetSuperMineResultPanel(!m_imageMask.enabled, "0", 0);
        }

        if (m_ps == null)
        {
            Debug.LogError("!!!!!!!");
            return;
        }
        // Reapplied every frame to keep the particles at sorting order 1.
        m_ps.sortingOrder = 1;
    }

    public void ResetData()
    {
    }

    /// <summary>
    /// On success the reward goes to Coin, the panel closes and the animations play. On failure
    /// only the false flag is stored.
    /// </summary>
    public void OnAdmobStatusChanged(bool success)
    {
        m_currentClickedAdmob = success;
        if (m_currentClickedAdmob)
        {
            ArchiveManager.Coin = CalculatorUtil.Addtion(ArchiveManager.Coin, m_admobIncome);
            MainUIForm.Current?.UpdateMoney();

            SetSuperMineResultPanel(false, "0", 0);

            if (GameMain.GameEntry.OtherData.CurrentSuperMineIncome != "0")
            {
                GetAnimationManager.instance.GetCoinAnimation(null, null);
            }
            if (GameMain.GameEntry.OtherData.SuperMineDiamondIncomeCount > 0)
            {
                GetAnimationManager.instance.GetDiamondAnimation(null, null);
            }
        }
    }

    public void OnClickedSuperMineResultAdmobButton()
    {
        // Asks the ad component only while no reward has been granted. In the editor the success
        // path is called directly.
        if (!m_currentClickedAdmob)
        {
            GameMain.GameEntry.MyAdmobComponent.OnClickedSuperMineResultAdmobButton(this);
        }

        if (Application.isEditor)
        {
            OnAdmobStatusChanged(true);
        }
    }

    public void OnClickedCloseButton()
    {
        SetSuperMineResultPanel(false, "0", 0);
        if (GameMain.GameEntry.OtherData.CurrentSuperMineIncome != "0")
        {
            GetAnimationManager.instance.GetCoinAnimation(null, null);
        }
        if (GameMain.GameEntry.OtherData.SuperMineDiamondIncomeCount > 0)
        {
            GetAnimationManager.instance.GetDiamondAnimation(null, null);
        }
    }

    public void SetSuperMineResultPanel(bool open, string income = "0", int diamond = 0)
    {
        m_admobIncome = income;
        // Starts from income and combines it with income eight more times through
        // CalculatorUtil.Addtion.
        for (int i = 0; i < 8; i++)
        {
            m_admobIncome = CalculatorUtil.Addtion(m_admobIncome, income);
        }

        #region 测试Admob接口是否可用时才需要注销的部分

        // Texts change only when opening; close calls pass "0" and 0, which are not shown.
        if (open)
        {
            m_txtIncome.text = Unit2String.StringToUnit(income, false);
            m_txtDiamond.text = diamond.ToString();
        }

        #endregion
        // Restarted by name, so a new open or close cancels the one running.
        StopCoroutine("ExcuteAnimation");
        StartCoroutine("ExcuteAnimation", open);
    }

    private IEnumerator ExcuteAnimation(bool open)
    {
        IsShow = open;

        float startTime = Time.time;
        float percent = 0;

        // Enabled in both directions so a close animates from a visible panel.
        m_tfPanel.gameObject.SetActive(true);
        m_imageMask.enabled= true;
        m_imageBottomMask.gameObject.SetActive(true);

        if (open)
        {
            m_currentClickedAdmob = false;
        }

        // The masks go up at once, but the 0.5 s scale starts only after this wait, measured from
        // its end.
        yield return new WaitForSeconds(0.5f);
        startTime = Time.time;

        while (percent <= 1)
        {
            percent = (Time.time - startTime) / 0.5f;
            m_tfPanel.localScale = Vector3.Lerp(open ? Vector3.zero : Vector3.one, open ? Vector3.one : Vector3.zero, percent);

            yield return 0;
        }

        // On close, the panel and mask are hidden after shrinking; the bottom mask is removed in
        // either case.
        if (!open)
        {
            m_tfPanel.gameObject.SetActive(false);
            m_imageMask.enabled = false;
        }

        m_imageBottomMask.gameObject.SetActive(false);
    }
}

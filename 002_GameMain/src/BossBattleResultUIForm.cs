/*
 * Boss battle result panel, opened and closed through UIManager by its registered name. Awake
 * stores the starting positions of the reward slots, and Display puts them back, resets the unlock
 * icons and pops the panel in. ShowResultUIForm then sets stars, texts and reward variants. It
 * opens slot 0 and slot choose+1 and leaves the other slots locked under masks. GetAllReward
 * animates the remaining locks away, and the close button hands control back to GameWinUIForm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossBattleResultUIForm : SUIFW.BaseUIForm
{
    public static BossBattleResultUIForm Instance { get; private set; }

    public GameObject[] m_goUnlockEffects;
    public GameObject m_goTopMask;
    public GameObject m_goBottomMask;
    public GameObject m_goPanel;
    public GameObject[] m_goStars;
    public GameObject[] m_goRewardMasks;
    public GameObject[] m_goReward1;
    public GameObject[] m_goReward2;
    public GameObject[] m_goUnlocks;
    public Text[] m_txtNumbers;
    public GameObject[] m_goEffectStars;
    public Button m_btnAdmob;
    public Button m_btnClose;
    public Transform[] m_tfRewards;

    /// <summary>
    /// Filled in Awake so Display can undo the position swaps that ShowResultUIForm makes.
    /// </summary>
    private Vector3[] m_initPositions;

    public static void OpenThisUIForm()
    {
        SUIFW.UIManager.GetInstance().ShowUIForms("BossBattleResultUIForm");
    }

    public static void CloseThisUIForm()
    {
        SUIFW.UIManager.GetInstance().CloseUIForms("BossBattleResultUIForm");
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        m_initPositions = new Vector3[m_tfRewards.Length];
        for (int i = 0; i < m_tfRewards.Length; i++)
        {
            m_initPositions[i] = m_tfRewards[i].localPosition;
        }
        m_btnAdmob.onClick.AddListener(OnClickedGameWinRewardAdmobButton);
        m_btnClose.onClick.AddListener(OnClickedCloseButton);
    }

    public override void Display()
    {
        base.Display();
        for (int i = 0; i < m_goUnlockEffects.Length; i++)
        {
            m_goUnlockEffects[i].SetActive(false);
        }
        for (int i = 0; i < m_goUnlocks.Length; i++)
        {
            m_goUnlocks[i].transform.localScale = Vector3.one;
        }
        for (int i = 0; i < m_initPositions.Length; i++)
        {
            m_tfRewards[i].localPosition = m_initPositions[i];
        }

        m_btnAdmob.gameObject.SetActive(true);

        // Restarted by name, so showing the form again replays the pop-in instead of running two
        // copies.
        StopCoroutine("ExcuteUIFormScaleAnimation");
        StartCoroutine("ExcuteUIFormScaleAnimation");
    }

    public override void Hiding()
    {
        base.Hiding();
    }

    public void ShowResultUIForm(int star, string descr = null, string left = null, string center = null, string right = null, int one = 1, int two = 1, int three = 1, int choose = 0)
    {
        // Clamped to 0–3, so m_goStars needs three entries for a three-star result.
        star = Mathf.Clamp(star, 0, 3);
        for (int i = 0; i < m_goStars.Length; i++)
        {
            m_goStars[i].SetActive(false);
        }
        for (int i = 0; i < star; i++)
        {
            m_goStars[i].SetActive(true);
        }

        for (int i = 0; i < m_goReward1.Length; i++)
        {
            m_goReward1[i].SetActive(false);
        }
        for (int i = 0; i < m_goReward2.Length; i++)
        {
            m_goReward2[i].SetActive(false);
        }
        for (int i = 0; i < m_goUnlocks.Length; i++)
        {
            m_goUnlocks[i].SetActive(true);
        }
        for (int i = 0; i < m_goRewardMasks.Length; i++)
        {
            m_goRewardMasks[i].SetActive(true);
        }
        for (int i = 0; i < m_goEffectStars.Length; i++)
        {
            m_goEffectStars[i].SetActive(false);
        }

        // Slot 0 is always shown unlocked with its effect star and first reward variant.
        m_goUnlocks[0].SetActive(false);
        m_goRewardMasks[0].SetActive(false);
        m_goEffectStars[0].SetActive(true);
        m_goReward1[0].SetActive(true);
        m_txtNumbers[0].text = descr;
        m_txtNumbers[1].text = left;
        m_txtNumbers[2].text = center;
        m_txtNumbers[3].text = right;
        // For slots 1–3, a value of 1 shows the m_goReward2 variant and any other value shows
        // m_goReward1.
        if (one != 1)
        {
            m_goReward1[1].SetActive(true);
            m_goReward2[1].SetActive(false);
        }
        else
        {
            m_goReward1[1].SetActive(false);
            m_goReward2[1].SetActive(true);
        }
        if (two != 1)
        {
            m_goReward1[2].SetActive(true);
            m_goReward2[2].SetActive(false);
        }
        else
        {
            m_goReward1[2].SetActive(false);
            m_goReward2[2].SetActive(true);
        }
        if (three != 1)
        {
            m_goReward1[3].SetActive(true);
            m_goReward2[3].SetActive(false);
        }
        else
        {
            m_goReward1[3].SetActive(false);
            m_goReward2[3].SetActive(true);
        }

        // choose indexes slots 1–3, so 0–2 is expected; choose 1 opens slot 2.
        m_goUnlocks[choose + 1].SetActive(false);
        m_goRewardMasks[choose + 1].SetActive(false);
        m_goEffectStars[choose + 1].SetActive(true);

        MainUIForm.Current.GetDescri = true;

        // At this point only slots 0 and choose+1 are unlocked. If slot 1 is still locked, the
        // opened later slot trades places with slot 1. With choose 2, slot 3 moves to slot 1's
        // position.
        if (m_goUnlocks[1].activeSelf)
        {
            for (int i = 2; i < m_goUnlocks.Length; i++)
            {
                if (!m_goUnlocks[i].activeSelf)
                {
                    Vector3 temp = m_tfRewards[i].localPosition;
                    m_tfRewards[i].localPosition = m_tfRewards[1].localPosition;
                    m_tfRewards[1].localPosition = temp;
                }
            }
        }
    }

    /// <summary>
    /// 领取所有奖励
    /// </summary>
    public void GetAllReward()
    {
        // Each coroutine ends by turning on every unlock effect and hiding every mask. With
        // several locked slots, these end steps repeat once per slot.
        for (int i = 0; i < m_goUnlocks.Length; i++)
        {
            if (m_goUnlocks[i].activeSelf)
            {
                StartCoroutine(ExcuteScaleUnlock(m_goUnlocks[i]));
            }
        }
        for (int i = 0; i < m_goEffectStars.Length; i++)
        {
            m_goEffectStars[i].SetActive(true);
        }

        m_txtNumbers[0].text = "1";

        // After the claim the ad button stays hidden until Display shows it again.
        m_btnAdmob.gameObject.SetActive(false);
    }

    private IEnumerator ExcuteScaleUnlock(GameObject go)
    {
        float startTime = Time.time;
        float percent = 0;
        while (percent <= 1)
        {
            // The lock grows from 1× to 3× over 0.5 s and is then hidden.
            percent = (Time.time - startTime) / 0.5f;
            go.transform.localScale = Vector3.Lerp(Vector3.one, Vector3.one * 3, percent);

            yield return 0;
        }

        for (int i = 0; i < m_goUnlockEffects.Length; i++)
        {
            m_goUnlockEffects[i].SetActive(true);
        }
        for (int i = 0; i < m_goRewardMasks.Length; i++)
        {
            m_goRewardMasks[i].SetActive(false);
        }
        go.SetActive(false);
    }

    /// <summary>
    /// The top and bottom masks go up with the panel. The bottom mask is removed after the 0.3 s
    /// scale-in, and the top mask stays until the close button.
    /// </summary>
    private IEnumerator ExcuteUIFormScaleAnimation()
    {
        float percent = 0;
        float startTime = Time.time;
        m_goTopMask.SetActive(true);
        m_goPanel.SetActive(true);
        m_goBottomMask.SetActive(true);

        while (percent <= 1)
        {
            percent = (Time.time - startTime) / 0.3f;
            m_goPanel.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, percent);

            yield return 0;
        }

        m_goBottomMask.SetActive(false);
    }

    public void OnClickedGameWinRewardAdmobButton()
    {
        GameWinUIForm.Current.OnClickedGameWinAdmobButton();
    }

    public void OnClickedCloseButton()
    {
        // Hidden here because the pop-in coroutine turns these back on at the next Display.
        m_goTopMask.SetActive(false);
        m_goPanel.SetActive(false);
        m_goBottomMask.SetActive(false);
        GameWinUIForm.Current.CloseButtonClick();
        CloseUIForm();
    }
}

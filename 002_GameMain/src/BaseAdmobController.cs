/*
 * Shows one ad button at a time, next to one of three upgrade buttons, on a cooldown. Each
 * m_goAdmobs entry pairs by index with an m_goUpgrade entry. While CarCurrentMaxLv is below 5,
 * every LateUpdate hides all ad buttons. From level 5 on it runs UpdateAdmobButton instead, which
 * hides ads whose upgrade is hidden. Once no ad is showing and m_cdTime seconds have passed, it
 * shows a random ad whose upgrade is visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class BaseAdmobController : MonoBehaviour
{
    public static BaseAdmobController Instance { get; private set; }
    public GameObject[] m_goAdmobs;
    public GameObject[] m_goUpgrade;
    public float m_cdTime = 300;
    public GameObject[] m_goDiscounts;
    public float m_cdCurrentTime;
    bool m_first;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }

        // Starting the timer here means the first ad button appears no sooner than m_cdTime
        // seconds after load.
        m_cdCurrentTime = Time.time;
    }

    public bool HasAdmob()
    {
        for (int i = 0; i < m_goAdmobs.Length; i++)
        {
            if (m_goAdmobs[i].activeSelf)
            {
                return true;
            }
        }

        return false;
    }

    void LateUpdate()
    {
        if (ArchiveManager.CarCurrentMaxLv >= 5)
        {
            UpdateAdmobButton();
        }
        else
        {
            for (int i = 0; i < m_goAdmobs.Length; i++)
            {
                m_goAdmobs[i].SetActive(false);
            }
        }
    }

    public void UpdateAdmobButton()
    {
        for (int i = 0; i < m_goUpgrade.Length; i++)
        {
            if (m_goUpgrade[i].activeSelf == false && m_goAdmobs[i].activeSelf == true)
            {
                m_goAdmobs[i].SetActive(false);
            }
        }

        if (!HasAdmob())
        {
            // Example: with m_cdTime 300, Time.time 400 and a timer set at 90, 90 < 100, so the
            // cooldown has passed.
            if (m_cdCurrentTime < Time.time - m_cdTime)
            {
                List<int> indexs = new List<int>();
                // Indices 0 to 2 are read directly, so m_goUpgrade needs at least three entries
                // and m_goAdmobs at least as many as m_goUpgrade.
                if (m_goUpgrade[0].activeSelf)
                {
                    indexs.Add(0);
                }

                if (m_goUpgrade[1].activeSelf)
                {
                    indexs.Add(1);
                }

                if (m_goUpgrade[2].activeSelf)
                {
                    indexs.Add(2);
                }

                if (indexs.Count == 0)
                {
                    return;
                }

                int index = UnityEngine.Random.Range(0, indexs.Count);
                index = indexs[index];
                // 3个按钮，哪些显示则随机数
                for (int i = 0; i < m_goAdmobs.Length; i++)
                {
                    m_goAdmobs[i].SetActive(false);
                }

                m_goAdmobs[index].SetActive(true);
                m_cdCurrentTime = Time.time;
            }
        }
        else
        {
            return;
        }
    }

    public void OnClickedAdmob(int index)
    {
        for (int i = 0; i < m_goAdmobs.Length; i++)
        {
            m_goAdmobs[i].SetActive(false);
        }

        // The timer is reset before UpdateAdmobButton runs, so that call shows nothing and the
        // next ad waits a full cooldown.
        m_cdCurrentTime = Time.time;
        UpdateAdmobButton();

        // Only in the editor is the discounted upgrade for the clicked index run here directly.
        if (Application.isEditor)
        {
            switch (index)
            {
                case 0:
                    BaseViewUIForm.Current.ExcuteClickedDiscountUpgradeButton(GameMain.BaseUpgradeAdmob.Skill0);
                    break;
                case 1:
                    BaseViewUIForm.Current.ExcuteClickedDiscountUpgradeButton(GameMain.BaseUpgradeAdmob.Skill1);
                    break;
                case 2:
                    BaseViewUIForm.Current.ExcuteClickedDiscountUpgradeButton(GameMain.BaseUpgradeAdmob.Skill2);
                    break;
            }
        }
    }
}

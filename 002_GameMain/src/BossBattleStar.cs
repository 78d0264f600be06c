/*
 * Holds the current boss battle star count (0–3) in static Star, shows that many star icons and
 * turns the count into a score factor.
 */
using UnityEngine;

public class BossBattleStar : MonoBehaviour
{
    public static BossBattleStar Instance { get; private set; }

    public GameObject m_goParent;
    public GameObject[] m_goStars;

    public static int Star;

    /// <summary>
    /// Boss type Two always gives 1. Otherwise 0, 1, 2 and 3 stars give 0, 0.5, 0.75 and 1.
    /// ShowStar clamps its input, but Star is public and can be set to other values.
    /// </summary>
    public static float StarScore
    {
        get
        {
            if (GameMain.PlayerController.Instance.CurrentBossType == GameWinUIForm.BossType.Two)
                return 1;

            switch (Star)
            {
                case 0: return 0;
                case 1: return 0.5f;
                case 2: return 0.75f;
                case 3: return 1f;
                default: return 1;
            }
        }
    }

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void ShowOrHideStarPlane(bool value)
    {
        m_goParent?.SetActive(value);
    }

    public void ShowStar(int star)
    {
        star = Mathf.Clamp(star, 0, 3);

        // Stored after clamping, so StarScore sees 0–3 when the value comes from here.
        Star = star;
        for (int i = 0; i < m_goStars.Length; i++)
        {
            m_goStars[i].SetActive(false);
        }
        for (int i = 0; i < star; i++)
        {
            m_goStars[i].SetActive(true);
        }
    }
}

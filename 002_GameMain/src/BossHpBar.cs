/*
 * Keeps an effect at the fill edge of the boss health bar each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHpBar : MonoBehaviour
{
    public static BossHpBar Instance { get; private set; }

    public Transform m_tfLeft;
    public Transform m_tfRight;
    public Transform m_tfEffect;

    public Image m_imageHpBar;
    public Image m_imageHpBar2;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The fill amount picks the point between the two anchors; 0.25 puts the effect a quarter
        // of the way from the left one.
        m_tfEffect.position = Vector3.Lerp(m_tfLeft.position, m_tfRight.position, m_imageHpBar.fillAmount);
    }
}

/*
 * Opens or closes a VIP tip panel by scaling it over 0.5 seconds in a coroutine. Opening shows the
 * mask first and scales from zero to one. Closing shrinks from the current scale and hides the
 * mask only after the loop ends.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections;

public class VIPTipUIForm : MonoBehaviour
{
    public static VIPTipUIForm Instance { get; private set; }

    public Image m_image_Mask;
    public GameObject m_goPanel;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    public void OnClickedCloseButton()
    {
        ShowOrHideUIForm(false);
    }

    public void ShowOrHideUIForm(bool open)
    {
        // Stopping by name first means a new request interrupts the previous animation instead of
        // competing with it.
        StopCoroutine("ExcuteUIForm");
        StartCoroutine("ExcuteUIForm", open);
    }

    private IEnumerator ExcuteUIForm(bool open)
    {
        float percent = 0;
        float starTime = Time.time;
        float needTime = 0.5f;
        // Closing starts from the current scale, so a close issued partway through opening shrinks
        // from that point.
        Vector3 startScale = m_goPanel.transform.localScale;
        Vector3 endScale = Vector3.zero;
        if (open)
        {
            m_image_Mask.gameObject.SetActive(true);
            startScale = Vector3.zero;
            endScale = Vector3.one;
        }
        while (percent <= 1f)
        {
            percent = (Time.time - starTime) / needTime;
            m_goPanel.transform.localScale = Vector3.Lerp(startScale, endScale, percent);
            yield return 0;
        }

        if (!open)
            m_image_Mask.gameObject.SetActive(false);
    }
}

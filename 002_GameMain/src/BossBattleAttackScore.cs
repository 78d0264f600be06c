/*
 * Shows one of three rating tips with a quick pop-in scale and hides it again after a second. The
 * three public Show methods each restart the same coroutine by name and differ only in the index
 * they pass. A new call therefore cancels the tip still animating and shows the new one. The index
 * selects an entry in m_gos, so the array needs at least three entries.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BossBattleAttackScore : MonoBehaviour
{
    public static BossBattleAttackScore Instance { get; private set; }

    public GameObject[] m_gos;
    public float m_time = 0.2f;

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

    }

    public void ShowOrHideAllEffect(bool value)
    {
        for (int i = 0; i < m_gos.Length; i++)
        {
            m_gos[i].SetActive(value);
        }
    }

    public void ShowPrefectTip()
    {
        if (isActiveAndEnabled)
        {
            // Stopping by name only reaches coroutines started by name, which is how each call
            // here starts it.
            StopCoroutine("ExcuteAnimation");
            StartCoroutine("ExcuteAnimation", 0);
        }
    }

    public void ShowGreatTip()
    {
        if (isActiveAndEnabled)
        {
            StopCoroutine("ExcuteAnimation");
            StartCoroutine("ExcuteAnimation", 1);
        }
    }

    public void ShowNiceTip()
    {
        if (isActiveAndEnabled)
        {
            StopCoroutine("ExcuteAnimation");
            StartCoroutine("ExcuteAnimation", 2);
        }
    }

    private IEnumerator ExcuteAnimation(int index)
    {
        yield return 0;
        float startTime = Time.time;
        float percent = 0;

        for (int i = 0; i < m_gos.Length; i++)
        {
            m_gos[i].SetActive(false);
        }
        // All tips are hidden first, so only the chosen one is visible.
        m_gos[index].SetActive(true);

        while (percent <= 1)
        {
            // percent passes 1 on the last step, and Lerp clamps it. With m_time 0.2, after 0.1 s
            // the scale is 0.2 + 0.95 × 0.5 = 0.675.
            percent = (Time.time - startTime) / m_time;
            m_gos[index].transform.localScale = Vector3.Lerp(Vector3.one * 0.2f, Vector3.one * 1.15f, percent);

            yield return 0;
        }

        // After overshooting to 1.15 the tip snaps back to normal size before its one-second hold.
        m_gos[index].transform.localScale = Vector3.one;

        yield return new WaitForSeconds(1);

        m_gos[index].SetActive(false);
    }
}

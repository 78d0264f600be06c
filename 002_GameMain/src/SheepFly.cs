/*
 * On every enable, places two transforms at their initial points and eases each one toward a start
 * point and then an end point. Both moves run as parallel coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SheepFly : MonoBehaviour
{
    public static SheepFly Instance { get; private set; }

    public Transform[] m_tfs;
    public Transform[] m_tfInitas;
    public Transform[] m_tfStarts;
    public Transform[] m_tfEnds;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    private void OnEnable()
    {
        StartMove();
    }

    public void StartMove()
    {
        // Fixed indices 0 and 1, so each array needs at least two entries.
        m_tfs[0].position = m_tfInitas[0].position;
        m_tfs[1].position = m_tfInitas[1].position;
        StartCoroutine(ExcuteMove(m_tfs[0], m_tfStarts[0].position, m_tfEnds[0].position));
        StartCoroutine(ExcuteMove(m_tfs[1], m_tfStarts[1].position, m_tfEnds[1].position));
    }

    private IEnumerator ExcuteMove(Transform tf, Vector3 p0, Vector3 p1)
    {
        while (Vector3.Distance(tf.position, p0) >= 0.3)
        {
            // Each frame covers a fraction of the remaining distance, so the motion slows as it
            // nears the target; at 60 fps the fraction is about 0.013.
            tf.position = Vector3.Lerp(tf.position, p0, Time.deltaTime * 0.8f);

            yield return 0;
        }
        // Each leg ends within 0.3 units of its target rather than exactly on it. The second leg
        // uses a larger factor, so it moves faster.
        while (Vector3.Distance(tf.position, p1) >= 0.3)
        {
            tf.position = Vector3.Lerp(tf.position, p1, Time.deltaTime * 2f);

            yield return 0;
        }
    }
}

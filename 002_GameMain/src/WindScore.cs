/*
 * Moves floating text: it rises at speed units per second and destroys itself lifespanTran seconds
 * after Start. Its scale grows by 1.5 per second until x reaches 1.5, then shrinks by 3 per second
 * and settles at exactly 1. From scale 1 that takes about 0.33 s up and 0.17 s down.
 */
using UnityEngine;

public class WindScore : MonoBehaviour
{
    [Header("文字变换速度")]
    public float speed = 1f;
    [Header("文字存在时间")]
    public float lifespanTran = .8f;
    [Header("补间动画的时长")]
    public float lifespanTween = .25f;

    private bool m_growing = true;

    void Start()
    {
        Destroy(gameObject, lifespanTran);
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(Vector3.up * Time.deltaTime * speed);
        if (m_growing)
        {
            if (transform.localScale.x < 1.5f)
            {
                transform.localScale += Vector3.one * Time.deltaTime * 1.5f;
            }
            else
            {
                m_growing = false;
            }
        }
        else if (!m_growing)
        {
            if (transform.localScale.x>1f)
            {
                transform.localScale -= Vector3.one * Time.deltaTime * 3f;
            }
            else
            {
                transform.localScale = Vector3.one * 1f;
            }
        }
    }
}

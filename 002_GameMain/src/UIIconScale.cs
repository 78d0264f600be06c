/*
 * Makes an icon pulse by growing its scale by m_speed per second until x reaches 1.2, then
 * shrinking it until x drops to 1.0. A step can overshoot either bound by one frame's change
 * before the direction flips.
 */
using UnityEngine;

public class UIIconScale : MonoBehaviour
{
    public float m_speed = 0.5f;

    private bool m_growing = false;

    private void Update()
    {
        if (m_growing == true)
        {
            if (transform.localScale.x < 1.2f)
            {
                transform.localScale += Vector3.one * Time.deltaTime * m_speed;
            }
            else
            {
                m_growing = false;
            }
        }
        else
        {
            if (transform.localScale.x > 1.0f)
            {
                transform.localScale -= Vector3.one * Time.deltaTime * m_speed;
            }
            else
            {
                m_growing = true;
            }
        }
    }
}

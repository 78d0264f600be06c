/*
 * Leaves marks behind the moving object. Each time it has moved at least m_distance from the last
 * mark, the next transform in m_tfWheels takes its position and rotation, is moved under
 * TotalPointNodes.Instance and starts its WheelEffect.
 */
using UnityEngine;

public class CarWheelEffect : MonoBehaviour
{
    public Transform[] m_tfWheels;
    public float m_distance = 0.25f;

    private Vector3? m_previoursPoint = null;
    private int m_index = 0;
    private void Awake( )
    {
     
    }
    private void LateUpdate( )
    {
        // The first LateUpdate only records a starting point. After that, distance is measured
        // from the last placed mark, not from the last frame.
        if ( m_previoursPoint != null )
        {
            if ( Vector3.Distance( transform.position, m_previoursPoint.Value ) >= m_distance )
            {
                m_index++;
                // The array is used as a ring, so the oldest mark is reused. With 3 wheels m_index
                // goes 1, 2, 0, 1, and the very first mark uses index 1.
                if ( m_index > m_tfWheels.Length - 1 )
                {
                    m_index = 0;
                }


                m_tfWheels[m_index].transform.position = transform.position;
                m_tfWheels[m_index].transform.rotation = transform.rotation;
                m_tfWheels[m_index].transform.SetParent( TotalPointNodes.Instance.transform );
                m_tfWheels[m_index].GetComponent<WheelEffect>( ).StartPlayEffect( );

                m_previoursPoint = transform.position;
            }
        }
        else
        {
            m_previoursPoint = transform.position;
        }
    }

}

/*
 * In every LateUpdate, copies m_tf's world position onto this object, so it follows the target
 * after Update movement.
 */
using UnityEngine;

public class UpdatePosition : MonoBehaviour
{
    public Transform m_tf;
    void LateUpdate()
    {
        transform.position = m_tf.position;
    }
}

/*
 * A static Instance lets callers reach the camera. The rest position is recorded on wake and again
 * at the start of each new shake. Shaking in LateUpdate applies the offset after all Update calls
 * of the frame.
 */
using UnityEngine;

namespace GameMain
{
    /// <summary>
    /// The boss scene's camera. OnHit shakes it briefly around its resting local position when
    /// the player is hit; the shake fades out over m_shakeTime.
    /// </summary>
    public class CameraMove : MonoBehaviour
    {
        public static CameraMove Instance { get; private set; }

        public float m_shakeTime = 0.3f;
        public float m_shakeStrength = 0.2f;

        private Vector3 m_restPosition;
        private float m_shakeLeft;

        void Awake()
        {
            Instance = this;
            m_restPosition = transform.localPosition;
        }

        void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public void OnHit()
        {
            // A hit during a running shake only restarts the timer. Re-reading the position at
            // that point would record an already offset spot as the rest position.
            if (m_shakeLeft <= 0f)
            {
                m_restPosition = transform.localPosition;
            }
            m_shakeLeft = m_shakeTime;
        }

        void LateUpdate()
        {
            if (m_shakeLeft <= 0f)
            {
                return;
            }
            m_shakeLeft -= Time.deltaTime;
            if (m_shakeLeft <= 0f)
            {
                transform.localPosition = m_restPosition;
                return;
            }
            // The strength falls linearly with the time left. With 0.3 s and 0.2, at 0.15 s left
            // the offset is at most ±0.1 on x and y.
            float strength = m_shakeStrength * m_shakeLeft / m_shakeTime;
            transform.localPosition = m_restPosition + new Vector3(Random.Range(-strength, strength),
                Random.Range(-strength, strength), 0f);
        }
    }
}

/*
 * Tracks the player's HP and ammo display and animates a magazine of bullet models. Start pushes
 * the HP ratio and a "current/total" shell counter to the battle UI. NextBullet slides the bullet
 * models forward one slot over m_time seconds, and each missile trigger costs 10 HP and updates
 * the bar and OnHPChanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameMain
{
    public class Boss_0_WeaponController : MonoBehaviour
    {
        [Header("玩家当前血量")]
        public float m_currentHP;
        [Header("玩家血量")]
        public float m_hp;
        [Header("玩家当前子弹数量")]
        public float m_bulletCurrentCount;
        [Header("玩家子弹数量")]
        public float m_bulletCount;
        [Header("子弹CD时间")]
        public float m_time;
        [Header("子弹预制体")]
        public Transform m_prefabBullet;
        [Header("子弹位置数组")]
        public Transform[] m_tfPositions;
        [Header("子弹数组")]
        public Transform[] m_tfBullets;
        [Header("钳制最小力度")]
        public float m_minPower = 200f;
        [Header("钳制最大力度")]
        public float m_maxPower = 2000f;
        [Header("钳制最大角度")]
        public float m_maxAngle = 45f;
        [Header("自定义力度")]
        public float m_power;
        private Vector2? m_startPosition;
        private Vector2? m_endPosition;
        private Vector2? m_previourPosition;
        private Vector2? m_currentPosition;
        private Vector2 m_direction;
        private Vector2 m_resultDirection;
        private Vector3 m_powerDirection;
        private Rigidbody m_rd;
        private float m_resultTime;
        private float m_angle;
        bool m_fire = false;
        public System.Action<bool, float> OnHPChanged;

        private void Awake()
        {

        }

        void Start()
        {
            BossBattleUIForm.Current.SetBar2Data(m_currentHP / m_hp);
            BossBattleUIForm.Current.SetShellCountData($"{m_bulletCurrentCount}/{m_bulletCount}");
        }

        public void NextBullet()
        {
            // Restarts the slide from the beginning if one is already running.
            StopCoroutine("MoveBall");
            StartCoroutine(nameof(MoveBall));
        }
        bool m_CDEnable = true;
        /// <summary>
        /// m_CDEnable stays false while this runs. The last bullet is hidden and each other bullet
        /// i slides from slot i to slot i+1, so m_tfPositions needs at least as many entries as
        /// m_tfBullets. With m_time 0.5, each bullet is halfway after 0.25 s.
        /// </summary>
        IEnumerator MoveBall()
        {
            m_CDEnable = false;

            m_tfBullets[m_tfBullets.Length - 1].gameObject.SetActive(false);
            float startTime = Time.time;

            float percent = 0;
            // The loop runs one frame past percent 1, and Vector3.Lerp clamps t, so no bullet
            // overshoots its target.
            while (percent <= 1)
            {
                percent = (Time.time - startTime) / m_time;
                for (int i = 0; i < m_tfBullets.Length - 1; i++)
                {
                    m_tfBullets[i].position = Vector3.Lerp(m_tfPositions[i].position, m_tfPositions[i + 1].position, percent);
                }
                yield return 0;
            }

            m_tfBullets[m_tfBullets.Length - 1].gameObject.SetActive(true);

            // Every bullet snaps back to its own slot and the last one is shown again, so the
            // magazine looks advanced by one while the objects never leave their slots.
            for (int i = 0; i < m_tfBullets.Length; i++)
            {
                m_tfBullets[i].position = m_tfPositions[i].position;
            }
            m_CDEnable = true;
        }

        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Boss_0_Missile"))
            {
                Destroy(other.gameObject);
                // Each missile is destroyed on contact and costs a fixed 10 HP, clamped at zero;
                // with m_hp 100, ten hits empty the bar.
                if ((m_currentHP -= 10f) <= 0f)
                {
                    m_currentHP = 0f;
                    OnHPChanged?.Invoke(false, m_currentHP);
                }
                else
                {
                    OnHPChanged?.Invoke(true, m_currentHP);
                }
                BossBattleUIForm.Current.SetBar2Data(m_currentHP / m_hp);
            }
        }
    }
}

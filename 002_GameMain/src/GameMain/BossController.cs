/*
 * Runs the boss side of the fight. Two looping coroutines started in Start make the boss attack
 * the player at random and mark one weak spot at a time (head, left or right hand) on the UI.
 * Damage comes from bullets entering the boss collider or from OnHit calls; both take 10 health,
 * report through OnHPChanged and refresh the boss bar on BossBattleUIForm. At zero, all coroutines
 * stop. Some hits slow the animator for a few seconds through DelayResumeSpeed.
 */
using DG.Tweening;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameMain
{
    public class BossController : MonoBehaviour
    {
        private Animator m_animator;

        [Header("Boss当前血量")]
        public float m_currentHP;

        [Header("Boss血量")]
        public float m_hp;

        /// <summary>
        /// Invoked with true and the remaining health while the boss lives, and with false and 0
        /// once health reaches zero.
        /// </summary>
        public Action<bool, float> OnHPChanged;

        [Header("头")]
        public GameObject m_goHead;

        [Header("左手")]
        public GameObject m_goLeftHand;

        [Header("右手")]
        public GameObject m_goRightHand;

        /// <summary>
        /// Weak spot currently shown by TipPlayer, or null between tips. Collider hits only count
        /// while it is null.
        /// </summary>
        private GameObject m_goCurrentTip;

        protected void Awake()
        {
            m_animator = GetComponent<Animator>();
        }

        protected void Start()
        {
            // The bar takes a ratio, e.g. 80 of 100 health gives 0.8.
            BossBattleUIForm.Current.SetBar1Data(m_currentHP / m_hp);

            StartCoroutine("ExcuteBattle");
            StartCoroutine("TipPlayer");
        }

        public void PlayAttackAnimation()
        {
            m_animator?.SetTrigger("Attack");
        }

        public void PlayIdleAnimation()
        {
            m_animator?.SetTrigger("Idle");
        }

        private IEnumerator ExcuteBattle()
        {
            while (true)
            {
                yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 5f));
                // Random.value above 0.6 gives about a 40% chance after each 3–5 s wait. The
                // player takes 2 damage 0.5 s after the attack trigger fires.
                if (UnityEngine.Random.value > 0.6f)
                {
                    PlayAttackAnimation();
                    yield return new WaitForSeconds(0.5f);
                    PlayerController.Instance.OnHit(2);
                }
            }
        }

        private IEnumerator TipPlayer()
        {
            while (true)
            {
                // About 60% of rounds pick a spot: above 0.8 the head (about 20%), above 0.4 the
                // left hand (about 40%), otherwise the right hand. A tip stays for 5–10 s, and
                // every round ends with a 2 s wait.
                if (UnityEngine.Random.value > 0.4f)
                {
                    var random = UnityEngine.Random.value;
                    BossBattleUIForm.Current.HideTip();
                    if (random > 0.8f)
                    {
                        m_goCurrentTip = m_goHead;
                    }
                    else if (random > 0.4f)
                    {
                        m_goCurrentTip = m_goLeftHand;
                    }
                    else
                    {
                        m_goCurrentTip = m_goRightHand;
                    }
                    BossBattleUIForm.Current.ShowTip(m_goCurrentTip);
                    yield return new WaitForSeconds(UnityEngine.Random.Range(5f, 10f));
                    m_goCurrentTip = null;
                    BossBattleUIForm.Current.HideTip();
                }
                yield return new WaitForSeconds(2);
            }
        }

        public void OnTriggerEnter(Collider other)
        {
            // Only bullets tagged PlayerWeapon_0_Bullet count, and only while no weak spot is
            // marked.
            if (m_goCurrentTip == null && other.gameObject.CompareTag("PlayerWeapon_0_Bullet"))
            {
                Destroy(other.gameObject);

                // For example, with 15 of 100 health a hit leaves 5 and a bar of 0.05. The next
                // hit gives −5, which is clamped to 0 before listeners hear of it.
                if ((m_currentHP -= 10) <= 0)
                {
                    m_currentHP = 0;
                    OnHPChanged?.Invoke(false, m_currentHP);
                    StopAllCoroutines();
                }
                else
                {
                    OnHPChanged?.Invoke(true, m_currentHP);
                }
                BossBattleUIForm.Current.SetBar1Data(m_currentHP / m_hp);

                // Stopping by name before starting restarts the slowdown, so a new hit extends it
                // instead of running a second timer.
                StopCoroutine("DelayResumeSpeed");
                StartCoroutine("DelayResumeSpeed");
            }
        }

        /// <summary>
        /// Every call costs 10 health, but only a hit on the marked weak spot slows the boss.
        /// </summary>
        public void OnHit(GameObject go)
        {
            if ((m_currentHP -= 10) <= 0)
            {
                m_currentHP = 0;
                OnHPChanged?.Invoke(false, m_currentHP);
                StopAllCoroutines();
            }
            else
            {
                OnHPChanged?.Invoke(true, m_currentHP);
            }

            BossBattleUIForm.Current.SetBar1Data(m_currentHP / m_hp);
            if (go == m_goCurrentTip)
            {
                StopCoroutine("DelayResumeSpeed");
                StartCoroutine("DelayResumeSpeed");
            }
        }

        /// <summary>
        /// Sets the animator speed to 0.6, then back to 1 after a random 3–6 s.
        /// </summary>
        private IEnumerator DelayResumeSpeed()
        {
            m_animator.speed = 0.6f;
            Debug.LogError("减速");
            yield return new WaitForSeconds(UnityEngine.Random.Range(3f, 6f));
            m_animator.speed = 1;
        }
    }
}

/*
 * Runs one boss fight. On Awake it reads HP and weapon cooldown, then waits for a battle-start
 * event and runs two looping coroutines: one randomly triggers the missile-launch animation, the
 * other picks a body part as the current tip. Hits on the head and hands arrive through their
 * collider listeners and lower one HP value, which is pushed to the UI bar and to OnHPChanged.
 * Reaching zero HP reports a win and fires the battle-end event, which this same component handles
 * by stopping its coroutines, hiding the tip and destroying spawned missiles. The volley itself
 * starts when FireMissileEvent receives "FireMissile".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace GameMain
{
    public class Boss_0Controller : MonoBehaviour
    {
        public GameObject m_goHPBarEffect;

        public GameObject[] m_goBoss;
        public GameObject m_goDie;

        [Header("Boss类型")]
        public GameWinUIForm.BossType m_bossType;
        [Header("攻击概率")]
        public float m_battleRate;
        [Header("发射导弹概率")]
        public float m_fireMissileRate;
        [Header("Boss当前血量")]
        public float m_currentHP;
        [Header("Boss血量")]
        public float m_hp;
        [Header("CD时间")]
        public float m_cdTime;

        [Header("导弹预制体0")]
        public GameObject m_prefabMissile0;
        [Header("导弹预制体1")]
        public GameObject m_prefabMissile1;
        [Header("导弹0")]
        public GameObject m_missile0;
        [Header("导弹1")]
        public GameObject m_missile1;

        [Header("头")]
        public GameObject m_goHead;
        [Header("左手")]
        public GameObject m_goLeftHand;
        [Header("右手")]
        public GameObject m_goRightHand;

        public Animator m_animator;


        public System.Action<bool, float> OnHPChanged;
        /// <summary>
        /// Set by the first instance to wake; later instances leave it unchanged, so Instance keeps
        /// pointing at the first boss.
        /// </summary>
        public static Boss_0Controller Instance { get; private set; }

        private GameObject m_goCurrentTip;

        public List<GameObject> MissileList = new List<GameObject>();

        /// <summary>
        /// m_fireCount counts every missile attack chosen in ExcuteBattle, while fireCount rises
        /// only when that count becomes odd. After 1, 2, 3 and 4 attacks it is 1, 1, 2 and 2, and
        /// ExcuteFireMissile clamps it to 1..5 missiles per volley.
        /// </summary>
        public int m_fireCount = 0;
        public int fireCount = 0;
        protected void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }

            m_animator = GetComponent<Animator>();

            // GetBossConfig is called before CurrentData is read.
            BossConfigs.GetBossConfig(m_bossType);
            // The HP written back to the config is fixed at 24, and m_hp keeps that starting value
            // as the denominator of the HP bar ratio.
            m_currentHP = BossConfigs.CurrentData.BossHp = 24f;
            m_hp = m_currentHP;
            m_cdTime = BossConfigs.CurrentData.BossWeaponCD;

            // All three parts feed the same OnHit handler, so every hit lowers one shared HP pool.
            m_goHead.GetComponent<BossColliderListener>().ActionOnHit += OnHit;
            m_goLeftHand.GetComponent<BossColliderListener>().ActionOnHit += OnHit;
            m_goRightHand.GetComponent<BossColliderListener>().ActionOnHit += OnHit;

            // Removed again in OnDestroy, so the handler does not outlive this object.
            GameEntry.Event.Subscribe(BossBattleStatusEvent.EventId, OnBossBattleStatusChanged);
        }

        protected void Start()
        {
            // The bar starts full: 24/24 gives 1.
            BossBattleUIForm.Current.SetBar1Data(m_currentHP / m_hp);
        }

        private void Update()
        {
            // Editor-only shortcut: pressing A plays the score animation without finishing a
            // fight.
            if (Input.GetKeyDown(KeyCode.A) && Application.isEditor)
            {
                BossBattleUIForm.Current.StartPlayScoreAnimation();
            }
        }

        public void OnDestroy()
        {
            GameEntry.Event.Unsubscribe(BossBattleStatusEvent.EventId, OnBossBattleStatusChanged);
        }

        public void OnBossBattleStatusChanged(object sender, GameFramework.Event.GameEventArgs e)
        {
            var ne = (BossBattleStatusEvent)e;
            if (ne != null)
            {
                // Start launches the attack and tip loops by name; any other status ends the
                // fight.
                if (ne.Status == BossBattleStatus.Start)
                {
                    StartCoroutine(nameof(ExcuteBattle));
                    StartCoroutine(nameof(TipPlayer));
                }
                else
                {
                    StopAllCoroutines();
                    BossBattleUIForm.Current.HideTip();

                    // Entries already destroyed compare equal to null under Unity's overloaded
                    // equality and are skipped.
                    for (int i = 0; i < MissileList.Count; i++)
                    {
                        if (MissileList[i] != null)
                        {
                            Destroy(MissileList[i]);
                        }
                    }
                    m_goHPBarEffect.SetActive(false);
                }
            }
        }

        public void FireMissileEvent(string event_name)
        {
            // Only the "FireMissile" name acts. The two missile models on the boss are hidden, as
            // if launched, and any volley still running is stopped before a new one starts, so
            // volleys never overlap.
            if (event_name == "FireMissile")
            {
                m_missile0.SetActive(false);
                m_missile1.SetActive(false);
                StopCoroutine(nameof(ExcuteFireMissile));
                StartCoroutine(nameof(ExcuteFireMissile));
            }
        }

        /// <summary>
        /// 1.1阶段发射导弹
        /// </summary>
        /// <returns></returns>
        private IEnumerator ExcuteFireMissile()
        {
            // At least one and at most five missiles per volley, however low or high fireCount is.
            int count = Mathf.Clamp(fireCount, 1, 5);

            while (count > 0)
            {
                GameObject missile;
                Boss_0_Missile controller;
                // Each missile picks one of two prefabs with equal chance.
                if (UnityEngine.Random.value > 0.5f)
                {
                    missile = Instantiate(m_prefabMissile0);
                    controller = missile.GetComponent<Boss_0_Missile>();

                    if (controller != null)
                    {
                        // Damping scales with how many missiles are still to come: InverseLerp(1,
                        // 5, count) gives 1 for the first of five, 0.5 at count 3 and 0 for the
                        // last.
                        controller.m_currentSpeedDamp = Mathf.InverseLerp(1f, 5f, count);
                        controller.m_currentTurnDamp = Mathf.InverseLerp(1f, 5f, count);
                    }

                    // The clone starts where the prefab object sits in the scene.
                    missile.transform.position = m_prefabMissile0.transform.position;
                    missile.SetActive(true);
                    // Tracked so the end-of-battle handler can destroy missiles still in flight.
                    MissileList.Add(missile);
                }
                else
                {
                    missile = Instantiate(m_prefabMissile1);
                    controller = missile.GetComponent<Boss_0_Missile>();

                    if (controller != null)
                    {
                        // This prefab uses a wider range, so the first of five gets (5-1)/9 ≈ 0.44
                        // rather than 1.
                        controller.m_currentSpeedDamp = Mathf.InverseLerp(1f, 10f, count);
                        controller.m_currentTurnDamp = Mathf.InverseLerp(1f, 10f, count);
                    }

                    missile.transform.position = m_prefabMissile1.transform.position;
                    missile.SetActive(true);
                    MissileList.Add(missile);
                }

                count--;
                // Missiles are spaced 0.2 to 0.3 seconds apart.
                yield return new WaitForSeconds(Random.Range(0.2f, 0.3f));
            }
        }

        /// <summary>
        /// 播放正常攻击动画
        /// </summary>
        public void PlayAttackAnimation()
        {
            m_animator?.SetTrigger("Attack");
        }
        /// <summary>
        /// 播放发射导弹攻击动画
        /// </summary>
        public void PlayFireMissileAnimation()
        {
            m_animator?.SetTrigger("FireMissile");
        }

        /// <summary>
        /// 播放待机动画
        /// </summary>
        public void PlayIdleAnimation() { m_animator?.SetTrigger("Idle"); }

        /// <summary>
        /// 执行战斗
        /// </summary>
        /// <returns></returns>
        IEnumerator ExcuteBattle()
        {
            // Each cycle re-shows the loaded missiles and waits one cooldown. It then rolls
            // m_battleRate to decide whether to attack at all, and m_fireMissileRate to decide
            // whether that attack is a missile launch. A failed first roll goes straight back to
            // the cooldown wait.
            while (true)
            {
                m_missile0.SetActive(true);
                m_missile1.SetActive(true);
                yield return new WaitForSeconds(m_cdTime);
                float randomValue0 = UnityEngine.Random.value;
                Debug.Log($"randomValue0   {randomValue0}");
                if (randomValue0 < m_battleRate)
                {
                    float randomValue1 = UnityEngine.Random.value;
                    Debug.Log($"randomValue1   {randomValue1}");
                    //攻击
                    //根据概率发射导弹
                    if (randomValue1 < m_fireMissileRate)
                    {

                        m_fireCount += 1;

                        if ((m_fireCount & 1) == 1)
                        {
                            fireCount++;
                            Debug.LogError("++++++++++++++++++++");
                        }

                        PlayFireMissileAnimation();
                        // A second cooldown passes after the launch animation is triggered before
                        // the next cycle.
                        yield return new WaitForSeconds(m_cdTime);
                        Debug.Log("发射导弹");
                    }
                    else
                    {
                        // A non-missile attack only costs a one-second pause; no attack animation
                        // is triggered here.
                        yield return new WaitForSeconds(1f);
                    }
                }
            }
        }

        /// <summary>
        /// 提示玩家
        /// </summary>
        /// <returns></returns>
        IEnumerator TipPlayer()
        {
            // Each pass, with 60% chance, picks a tip target: the head when the second roll
            // exceeds 0.8 (20%), the left hand above 0.4 (40%), otherwise the right hand (40%).
            // The target is held for 5 to 10 seconds, then cleared, and every pass ends with a
            // 2-second pause.
            while (true)
            {
                if (Random.value > 0.4f)
                {
                    float randomValue = Random.value;
                    if (randomValue > 0.8f)
                    {
                        m_goCurrentTip = m_goHead;
                    }
                    else if (randomValue > 0.4f)
                    {
                        m_goCurrentTip = m_goLeftHand;
                    }
                    else
                    {
                        m_goCurrentTip = m_goRightHand;
                    }
                    yield return new WaitForSeconds(Random.Range(5f, 10f));
                    m_goCurrentTip = null;
                }

                yield return new WaitForSeconds(2f);
            }
        }

        public void ApplyDamage(int damage)
        {
            // Damage is ignored once time is over, so a late hit cannot turn a lost fight into a
            // win, and once the boss is dead, so its death runs once.
            if (BossBattleUIForm.TimeOver || m_currentHP <= 0f) { return; }

            // HP is subtracted inside the condition, and an overshoot is clamped to zero, so 24 HP
            // hit for 30 reports 0 rather than -6.
            if ((m_currentHP -= damage) <= 0f)
            {
                m_currentHP = 0f;
                OnHPChanged?.Invoke(false, m_currentHP);
                // Stopping every coroutine ends the attack and tip loops, then the result
                // coroutine is started fresh.
                StopAllCoroutines();
                StopCoroutine(nameof(DelayExcuteBattleResult));
                StartCoroutine(nameof(DelayExcuteBattleResult));
                Debug.LogError("Boss没血了");
            }
            else
            {
                OnHPChanged?.Invoke(true, m_currentHP);
            }
            // Runs on both branches: 24 HP hit for 6 leaves 18, a bar of 0.75.
            BossBattleUIForm.Current.SetBar1Data(m_currentHP / m_hp);
        }

        /// <summary>
        /// 播放死亡Boss
        /// </summary>
        public void ExcuteDie()
        {
            // Swaps the living boss models for the death object; every m_goBoss entry must be
            // assigned.
            m_goDie.SetActive(true);
            for (int i = 0; i < m_goBoss.Length; i++)
            {
                m_goBoss[i].SetActive(false);
            }
        }

        IEnumerator DelayExcuteBattleResult()
        {
            // A zero-second wait still defers the win report to a later frame.
            yield return new WaitForSeconds(0);
            MainUIForm.Current.OnWin(m_bossType, 1);
            // Firing End reaches OnBossBattleStatusChanged on this boss, which hides the tip and
            // destroys leftover missiles.
            GameEntry.Event.Fire(this, new BossBattleStatusEvent(BossBattleStatus.End, this));
        }
        /// <summary>
        /// Matches the collider listeners' ActionOnHit signature; the struck part is ignored and
        /// only the damage counts.
        /// </summary>
        public void OnHit(GameObject go, int damage)
        {
            ApplyDamage(damage);
        }
    }
}

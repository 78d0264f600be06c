/*
 * Drives the player side of a boss fight. Awake loads the boss config for m_bossType, seeds health
 * and weapon cooldown, registers the static Instance and subscribes to BossBattleStatusEvent. A
 * Start status shows the fight UI for the boss and play type; any other status hides it. Each of
 * the two fire methods spawns a bullet with a force, spends a shell, runs the reload slide and a
 * cooldown that gates the next shot. The fight ends when OnHit drains health or the shells run
 * out; both paths set BattleEnd and, after 2 s, report a failure and fire an End status. OnDestroy
 * undoes the global changes made in Awake.
 */
using GameFramework.Event;
using Spine.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameWinUIForm;

namespace GameMain
{
    public class PlayerController : MonoBehaviour
    {
        /// <summary>
        /// Set true in Awake and false in OnDestroy, so it is true while a player of this class
        /// exists.
        /// </summary>
        public static bool InBossScene = false;

        /// <summary>
        /// Chooses which play panel Start and Replay show. It is static, so it carries over between
        /// fights.
        /// </summary>
        public static PlayType CurrentPlayType = PlayType.Two;

        /// <summary>
        /// Set once the player's health reaches zero or the last shell is fired; reset to false in
        /// Awake and Replay, and it stops further damage in OnHit.
        /// </summary>
        public static bool BattleEnd { get; private set; }

        /// <summary>
        /// This class only clears it: in OnEnable, Replay and OnDestroy.
        /// </summary>
        public static bool HasBattleResult { get; set; }

        /// <summary>
        /// Taken by the first Awake while it is null. BossController and this class's handlers
        /// reach the player through it.
        /// </summary>
        public static PlayerController Instance { get; private set; }

        /// <summary>
        /// The parent of this text is the shell counter panel that fight start, fight end and
        /// Replay switch on or off.
        /// </summary>
        public Text m_txtShellCount;

        /// <summary>
        /// Picks the config in Awake and steers most branches. Two ignores player damage, shows no
        /// star rating and uses a time countdown instead.
        /// </summary>
        public BossType m_bossType = BossType.None;

        // 最小力度钳制
        [Header("钳制最小力度")]
        public float m_minPower = 200;

        // 最大力度钳制
        [Header("钳制最大力度")]
        public float m_maxPower = 2000;

        // 最大角度钳制
        [Header("钳制最大角度")]
        public float m_maxAngle = 45;

        // 双击允许的角度
        [Header("双倍暴击角度范围")]
        public float m_limitAllowAngle = 3;

        //接收开始拖拽位置
        private Vector2? m_startPosition = null;

        //接收结束拖拽位置
        private Vector2? m_endPosition = null;

        //接收上一个拖拽位置
        private Vector2? m_previourPosition = null;

        //当前位置
        private Vector2? m_currentPosition = null;

        //默认方向
        private Vector2 m_direction;

        //结果方向
        private Vector2 m_resultDirection;

        //方向向量
        private Vector3 m_powerDirection;

        //当前 之前的球 （发射后的球）
        private Rigidbody m_rd;
        
        /// <summary>
        /// False while MoveBall slides the shells and true again when it ends.
        /// </summary>
        private bool m_CDEnable = true;

        private float m_resultTime;

        // 角度
        private float m_angle;
       
        // 发射标记
        private bool m_fire;

        /// <summary>
        /// Gate for both fire methods: true means a shot may go out. Each shot clears it and
        /// ExcuteCDTime sets it back.
        /// </summary>
        public bool m_bulletArrowTipCD = true;

        public AudioSource m_asFire;
        
        public AudioSource m_asReloadBullet;

        public GameObject m_goPowerSliderEffect;

        [Header("玩家当前血量")]
        public float m_currentHP;

        [Header("玩家血量")]
        public float m_hp;

        [Header("玩家当前子弹数量")]
        public int m_currentBulletCount;

        /// <summary>
        /// Total shells from config. Minus CurrentBulletCount, it gives the shots fired, which set
        /// the stars and the arrow speed.
        /// </summary>
        [Header("玩家子弹数量")]
        public float m_bulletCount;

        /// <summary>
        /// Seconds the reload slide in MoveBall takes, taken from PlayerWeaponCD.
        /// </summary>
        [Header("子弹CD时间")]
        public float m_time;

        [Header("子弹预制体")]
        public Transform m_prefabBullet;

        /// <summary>
        /// MoveBall slides bullet i from slot i to slot i+1, so this array needs at least as many
        /// entries as m_tfBullets.
        /// </summary>
        [Header("子弹位置数组")]
        public Transform[] m_tfPositions;

        [Header("子弹数组")]
        public Transform[] m_tfBullets;

        [Header("自定义力度")]
        public float m_power;

        /// <summary>
        /// 玩家血量发生变化
        /// bool —— true 存活  false 死亡
        /// </summary>
        public Action<bool, float> OnHPChanged;

        /// <summary>
        /// Set from PlayerWeaponCD in Awake and lowered by one frame's deltaTime on each
        /// OnClickedButton call.
        /// </summary>
        public float m_cdTime;
        public float m_CDTIME;

        public float m_playTwoPower;

        /// <summary>
        /// Force used by both fire methods. The slider method scales it by 1.5 times the slider
        /// value.
        /// </summary>
        public float m_powerByArrowTip;

        /// <summary>
        /// Set true on a Start status and false on any other status.
        /// </summary>
        private bool m_startBattle;

        // Boss战场景参数
        public int SceneIndex;
        public string SceneName;

        /// <summary>
        /// Template cloned under its own parent at zero local position and rotation for each shot.
        /// </summary>
        public GameObject m_goBulletEffect;

        public GameObject m_goFireEffect;

        /// <summary>
        /// Boss类型
        /// </summary>
        public BossType CurrentBossType
        {
            get
            {
                switch (m_bossType)
                {
                    case BossType.None:
                        return BossType.None;
                    case BossType.One:
                        return BossType.One;
                    case BossType.Two:
                        return BossType.Two;
                    case BossType.Three:
                        return BossType.Three;
                    default:
                        return BossType.None;
                }
            }
        }
        
        /// <summary>
        /// Setting the count also refreshes the star rating, except against boss Two.
        /// </summary>
        public int CurrentBulletCount
        {
            get
            {
                return m_currentBulletCount;
            }
            set
            {
                m_currentBulletCount = value;
                if (CurrentBossType != BossType.Two)
                {
                    // With 15 shells: 10 left means 5 fired, so 3 stars; 6 left means 9 fired, so
                    // 2 stars; 3 left means 12 fired, so 1 star. Start sets the full count, which
                    // shows 3 stars.
                    if ((m_bulletCount - m_currentBulletCount) <= 6)
                    {
                        BossBattleStar.Instance.ShowStar(3);
                    }
                    else if ((m_bulletCount - m_currentBulletCount) <= 10)
                    {
                        BossBattleStar.Instance.ShowStar(2);
                    }
                    else
                    {
                        BossBattleStar.Instance.ShowStar(1);
                    }
                }
            }
        }

        private void Awake()
        {
            GameEntry.OtherData.CloseAllUIForm();

            // The config must load before CurrentData is read. Copying health into m_hp makes the
            // player bar start at a ratio of 1.
            BossConfigs.GetBossConfig(m_bossType);
            m_currentHP = BossConfigs.CurrentData.PlayerHP;
            m_hp = m_currentHP;
            m_time = BossConfigs.CurrentData.PlayerWeaponCD;
            m_cdTime = BossConfigs.CurrentData.PlayerWeaponCD;
            m_CDTIME = BossConfigs.CurrentData.PlayerWeaponCD;

            if (Instance ==null)
            {
                Instance = this;
            }
            InBossScene = true;
            BattleEnd = false;
            GameEntry.OtherData.BeginEnterBossBattleScene = false;
            // Unsubscribed in OnDestroy. The handler reacts to Start and treats every other status
            // as the end of the fight.
            GameEntry.Event.Subscribe(BossBattleStatusEvent.EventId, OnBossBattleStatusChanged);
            GameEntry.Event.Fire(this, new LoadBossSceneEventSets(SceneIndex, SceneName, LoadSceneStatus.LoadFinished, this));
            // OnDestroy sets manualSwitch back to true, and it restarts the countdown stopped just
            // below.
            StartRoate.manualSwitch = false;
            TotalPointNodes.Instance.transform.position = new Vector3(0, 0, -20);

            GameEntry.OtherData.StopCountDown();

            MainUIForm.Current.ShowOrHideTop = false;
            SoundExtension.PlayMusic(GameEntry.Sound, 5, null);
        }

        /// <summary>
        /// Runs on every enable, so a re-enabled player starts with no battle result.
        /// </summary>
        public void OnEnable()
        {
            HasBattleResult = false;
        }

        /// <summary>
        /// Reverses what Awake changed globally: the subscription, the rotation switch, the scene
        /// flag and the countdown. It also switches the music.
        /// </summary>
        protected void OnDestroy()
        {
            GameEntry.Event.Unsubscribe(BossBattleStatusEvent.EventId, OnBossBattleStatusChanged);
            StartRoate.manualSwitch = true;
            InBossScene = false;
            HasBattleResult = false;
            GameEntry.OtherData.StartCountDown();

            // The guide appears only once. It needs a successful boss kill and at least 3 saved
            // debris, with the flag still 0 (the default when it is missing). Setting the flag to
            // 1 skips it on later destroys.
            if (GameEntry.OtherData.SuccessKillBoss && PlayerPrefs.GetInt("CurrentDebrisCount") >= 3 && PlayerPrefs.GetInt("FirstEnterSuperMine", 0) == 0)
            {
                PlayerPrefs.SetInt("FirstEnterSuperMine", 1);
                SuperMineGuideTip.Instance.ShowOrHideGuideTip(true, null, MainMenuGuideType.SuperMiner);
            }
            SoundExtension.PlayMusic(GameEntry.Sound, 4, null);
        }

        public void Replay()
        {
            // Health comes back as 1, not m_hp, so one more 2-damage hit ends the fight again: 1 −
            // 2 = −1, which is clamped to 0.
            m_currentHP = 1;
            // The lost fight goes on: hits count again and its new result can open a form.
            BattleEnd = false;
            HasBattleResult = false;
            // Only boss types One and Two get their panels back; One also reopens the panel for
            // the current play type.
            if (m_bossType == BossType.One)
            {
                m_txtShellCount.transform.parent.gameObject.SetActive(true);
                BossBattleUIForm.Current.m_goHP.SetActive(true);
                if (CurrentPlayType == PlayType.One)
                {
                    BossBattleUIForm.Current.m_goPlayOne.SetActive(true);
                }    
                else if (CurrentPlayType == PlayType.Two)
                {
                    BossBattleUIForm.Current.m_goPlayTwo.SetActive(true);
                }
                
            }
            else if (m_bossType == BossType.Two)
            {
                BossBattleUIForm.Current.m_imageTimeCountDown.gameObject.SetActive(true);
                BossBattleUIForm.Current.m_goBossTwoProgress.SetActive(true);
            }
        }

        /// <summary>
        /// Any running tip loop is stopped first, so at most one runs. Passing start as false only
        /// stops it.
        /// </summary>
        public void StartShowBossBattlePlayTip(bool loop, bool start = true)
        {
            StopCoroutine("ExcuteBossBattlePlayTip");
            if (start)
            {
                StartCoroutine("ExcuteBossBattlePlayTip", loop);
            }
        }

        /// <summary>
        /// Waits 10 s before each tip. With loop false it shows one tip and ends. Boss types One,
        /// Two and Three use TipSettingList entries 14, 15 and 16; None shows nothing.
        /// </summary>
        private IEnumerator ExcuteBossBattlePlayTip(bool loop)
        {
            do
            {
                yield return new WaitForSeconds(10);
                if (this.CurrentBossType == BossType.One)
                {
                    GameTipUIForm.Instance.ShowTip(
                    Singleton<BaseSystem>.Instance.TipSettingList[14].type,
                    Singleton<BaseSystem>.Instance.TipSettingList[14].display,
                    2f, null);
                }
                if (this.CurrentBossType == BossType.Two)
                {
                    GameTipUIForm.Instance.ShowTip(
                     Singleton<BaseSystem>.Instance.TipSettingList[15].type,
                     Singleton<BaseSystem>.Instance.TipSettingList[15].display,
                     2f, null);
                }
                if (this.CurrentBossType == BossType.Three)
                {
                    GameTipUIForm.Instance.ShowTip(
                     Singleton<BaseSystem>.Instance.TipSettingList[16].type,
                     Singleton<BaseSystem>.Instance.TipSettingList[16].display,
                     2f, null);
                }
            } while (loop);
        }

        /// <summary>
        /// Events of any other type are ignored. Start shows the fight UI and counts the battle;
        /// every other status hides the fight UI and stops the tip loop.
        /// </summary>
        public void OnBossBattleStatusChanged(object sender, GameEventArgs e)
        {
            var be = e as BossBattleStatusEvent;
            if (be != null)
            {
                if (be.Status == BossBattleStatus.Start)
                {
                    m_startBattle = true;
                    GameEntry.OtherData.BossBattleCount++;

                    // Bosses other than Two show the play panel for CurrentPlayType, health and
                    // shell count. Two shows its progress bar and timer instead.
                    if (m_bossType != BossType.Two)
                    {
                        switch (CurrentPlayType)
                        {
                            case PlayType.One:
                                BossBattleUIForm.Current.m_goPlayOne.transform.parent.gameObject.SetActive(true);
                                break;
                            case PlayType.Two:
                                BossBattleUIForm.Current.m_goPlayTwo.transform.parent.gameObject.SetActive(true);
                                break;
                        }
                        BossBattleUIForm.Current.SetPlayType(CurrentPlayType);
                        BossBattleUIForm.Current?.m_goTest?.SetActive(true);
                        BossBattleUIForm.Current.m_goHP.SetActive(true);
                        PlayerController.Instance.m_txtShellCount.transform.parent.gameObject.SetActive(true);
                    }
                    else
                    {
                        BossBattleUIForm.Current.m_goBossTwoProgress.SetActive(true);
                        BossBattleUIForm.Current.m_imageTimeCountDown.gameObject.SetActive(true);
                    }

                    if (m_bossType == BossType.Two)
                    {
                        BossBattleUIForm.Current.StartTimeCountDown(true);
                    }
                    // Because NextBullet restarts this loop on every shot, a tip only appears
                    // after 10 s without firing.
                    StartShowBossBattlePlayTip(true);

                    TaskManager.Instance.Boss();
                }
                else
                {
                    // Hides panels, effects, stars and timers, and stops tips. These UI objects
                    // must still exist when the End event arrives.
                    m_startBattle = false;
                    if (m_goPowerSliderEffect != null)
                    {
                        m_goPowerSliderEffect?.SetActive(false);
                    }
                    PlayerController.Instance.m_txtShellCount.transform.parent.gameObject.SetActive(false);
                    BossBattleUIForm.Current.m_goHP.SetActive(false);
                    BossBattleUIForm.Current.m_goPlayOne.SetActive(false);
                    BossBattleUIForm.Current.m_goPlayTwo.SetActive(false);
                    BossBattleUIForm.Current?.m_goTest?.SetActive(false);
                    BossBattleUIForm.Current?.m_goBossHPBarEffect.SetActive(false);
                    BossBattleUIForm.Current?.m_cgOnHit.gameObject.SetActive(true);

                    if (BossBattleAttackScore.Instance != null)
                    {
                        BossBattleAttackScore.Instance.ShowOrHideAllEffect(false);
                    }
                    if (BossBattleUIForm.Current?.m_goBar2Effect != null)
                    {
                        BossBattleUIForm.Current?.m_goBar2Effect.SetActive(false);
                    }

                    if (CurrentBossType != BossType.Two)
                    {
                        BossBattleStar.Instance?.ShowOrHideStarPlane(false);
                    }
                    if (BossBattleUIForm.Current != null && BossBattleUIForm.Current.m_goTimeCountDown != null)
                    {
                        BossBattleUIForm.Current.m_goTimeCountDown.SetActive(false);
                    }
                    BossBattleUIForm.Current.m_imageTimeCountDown.gameObject.SetActive(false);

                    GameTipUIForm.Instance.TakeBackNow = true;

                    StartShowBossBattlePlayTip(false, false);
                }
            }
        }

        public void ExcuteDelayHideBoss(float time = 0.5f)
        {
            Invoke("DelayHideBoss", time);
        }

        public void DelayHideBoss()
        {
        }



        /// <summary>
        /// Runs after Awake, so the config is already loaded. Setting CurrentBulletCount here also
        /// shows the first star rating, which needs BossBattleStar.Instance for bosses other than
        /// Two.
        /// </summary>
        private void Start()
        {
            m_bulletCount = BossConfigs.CurrentData.PlayerWeaponCount;
            CurrentBulletCount = BossConfigs.CurrentData.PlayerWeaponCount;

            MainUIForm.Current.m_canvasGBossTip.alpha = 0;
            MainUIForm.Current.m_canvasGBossTip.gameObject.SetActive(false);

            BossBattleUIForm.Current.SetBar2Data(m_currentHP / m_hp);
            // Shows shells left over the total, e.g. 12/15.
            BossBattleUIForm.Current.SetShellCountData(string.Format("{0}/{1}", CurrentBulletCount, m_bulletCount));
        }

        /// <summary>
        /// Restarts the reload slide and the tip timer after each shot.
        /// </summary>
        public void NextBullet()
        {
            StopCoroutine("MoveBall");
            StartCoroutine("MoveBall");

            StartShowBossBattlePlayTip(true);
        }

        /// <summary>
        /// Hides the last shell, slides the others forward one slot over m_time seconds, then snaps
        /// every shell onto its own slot and shows the last one again.
        /// </summary>
        private IEnumerator MoveBall()
        {
            m_CDEnable = false;
            // 隐藏最后的球
            m_tfBullets[m_tfBullets.Length - 1].gameObject.SetActive(false);
            // 计时器
            float startTime = Time.time;
            // 当前时间百分比
            float percent = 0;
            // The reload sound plays 1 s after the slide starts, whatever m_time is.
            Invoke("DelayPlayReloadSound", 1);
            // With m_time 1.5, after 0.75 s percent is 0.5 and each shell is halfway. The last
            // pass can exceed 1, which Lerp clamps.
            while (percent <= 1)
            {
                percent = (Time.time - startTime) / m_time;

                for (int i = 0; i < m_tfBullets.Length - 1; i++)
                {
                    m_tfBullets[i].position = Vector3.Lerp(m_tfPositions[i].position, m_tfPositions[i + 1].position, percent);
                }
                yield return 0;
            }
            // 显示最后的球
            m_tfBullets[m_tfBullets.Length - 1].gameObject.SetActive(true);
            for (int i = 0; i < m_tfBullets.Length; i++)
            {
                m_tfBullets[i].position = m_tfPositions[i].position;
            }
            m_CDEnable = true;
        }

        /// <summary>
        /// Plays only when ArchiveManager.Sound is 1.
        /// </summary>
        public void DelayPlayReloadSound()
        {
            if (ArchiveManager.Sound == 1)
            {
                m_asReloadBullet.Play();
            }
        }

        /// <summary>
        /// Boss missiles tagged Boss_0_Missile are destroyed and deal 2 damage.
        /// </summary>
        private void OnTriggerEnter(Collider other)
        {
            if (other.gameObject.CompareTag("Boss_0_Missile"))
            {
                Destroy(other.gameObject);
                OnHit(2);
            }
        }

        /// <summary>
        /// Ignored once time is over, after the fight has ended, or against boss Two. The hit
        /// effect shows and is hidden again 2 s later.
        /// </summary>
        public void OnHit(int damager = 2)
        {
            if (BossBattleUIForm.TimeOver || BattleEnd || this.m_bossType == BossType.Two)
            {
                return;
            }
            BossBattleUIForm.Current?.m_goBar2Effect.SetActive(true);
            Invoke("DelayHidePlayerHPEffect", 2);
            // With m_hp 10 and 3 health left, a hit of 2 leaves 1: bar 0.1, a hit tip and camera
            // shake. The next hit gives −1, which is clamped to 0; BattleEnd is set and the result
            // follows 2 s later.
            if ((m_currentHP -= damager) <= 0)
            {
                m_currentHP = 0;
                OnHPChanged?.Invoke(false, m_currentHP);
                BattleEnd = true;
                StartDelayExcuteBattleResult();
                if (BossBattleUIForm.Current?.m_goBar2Effect != null)
                {
                    BossBattleUIForm.Current?.m_goBar2Effect.SetActive(false);
                }

                Debug.LogError("玩家没血了");
            }
            else
            {
                OnHPChanged?.Invoke(true, m_currentHP);
                BossBattleUIForm.Current.ShowOnHitTip();

                CameraMove.Instance.OnHit();
            }
            BossBattleUIForm.Current.SetBar2Data(m_currentHP / m_hp);
        }

        public void DelayHidePlayerHPEffect()
        {
            BossBattleUIForm.Current?.m_goBar2Effect.SetActive(false);
        }

        /// <summary>
        /// Restarts the result coroutine, so only one result is pending.
        /// </summary>
        public void StartDelayExcuteBattleResult()
        {
            StopCoroutine("DelayExcuteBattleResult");
            StartCoroutine("DelayExcuteBattleResult");
        }

        /// <summary>
        /// After 2 s shows a failure for this boss type, then fires the End status, which this
        /// class's own handler uses to hide the fight UI.
        /// </summary>
        private IEnumerator DelayExcuteBattleResult()
        {
            yield return new WaitForSeconds(2);
            MainUIForm.Current.OnFail(this.m_bossType);

            GameEntry.Event.Fire(this, new BossBattleStatusEvent(BossBattleStatus.End, this));

            yield return new WaitForSeconds(2);
        }

        public void OnClickedButton()
        {
            m_cdTime -= Time.deltaTime;
        }

        /// <summary>
        /// 通过箭头角度发射子弹
        /// </summary>
        /// <param name="q"></param>
        public void FireBulletByArrowRotateTip(Quaternion q)
        {
            // A shot goes out only when the cooldown gate is open and shells remain.
            if (m_bulletArrowTipCD && this.CurrentBulletCount > 0)
            {
                m_bulletArrowTipCD = false;
                // Arrow speed falls from 1 to 0.5 over the first 10 shots fired. With 15 shells
                // and 10 left, 5 fired gives 0.5 on the scale and a speed of 0.75; past 10 fired
                // it stays 0.5.
                BossBattleUIForm.Current.m_arrowTipSpeed = Mathf.Lerp(1f, 0.5f, Mathf.InverseLerp(0, 10, m_bulletCount - CurrentBulletCount));
                // The direction is the player's backward vector rotated by the arrow's rotation.
                Vector3 v = q * -transform.forward;
                GameObject go = GameObject.Instantiate(m_prefabBullet.gameObject);
                if (go != null)
                {
                    go.SetActive(true);
                    var bulletEffect = go.GetComponent<BulletEffect>();
                    if (bulletEffect != null)
                    {
                        // The angle in degrees between q and no rotation is passed to the bullet
                        // effect as its fire value.
                        var angle = Quaternion.Angle(Quaternion.identity, q);
                        bulletEffect.m_fireValue = angle;
                    }
                    m_rd = go.GetComponent<Rigidbody>();
                    m_rd.velocity = Vector3.zero;
                    m_rd.transform.position = m_prefabBullet.position;
                    m_rd.useGravity = true;
                    // The force is applied once, along the normalized direction, with
                    // m_powerByArrowTip as its size.
                    m_rd.AddForce(v.normalized * m_powerByArrowTip);
                }

                GameObject fire = GameObject.Instantiate(m_goBulletEffect);
                fire.SetActive(true);
                fire.transform.SetParent(m_goBulletEffect.transform.parent);
                fire.transform.localPosition = Vector3.zero;
                fire.transform.localRotation = Quaternion.identity;

                // The cooldown only restarts while shells remain, so after the last shell the gate
                // stays closed.
                NextBullet();
                CurrentBulletCount--;
                if (CurrentBulletCount > 0)
                {
                    StartCDTime(1.5f);
                }   
                BossBattleUIForm.Current.SetShellCountData(string.Format("{0}/{1}", CurrentBulletCount, m_bulletCount));

                if (ArchiveManager.Sound == 1)
                {
                    m_asFire.Play();
                }
            }

            // Checked on every call, including the one that spends the last shell, so firing it
            // ends the fight at once.
            if (CurrentBulletCount <= 0 && !BattleEnd)
            {
                BattleEnd = true;
                StopCoroutine("DelayExcuteBattleResult");
                StartCoroutine("DelayExcuteBattleResult");
            }
        }

        /// <summary>
        /// The slider value sets both the force and the bullet's fire value. With power 1000 and
        /// value 0.8, the force is 1000 × 1.5 × 0.8 = 1200 along the backward axis.
        /// </summary>
        public void FireBulletByMoveSlider(float value)
        {
            if (m_bulletArrowTipCD && this.CurrentBulletCount > 0)
            {
                m_bulletArrowTipCD = false;
                GameObject go = GameObject.Instantiate(m_prefabBullet.gameObject);
                m_rd = go.GetComponent<Rigidbody>();
                m_rd.GetComponent<BulletEffect>().m_fireValue = value;
                // Arrow speed falls from 0.5 to 0.25 over the first 10 shots fired.
                BossBattleUIForm.Current.m_arrowTipSpeed = Mathf.Lerp(0.5f, 0.25f, Mathf.InverseLerp(0, 10, m_bulletCount - CurrentBulletCount));
                m_rd.transform.position = m_prefabBullet.position;
                m_rd.gameObject.SetActive(true);
                m_rd.useGravity = true;
                m_rd.AddForce(-transform.forward.normalized * m_powerByArrowTip * 1.5f * value);

                GameObject fire = GameObject.Instantiate(m_goBulletEffect);
                fire.transform.SetParent(m_goBulletEffect.transform.parent);
                fire.transform.localPosition = Vector3.zero;
                fire.transform.localRotation = Quaternion.identity;
                fire.SetActive(true);

                NextBullet();
                CurrentBulletCount--;
                BossBattleUIForm.Current.SetShellCountData(string.Format("{0}/{1}", CurrentBulletCount, m_bulletCount));

                if (CurrentBulletCount > 0)
                {
                    StartCDTime(1.5f);
                }

                if (ArchiveManager.Sound == 1)
                {
                    m_asFire.Play();
                }
            }
            else if (CurrentBulletCount <= 0 && !BattleEnd)
            {
                BattleEnd = true;
                StartDelayExcuteBattleResult();
                Debug.LogError("玩家炮弹打光了！");
            }
        }

        /// <summary>
        /// A new cooldown replaces any running one instead of running beside it.
        /// </summary>
        public void StartCDTime(float time)
        {
            StopCoroutine("ExcuteCDTime");
            StartCoroutine("ExcuteCDTime", time);
        }

        /// <summary>
        /// Closes the fire gate and counts the time down by each frame's deltaTime, then reopens
        /// it. 1.5 s is about 90 frames at 60 fps.
        /// </summary>
        private IEnumerator ExcuteCDTime(float time)
        {
            m_bulletArrowTipCD = false;
            while (time > 0)
            {
                time -= Time.deltaTime;
                yield return 0;
            }
            m_bulletArrowTipCD = true;
        }
    }
}

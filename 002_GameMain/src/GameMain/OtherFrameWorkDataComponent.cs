/*
 * Keeps the game's mixed runtime state in one component and runs the timers that decide when a UFO
 * appears, when a boss battle starts and when a UI interstitial ad may play. Persistent values are
 * PlayerPrefs-backed properties. Some are keyed by today's date, so those counters start again
 * from zero each day. Assets are fetched through a string indexer that searches a fixed folder
 * list with Resources.Load and caches each hit. The UFO, boss and ad loops are coroutines started
 * by name through their Start methods. They share flags such as ExcuteBossBattle and
 * TriggerUIAdmobCD, and they use OtherUIIsOpen and CloseAllUIForm to clear the screen before an
 * event. Smaller helpers cover asset-name parsing, sprite creation, digit-string coin comparison,
 * h:m:s formatting and big-integer income math.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityGameFramework.Runtime;
using DG.Tweening;
using UnityEngine.Purchasing;
using System.Text;

namespace GameMain
{
    public class OtherFrameWorkDataComponent : GameFrameworkComponent
    {
        public TestLanguageType m_language;
        /// <summary>
        /// Seconds left before the boss countdown fires; BossBattleCountDown draws a new value
        /// whenever this is zero or below, so setting it to 0 forces a redraw on the next frame.
        /// </summary>
        [Header("进入Boss战场景剩余CD时间")]
        public float BossBattleSceneCountTime;
        public bool ReplayBossBattle;
        public bool BeginEnterBossBattleScene;
        /// <summary>
        /// Static flags and screen size are shared by every instance; Width and Height are captured
        /// once in Awake and not refreshed here when the screen changes.
        /// </summary>
        public static bool EnableCustomLanguage;
        public static int Width;
        public static int Height;

        /// <summary>
        /// Font caches filled on first access by ChineseSimplifiedFont and ChineseTraditionalFont;
        /// they stay null until a load succeeds.
        /// </summary>
        Font m_chineseSimplifiedFont, m_chineseTraditionalFont;
        public bool m_turntableLock;
        public bool m_timePropLock;
        /// <summary>
        /// 基地广告类型
        /// </summary>
        public static BaseUpgradeAdmob BaseUpgradeAdmobType;
        public static BaseUpgradeAdmob CurrentClickedAdmobType;

        //超级挖矿收益
        public int SuperMineDiamondIncomeCount;
        //CD时间
        public float m_ufoCD;
        //是否开启UFO逻辑
        public bool IsStartExcuteUFO;

        /// <summary>
        /// Folders under Resources that the indexer searches, in this order; the first folder
        /// holding an asset of the requested name wins, so reordering entries can change which
        /// asset is returned for a shared name.
        /// </summary>
        public string[] AssetsPaths = new string[]
        {
                "Entities",
                "UIForms",
                "Textures",
                "Shaders",
                "Materials",
                "Configs",
                "Musics",
                "Sounds",
                "Effects",
                "Fonts"
        };

        [Header("触发UI插页广告CD时间")]
        public float TrigerUIInterstitialAdmobCDTime = 300;
        [Header("触发UI插页广告CD剩余时间")]
        public float CurrentTrigerUIInterstitialAdmobCDTime = 3;
        [Header("UI插页广告概率")]
        public float UIInterstitialAdmobChance = 0.2f;

        /// <summary>
        /// Boss战场景返回收益倍率
        /// </summary>
        public int BossBattleIncomeCount = 1;

        /// <summary>
        /// 当前收益倍率
        /// </summary>
        public float CurrentIncomeCount = 1;

        private void OnEnable()
        {
            Debug.LogError("时间：" + DateTime.Today.ToString());
        }

        /// <summary>
        /// Persisted across sessions through PlayerPrefs, and read as 0 until a value is first
        /// written.
        /// </summary>
        public float CurretBaseUpgradeTime
        {
            get
            {
                return PlayerPrefs.GetFloat("CurretBaseUpgradeTime", 0f);
            }
            set
            {
                PlayerPrefs.SetFloat("CurretBaseUpgradeTime", value);
            }
        }

        public float TotalBaseUpgradeTime
        {
            get
            {
                return PlayerPrefs.GetFloat("TotalBaseUpgradeTime", 0f);
            }
            set
            {
                PlayerPrefs.SetFloat("TotalBaseUpgradeTime", value);
            }
        }

        /// <summary>
        /// 是否点击了着陆按钮
        /// </summary>
        public bool IsClickedLandingButton
        {
            set
            {
                // Bools are stored as int 1 or 0, and the getter treats only 1 as true.
                if (value)
                {
                    PlayerPrefs.SetInt("IsClickedLandingButton", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("IsClickedLandingButton", 0);
                }
            }
            get
            {
                return PlayerPrefs.GetInt("IsClickedLandingButton", 0) == 1;
            }
        }

        /// <summary>
        /// 加速道具次数
        /// </summary>
        public int SpeedPropCount
        {
            set
            {
                // The key starts with DateTime.Today.ToString(), so each day reads a fresh counter
                // from 0. An AppsFlyer event is sent only when the new value is larger than
                // today's stored one. Example: stored 2, set 3, sends "speed props" with "3";
                // setting 0 sends nothing.
                if (value > PlayerPrefs.GetInt(DateTime.Today.ToString() + "SpeedPropCount", 0))
                {
                    GameEntry.MyAppsFlyer.AddEvent("speed props", value.ToString());
                }
                PlayerPrefs.SetInt(DateTime.Today.ToString() + "SpeedPropCount", value);
            }
            get
            {
                return PlayerPrefs.GetInt(DateTime.Today.ToString() + "SpeedPropCount", 0);
            }
        }

        /// <summary>
        /// 收益道具次数
        /// </summary>
        public int IncomePropCount
        {
            set
            {
                // Same per-day key and increase-only analytics event as SpeedPropCount, under the
                // "time props" event name.
                if (value > PlayerPrefs.GetInt(DateTime.Today.ToString() + "IncomePropCount", 0))
                {
                    GameEntry.MyAppsFlyer.AddEvent("time props", value.ToString());
                }
                PlayerPrefs.SetInt(DateTime.Today.ToString() + "IncomePropCount", value);
            }
            get
            {
                return PlayerPrefs.GetInt(DateTime.Today.ToString() + "IncomePropCount", 0);
            }
        }

        /// <summary>
        /// 挑战Boss次数
        /// </summary>
        public int BossBattleCount
        {
            set
            {
                // Same per-day pattern, sending "challenge the boss" with the new count when it
                // rises.
                if (value > PlayerPrefs.GetInt(DateTime.Today.ToString() + "BossBattleCount", 0))
                {
                    GameEntry.MyAppsFlyer.AddEvent("challenge the boss", value.ToString());
                }
                PlayerPrefs.SetInt(DateTime.Today.ToString() + "BossBattleCount", value);
            }
            get
            {
                return PlayerPrefs.GetInt(DateTime.Today.ToString() + "BossBattleCount", 0);
            }
        }

        /// <summary>
        /// 挖矿次数
        /// </summary>
        public int SuperMinerCount
        {
            set
            {
                // Same per-day pattern, sending "mine" with the new count when it rises.
                if (value > PlayerPrefs.GetInt(DateTime.Today.ToString() + "SuperMinerCount", 0))
                {
                    GameEntry.MyAppsFlyer.AddEvent("mine", value.ToString());
                }
                PlayerPrefs.SetInt(DateTime.Today.ToString() + "SuperMinerCount", value);
            }
            get
            {
                return PlayerPrefs.GetInt(DateTime.Today.ToString() + "SuperMinerCount", 0);
            }
        }

        /// <summary>
        /// 是否打开成功击杀boss
        /// </summary>
        public bool SuccessKillBoss
        {
            // Plain auto-properties like this one live only in memory and start again from their
            // defaults on each launch, unlike the PlayerPrefs-backed ones.
            set;get;
        }

        /// <summary>
        /// 超级挖矿收益倍率
        /// </summary>
        public double CurrentSuperMineIncomeCount
        {
            get
            {
                // The technology buff is scaled by 10000, so a buff of 15000 gives a rate of 1.5.
                return Singleton<TechnologySystem>.Instance.TechnologySets[TechnologyType.SuperMineProfitability].techNodeData.Buff / 10000.0;
            }
        }

        /// <summary>
        /// 当前超级挖矿收益
        /// </summary>
        public string CurrentSuperMineIncome
        {
            get;set;
        }

        /// <summary>
        /// 是否点击UFO执行Boss逻辑
        /// </summary>
        public bool ExcuteBossBattle
        {
            get;set;
        }

        /// <summary>
        /// 是否开启超级挖矿
        /// </summary>
        public bool EnableSuperMine
        {
            get;set;
        }

        public bool FinishedTurnTableGuide
        {
            set
            {
                // Stored as 1 or 0 in PlayerPrefs, so the guide stays finished across launches.
                if (value)
                {
                    PlayerPrefs.SetInt("FinishedTurnTableGuide", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("FinishedTurnTableGuide", 0);
                }
            }
            get
            {
                return PlayerPrefs.GetInt("FinishedTurnTableGuide", 0) == 1;
            }
        }

        /// <summary>
        /// 超级挖矿倍速时间
        /// </summary>
        public float SuperMineDoubleSpeedCountDownTime
        {
            get
            {
                return PlayerPrefs.GetFloat("SuperMineDoubleSpeedCountDownTime", 0);
            }
            set
            {
                PlayerPrefs.SetFloat("SuperMineDoubleSpeedCountDownTime",value);
            }
        }

        /// <summary>
        /// 增加x2速度倒计时
        /// </summary>
        public float DoubleSpeedCountDownTime
        {
            get
            {
                // A stored negative remainder, left when a countdown subtracts a frame past zero,
                // is clamped to 0 and written back, so readers never see a negative time.
                float time = PlayerPrefs.GetFloat("DoubleSpeedCountDownTime", 0);
                if (time < 0)
                {
                    time = 0;
                    PlayerPrefs.SetFloat("DoubleSpeedCountDownTime", 0);
                }
                return time;
            }
            set
            {
                PlayerPrefs.SetFloat("DoubleSpeedCountDownTime", value);
            }
        }

        /// <summary>
        /// 双倍时间总时间
        /// </summary>
        public float DoubleSpeedCountTotalDownTime
        {
            get
            {
                return PlayerPrefs.GetFloat("DoubleSpeedCountTotalDownTime", 0);
            }
            set
            {
                PlayerPrefs.SetFloat("DoubleSpeedCountTotalDownTime", value);
            }
        }

        /// <summary>
        /// 收益x2标志
        /// </summary>
        public bool DoubleSpeedTimeEnd { set; get;} = true;

        /// <summary>
        /// 收益x3标志
        /// </summary>
        public bool DoubleIncomeTimeEnd { set; get; } = true;

        /// <summary>
        /// 双倍时间标志（超级挖矿电视用）
        /// </summary>
        public bool DoubleSpeed
        {
            get;set;
        }

        /// <summary>
        /// Persisted like the speed countdown, but this getter does not clamp negative values.
        /// </summary>
        public float DoubleIncomeCountDownTime
        {
            get
            {
                return PlayerPrefs.GetFloat("DoubleIncomeCountDownTime", 0);
            }
            set
            {
                PlayerPrefs.SetFloat("DoubleIncomeCountDownTime", value);
            }
        }

        public float DoubleIncomeTotalCountDownTime
        {
            get
            {
                return PlayerPrefs.GetFloat("DoubleIncomeTotalCountDownTime", 0);
            }
            set
            {
                PlayerPrefs.SetFloat("DoubleIncomeTotalCountDownTime", value);
            }
        }

        public bool ThreeIncome
        {
            get;set;
        }

        /// <summary>
        /// Set to true by ExcuteTriggerUIInterstitialAdmob when the ad interval runs out. While
        /// true, that timer stops counting and TryOpenInterstitialAdmob may show an ad.
        /// </summary>
        public bool TriggerUIAdmobCD
        {
            set;get;
        }

        /// <summary>
        /// Written only by EnterBossBattleScene, so it holds the type of the last boss scene that
        /// was requested.
        /// </summary>
        public GameWinUIForm.BossType CurrentBossType
        {
            get; private set;
        }

        /// <summary>
        /// Cache behind the string indexer, mapping an asset name to the first loaded object found
        /// for it.
        /// </summary>
        public Dictionary<string, System.Object> TotalResourcesDict = new Dictionary<string, System.Object>();

        public Dictionary<string, System.Object> ConfigDict = new Dictionary<string, System.Object>();

        public Dictionary<string, System.Object> UIFormsDict = new Dictionary<string, System.Object>();

        public Dictionary<string, System.Object> EntitiesDict = new Dictionary<string, System.Object>();

        public Dictionary<string, System.Object> ShaderDict = new Dictionary<string, System.Object>();

        public Dictionary<string, System.Object> UISpriteDict = new Dictionary<string, System.Object>();

        public Dictionary<int, float> ShopFreeCDDict = new Dictionary<int, float>();

        public Dictionary<int, float> ShopDiscountCDDict = new Dictionary<int, float>();

        /// <summary>
        /// 是否获取了钻石
        /// </summary>
        public bool GetDiamondToday
        {
            set
            {
                // The key is the bare date string, so the flag reads false again once the day
                // changes.
                PlayerPrefs.SetInt(DateTime.Today.ToString(), value ? 1 : 0);
            }
            get
            {
                return PlayerPrefs.GetInt(DateTime.Today.ToString(), 0) == 1;
            }
        }

        /// <summary>
        /// Name-keyed access to Resources assets. The lookup checks the cache first, then tries
        /// each AssetsPaths folder.
        /// </summary>
        public object this[string assetsName]
        {
            set
            {
                // Only the first value stored for a name is kept; later sets for an existing name
                // are ignored.
                if (!TotalResourcesDict.ContainsKey(assetsName))
                {
                    TotalResourcesDict[assetsName] = value;
                }
            }
            get
            {
                if (!TotalResourcesDict.ContainsKey(assetsName))
                {
                    // Example: this["fzzyjw"] tries "Entities/fzzyjw", then "UIForms/fzzyjw", and
                    // so on through "Fonts/fzzyjw", caching and returning the first non-null
                    // result.
                    for(int i = 0; i < AssetsPaths.Length; i++)
                    {
                        object obj = Resources.Load(AssetsPaths[i] + "/" + assetsName);
                        if(obj != null)
                        {
                            TotalResourcesDict[assetsName] = obj;
                            return obj;
                        }
                    }
                }
                else
                {
                    return TotalResourcesDict[assetsName];
                }

                // A miss is logged and not cached, so every later request for the same missing
                // name scans all folders again.
                Debug.LogError("没找到资源！" + assetsName);
                return null;
            }
        }

        /// <summary>
        /// Each read draws a new random delay between 180 and 300 seconds for the next UFO.
        /// </summary>
        private float UFOCDTime
        {
            get
            {
                return UnityEngine.Random.Range(180f, 300f);
            }
        }

        /// <summary>
        /// 大众抬头字体
        /// </summary>
        public Font ChineseSimplifiedFont
        {
            get
            {
                // Loaded lazily through the indexer; if the asset is missing or is not a Font, the
                // cache stays null and the next access tries again.
                if (m_chineseSimplifiedFont == null)
                {
                    m_chineseSimplifiedFont = this["fzzyjw"] as Font;
                }
                return m_chineseSimplifiedFont;
            }
        }

        /// <summary>
        /// 繁体字抬头字体
        /// </summary>
        public Font ChineseTraditionalFont
        {
            get
            {
                if(m_chineseTraditionalFont == null)
                {
                    m_chineseTraditionalFont = this["fzzyfw"] as Font;
                }

                return m_chineseTraditionalFont;
            }
        }

        /// <summary>
        /// True when any one of these seven forms is on screen. The boss countdown waits on this,
        /// and the UFO loop uses it to decide whether to call CloseAllUIForm.
        /// </summary>
        public bool OtherUIIsOpen
        {
            get
            {
                if (SuperMineResultUIForm.Instance != null && SuperMineResultUIForm.Instance.m_tfPanel.gameObject.activeSelf)
                {
                    return true;
                }
                if(GetUIForm.Current != null && GetUIForm.Current.gameObject.activeSelf)
                {
                    return true;
                }
                if(Get1UIForm.Current != null && Get1UIForm.Current.gameObject.activeSelf)
                {
                    return true;
                }
                if (UpCarUIForm.Current != null && UpCarUIForm.Current.gameObject.activeSelf)
                {
                    return true;
                }
                if (TurntableUIForm.Current != null && TurntableUIForm.Current.gameObject.activeSelf)
                {
                    return true;
                }
                if(NewCarUIForm.Current != null && NewCarUIForm.Current.isActiveAndEnabled)
                {
                    return true;
                }
                if(UFOUIForm.Instance != null && UFOUIForm.Instance.gameObject.activeSelf)
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// 当前Boss种类
        /// </summary>
        public int CurrentBoss
        {
            get;private set;
        }

        /// <summary>
        /// 进入Boss战场景倒计时
        /// </summary>
        public bool IsStartBossBattleCountDown
        {
            get;private set;
        }

        void Test()
        {
        }

        /// <summary>
        /// This property and IsShowTimePropTip read and write the same "IsUnlockTimeProp" key, so
        /// setting either one changes what the other returns.
        /// </summary>
        public int TimePropShowTipCount
        {
            set
            {
                PlayerPrefs.SetInt("IsUnlockTimeProp", value);
            }
            get
            {
                return PlayerPrefs.GetInt("IsUnlockTimeProp", 0);
            }
        }

        public int IsShowTimePropTip
        {
            set
            {
                PlayerPrefs.SetInt("IsUnlockTimeProp", value);
            }
            get
            {
                return PlayerPrefs.GetInt("IsUnlockTimeProp", 0);
            }
        }

        /// <summary>
        /// 是否解锁任务功能
        /// </summary>
        public bool IsUnlockTask
        {
            set
            {
                if (value)
                {
                    PlayerPrefs.SetInt("IsUnlockTask", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("IsUnlockTask", 0);
                }
            }
            get
            {
                return PlayerPrefs.GetInt("IsUnlockTask", 0) == 1;
            }
        }

        /// <summary>
        /// The four VersionList values are persisted strings; the literal given to GetString is
        /// returned until a value has been stored.
        /// </summary>
        public string VersionListLength
        {
            set
            {
                PlayerPrefs.SetString("VersionListLength", value);
            }
            get
            {
                return PlayerPrefs.GetString("VersionListLength", "3585");
            }
        }

        public string VersionListHashCode
        {
            set
            {
                PlayerPrefs.SetString("VersionListHashCode", value);
            }
            get
            {
                return PlayerPrefs.GetString("VersionListHashCode", "-1196114405");
            }
        }

        public string VersionListZipLength
        {
            set
            {
                PlayerPrefs.SetString("VersionListZipLength", value);
            }
            get
            {
                return PlayerPrefs.GetString("VersionListZipLength", "1845");
            }
        }

        public string VersionListZipHashCode
        {
            set
            {
                PlayerPrefs.SetString("VersionListZipHashCode", value);
            }
            get
            {
                return PlayerPrefs.GetString("VersionListZipHashCode", "2110987347");
            }
        }

        /// <summary>
        /// Caches the screen size into the static Width and Height after the base component
        /// initialises.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            Width = Screen.width;
            Height = Screen.height;
        }

        public void Start()
        {
        }

        /// <summary>
        /// Cuts at the last '.', so "icon.tar.gz" becomes "icon.tar"; a name without a dot is
        /// returned unchanged.
        /// </summary>
        public string RemoveAssetSuffix(string assetsName)
        {
            string assets = assetsName;

            if (assetsName.Contains("."))
            {
                for (int i = assetsName.Length - 1; i >= 0; i--)
                {
                    if (assetsName[i] == '.')
                    {
                        assets = assetsName.Substring(0, i);
                        break;
                    }
                }
            }
            return assets;
        }

        /// <summary>
        /// Keeps what follows the last '/' or '\\', so "Textures/ui\\icon.png" becomes "icon.png";
        /// a path with no separator is returned whole.
        /// </summary>
        public string GetAssetFromPath(string path)
        {
            string assetName = path;

            for (int i = assetName.Length - 1; i >= 0; i--)
            {
                if (assetName[i] == '\\' || assetName[i] == '/')
                {
                    assetName = assetName.Substring(i + 1);
                    break;
                }
            }

            return assetName;
        }

        /// <summary>
        /// Returns the text after the first '.' of the file name, so "icon.tar.gz" gives "tar.gz"
        /// (unlike RemoveAssetSuffix, which cuts at the last dot); it returns null when there is no
        /// dot.
        /// </summary>
        public string GetAssetSuffix(string path)
        {
            path = GetAssetFromPath(path);
            string suffix = null;
            if (path.Contains("."))
            {
                int pos = path.IndexOf('.');
                suffix = path.Substring(pos + 1);
            }
            return suffix;
        }

        /// <summary>
        /// Strips the folder and then the last suffix, so "UIForms/Main.prefab" becomes "Main".
        /// </summary>
        public string GetOnlyAssetsName(string path)
        {
            path = GetAssetFromPath(path);
            path = RemoveAssetSuffix(path);

            return path;
        }

        /// <summary>
        /// Builds a sprite that covers the whole texture, with its pivot at Vector2.zero, the
        /// bottom-left corner; it returns null for a null texture.
        /// </summary>
        public Sprite GetSpriteFromTexture2D(Texture2D t2d)
        {
            Sprite sprite = null;
            if (t2d != null)
            {
                sprite = Sprite.Create(t2d, new Rect(Vector2.zero, new Vector2(t2d.width, t2d.height)), Vector2.zero);
            }
            return sprite;
        }

        public Sprite GetSpriteFromAsset(object asset)
        {
            Sprite sprite = null;
            if (asset != null)
            {
                // This is a direct cast, so a non-null asset that is not a Texture2D throws
                // InvalidCastException instead of returning null.
                Texture2D t2d = (Texture2D)asset;
                if (t2d != null)
                {
                    sprite = Sprite.Create(t2d, new Rect(Vector2.zero, new Vector2(t2d.width, t2d.height)), Vector2.zero);
                }
            }
            return sprite;
        }

        /// <summary>
        /// Editor-only shortcuts: keys 1, 2 and 3 start boss battles One, Two and Three. They are
        /// ignored while in a boss scene or while an entry is already under way.
        /// </summary>
        private void Update()
        {
            if(!PlayerController.InBossScene && !BeginEnterBossBattleScene && Application.isEditor)
            {
                if(Input.GetKeyDown(KeyCode.Alpha1) && Application.isEditor)
                {
                    // Setting this before the call blocks repeated key presses; this class does
                    // not clear it again.
                    BeginEnterBossBattleScene = true;
                    PlayerController.CurrentPlayType = PlayType.One;

                    EnterBossBattleScene(GameWinUIForm.BossType.One);
                }

                if (Input.GetKeyDown(KeyCode.Alpha2) && Application.isEditor)
                {
                    BeginEnterBossBattleScene = true;
                    // Boss Two picks a random play type, while the other two shortcuts use fixed
                    // ones.
                    PlayerController.CurrentPlayType = UnityEngine.Random.value > 0.5f ? PlayType.One : PlayType.Two;

                    EnterBossBattleScene(GameWinUIForm.BossType.Two);
                }

                if (Input.GetKeyDown(KeyCode.Alpha3) && Application.isEditor)
                {
                    BeginEnterBossBattleScene = true;
                    PlayerController.CurrentPlayType = PlayType.Two;

                    EnterBossBattleScene(GameWinUIForm.BossType.Three);
                }
            }
        }

        /// <summary>
        /// 比较金币
        /// </summary>
        /// <param name="coin"></param>
        /// <param name="current"></param>
        /// <returns></returns>
        public bool CompareCoin(string coin,string current = null)
        {
            // Compares non-negative decimal strings and returns true when coin is at most current.
            // A null or empty coin counts as affordable.
            if (string.IsNullOrEmpty(coin)) return true;
            for (int i = 0; i < coin.Length; i++)
            {
                // Any non-digit in coin makes the comparison fail, which covers signs, spaces and
                // decimal points.
                if (coin[i] < '0' || coin[i] > '9' )
                {
                    return false;
                }
            }

            if(current == null)
            {
                // With no current value given, the player's saved coin string is used; it is
                // expected to contain only digits.
                current = ArchiveManager.Coin;
            }

            if (coin == current)
            {
                return true;
            }

            // The length shortcut assumes neither string has leading zeros. Example: "950" against
            // "1200" is shorter, so it returns true.
            if (coin.Length > current.Length)
            {
                return false;
            }
            if (coin.Length < current.Length)
            {
                return true;
            }

            // With equal lengths, the first differing digit decides. Example: "1250" against
            // "1200" differs at index 2 with 5 greater than 0, so it returns false.
            for (int i = 0; i < current.Length; i++)
            {
                if (int.Parse(coin[i].ToString()) > int.Parse(current[i].ToString()))
                {
                    return false;
                }
                if (int.Parse(coin[i].ToString()) < int.Parse(current[i].ToString()))
                {
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Records the boss type and fires a load event whose scene index and name depend on the
        /// type.
        /// </summary>
        public void EnterBossBattleScene(GameWinUIForm.BossType boss_type)
        {
            CurrentBossType = boss_type;
            switch (boss_type)
            {
                case GameWinUIForm.BossType.One:
                    GameEntry.Event.Fire(this, new LoadBossSceneEventSets(2, "Boss_0", LoadSceneStatus.BeginLoad, this));

                    break;
                case GameWinUIForm.BossType.Two:
                    GameEntry.Event.Fire(this, new LoadBossSceneEventSets(3, "Boss_1", LoadSceneStatus.BeginLoad, this));
                    break;
                case GameWinUIForm.BossType.Three:
                    GameEntry.Event.Fire(this, new LoadBossSceneEventSets(4, "Boss_2", LoadSceneStatus.BeginLoad, this));
                    break;
                // None fires no load event, but execution still falls through to show the boss
                // tip.
                case GameWinUIForm.BossType.None:
                    break;
            }

            // MainUIForm.Current must already exist, because it is used without a null check.
            MainUIForm.Current.ShowBossCommingTip();
        }

        /// <summary>
        /// The coroutine is restarted by name, because StopCoroutine with a string only stops
        /// coroutines that were started with that string. Restarting keeps
        /// BossBattleSceneCountTime, so any remaining time carries over.
        /// </summary>
        public void StartCountDown()
        {
            StopCoroutine("BossBattleCountDown");
            StartCoroutine("BossBattleCountDown");
            IsStartBossBattleCountDown = true;
        }

        public void StopCountDown()
        {
        }

        /// <summary>
        /// Restarts the UFO loop by name. Each start draws a fresh delay, and IsStartExcuteUFO
        /// records that the loop is running.
        /// </summary>
        public void StartExcuteUFO()
        {
            StopCoroutine("ExcuteUFO");
            StartCoroutine("ExcuteUFO");

            IsStartExcuteUFO = true;
        }

        public void StopExcuteUFO()
        {
            StopCoroutine("ExcuteUFO");

            IsStartExcuteUFO = false;
        }

        /// <summary>
        /// Counts m_ufoCD down by frame time and asks UFOEnter to start a 20-second countdown each
        /// time it reaches zero, then draws the next delay.
        /// </summary>
        IEnumerator ExcuteUFO()
        {
            m_ufoCD = UFOCDTime;

            while (true)
            {
                // The timer freezes, without losing remaining time, during guides, while a boss
                // battle is executing, before the top car reaches level 8 and inside boss scenes.
                if (SuperMineGuideTip.IsGuide || GuideManager.instance.IsGuiding || ExcuteBossBattle || ArchiveManager.CarCurrentMaxLv < 8 || PlayerController.InBossScene)
                {
                    yield return 0;
                    continue;
                }
                // Waits out an open UFO or VIP form. When the wait ends, the frame goes on to
                // subtract time without checking the conditions above again.
                while(UFOUIForm.Instance != null && UFOUIForm.Instance.isActiveAndEnabled ||(VIPUIForm.Current!=null && VIPUIForm.Current.isActiveAndEnabled))
                {
                    yield return 0;
                }
                m_ufoCD -= Time.deltaTime;
                if (m_ufoCD <= 0)
                {
                    // Other forms are closed first so the UFO does not appear behind them, and the
                    // next delay is drawn before the new UFO countdown starts.
                    if (OtherUIIsOpen)
                    {
                        CloseAllUIForm();
                    }
                    m_ufoCD = UFOCDTime;
                    UFOEnter.Instance.StartCountDown(20);
                }

                yield return 0;
            }
        }

        /// <summary>
        /// Runs every frame, keeping BossBattleSceneCountTime topped up and starting a random boss
        /// battle when it runs out.
        /// </summary>
        IEnumerator BossBattleCountDown()
        {
            if (Singleton<BaseSystem>.Instance != null && Singleton<BaseSystem>.Instance.bossRefreshTime != null)
            {
                foreach (int value in Singleton<BaseSystem>.Instance.bossRefreshTime)
                {

                }
            }

            while (true)
            {
                // A new delay is drawn only when bossRefreshTime has exactly two entries, used as
                // the low and high bounds; otherwise the time stays at zero or below.
                if(BossBattleSceneCountTime <= 0 && Singleton<BaseSystem>.Instance != null && Singleton<BaseSystem>.Instance.bossRefreshTime != null &&Singleton<BaseSystem>.Instance.bossRefreshTime.Count == 2)
                {
                    BossBattleSceneCountTime = UnityEngine.Random.Range(Singleton<BaseSystem>.Instance.bossRefreshTime[0], Singleton<BaseSystem>.Instance.bossRefreshTime[1]);
                    Debug.Log(string.Format("设置进入Boss战场景时间：{0}", BossBattleSceneCountTime));
                }
                // Freezes the countdown during guides, a pending UFO entry, before the top car
                // reaches level 5, while another form is open, during super mining, inside a boss
                // scene, or while the app is unfocused or paused.
                while (SuperMineGuideTip.IsGuide || (UFOEnter.Instance != null &&UFOEnter.Instance.ExcuteUFOEnterCD) || ArchiveManager.CarCurrentMaxLv < 5  || OtherUIIsOpen || EnableSuperMine || PlayerController.InBossScene || !GameEntry.MyHotFixComponent.IsFocus || GameEntry.MyHotFixComponent.IsPause || GuideManager.instance.IsGuiding)
                {
                    yield return 0;
                }

                // The subtraction runs before the other checks, so time is spent even when no
                // bosses are loaded. If the time runs out with no bosses, the top of the loop
                // draws a new delay.
                if ((BossBattleSceneCountTime -= Time.deltaTime) <= 0 && Singleton<BaseSystem>.Instance.EnemyBosses != null && Singleton<BaseSystem>.Instance.EnemyBosses.Count > 0 && !GuideManager.instance.IsGuiding)
                {
                    CloseAllUIForm();
                    ExcuteBossBattle = true;

                    // The integer form of Random.Range excludes its upper bound, so the draw is 1
                    // through EnemyBosses.Count. The later cast to BossType relies on those
                    // numbers lining up with One, Two and Three.
                    CurrentBoss = UnityEngine.Random.Range(1, Singleton<BaseSystem>.Instance.EnemyBosses.Count + 1);

                    // Boss 1 forces play type One and boss 3 forces Two; any other boss keeps the
                    // current play type.
                    if (CurrentBoss == 1)
                    {
                        PlayerController.CurrentPlayType = PlayType.One;
                    }

                    if (CurrentBoss == 3)
                    {
                        PlayerController.CurrentPlayType = PlayType.Two;
                    }

                    EnterBossBattleScene((GameWinUIForm.BossType)CurrentBoss);

                    // The 10-second pause stops a second trigger while the scene loads. After it,
                    // the spent time gets a fresh draw at the top of the loop.
                    yield return new WaitForSeconds(10);
                }

                yield return 0;
            }
        }

        /// <summary>
        /// Closes each listed form only when it exists and is active, so calling this with nothing
        /// open does nothing.
        /// </summary>
        public void CloseAllUIForm()
        {
            if (NewCarUIForm.Current!= null && NewCarUIForm.Current.isActiveAndEnabled)
            {
                NewCarUIForm.Current.CloseUIForm();
            }

            if (GetUIForm.Current != null && GetUIForm.Current.isActiveAndEnabled)
            {
                GetUIForm.Current.CloseUIForm();
            }

            if (Get1UIForm.Current != null && Get1UIForm.Current.isActiveAndEnabled)
            {
                Get1UIForm.Current.CloseUIForm();
            }

            if (BackUIForm.Current != null && BackUIForm.Current.isActiveAndEnabled)
            {
                BackUIForm.Current.CloseUIForm();
            }

            if (SetUIForm.Current != null && SetUIForm.Current.isActiveAndEnabled)
            {
                SetUIForm.Current.CloseUIForm();
            }

            if (SignUIForm.Current != null && SignUIForm.Current.isActiveAndEnabled)
            {
                SignUIForm.Current.CloseUIForm();
            }

            if (UpCarUIForm.Current != null && UpCarUIForm.Current.isActiveAndEnabled)
            {
                UpCarUIForm.Current.CloseUIForm();
            }

            if (UpgraderUIForm.Current != null && UpgraderUIForm.Current.isActiveAndEnabled)
            {
                UpgraderUIForm.Current.CloseUIForm();
            }

            if (TaskUIForm.Current != null && TaskUIForm.Current.isActiveAndEnabled)
            {
                TaskUIForm.Current.CloseUIForm();
            }

            if (VIPUIForm.Current != null && VIPUIForm.Current.isActiveAndEnabled)
            {
                VIPUIForm.Current.CloseUIForm();
            }

            if (BaseViewUIForm.Current != null && BaseViewUIForm.Current.isActiveAndEnabled)
            {
                BaseViewUIForm.Current.CloseUIForm();
            }

            if (PropUIForm.Current != null && PropUIForm.Current.isActiveAndEnabled)
            {
                PropUIForm.Current.CloseUIForm();
            }

            if (ShopUIForm.Current != null && ShopUIForm.Current.isActiveAndEnabled)
            {
                ShopUIForm.Current.CloseUIForm();
            }

            if (SetUIForm.Current != null && SetUIForm.Current.isActiveAndEnabled)
            {
                SetUIForm.Current.CloseUIForm();
            }

            if (IllustrationUIForm.Current != null && IllustrationUIForm.Current.isActiveAndEnabled)
            {
                IllustrationUIForm.Current.CloseUIForm();
            }

            // The super-mine result panel is hidden through its own setter, using "0" and 0 as its
            // reset arguments, instead of CloseUIForm.
            if(SuperMineResultUIForm.Instance != null && SuperMineResultUIForm.Instance.IsShow)
            {
                SuperMineResultUIForm.Instance.SetSuperMineResultPanel(false, "0", 0);
            }
        }

        /// <summary>
        /// 播放插页广告
        /// </summary>
        public bool TryOpenInterstitialAdmob(GameObject go)
        {
            Debug.Log(string.Format("尝试播放插页广告：{0}", TriggerUIAdmobCD));
            // VIP subscribers never get these ads, and none show while either guide is running.
            if (GameEntry.MyIAPComponent.HasSubscriptionVIP || GuideManager.instance.IsGuiding || SuperMineGuideTip.IsGuide)
            {
                return false;
            }
            // An ad is possible only after the timer has set TriggerUIAdmobCD. The flag is not
            // cleared here, so a failed chance roll leaves it set and the next call rolls again.
            if (TriggerUIAdmobCD)
            {
                if (UnityEngine.Random.value < UIInterstitialAdmobChance)
                {
                    GameEntry.MyAdmobComponent.OnClickedTriggerUIInterstitialAdmobButton(go);
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Restarts the ad-interval timer by name, which resets the remaining time to the full
        /// interval.
        /// </summary>
        public void StartExcuteTriggerUIInterstitialAdmob()
        {
            StopCoroutine("ExcuteTriggerUIInterstitialAdmob");
            StartCoroutine("ExcuteTriggerUIInterstitialAdmob");
        }

        IEnumerator ExcuteTriggerUIInterstitialAdmob()
        {
            CurrentTrigerUIInterstitialAdmobCDTime = TrigerUIInterstitialAdmobCDTime;

            while (true)
            {
                // The timer is paused while the flag is already set, during the super-mine guide,
                // and while the app is unfocused or paused. As a result, at most one grant is
                // pending at a time.
                if (SuperMineGuideTip.IsGuide || TriggerUIAdmobCD || !GameEntry.MyHotFixComponent.IsFocus ||(GameEntry.MyHotFixComponent.IsPause))
                {
                    yield return 0;
                    continue;
                }
                // Example: with the default 300, five minutes of focused, unpaused, guide-free
                // play sets TriggerUIAdmobCD and reloads the full interval.
                if ((CurrentTrigerUIInterstitialAdmobCDTime -= Time.deltaTime) <= 0)
                {
                    CurrentTrigerUIInterstitialAdmobCDTime = TrigerUIInterstitialAdmobCDTime;
                    TriggerUIAdmobCD = true;
                }

                yield return 0;
            }
        }

        /// <summary>
        /// Formats seconds as hh:mm:ss with fractions truncated. Example: 3725.5 gives 1 hour, then
        /// (3725.5 − 3600) / 60 = 2 minutes, then 5 seconds, so "01:02:05".
        /// </summary>
        public string GetHMSTime(float second)
        {
            string hh = "00";
            string mm = "00";
            string ss = "00";

            int hhValue = 0;
            int mmValue = 0;
            int ssValue = 0;
            if (second >= 3600)
            {
                hhValue = (int)(second / 60 / 60);
                if (hhValue * 60 * 60 < second)
                {
                    mmValue = (int)((second - hhValue * 60 * 60) / 60);

                    if (mmValue * 60 + hhValue * 60 * 60 < second)
                    {
                        ssValue = (int)(second - (mmValue * 60 + hhValue * 60 * 60));
                    }
                }
            }
            else if (second >= 60)
            {
                mmValue = (int)(second / 60);

                if (mmValue * 60 < second)
                {
                    ssValue = (int)(second - mmValue * 60);
                }
            }
            else
            {
                ssValue = (int)second;
            }

            hh = hhValue.ToString("0");
            mm = mmValue.ToString("0");
            ss = ssValue.ToString("0");

            // Single digits get one leading zero; values of 100 hours or more produce three hour
            // digits.
            if (hhValue < 10)
            {
                hh = "0" + hh;
            }
            if (mmValue < 10)
            {
                mm = "0" + mm;
            }
            if (ssValue < 10)
            {
                ss = "0" + ss;
            }

            return hh + ":" + mm + ":" + ss;
        }

        /// <summary>
        /// Writes the current and next ProductRatio technology rates into the two ref arguments,
        /// scaled by 10000 as in CurrentSuperMineIncomeCount; a buff of 12000 becomes 1.2.
        /// </summary>
        public void GetIncomeInfo(ref double startValue,ref double endValue)
        {
            var technologySets = Singleton<TechnologySystem>.Instance.TechnologySets;

            var nextTechnologySets = Singleton<TechnologySystem>.Instance.NextTechnologySets;

            TechnologyNode techNode = technologySets[TechnologyType.ProductRatio];

            TechnologyNode techNextNode = nextTechnologySets[TechnologyType.ProductRatio];

            startValue = techNode.techNodeData.Buff / 10000.0;

            endValue = techNextNode.techNodeData.Buff / 10000.0;
        }

        /// <summary>
        /// 增加X2速度计时
        /// </summary>
        /// <param name="time"></param>
        public void AddX2SpeedeCountDonwTime(float time)
        {
            // Adds to the persisted remaining time, and the total is set to the new remaining
            // time, not to the sum of all grants.
            DoubleSpeedCountDownTime += time;
            GameEntry.OtherData.DoubleSpeedCountTotalDownTime = DoubleSpeedCountDownTime;
            // A true DoubleSpeedTimeEnd means no countdown is running yet. In that case the base
            // system's countdown is started and today's speed-prop count rises, which also sends
            // its analytics event.
            if (DoubleSpeedTimeEnd)
            {
                Singleton<BaseSystem>.Instance.StartExcuteDoubleSpeedCountdown();
                SpeedPropCount++;
            }
        }

        /// <summary>
        /// 增加X3收益计时
        /// </summary>
        /// <param name="time"></param>
        public void AddX3IncomeCountDonwTime(float time)
        {
            // Same flow as AddX2SpeedeCountDonwTime, for the income countdown and today's
            // income-prop count.
            DoubleIncomeCountDownTime += time;
            GameEntry.OtherData.DoubleIncomeTotalCountDownTime = DoubleIncomeCountDownTime;
            if (DoubleIncomeTimeEnd)
            {
                Singleton<BaseSystem>.Instance.StartExcuteThreeIncomeCountdown();
                IncomePropCount++;
            }
        }

        /// <summary>
        /// 开启双倍加速倒计时(电视)
        /// </summary>
        public void StartCountDown(float time,bool start)
        {
            // The time is added even when start is false, so a later call with start set to true
            // drains the combined amount.
            DoubleSpeedCountDownTime += time;
            StopCoroutine("ExcuteTurntableDoubleSpeed");
            if (start)
            {
                StartCoroutine("ExcuteTurntableDoubleSpeed");
            }
        }

        /// <summary>
        /// Drains the persisted double-speed time frame by frame and writes PlayerPrefs on every
        /// step. The last step can go below zero, which the getter later clamps to 0.
        /// </summary>
        IEnumerator ExcuteTurntableDoubleSpeed()
        {
            while (DoubleSpeedCountDownTime > 0)
            {
                DoubleSpeedCountDownTime -= Time.deltaTime;
                yield return 0;
            }
        }

        /// <summary>
        /// Multiplies the top car's income by the given whole number through GetTimeIncome.
        /// </summary>
        public string GetMaxCarIncome(int time)
        {
            return GetTimeIncome(GetMaxCarIncome(), time);
        }

        /// <summary>
        /// BigInteger.Parse needs a plain integer string and throws a FormatException otherwise.
        /// Example: "1500" with 60 gives "90000".
        /// </summary>
        public string GetTimeIncome(string icome,int time)
        {
            System.Numerics.BigInteger big = System.Numerics.BigInteger.Parse(icome);
            System.Numerics.BigInteger timeBig = new System.Numerics.BigInteger(time);
            big *= timeBig;
            return big.ToString();
        }

        /// <summary>
        /// Car levels start at 1, so the top level's car sits at index CarCurrentMaxLv − 1. Its
        /// income and unit are converted by Unit2String and passed to CalculatorUtil.Addtion
        /// together with "0".
        /// </summary>
        public string GetMaxCarIncome()
        {
            return CalculatorUtil.Addtion("0", Unit2String.UnitToString(GameControl.Instance.cars[ArchiveManager.CarCurrentMaxLv - 1].Income, Unit2String.UType(GameControl.Instance.cars[ArchiveManager.CarCurrentMaxLv - 1].IncomeUnit)));
        }
    }
}

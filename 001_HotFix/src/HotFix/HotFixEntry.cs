/*
 * Hot-update entry whose methods mirror Unity lifecycle callbacks and take frame times as
 * arguments. Start configures the main project, creates the ad, reward and purchase managers, then
 * builds an FSM manager and a procedure manager that begins at ProcedureHotfixEntry. Update ticks
 * that FSM and OnDestroy shuts both down. Focus and pause changes are forwarded to the ad
 * managers' OnFocus hooks and to MyTapDB.
 */
using GameFramework;
using GameFramework.DataTable;
using GameFramework.Localization;
using GameFramework.Resource;

using UnityEngine;
using UnityGameFramework.Runtime;
using GameMain;
namespace HotFix
{
    public class HotFixEntry
    {
        private FsmManager m_FsmManager = null;
        private ProcedureManager m_ProcedureManager = null;

        //==```````````````在此声明HotFix资源管理器对象实例```````````````==
        public GoogleAdmobHotFix m_googleAdmobHotFix;
        public IAPHotFix m_iapHotFix;
        public ExcuteAdmobReward m_excuteAdmobReward;
        public FaceBookAdmobHotFix m_facebookAdmobHotFix;
        //==```````````````在此声明HotFix资源管理器对象实例```````````````==

        /// <summary>
        /// 热更新层Awake!
        /// </summary>
        public void Awake()
        {
            Debug.Log("热更新入口   Awake");
        }
        public void OnEnable()
        {
            Debug.Log("热更新入口   OnEnable");
        }

        /// <summary>
        /// 热更新层Start!
        /// </summary>
        public void Start()
        {
            Debug.LogError("热更新层启动!  Start");

            // Runs first, so the ad network type and analytics are set before the ad managers
            // below subscribe and preload.
            InitiaUnityMainProject();

            //==```````````````在此实例化HotFix资源管理器对象，同时对流程管理器进行初始化````````````````==
            m_googleAdmobHotFix = new GoogleAdmobHotFix();
            m_facebookAdmobHotFix = new FaceBookAdmobHotFix();
            m_excuteAdmobReward = new ExcuteAdmobReward();
            m_iapHotFix = new IAPHotFix();

            m_FsmManager = new FsmManager();

            m_ProcedureManager = new ProcedureManager();
            // The procedure manager runs on m_FsmManager, so that object must exist before this
            // call. The three procedures given here are the states it can switch between.
            m_ProcedureManager.Initialize(m_FsmManager, new ProcedureHotfixEntry(), new ProcedureChangeScene(), new ProcedureHotfixTest());
            m_ProcedureManager.StartProcedure<ProcedureHotfixEntry>();
            //==```````````````在此实例化HotFix资源管理器对象，同时对流程管理器进行初始化````````````````==
        }

        /// <summary>
        /// Start must have run first, because m_FsmManager is null until then.
        /// </summary>
        public void Update(float elapseSeconds, float realElapseSeconds)
        {
            m_FsmManager.Update(elapseSeconds, realElapseSeconds);
        }

        public void LateUpdate(float elapseSeconds, float realElapseSeconds)
        {

        }

        public void FixedUpdate(float fixedDeltaTime, float fixedUnscaledDeltaTime)
        {

        }
        public void OnDisable()
        {

        }

        public void OnDestroy()
        {
            ShutDown();
        }

        public void OnApplicationFocus(bool focus)
        {

            // Both hooks fire on every focus change, gained or lost, before the focus value is
            // checked. Each hook sets itself to null, so one shown video causes one reload.
            m_googleAdmobHotFix?.OnFocus?.Invoke();
            m_facebookAdmobHotFix?.OnFocus?.Invoke();
            if (focus)
            {

            }
        }

        public void OnApplicationPause(bool pause)
        {
            if (pause)
            {
                GameMain.GameEntry.MyTapDB.OnStop();
            }
            else
            {
                GameMain.GameEntry.MyTapDB.OnResume();
            }
        }
        public void OnApplicationQuit()
        {
        }
        public void ShutDown()
        {
            // The procedure manager is shut down before the FSM manager it was initialized with.
            m_ProcedureManager.Shutdown();
            m_FsmManager.Shutdown();
        }

        /// <summary>
        /// Static, so a value other than Normal assigned before Start is pushed into
        /// MyAdmobComponent instead of being read from it.
        /// </summary>
        public static CurrentAdmobType m_admobType = CurrentAdmobType.Normal;

        public void InitiaUnityMainProject()
        {
            ProcedurePreloadAllAssetsBundle.NeedLoadResourcesCount = 491;
            // Left at Normal, the network chosen in the AdmobComponent's inspector is kept and
            // taken here, so the reward handlers switch on the same network.
            if (m_admobType == CurrentAdmobType.Normal)
            {
                m_admobType = GameMain.GameEntry.MyAdmobComponent.AdmobType;
            }
            GameMain.GameEntry.MyAdmobComponent.AdmobType = m_admobType;

            // In the editor this block is skipped: no analytics start, no user or level setup, and
            // no share links are set.
            if (!Application.isEditor)
            {
                GameMain.GameEntry.MyAppsFlyer.Initia();
                GameMain.GameEntry.MyTapDB.OnStart("YOUR_TAPDB_APP_ID", "IdleGalaxyMider", Application.version, true);
                GameMain.GameEntry.MyTapDB.SetUser(GameMain.GameEntry.MyTapDB.GetSerial, TGTUserType.TGTUserType_Normal, TGTUserSex.TGTUserSex_Unknown, 30, GameMain.GameEntry.MyTapDB.GetSerial);
                GameMain.GameEntry.MyTapDB.SetLevel(Singleton<BaseSystem>.Instance.currentBaseLv);

                GameMain.GameEntry.MyFaceBookComponent.AndroidShareURL = "https://play.google.com/store/apps/details?id=com.midevan.mars";
                GameMain.GameEntry.MyFaceBookComponent.IOSShareURL = "https://www.baidu.com/";
            }
        }
    }
}

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityGameFramework.Runtime;

namespace GameMain
{
    /// <summary>
    /// Entry to the framework and the game's own components. It sits on the launcher's framework
    /// root ("GameFramework"); each static property is filled, when first read, from the component
    /// on that root or its children, and looked up again once that component is gone.
    /// </summary>
    public class GameEntry : MonoBehaviour
    {
        private static GameEntry s_Instance;

        private static BaseComponent s_Base;
        private static EventComponent s_Event;
        private static ResourceComponent s_Resource;
        private static SoundComponent s_Sound;
        private static EntityComponent s_Entity;
        private static DataTableComponent s_DataTable;
        private static OtherFrameWorkDataComponent s_OtherData;
        private static HotFixComponent s_MyHotFixComponent;
        private static AdmobComponent s_MyAdmobComponent;
        private static GoogleAdmobComponent s_MyGoogleAdmobComponent;
        private static FaceBookComponent s_MyFaceBookComponent;
        private static AppsFlyerComponent s_MyAppsFlyer;
        private static TapDBComponent s_MyTapDB;
        private static IAPComponent s_MyIAPComponent;

        public static BaseComponent Base { get { return Find(ref s_Base); } }
        public static EventComponent Event { get { return Find(ref s_Event); } }
        public static ResourceComponent Resource { get { return Find(ref s_Resource); } }
        public static SoundComponent Sound { get { return Find(ref s_Sound); } }
        public static EntityComponent Entity { get { return Find(ref s_Entity); } }
        public static DataTableComponent DataTable { get { return Find(ref s_DataTable); } }
        public static OtherFrameWorkDataComponent OtherData { get { return Find(ref s_OtherData); } }
        public static HotFixComponent MyHotFixComponent { get { return Find(ref s_MyHotFixComponent); } }
        public static AdmobComponent MyAdmobComponent { get { return Find(ref s_MyAdmobComponent); } }
        public static GoogleAdmobComponent MyGoogleAdmobComponent { get { return Find(ref s_MyGoogleAdmobComponent); } }
        public static FaceBookComponent MyFaceBookComponent { get { return Find(ref s_MyFaceBookComponent); } }
        public static AppsFlyerComponent MyAppsFlyer { get { return Find(ref s_MyAppsFlyer); } }
        public static TapDBComponent MyTapDB { get { return Find(ref s_MyTapDB); } }
        public static IAPComponent MyIAPComponent { get { return Find(ref s_MyIAPComponent); } }

        void Awake()
        {
            s_Instance = this;
        }

        void OnDestroy()
        {
            if (s_Instance == this)
            {
                s_Instance = null;
            }
        }

        /// <summary>
        /// Shuts the framework down by destroying its root, then restarts from the first scene or
        /// quits as the type says.
        /// </summary>
        public static void Shutdown(ShutdownType shutdownType)
        {
            Log.Info("Shutdown Game Framework ({0})...", shutdownType);
            if (s_Instance != null)
            {
                Destroy(s_Instance.gameObject);
                s_Instance = null;
            }
            if (shutdownType == ShutdownType.Restart)
            {
                SceneManager.LoadScene(0);
            }
            else if (shutdownType == ShutdownType.Quit)
            {
                Application.Quit();
            }
        }

        /// <summary>
        /// The cached component, or, when it is missing or destroyed, the one now under the root.
        /// The root is also found before its GameEntry woke up, for components that wake first.
        /// </summary>
        private static T Find<T>(ref T component) where T : Component
        {
            if (component == null)
            {
                if (s_Instance == null)
                {
                    s_Instance = FindObjectOfType<GameEntry>();
                }
                if (s_Instance != null)
                {
                    component = s_Instance.GetComponentInChildren<T>();
                }
            }
            return component;
        }
    }
}

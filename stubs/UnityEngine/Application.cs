// Stand-in for Unity's Application (engine stand-in): editor play mode on a LAN unless the host sets the device's
// network; paths set by the host.
using System;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        French = 14,
        German = 15,
        Japanese = 22,
        Korean = 23,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }

    public static class Application
    {
        internal static string s_DataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "Assets").Replace('\\', '/');
        /// <summary>
        /// Under the system temp folder here; Unity picks a per-company, per-product folder for
        /// persistentDataPath.
        /// </summary>
        internal static string s_PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "UnityStandIn").Replace('\\', '/');
        internal static NetworkReachability s_InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Fixed values here, like platform, version, productName and systemLanguage below; Unity
        /// reports the real ones.
        /// </summary>
        public static bool isEditor
        {
            get { return true; }
        }

        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.WindowsEditor; }
        }

        public static string version
        {
            get { return "1.0"; }
        }

        public static string productName
        {
            get { return "IdleGalaxyMider"; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.English; }
        }

        public static string dataPath
        {
            get { return s_DataPath; }
        }

        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
        }

        public static string streamingAssetsPath
        {
            get { return s_DataPath + "/StreamingAssets"; }
        }

        public static NetworkReachability internetReachability
        {
            get { return s_InternetReachability; }
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit()");
        }

        public static void OpenURL(string url)
        {
            // Only logs; Unity opens the URL.
            Debug.Log("Application.OpenURL(" + url + ")");
        }

        public static void LoadLevel(string name)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        }
    }
}

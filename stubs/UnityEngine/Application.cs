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
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum SystemLanguage
    {
        Afrikaans = 0,
        Arabic = 1,
        Basque = 2,
        Belarusian = 3,
        Bulgarian = 4,
        Catalan = 5,
        Chinese = 6,
        Czech = 7,
        Danish = 8,
        Dutch = 9,
        English = 10,
        Estonian = 11,
        Faroese = 12,
        Finnish = 13,
        French = 14,
        German = 15,
        Greek = 16,
        Hebrew = 17,
        Icelandic = 19,
        Indonesian = 20,
        Italian = 21,
        Japanese = 22,
        Korean = 23,
        Latvian = 24,
        Lithuanian = 25,
        Norwegian = 26,
        Polish = 27,
        Portuguese = 28,
        Romanian = 29,
        Russian = 30,
        SerboCroatian = 31,
        Slovak = 32,
        Slovenian = 33,
        Spanish = 34,
        Swedish = 35,
        Thai = 36,
        Turkish = 37,
        Ukrainian = 38,
        Vietnamese = 39,
        ChineseSimplified = 40,
        ChineseTraditional = 41,
        Unknown = 42,
        Hungarian = 18
    }

    public static class Application
    {
        internal static string s_DataPath = System.IO.Path.Combine(Environment.CurrentDirectory, "Assets").Replace('\\', '/');
        internal static string s_PersistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "UnityStandIn").Replace('\\', '/');
        internal static NetworkReachability s_InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static bool isEditor
        {
            get { return true; }
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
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

        public static string identifier
        {
            get { return "com.standin.idlegalaxymider"; }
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

        public static string temporaryCachePath
        {
            get { return s_PersistentDataPath + "/Temp"; }
        }

        public static NetworkReachability internetReachability
        {
            get { return s_InternetReachability; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit()");
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL(" + url + ")");
        }

        public static void LoadLevel(string name)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(name);
        }

        public static void LoadLevel(int index)
        {
            UnityEngine.SceneManagement.SceneManager.LoadScene(index);
        }
    }
}

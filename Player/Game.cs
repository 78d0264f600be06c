// The Player's game host: builds the launcher scene and the main scene as their scene files would, steps
// frames of a fixed length and carries out the console commands (wait, click, drag, key, show, set, quit).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GameMain;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace Player
{
    public static class Game
    {
        /// <summary>The length of one frame in game time.</summary>
        public const float FrameTime = 1f / 30f;

        public static bool Quitted { get; private set; }

        /// <summary>The folder that holds 002_GameMain (found upward from the program's or the current folder).</summary>
        public static string ProjectRoot
        {
            get
            {
                return FindUp(AppContext.BaseDirectory) ?? FindUp(Directory.GetCurrentDirectory());
            }
        }

        private static string FindUp(string dir)
        {
            while (dir != null && !Directory.Exists(Path.Combine(dir, "002_GameMain")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return dir;
        }

        /// <summary>
        /// Starts the game on a data folder: the working folder, engine paths, the scene builders, then the launcher
        /// scene. The options stand in for what the build or the device sets, each as it is without the option:
        /// --admob NETWORK (the ad network the hot-fix build is made with; Normal), --screen WxH (the
        /// device's screen; 1080x1920), --update-server DIR (resources update from that folder, standing in for
        /// the update server, and the build is made without editor resource mode; none), --network
        /// wifi|carrier|none (the device's network; wifi).
        /// </summary>
        public static void Start(string dataFolder, params string[] options)
        {
            Quitted = false;
            EngineHost.Reset();
            HotFix.HotFixEntry.m_admobType = CurrentAdmobType.Normal;
            Screen.SetResolution(1080, 1920, true);
            Scenes.UpdateServer = null;
            EngineHost.SetInternetReachability(NetworkReachability.ReachableViaLocalAreaNetwork);
            for (int i = 0; i + 1 < options.Length; i++)
            {
                switch (options[i])
                {
                    case "--admob":
                        HotFix.HotFixEntry.m_admobType = (CurrentAdmobType)Enum.Parse(typeof(CurrentAdmobType), options[i + 1]);
                        break;
                    case "--screen":
                        string[] size = options[i + 1].Split('x');
                        Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), true);
                        break;
                    case "--update-server":
                        Scenes.UpdateServer = Path.GetFullPath(options[i + 1]);
                        break;
                    case "--network":
                        EngineHost.SetInternetReachability(options[i + 1] == "none" ? NetworkReachability.NotReachable
                            : options[i + 1] == "carrier" ? NetworkReachability.ReachableViaCarrierDataNetwork
                            : NetworkReachability.ReachableViaLocalAreaNetwork);
                        break;
                }
            }
            Directory.CreateDirectory(dataFolder);
            // Unity's editor runs the game in the Unity project's folder (the one holding Assets).
            string project = Path.Combine(ProjectRoot, "002_GameMain");
            Directory.SetCurrentDirectory(project);
            EngineHost.SetPaths(Path.Combine(project, "Assets"), dataFolder);
            Scenes.Register();
            Scenes.BuildLauncher();
        }

        /// <summary>Steps game time in frames of FrameTime.</summary>
        public static void Wait(float seconds)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames; i++)
            {
                EngineHost.Step(FrameTime);
            }
        }

        /// <summary>
        /// Sets a public field of a component on an active object, as Unity's inspector does in play mode:
        /// "PATH Component.field VALUE" (bool, number, text or enum member).
        /// </summary>
        private static string Set(string arg)
        {
            string[] words = arg.Split(new[] { ' ' }, 3);
            string[] member = words[1].Split('.');
            GameObject go = GameObject.Find(words[0]);
            Component component = go == null ? null : go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == member[0]);
            if (component == null)
            {
                return "set: no " + member[0] + " on an active object at " + words[0];
            }
            FieldInfo field = component.GetType().GetField(member[1]);
            string value = words.Length > 2 ? words[2] : "";
            field.SetValue(component, field.FieldType.IsEnum ? Enum.Parse(field.FieldType, value)
                : Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
            return "";
        }

        /// <summary>
        /// Carries out one console command and returns what it prints.
        /// </summary>
        public static string Run(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                return "";
            }
            string arg = words.Length > 1 ? words[1].Trim() : null;
            try
            {
                switch (words[0])
                {
                    case "wait":
                        Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                        return "";
                    case "click":
                        return HostInput.Click(arg) ? "" : "click: no active object at " + arg;
                    case "drag":
                        string[] paths = arg.Split(' ');
                        return HostInput.Drag(paths[0], paths[1]) ? "" : "drag: no active object at " + arg;
                    case "key":
                        HostInput.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                        return "";
                    case "show":
                        return HostInput.Show(arg);
                    case "set":
                        return Set(arg);
                    case "quit":
                        EngineHost.ApplicationQuit();
                        Quitted = true;
                        return "";
                    default:
                        return "unknown command: " + words[0];
                }
            }
            catch (Exception e)
            {
                return "error: " + e.Message;
            }
        }
    }
}

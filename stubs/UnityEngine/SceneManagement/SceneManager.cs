// Stand-in for Unity's SceneManager (engine stand-in): scenes are builders the host registers by name.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Scene loading is queued and carried out by RunPendingLoads, which the host calls at the end
    /// of the frame. A Single load destroys every root and makes the new scene active, an additive
    /// load only builds its scene, and an unload destroys just that scene's roots.
    /// </summary>
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        private readonly string m_Name;

        internal Scene(string name)
        {
            m_Name = name ?? "";
        }

        public string name
        {
            get { return m_Name ?? ""; }
        }

        public override bool Equals(object other)
        {
            return other is Scene && ((Scene)other).name == name;
        }

        public override int GetHashCode()
        {
            return name.GetHashCode();
        }
    }

    public static class SceneManager
    {
        private sealed class Pending
        {
            public string Name;
            public LoadSceneMode Mode;
            public AsyncOperation Operation;
            public bool Unload;
        }

        private static readonly List<Pending> s_Pending = new List<Pending>();
        private static readonly List<string> s_Loaded = new List<string>();
        private static readonly List<string> s_BuildOrder = new List<string>();

        internal static void Clear()
        {
            s_Pending.Clear();
            s_Loaded.Clear();
            s_BuildOrder.Clear();
        }

        /// <summary>Scenes get build indexes in the order the host registers them.</summary>
        internal static void AddToBuild(string name)
        {
            if (!s_BuildOrder.Contains(name))
            {
                s_BuildOrder.Add(name);
            }
        }

        internal static bool IsLoaded(string name)
        {
            return s_Loaded.Contains(name);
        }

        public static Scene GetActiveScene()
        {
            return new Scene(EngineHost.s_ActiveScene);
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Queue(sceneName, mode, false);
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        }

        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex >= 0 && sceneBuildIndex < s_BuildOrder.Count)
            {
                LoadScene(s_BuildOrder[sceneBuildIndex], mode);
            }
            else
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded");
            }
        }

        /// <summary>A scene that is not loaded (or an empty name) is refused, as Unity refuses an invalid scene.</summary>
        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            if (!IsLoaded(sceneName))
            {
                throw new ArgumentException("Scene to unload is invalid");
            }
            return Queue(sceneName, LoadSceneMode.Additive, true);
        }

        private static AsyncOperation Queue(string name, LoadSceneMode mode, bool unload)
        {
            Pending p = new Pending();
            p.Name = name;
            p.Mode = mode;
            p.Unload = unload;
            p.Operation = new AsyncOperation();
            s_Pending.Add(p);
            return p.Operation;
        }

        /// <summary>Loads and unloads the scenes asked for during the frame (called at the end of each frame).</summary>
        internal static void RunPendingLoads()
        {
            foreach (Pending p in s_Pending.ToArray())
            {
                s_Pending.Remove(p);
                if (p.Unload)
                {
                    EngineHost.DestroySceneRoots(p.Name);
                    s_Loaded.Remove(p.Name);
                    p.Operation.Finish();
                    continue;
                }
                if (p.Mode == LoadSceneMode.Single)
                {
                    EngineHost.DestroySceneRoots(null);
                    s_Loaded.Clear();
                    EngineHost.s_ActiveScene = p.Name;
                }
                // A name with no builder still loads, as an empty scene, with only a warning.
                // Unity instead logs an error and loads nothing when the scene is not in the
                // build.
                if (!EngineHost.HasScene(p.Name))
                {
                    Debug.LogWarning("Scene '" + p.Name + "' has no builder: it is empty.");
                }
                s_Loaded.Add(p.Name);
                EngineHost.BuildScene(p.Name);
                p.Operation.Finish();
            }
        }
    }
}

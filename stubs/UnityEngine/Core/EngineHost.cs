// Stand-in for the Unity player loop (engine stand-in, host-facing): frames, life cycle, destroy, scenes, asset files.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal const string DontDestroyOnLoadScene = "DontDestroyOnLoad";

        private sealed class PendingDestroy
        {
            public Object Target;
            public double Time;
        }

        private static readonly List<Transform> s_Roots = new List<Transform>();
        private static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        private static readonly List<PendingDestroy> s_Destroys = new List<PendingDestroy>();
        private static readonly Dictionary<string, Action> s_SceneBuilders = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_Lifecycle = new Dictionary<(Type, string), MethodInfo>();
        private static float s_FixedAccumulator;

        internal static int s_Frame;
        internal static bool s_InEndOfFrame;
        internal static string s_ActiveScene = "";
        internal static string s_LoadingScene;

        /// <summary>While true, new GameObjects and their components are prefab assets: outside the scene, without life cycle.</summary>
        public static bool BuildingAsset { get; set; }

        /// <summary>Sets Application.dataPath (the project's Assets folder) and Application.persistentDataPath.</summary>
        public static void SetPaths(string dataPath, string persistentDataPath)
        {
            Application.s_DataPath = dataPath.Replace('\\', '/').TrimEnd('/');
            Application.s_PersistentDataPath = persistentDataPath.Replace('\\', '/').TrimEnd('/');
            PlayerPrefs.Unload();
            AssetFiles.ClearCache();
            SphereCollider.s_All.Clear();
        }

        /// <summary>Sets the device's network, which Application.internetReachability reports.</summary>
        public static void SetInternetReachability(NetworkReachability reachability)
        {
            Application.s_InternetReachability = reachability;
        }

        /// <summary>Registers the builder that creates the root objects of a scene when it is loaded.</summary>
        public static void RegisterScene(string name, Action build)
        {
            s_SceneBuilders[name] = build;
            UnityEngine.SceneManagement.SceneManager.AddToBuild(name);
        }

        /// <summary>Loads the asset a file holds, chosen by its extension (as Resources.Load does); null for a missing file.</summary>
        public static Object LoadAssetFile(string fullPath, Type type)
        {
            return AssetFiles.Load(fullPath, type ?? typeof(Object));
        }

        /// <summary>Runs one whole frame of deltaTime seconds.</summary>
        public static void Step(float deltaTime)
        {
            s_Frame++;
            Time.s_FrameCount++;
            Time.s_UnscaledDeltaTime = deltaTime;
            Time.s_DeltaTime = deltaTime * Time.timeScale;

            RunStarts();

            // Unity clamps Time.deltaTime to Time.maximumDeltaTime before it runs fixed steps.
            // This stub uses deltaTime as given and instead stops after 50 FixedUpdate calls in
            // one frame, then drops the time left over. With fixedDeltaTime 0.02, a 2-second step
            // runs 50 fixed updates, not the 100 that the time would call for.
            s_FixedAccumulator += Time.s_DeltaTime;
            int fixedSteps = 0;
            while (Time.fixedDeltaTime > 0f && s_FixedAccumulator >= Time.fixedDeltaTime && fixedSteps < 50)
            {
                s_FixedAccumulator -= Time.fixedDeltaTime;
                fixedSteps++;
                Time.s_InFixedUpdate = true;
                CallAll("FixedUpdate");
                Time.s_InFixedUpdate = false;
            }
            if (fixedSteps == 50)
            {
                s_FixedAccumulator = 0f;
            }

            CallAll("Update");
            Coroutines.Run(Coroutines.Phase.AfterUpdate);
            Invokes.Run();
            CallAll("LateUpdate");

            s_InEndOfFrame = true;
            Coroutines.Run(Coroutines.Phase.EndOfFrame);
            s_InEndOfFrame = false;

            // Unity carries out Destroy calls after the update loop and before rendering, so
            // objects destroyed in Update are already gone when WaitForEndOfFrame coroutines
            // resume. Here those objects are still in place during the end-of-frame coroutines
            // above and are destroyed only at this point.
            RunDestroys();
            UnityEngine.SceneManagement.SceneManager.RunPendingLoads();
            // Preferences are flushed here at the end of every frame, whereas Unity writes them to
            // disk when PlayerPrefs.Save is called or the application quits.
            PlayerPrefs.FlushIfDirty();

            Time.s_Time += Time.s_DeltaTime;
            Time.s_Realtime += deltaTime;
        }

        /// <summary>Sends OnApplicationQuit to every behaviour and saves PlayerPrefs.</summary>
        public static void ApplicationQuit()
        {
            // Only OnApplicationQuit is sent and every object stays alive. On quit, Unity goes on
            // to send OnDisable and OnDestroy as it unloads the scene.
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb != null && mb.m_Awoken)
                {
                    CallLifecycle(mb, "OnApplicationQuit");
                }
            }
            PlayerPrefs.Save();
        }

        /// <summary>Destroys every object and clears the engine's state (time, scenes, caches, PlayerPrefs in memory).</summary>
        public static void Reset()
        {
            foreach (Transform root in s_Roots.ToArray())
            {
                try
                {
                    DestroyNow(root.m_GameObject);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            s_Roots.Clear();
            s_Behaviours.Clear();
            s_Destroys.Clear();
            s_SceneBuilders.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            UnityEngine.SceneManagement.SceneManager.Clear();
            AssetFiles.ClearCache();
            SphereCollider.s_All.Clear();
            PlayerPrefs.Unload();
            BuildingAsset = false;
            s_Frame = 0;
            s_FixedAccumulator = 0f;
            s_ActiveScene = "";
            s_LoadingScene = null;
            Time.ResetClock();
        }

        /// <summary>The root objects of every loaded scene (DontDestroyOnLoad included), in hierarchy order.</summary>
        public static GameObject[] RootObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform t in s_Roots)
            {
                list.Add(t.m_GameObject);
            }
            return list.ToArray();
        }

        // ---- registry ----

        internal static void RegisterGameObject(GameObject go)
        {
            go.m_Live = true;
            go.m_SceneName = s_LoadingScene ?? s_ActiveScene;
            if (go.m_Transform.m_Parent == null)
            {
                s_Roots.Add(go.m_Transform);
            }
        }

        internal static void AddRoot(GameObject go)
        {
            if (go.m_Live && !s_Roots.Contains(go.m_Transform))
            {
                s_Roots.Add(go.m_Transform);
            }
        }

        internal static void RemoveRoot(GameObject go)
        {
            if (go.m_Live)
            {
                s_Roots.Remove(go.m_Transform);
            }
        }

        internal static void ReplaceRootTransform(GameObject go, Transform old, Transform now)
        {
            int i = s_Roots.IndexOf(old);
            if (i >= 0)
            {
                s_Roots[i] = now;
            }
        }

        internal static List<Transform> RootTransforms(GameObject go)
        {
            return go.m_Live ? s_Roots : null;
        }

        internal static void RootOrderChanged(GameObject go, List<Transform> list)
        {
        }

        internal static string SceneOf(GameObject go)
        {
            return go.m_Transform.root.m_GameObject.m_SceneName ?? "";
        }

        /// <summary>Live scene objects, depth first from the roots; inactive ones only when asked.</summary>
        internal static IEnumerable<GameObject> LiveObjectsDepthFirst(bool includeInactive)
        {
            foreach (Transform root in s_Roots.ToArray())
            {
                foreach (GameObject go in Walk(root, includeInactive))
                {
                    yield return go;
                }
            }
        }

        private static IEnumerable<GameObject> Walk(Transform t, bool includeInactive)
        {
            if (t.m_Destroyed || (!includeInactive && !t.m_GameObject.m_ActiveSelf))
            {
                yield break;
            }
            yield return t.m_GameObject;
            foreach (Transform c in t.m_Children.ToArray())
            {
                foreach (GameObject go in Walk(c, includeInactive))
                {
                    yield return go;
                }
            }
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            bool wantGo = type == typeof(GameObject) || type == typeof(Object);
            foreach (GameObject go in LiveObjectsDepthFirst(false))
            {
                if (wantGo && type == typeof(GameObject))
                {
                    yield return go;
                    continue;
                }
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    {
                        yield return c;
                    }
                }
            }
        }

        internal static GameObject FindByPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            string last = parts[parts.Length - 1];
            foreach (GameObject go in LiveObjectsDepthFirst(false))
            {
                if (go.m_Name != last)
                {
                    continue;
                }
                Transform t = go.m_Transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0; i--)
                {
                    t = t.m_Parent;
                    if (t == null || t.m_GameObject.m_Name != parts[i])
                    {
                        ok = false;
                        break;
                    }
                }
                if (ok && rooted && t.m_Parent != null)
                {
                    ok = false;
                }
                if (ok)
                {
                    return go;
                }
            }
            return null;
        }

        // ---- life cycle ----

        private static MethodInfo Lifecycle(Type type, string name)
        {
            MethodInfo m;
            if (!s_Lifecycle.TryGetValue((type, name), out m))
            {
                foreach (MethodInfo f in Messages.Find(type, name))
                {
                    if (f.GetParameters().Length == 0)
                    {
                        m = f;
                    }
                }
                s_Lifecycle[(type, name)] = m;
            }
            return m;
        }

        internal static void CallLifecycle(MonoBehaviour mb, string name)
        {
            MethodInfo m = Lifecycle(mb.GetType(), name);
            if (m == null)
            {
                return;
            }
            object result;
            try
            {
                result = m.Invoke(mb, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return;
            }
            // Any message method that returns an IEnumerator is started as a coroutine here, Awake
            // included; in Unity, Awake cannot run as a coroutine.
            System.Collections.IEnumerator routine = result as System.Collections.IEnumerator;
            if (routine != null && mb != null && mb.gameObject.activeInHierarchy)
            {
                mb.StartCoroutine(routine);
            }
        }

        private static void CallAll(string name)
        {
            foreach (MonoBehaviour mb in s_Behaviours.ToArray())
            {
                if (mb.m_Started && mb.m_Enabled && !mb.m_Destroyed && Lifecycle(mb.GetType(), name) != null && mb.m_GameObject.activeInHierarchy)
                {
                    CallLifecycle(mb, name);
                }
            }
        }

        private static void RunStarts()
        {
            for (int round = 0; round < 10; round++)
            {
                bool any = false;
                foreach (MonoBehaviour mb in s_Behaviours.ToArray())
                {
                    if (!mb.m_Started && mb.m_Awoken && mb.m_Enabled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                    {
                        mb.m_Started = true;
                        any = true;
                        CallLifecycle(mb, "Start");
                    }
                }
                if (!any)
                {
                    return;
                }
            }
        }

        private static bool IsLive(Component c)
        {
            return c.m_GameObject != null && c.m_GameObject.m_Live && !c.m_GameObject.m_IsAsset;
        }

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !IsLive(c) || Cloner.Building)
            {
                return;
            }
            s_Behaviours.Add(mb);
            if (mb.m_GameObject.activeInHierarchy)
            {
                Wake(mb);
            }
        }

        /// <summary>Awake (once) and OnEnable for a behaviour whose object is active.</summary>
        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                CallLifecycle(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.m_OnEnableCalled = true;
                CallLifecycle(mb, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                CallLifecycle(mb, "OnDisable");
            }
        }

        /// <summary>Registers the behaviours of a newly live hierarchy (a clone) and wakes the active ones.</summary>
        internal static void HierarchyBecameLive(GameObject root)
        {
            List<MonoBehaviour> added = new List<MonoBehaviour>();
            Collect(root.m_Transform, added);
            s_Behaviours.AddRange(added);
            foreach (MonoBehaviour mb in added)
            {
                if (!mb.m_Destroyed && mb.m_GameObject.activeInHierarchy)
                {
                    Wake(mb);
                }
            }
        }

        private static void Collect(Transform t, List<MonoBehaviour> list)
        {
            foreach (Component c in t.m_GameObject.m_Components)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    list.Add(mb);
                }
            }
            foreach (Transform child in t.m_Children)
            {
                Collect(child, list);
            }
        }

        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (!go.m_Live || go.m_IsAsset || Cloner.Building)
            {
                return;
            }
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            Collect(go.m_Transform, list);
            foreach (MonoBehaviour mb in list)
            {
                if (mb.m_Destroyed)
                {
                    continue;
                }
                if (nowActive)
                {
                    if (mb.m_GameObject.activeInHierarchy)
                    {
                        Wake(mb);
                    }
                }
                else if (!mb.m_GameObject.activeInHierarchy)
                {
                    Sleep(mb);
                    Coroutines.StopAll(mb);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !IsLive(b) || mb.m_Destroyed || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (mb.m_Enabled)
            {
                Wake(mb);
            }
            else
            {
                Sleep(mb);
            }
        }

        // ---- destroy ----

        internal static void QueueDestroy(Object obj, float t)
        {
            foreach (PendingDestroy p in s_Destroys)
            {
                if (ReferenceEquals(p.Target, obj))
                {
                    p.Time = Math.Min(p.Time, Time.s_Time + Math.Max(0f, t));
                    return;
                }
            }
            PendingDestroy d = new PendingDestroy();
            d.Target = obj;
            d.Time = Time.s_Time + Math.Max(0f, t);
            s_Destroys.Add(d);
        }

        private static void RunDestroys()
        {
            foreach (PendingDestroy p in s_Destroys.ToArray())
            {
                if (p.Time <= Time.s_Time + Time.Epsilon)
                {
                    s_Destroys.Remove(p);
                    if (!p.Target.m_Destroyed)
                    {
                        DestroyNow(p.Target);
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Transform tr = obj as Transform;
            if (tr != null)
            {
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            obj.m_Destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (IsLive(mb))
                {
                    Sleep(mb);
                    if (mb.m_Awoken)
                    {
                        CallLifecycle(mb, "OnDestroy");
                    }
                }
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb);
                s_Behaviours.Remove(mb);
            }
            c.m_Destroyed = true;
            if (c.m_GameObject != null)
            {
                c.m_GameObject.m_Components.Remove(c);
            }
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_Destroyed || go.m_BeingDestroyed)
            {
                return;
            }
            go.m_BeingDestroyed = true;
            List<Transform> all = new List<Transform>();
            CollectTransforms(go.m_Transform, all);
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            Collect(go.m_Transform, behaviours);
            bool live = go.m_Live && !go.m_IsAsset;
            if (live)
            {
                foreach (MonoBehaviour mb in behaviours)
                {
                    if (!mb.m_Destroyed)
                    {
                        Sleep(mb);
                    }
                }
                foreach (MonoBehaviour mb in behaviours)
                {
                    if (!mb.m_Destroyed && mb.m_Awoken)
                    {
                        CallLifecycle(mb, "OnDestroy");
                    }
                }
            }
            if (go.m_Transform.m_Parent != null)
            {
                go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
            }
            else
            {
                s_Roots.Remove(go.m_Transform);
            }
            foreach (MonoBehaviour mb in behaviours)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb);
                s_Behaviours.Remove(mb);
            }
            foreach (Transform t in all)
            {
                t.m_GameObject.m_Destroyed = true;
                foreach (Component c in t.m_GameObject.m_Components)
                {
                    c.m_Destroyed = true;
                }
            }
        }

        private static void CollectTransforms(Transform t, List<Transform> list)
        {
            list.Add(t);
            foreach (Transform c in t.m_Children)
            {
                CollectTransforms(c, list);
            }
        }

        // ---- scenes ----

        internal static bool HasScene(string name)
        {
            return s_SceneBuilders.ContainsKey(name);
        }

        /// <summary>Runs the builder of a scene; the objects it creates belong to that scene.</summary>
        internal static void BuildScene(string name)
        {
            Action build;
            if (!s_SceneBuilders.TryGetValue(name, out build))
            {
                return;
            }
            string before = s_LoadingScene;
            s_LoadingScene = name;
            try
            {
                build();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                s_LoadingScene = before;
            }
        }

        /// <summary>Destroys the roots of a scene (all scenes but DontDestroyOnLoad when name is null).</summary>
        internal static void DestroySceneRoots(string name)
        {
            foreach (Transform root in s_Roots.ToArray())
            {
                string scene = root.m_GameObject.m_SceneName ?? "";
                if (scene == DontDestroyOnLoadScene)
                {
                    continue;
                }
                if (name == null || scene == name)
                {
                    DestroyNow(root.m_GameObject);
                }
            }
        }
    }
}

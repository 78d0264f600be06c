// Stand-in for Unity's Resources (engine stand-in): loads files under Application.dataPath + "/Resources".
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            // Only this one folder is searched; Unity searches every folder named Resources in the
            // project.
            string root = Application.dataPath + "/Resources";
            foreach (string file in AssetFiles.Candidates(root, path))
            {
                Object o = AssetFiles.Load(file, systemTypeInstance);
                if (o != null)
                {
                    return o;
                }
            }
            return null;
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return LoadAsync(path, typeof(Object));
        }

        public static ResourceRequest LoadAsync(string path, Type type)
        {
            ResourceRequest r = new ResourceRequest();
            // The asset is loaded before this returns and the request is finished at once, whereas
            // Unity's request usually completes on a later frame.
            r.m_Asset = Load(path, type);
            r.Finish();
            return r;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Nothing is unloaded here, not even from the AssetFiles cache; Unity frees the assets
            // that are no longer referenced.
            AsyncOperation op = new AsyncOperation();
            op.Finish();
            return op;
        }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object m_Asset;

        public Object asset
        {
            get { return m_Asset; }
        }
    }

    /// <summary>Maps files to assets by extension and keeps one asset per file and type.</summary>
    internal static class AssetFiles
    {
        private static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            s_Cache.Clear();
        }

        private static readonly string[] s_Text = { ".json", ".txt", ".tsv", ".csv", ".bytes", ".xml", ".yaml", ".html", ".htm", ".fnt" };
        private static readonly string[] s_Image = { ".png", ".jpg", ".jpeg" };
        private static readonly string[] s_Audio = { ".mp3", ".wav", ".ogg" };
        private static readonly string[] s_Font = { ".ttf", ".otf" };

        /// <summary>The files under root whose path without extension is the given path (case-insensitive fallback).</summary>
        internal static IEnumerable<string> Candidates(string root, string path)
        {
            string p = path.Replace('\\', '/').Trim('/');
            int slash = p.LastIndexOf('/');
            string dirPart = slash >= 0 ? p.Substring(0, slash) : "";
            string namePart = slash >= 0 ? p.Substring(slash + 1) : p;
            string dir = FindDirectory(root, dirPart);
            if (dir == null)
            {
                yield break;
            }
            List<string> exact = new List<string>();
            List<string> loose = new List<string>();
            foreach (string f in Directory.GetFiles(dir))
            {
                if (f.EndsWith(".meta"))
                {
                    continue;
                }
                string n = Path.GetFileNameWithoutExtension(f);
                if (n == namePart)
                {
                    exact.Add(f);
                }
                else if (string.Equals(n, namePart, StringComparison.OrdinalIgnoreCase))
                {
                    loose.Add(f);
                }
            }
            exact.Sort(StringComparer.Ordinal);
            loose.Sort(StringComparer.Ordinal);
            foreach (string f in exact)
            {
                yield return f;
            }
            foreach (string f in loose)
            {
                yield return f;
            }
        }

        internal static string FindDirectory(string root, string relative)
        {
            string dir = root;
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string part in relative.Replace('\\', '/').Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                string next = Path.Combine(dir, part);
                if (!Directory.Exists(next))
                {
                    next = null;
                    foreach (string d in Directory.GetDirectories(dir))
                    {
                        if (string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase))
                        {
                            next = d;
                            break;
                        }
                    }
                    if (next == null)
                    {
                        return null;
                    }
                }
                dir = next;
            }
            return dir;
        }

        private static bool Is(string ext, string[] list)
        {
            return Array.IndexOf(list, ext) >= 0;
        }

        internal static Object Load(string fullPath, Type type)
        {
            if (fullPath == null || !File.Exists(fullPath))
            {
                return null;
            }
            bool sprite = type == typeof(Sprite);
            string key = Path.GetFullPath(fullPath) + (sprite ? "|Sprite" : "");
            Object o;
            if (!s_Cache.TryGetValue(key, out o) || o == null)
            {
                o = Create(fullPath, sprite);
                if (o == null)
                {
                    return null;
                }
                s_Cache[key] = o;
            }
            if (type.IsInstanceOfType(o))
            {
                return o;
            }
            GameObject go = o as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(type))
            {
                return go.GetComponent(type);
            }
            return null;
        }

        /// <summary>The asset a file holds, by extension (a Sprite over the whole texture when asked for one).</summary>
        private static Object Create(string file, bool sprite)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string name = Path.GetFileNameWithoutExtension(file);
            Object o = null;
            if (Is(ext, s_Text))
            {
                o = TextAsset.FromFile(file);
            }
            else if (ext == ".prefab")
            {
                return LoadPrefab(file);
            }
            else if (Is(ext, s_Image))
            {
                // Any image becomes a Sprite over the whole texture with a centred pivot here; in
                // Unity only a texture imported as a Sprite gives one, with its rect and pivot set
                // on import.
                if (sprite)
                {
                    Texture2D tex = (Texture2D)Load(file, typeof(Texture2D));
                    o = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
                }
                else
                {
                    Texture2D t = new Texture2D(2, 2);
                    t.LoadImage(File.ReadAllBytes(file));
                    o = t;
                }
            }
            else if (Is(ext, s_Audio))
            {
                AudioClip clip = new AudioClip();
                clip.m_Name = name;
                clip.LoadedFromFile(file);
                o = clip;
            }
            else if (Is(ext, s_Font))
            {
                o = new Font(name);
            }
            else if (ext == ".mat")
            {
                // The material gets no shader and none of the properties saved in the file, unlike
                // Unity, which loads the material as stored in the asset.
                o = new Material((Shader)null);
            }
            else if (ext == ".anim")
            {
                AnimationClip clip = new AnimationClip();
                clip.m_Name = name;
                clip.LoadedFromFile(file);
                o = clip;
            }
            else if (ext == ".rendertexture")
            {
                // Screen size and 16 as depth are used whatever the asset holds; Unity takes the
                // size and format from the asset.
                o = new RenderTexture(Screen.width, Screen.height, 16);
            }
            if (o != null)
            {
                o.m_Name = name;
            }
            return o;
        }

        /// <summary>Builds a prefab asset through the UI helper's PrefabView.Load(string).</summary>
        private static GameObject LoadPrefab(string file)
        {
            Type view = typeof(Object).Assembly.GetType("UnityEngine.PrefabView");
            System.Reflection.MethodInfo load = view != null ? view.GetMethod("Load", new[] { typeof(string) }) : null;
            if (load == null)
            {
                Debug.LogError("PrefabView.Load is missing: cannot load " + file);
                return null;
            }
            try
            {
                return (GameObject)load.Invoke(null, new object[] { file });
            }
            catch (System.Reflection.TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace SUIFW
{
    /// <summary>
    /// Loads assets from Resources and instantiates them, keeping the loaded asset when asked.
    /// </summary>
    public class ResourcesMgr : MonoBehaviour
    {
        private static ResourcesMgr _Instance;

        /// <summary>
        /// The assets kept by path.
        /// </summary>
        private Dictionary<string, Object> _DicAssets = new Dictionary<string, Object>();

        /// <summary>
        /// The loader, created on first use; it outlives scene loads.
        /// </summary>
        public static ResourcesMgr GetInstance()
        {
            if (_Instance == null)
            {
                _Instance = new GameObject("_ResourcesMgr").AddComponent<ResourcesMgr>();
                DontDestroyOnLoad(_Instance.gameObject);
            }
            return _Instance;
        }

        /// <summary>
        /// Instantiates the Resources asset at path (a GameObject view). With isCache the loaded asset
        /// is kept, so the next call with the same path does not load it again. Null when there is no
        /// such asset.
        /// </summary>
        public GameObject LoadAsset(string path, bool isCache)
        {
            GameObject goAsset = LoadResource<GameObject>(path, isCache);
            if (goAsset == null)
            {
                Debug.LogError("ResourcesMgr: no asset at Resources path \"" + path + "\".");
                return null;
            }
            return Instantiate(goAsset);
        }

        /// <summary>
        /// The asset of type T at path, from the kept assets or from Resources.
        /// </summary>
        private T LoadResource<T>(string path, bool isCache) where T : Object
        {
            Object asset;
            if (_DicAssets.TryGetValue(path, out asset) && asset != null)
            {
                return asset as T;
            }
            T loaded = Resources.Load<T>(path);
            if (loaded != null && isCache)
            {
                _DicAssets[path] = loaded;
            }
            return loaded;
        }
    }
}

using System.Collections.Generic;
using UnityEngine;

namespace ObjPool
{
    /// <summary>
    /// Named pools of clones of a prefab. CreatePool builds the minimum number of inactive clones
    /// under the manager; Get hands out an inactive one, activated, and clones more while the pool
    /// holds fewer than its maximum. Callers never give objects back: they destroy them, and a
    /// destroyed object simply leaves its pool.
    /// </summary>
    public class ObjectPoolManager : Singleton<ObjectPoolManager>
    {
        private class Pool
        {
            public GameObject prefab;
            public int max;
            public List<GameObject> objects = new List<GameObject>();
        }

        private Dictionary<string, Pool> pools = new Dictionary<string, Pool>();

        /// <summary>
        /// Creating a pool under a name that already exists keeps the existing pool and only
        /// updates its prefab and maximum.
        /// </summary>
        public void CreatePool(string name, int min, int max, GameObject prefab)
        {
            Pool pool;
            if (!pools.TryGetValue(name, out pool))
            {
                pool = new Pool();
                pools.Add(name, pool);
            }
            pool.prefab = prefab;
            pool.max = max;
            RemoveDestroyed(pool);
            while (pool.objects.Count < min && prefab != null)
            {
                GameObject go = Clone(pool);
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Returns an active object of the pool, or null when the name is unknown or every one of
        /// its maximum is in use.
        /// </summary>
        public GameObject Get(string name)
        {
            Pool pool;
            if (!pools.TryGetValue(name, out pool))
            {
                Debug.LogWarning("ObjectPoolManager: no pool named " + name);
                return null;
            }
            RemoveDestroyed(pool);
            for (int i = 0; i < pool.objects.Count; i++)
            {
                // An inactive object still under the manager has never been handed out.
                GameObject go = pool.objects[i];
                if (!go.activeSelf && go.transform.parent == transform)
                {
                    go.SetActive(true);
                    return go;
                }
            }
            if (pool.objects.Count >= pool.max || pool.prefab == null)
            {
                Debug.LogWarning("ObjectPoolManager: pool " + name + " is exhausted");
                return null;
            }
            GameObject clone = Clone(pool);
            clone.SetActive(true);
            return clone;
        }

        private GameObject Clone(Pool pool)
        {
            GameObject go = Instantiate(pool.prefab);
            go.transform.SetParent(transform, false);
            pool.objects.Add(go);
            return go;
        }

        private static void RemoveDestroyed(Pool pool)
        {
            pool.objects.RemoveAll(go => go == null);
        }
    }
}

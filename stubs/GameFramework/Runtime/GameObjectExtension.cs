// Stand-in for UnityGameFramework.Runtime's GetOrAddComponent extension.
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// GameObject helpers of the framework.
    /// </summary>
    public static class GameObjectExtension
    {
        /// <summary>
        /// The object's component of type T, added when it has none.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }

            return component;
        }
    }
}

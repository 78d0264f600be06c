// Stand-in for UnityGameFramework.Runtime's GameFrameworkComponent and its registry of framework components.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Base of the framework's and the game's components: Awake registers the component, so it can
    /// be found with GameFrameworkComponents.Get&lt;T&gt;().
    /// </summary>
    public abstract class GameFrameworkComponent : MonoBehaviour
    {
        protected virtual void Awake()
        {
            GameFrameworkComponents.Register(this);
        }
    }

    /// <summary>
    /// The registered framework components (one per type).
    /// </summary>
    public static class GameFrameworkComponents
    {
        private static readonly List<GameFrameworkComponent> s_Components = new List<GameFrameworkComponent>();

        /// <summary>
        /// The live registered component of type T (or derived from it), or null.
        /// </summary>
        public static T Get<T>() where T : GameFrameworkComponent
        {
            return (T)Get(typeof(T));
        }

        /// <summary>
        /// The live registered component of the given type (or derived from it), or null.
        /// </summary>
        public static GameFrameworkComponent Get(Type type)
        {
            s_Components.RemoveAll(component => component == null);
            foreach (GameFrameworkComponent component in s_Components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }

            return null;
        }

        internal static void Register(GameFrameworkComponent component)
        {
            if (component == null)
            {
                Log.Error("Game Framework component is invalid.");
                return;
            }

            s_Components.RemoveAll(registered => registered == null);
            foreach (GameFrameworkComponent registered in s_Components)
            {
                if (registered.GetType() == component.GetType())
                {
                    Log.Error("Game Framework component type '{0}' is already exist.", component.GetType().FullName);
                    return;
                }
            }

            s_Components.Add(component);
        }
    }
}

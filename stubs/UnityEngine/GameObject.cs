// Stand-in for Unity's GameObject (engine stand-in): components, active state, tags, layers, Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        internal bool m_IsAsset;
        internal bool m_Live;
        internal string m_SceneName;
        internal bool m_BeingDestroyed;

        public GameObject()
            : this("New Game Object")
        {
        }

        public GameObject(string name)
            : this(name, new Type[0])
        {
        }

        public GameObject(string name, params Type[] components)
        {
            m_Name = name ?? "";
            bool rect = false;
            foreach (Type t in components)
            {
                if (t == typeof(RectTransform))
                {
                    rect = true;
                }
            }
            m_IsAsset = EngineHost.BuildingAsset;
            m_Transform = rect ? new RectTransform() : new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            if (!m_IsAsset && !Cloner.Building)
            {
                EngineHost.RegisterGameObject(this);
            }
            foreach (Type t in components)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (m_Destroyed)
                {
                    return false;
                }
                Transform t = m_Transform;
                while (t != null)
                {
                    if (!t.m_GameObject.m_ActiveSelf)
                    {
                        return false;
                    }
                    t = t.m_Parent;
                }
                return true;
            }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is kept, and null becomes "Untagged". Unity instead throws when the tag
            // is not one defined in the project.
            set { m_Tag = value ?? "Untagged"; }
        }

        public int layer
        {
            get { return m_Layer; }
            // Any int is kept. Unity accepts only layers 0 to 31 and logs an error for other
            // values.
            set { m_Layer = value; }
        }

        public bool isStatic { get; set; }

        public bool CompareTag(string tag)
        {
            // Only compares the strings, so an undefined tag just gives false. Unity logs an error
            // for a tag that is not defined.
            return m_Tag == tag;
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || m_ActiveSelf == value)
            {
                return;
            }
            bool before = activeInHierarchy;
            m_ActiveSelf = value;
            bool after = activeInHierarchy;
            if (before != after)
            {
                EngineHost.ActivationChanged(this, after);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed)
            {
                return null;
            }
            if (typeof(Transform).IsAssignableFrom(componentType))
            {
                if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
                {
                    m_Transform.ReplaceWith(new RectTransform());
                }
                return m_Transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            Cloner.FillSerializedDefaults(c);
            m_Components.Add(c);
            EngineHost.ComponentAdded(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            GetComponents(list);
            return list.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in m_Components)
            {
                if (c is T && !c.m_Destroyed)
                {
                    results.Add((T)(object)c);
                }
            }
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            Component c = GetComponentInChildren(typeof(T), includeInactive);
            return c == null ? default(T) : (T)(object)c;
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return null;
            }
            Component own = GetComponent(type);
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in m_Transform.m_Children)
            {
                Component c = child.m_GameObject.GetComponentInChildren(type, includeInactive);
                if (c != null)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            GetComponentsInChildren(includeInactive, list);
            return list.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            results.Clear();
            CollectInChildren(this, typeof(T), includeInactive, results);
        }

        private static void CollectInChildren<T>(GameObject go, Type type, bool includeInactive, List<T> results)
        {
            if (!includeInactive && !go.m_ActiveSelf)
            {
                return;
            }
            foreach (Component c in go.m_Components)
            {
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                {
                    results.Add((T)(object)c);
                }
            }
            foreach (Transform child in go.m_Transform.m_Children.ToArray())
            {
                CollectInChildren(child.m_GameObject, type, includeInactive, results);
            }
        }

        // ---- messages ----

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            SendMessage(methodName, null, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!activeInHierarchy)
            {
                return;
            }
            bool found = false;
            foreach (Component c in m_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.m_Destroyed)
                {
                    found |= Messages.Send(mb, methodName, value, true);
                }
            }
            if (!found && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        // ---- find ----

        public static GameObject Find(string name)
        {
            return EngineHost.FindByPath(name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that matches no live object gives null here, whether or not it is defined.
            // Unity throws for a tag that is not defined in the project.
            foreach (GameObject go in EngineHost.LiveObjectsDepthFirst(false))
            {
                if (go.m_Tag == tag)
                {
                    return go;
                }
            }
            return null;
        }
    }

    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }
}

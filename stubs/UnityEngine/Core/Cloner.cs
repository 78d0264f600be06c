// Stand-in for Unity's Instantiate (engine stand-in): clones a hierarchy and what Unity serializes in its components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>True while a clone is being put together (no registration, no life cycle yet).</summary>
        internal static bool Building;

        private static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();
        private static readonly Assembly s_Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp == null)
            {
                Object copy = original.ShallowCopy();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            if (srcGo == null)
            {
                srcGo = srcComp.gameObject;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            bool wasBuilding = Building;
            GameObject clone;
            Building = true;
            try
            {
                clone = CopyObject(srcGo, map, pairs);
                foreach (KeyValuePair<Component, Component> p in pairs)
                {
                    CopyFields(p.Key, p.Value, map, 0);
                }
            }
            finally
            {
                Building = wasBuilding;
            }
            clone.m_Name = srcGo.m_Name + "(Clone)";

            Transform src = srcGo.m_Transform;
            Transform dst = clone.m_Transform;
            if (parent != null)
            {
                dst.m_Parent = parent;
                parent.m_Children.Add(dst);
            }
            if (position.HasValue)
            {
                dst.position = position.Value;
                dst.rotation = rotation.Value;
            }
            else if (parent == null || worldStays)
            {
                dst.position = src.position;
                dst.rotation = src.rotation;
            }

            bool live = !EngineHost.BuildingAsset && !wasBuilding && (parent == null || (parent.m_GameObject.m_Live && !parent.m_GameObject.m_IsAsset));
            List<GameObject> all = new List<GameObject>();
            Gather(dst, all);
            foreach (GameObject go in all)
            {
                if (live)
                {
                    EngineHost.RegisterGameObject(go);
                }
                else
                {
                    go.m_IsAsset = !wasBuilding || EngineHost.BuildingAsset;
                }
            }
            if (live)
            {
                EngineHost.HierarchyBecameLive(clone);
            }
            Object result;
            map.TryGetValue(original, out result);
            return result;
        }

        private static void Gather(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            foreach (Transform c in t.m_Children)
            {
                Gather(c, list);
            }
        }

        private static GameObject CopyObject(GameObject src, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            Transform st = src.m_Transform;
            GameObject go = st is RectTransform ? new GameObject(src.m_Name, typeof(RectTransform)) : new GameObject(src.m_Name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Tag = src.m_Tag;
            go.m_Layer = src.m_Layer;
            go.isStatic = src.isStatic;
            Transform dt = go.m_Transform;
            dt.m_LocalPosition = st.m_LocalPosition;
            dt.m_LocalRotation = st.m_LocalRotation;
            dt.m_LocalScale = st.m_LocalScale;
            RectTransform sr = st as RectTransform;
            if (sr != null)
            {
                RectTransform dr = (RectTransform)dt;
                dr.m_AnchorMin = sr.m_AnchorMin;
                dr.m_AnchorMax = sr.m_AnchorMax;
                dr.m_SizeDelta = sr.m_SizeDelta;
                dr.m_Pivot = sr.m_Pivot;
            }
            map[src] = go;
            map[st] = dt;
            pairs.Add(new KeyValuePair<Component, Component>(st, dt));
            foreach (Component c in src.m_Components)
            {
                if (c is Transform || c.m_Destroyed)
                {
                    continue;
                }
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.m_GameObject = go;
                Behaviour sb = c as Behaviour;
                if (sb != null)
                {
                    ((Behaviour)n).m_Enabled = sb.m_Enabled;
                }
                go.m_Components.Add(n);
                map[c] = n;
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (Transform child in st.m_Children)
            {
                GameObject cc = CopyObject(child.m_GameObject, map, pairs);
                cc.m_Transform.m_Parent = dt;
                dt.m_Children.Add(cc.m_Transform);
            }
            return go;
        }

        private static FieldInfo[] FieldsOf(Type type)
        {
            FieldInfo[] fields;
            if (s_Fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            List<FieldInfo> list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(RectTransform); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (IsUnityEvent(f.FieldType))
                    {
                        list.Add(f);
                        continue;
                    }
                    bool engine = t.Assembly == s_Engine;
                    if (engine || ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsSerializable(f.FieldType, 0)))
                    {
                        list.Add(f);
                    }
                }
            }
            fields = list.ToArray();
            s_Fields[type] = fields;
            return fields;
        }

        /// <summary>
        /// Gives a newly added component's null serialized UnityEvent fields (public or [SerializeField]) an empty
        /// event, as Unity's AddComponent does (UIEvent.m_OnDown/m_OnUp). Plain [Serializable] class fields stay
        /// null: the game relies on that (BaseSystem.baseSysData == null means "no save yet").
        /// </summary>
        internal static void FillSerializedDefaults(Component c)
        {
            for (Type t = c.GetType(); t != null && t.Assembly != s_Engine; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)
                        || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true))
                        || f.FieldType.IsAbstract || !IsUnityEvent(f.FieldType) || f.GetValue(c) != null)
                    {
                        continue;
                    }
                    try
                    {
                        f.SetValue(c, Activator.CreateInstance(f.FieldType, true));
                    }
                    catch (MissingMethodException)
                    {
                    }
                }
            }
        }

        internal static bool IsUnityEvent(Type t)
        {
            for (Type b = t; b != null; b = b.BaseType)
            {
                if (b.Namespace == "UnityEngine.Events" && b.Name.StartsWith("UnityEvent"))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>Whether Unity would serialize a field of this type.</summary>
        internal static bool IsSerializable(Type t, int depth)
        {
            if (depth > 4)
            {
                return false;
            }
            if (t.IsPrimitive || t.IsEnum || t == typeof(string))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsArray)
            {
                return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType(), depth + 1);
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializable(t.GetGenericArguments()[0], depth + 1);
            }
            if (t.Assembly == s_Engine)
            {
                return t.IsValueType || t.IsDefined(typeof(SerializableAttribute), false);
            }
            if (t.IsAbstract || t.IsInterface || t == typeof(object) || t == typeof(decimal) || t.IsGenericType)
            {
                return t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in FieldsOf(src.GetType()))
            {
                if (IsUnityEvent(f.FieldType))
                {
                    if (f.GetValue(dst) == null && !f.FieldType.IsAbstract)
                    {
                        try
                        {
                            f.SetValue(dst, Activator.CreateInstance(f.FieldType, true));
                        }
                        catch (MissingMethodException)
                        {
                        }
                    }
                    // Persistent (view-wired) calls follow the clone, retargeted inside it; runtime listeners do not.
                    Events.UnityEventBase srcEvent = f.GetValue(src) as Events.UnityEventBase;
                    Events.UnityEventBase dstEvent = f.GetValue(dst) as Events.UnityEventBase;
                    if (srcEvent != null && dstEvent != null && srcEvent != dstEvent)
                    {
                        dstEvent.CopyPersistentCalls(srcEvent, o =>
                        {
                            Object mapped;
                            return (object)o != null && map.TryGetValue(o, out mapped) ? mapped : o;
                        });
                    }
                    continue;
                }
                f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
            }
        }

        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null)
            {
                return null;
            }
            Object o = v as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            // Copies by the value's runtime type, so a derived [Serializable] object in a
            // base-typed field keeps its derived type; Unity serializes plain fields by their
            // declared type, which drops the derived part.
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string)
            {
                return v;
            }
            // Unity stops serializing nested classes past a depth of 10; here a value nested that
            // deep is kept as the same reference as in the original rather than copied or dropped.
            if (depth > 10)
            {
                return v;
            }
            Array arr = v as Array;
            if (arr != null)
            {
                Array n = Array.CreateInstance(t.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++)
                {
                    n.SetValue(CopyValue(arr.GetValue(i), map, depth + 1), i);
                }
                return n;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)v;
                IList n = (IList)Activator.CreateInstance(t, src.Count);
                foreach (object e in src)
                {
                    n.Add(CopyValue(e, map, depth + 1));
                }
                return n;
            }
            if (t.Assembly == s_Engine && !t.IsDefined(typeof(SerializableAttribute), false))
            {
                return v;
            }
            if (t.IsValueType)
            {
                if (t.Assembly != s_Engine)
                {
                    CopyFields(v, v, map, depth + 1);
                }
                return v;
            }
            if (!t.IsDefined(typeof(SerializableAttribute), false))
            {
                return v;
            }
            object copy;
            try
            {
                copy = Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                copy = RuntimeHelpers.GetUninitializedObject(t);
            }
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}

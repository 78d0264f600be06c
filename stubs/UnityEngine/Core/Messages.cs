// Stand-in for Unity's message dispatch (engine stand-in): finds Awake/Start/Update... and SendMessage targets by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        private static readonly Dictionary<(Type, string), MethodInfo[]> s_Cache = new Dictionary<(Type, string), MethodInfo[]>();

        /// <summary>The methods of that name on the type or its bases (most derived first, one per signature).</summary>
        internal static MethodInfo[] Find(Type type, string name)
        {
            MethodInfo[] found;
            if (s_Cache.TryGetValue((type, name), out found))
            {
                return found;
            }
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition || m.GetParameters().Length > 1)
                    {
                        continue;
                    }
                    bool shadowed = false;
                    foreach (MethodInfo e in list)
                    {
                        if (e.GetParameters().Length == m.GetParameters().Length)
                        {
                            shadowed = true;
                        }
                    }
                    if (!shadowed)
                    {
                        list.Add(m);
                    }
                }
            }
            found = list.ToArray();
            s_Cache[(type, name)] = found;
            return found;
        }

        private static MethodInfo Pick(MethodInfo[] methods, object value, bool withArg)
        {
            MethodInfo none = null;
            MethodInfo one = null;
            foreach (MethodInfo m in methods)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    none = m;
                }
                else if (withArg && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                {
                    one = m;
                }
            }
            return one ?? none;
        }

        private static object Invoke(MonoBehaviour mb, MethodInfo m, object value)
        {
            object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
            try
            {
                return m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Calls the named method (with the value if it takes one). Returns false when there is none.</summary>
        internal static bool Send(MonoBehaviour mb, string name, object value, bool withArg)
        {
            MethodInfo m = Pick(Find(mb.GetType(), name), value, withArg);
            if (m == null)
            {
                return false;
            }
            object result = Invoke(mb, m, value);
            IEnumerator routine = result as IEnumerator;
            if (routine != null)
            {
                mb.StartCoroutine(routine);
            }
            return true;
        }

        internal static IEnumerator CallForEnumerator(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = Pick(Find(mb.GetType(), name), value, true);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                return null;
            }
            return Invoke(mb, m, value) as IEnumerator;
        }
    }
}

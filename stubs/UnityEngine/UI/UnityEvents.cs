// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction): persistent (inspector-wired) calls, then runtime listeners, invoked in order.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>
    /// A call wired in a view: a method, found by name on the target component, run with no argument,
    /// with the given argument, or with the event's argument.
    /// </summary>
    internal sealed class PersistentCall
    {
        internal Object Target;
        internal string MethodName;
        internal bool HasArgument;
        internal object Argument;

        private MethodInfo m_Method;
        private object[] m_Args;
        private bool m_PassesEventArgument;

        /// <summary>Runs the method on the target (skipped when the target is destroyed).</summary>
        internal void Invoke(Type eventArgType, object eventArg)
        {
            if (Target == null)
            {
                return;
            }
            if (m_Method == null && !Resolve(eventArgType))
            {
                Debug.LogWarning("UnityEvent: no method " + MethodName + (HasArgument ? "(" + Argument + ")" : "") + " on " + Target.GetType().Name);
                return;
            }
            object[] args = m_PassesEventArgument ? new object[] { eventArg } : m_Args;
            m_Method.Invoke(Target, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        private bool Resolve(Type eventArgType)
        {
            List<MethodInfo> candidates = new List<MethodInfo>();
            for (Type t = Target.GetType(); t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == MethodName && !m.IsGenericMethodDefinition)
                    {
                        candidates.Add(m);
                    }
                }
            }
            foreach (MethodInfo m in candidates)
            {
                ParameterInfo[] ps = m.GetParameters();
                if (HasArgument)
                {
                    object value;
                    if (ps.Length == 1 && TryConvert(Argument, ps[0].ParameterType, out value))
                    {
                        m_Method = m;
                        m_Args = new object[] { value };
                        return true;
                    }
                }
                else if (eventArgType != null && ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(eventArgType))
                {
                    m_Method = m;
                    m_PassesEventArgument = true;
                    return true;
                }
            }
            if (!HasArgument)
            {
                foreach (MethodInfo m in candidates)
                {
                    if (m.GetParameters().Length == 0)
                    {
                        m_Method = m;
                        m_Args = new object[0];
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>The view's argument (a string, number or bool) as a value of the parameter type.</summary>
        private static bool TryConvert(object arg, Type type, out object value)
        {
            value = null;
            try
            {
                if (arg == null)
                {
                    return !type.IsValueType;
                }
                if (type.IsInstanceOfType(arg))
                {
                    value = arg;
                    return true;
                }
                if (type == typeof(string))
                {
                    value = Convert.ToString(arg, CultureInfo.InvariantCulture);
                    return true;
                }
                if (type.IsEnum)
                {
                    value = arg is string s ? Enum.Parse(type, s) : Enum.ToObject(type, Convert.ToInt64(arg, CultureInfo.InvariantCulture));
                    return true;
                }
                if (type.IsPrimitive)
                {
                    value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
                    return true;
                }
            }
            catch (FormatException)
            {
            }
            catch (InvalidCastException)
            {
            }
            catch (ArgumentException)
            {
            }
            catch (OverflowException)
            {
            }
            return false;
        }
    }

    /// <summary>Common part of the events: the persistent calls and the runtime listener list.</summary>
    public abstract class UnityEventBase
    {
        protected readonly List<System.Delegate> m_Listeners = new List<System.Delegate>();

        private readonly List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>Snapshot of the listeners, so a listener may add or remove others while the event runs.</summary>
        protected System.Delegate[] Snapshot()
        {
            return m_Listeners.ToArray();
        }

        /// <summary>Wires a call as the inspector would (views).</summary>
        internal void AddPersistentCall(Object target, string methodName, bool hasArgument, object argument)
        {
            m_PersistentCalls.Add(new PersistentCall { Target = target, MethodName = methodName, HasArgument = hasArgument, Argument = argument });
        }

        /// <summary>Copies the persistent calls of another event (Instantiate), each target mapped through the clone map.</summary>
        internal void CopyPersistentCalls(UnityEventBase source, Func<Object, Object> map)
        {
            foreach (PersistentCall c in source.m_PersistentCalls)
            {
                AddPersistentCall(map(c.Target), c.MethodName, c.HasArgument, c.Argument);
            }
        }

        /// <summary>Runs the persistent calls (before the runtime listeners, as Unity does).</summary>
        protected void InvokePersistent(Type eventArgType, object eventArg)
        {
            if (m_PersistentCalls.Count == 0)
            {
                return;
            }
            foreach (PersistentCall c in m_PersistentCalls.ToArray())
            {
                c.Invoke(eventArgType, eventArg);
            }
        }
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            m_Listeners.Add(call);
        }

        public void Invoke()
        {
            InvokePersistent(null, null);
            foreach (System.Delegate d in Snapshot())
            {
                ((UnityAction)d)();
            }
        }
    }

    [System.Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void Invoke(T0 arg0)
        {
            InvokePersistent(typeof(T0), arg0);
            foreach (System.Delegate d in Snapshot())
            {
                ((UnityAction<T0>)d)(arg0);
            }
        }
    }
}

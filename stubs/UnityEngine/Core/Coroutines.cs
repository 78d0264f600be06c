// Stand-in for Unity's coroutine scheduler and yield instructions (engine stand-in).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal bool m_Done;

        // What the coroutine waits for.
        internal object m_Wait;
        internal int m_WaitFrame;
        internal double m_WaitUntil;

        internal Coroutine()
        {
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;

        public WaitForSeconds(float seconds)
        {
            m_Seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    public partial class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            // Jumps straight from 0 to 1; Unity reports progress in between and, for a scene load
            // held back from activation, stops at 0.9.
            get { return m_IsDone ? 1f : 0f; }
        }

        internal void Finish()
        {
            if (m_IsDone)
            {
                return;
            }
            m_IsDone = true;
        }
    }

    /// <summary>Runs the coroutines of every behaviour.</summary>
    internal static class Coroutines
    {
        internal enum Phase
        {
            AfterUpdate,
            EndOfFrame
        }

        private static readonly List<Coroutine> s_All = new List<Coroutine>();
        private static readonly object s_EndOfFrame = new object();

        internal static void Clear()
        {
            s_All.Clear();
        }

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner == null || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + (ReferenceEquals(owner, null) ? "null" : owner.name) + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine();
            co.m_Owner = owner;
            co.m_Routine = routine;
            co.m_MethodName = methodName;
            s_All.Add(co);
            Advance(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.m_Owner, owner))
            {
                End(routine);
            }
        }

        internal static void Stop(MonoBehaviour owner, string methodName)
        {
            foreach (Coroutine co in s_All.ToArray())
            {
                if (ReferenceEquals(co.m_Owner, owner) && co.m_MethodName == methodName)
                {
                    End(co);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_All.ToArray())
            {
                if (ReferenceEquals(co.m_Owner, owner))
                {
                    End(co);
                }
            }
        }

        private static void End(Coroutine co)
        {
            if (co.m_Done)
            {
                return;
            }
            co.m_Done = true;
            s_All.Remove(co);
            // Resume the coroutines that wait for this one.
            foreach (Coroutine other in s_All.ToArray())
            {
                if (ReferenceEquals(other.m_Wait, co) && !other.m_Done)
                {
                    Advance(other);
                }
            }
        }

        /// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
        private static void Advance(Coroutine co)
        {
            while (true)
            {
                if (co.m_Done)
                {
                    return;
                }
                MonoBehaviour owner = co.m_Owner;
                if (owner == null || !owner.gameObject.activeInHierarchy)
                {
                    End(co);
                    return;
                }
                co.m_Wait = null;
                bool more;
                try
                {
                    more = co.m_Routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    End(co);
                    return;
                }
                if (co.m_Done)
                {
                    return;
                }
                if (!more)
                {
                    End(co);
                    return;
                }
                object y = co.m_Routine.Current;
                co.m_WaitFrame = EngineHost.s_Frame;
                if (y is WaitForSeconds)
                {
                    co.m_Wait = y;
                    co.m_WaitUntil = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
                    return;
                }
                if (y is WaitForEndOfFrame)
                {
                    co.m_Wait = s_EndOfFrame;
                    co.m_WaitFrame = EngineHost.s_InEndOfFrame ? EngineHost.s_Frame + 1 : EngineHost.s_Frame;
                    return;
                }
                if (y is Coroutine)
                {
                    Coroutine child = (Coroutine)y;
                    if (child.m_Done)
                    {
                        continue;
                    }
                    co.m_Wait = child;
                    return;
                }
                if (y is CustomYieldInstruction)
                {
                    if (!Keep((CustomYieldInstruction)y, co))
                    {
                        continue;
                    }
                    co.m_Wait = y;
                    return;
                }
                if (y is IEnumerator)
                {
                    Coroutine child = Start(owner, (IEnumerator)y, null);
                    if (child == null || child.m_Done)
                    {
                        continue;
                    }
                    co.m_Wait = child;
                    return;
                }
                if (y is AsyncOperation)
                {
                    co.m_Wait = y;
                    return;
                }
                // null and any other value: the next frame.
                co.m_Wait = null;
                return;
            }
        }

        private static bool Keep(CustomYieldInstruction c, Coroutine co)
        {
            try
            {
                return c.keepWaiting;
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                End(co);
                return true;
            }
        }

        /// <summary>Resumes every coroutine whose wait is over in this part of the frame.</summary>
        internal static void Run(Phase phase)
        {
            foreach (Coroutine co in s_All.ToArray())
            {
                if (co.m_Done)
                {
                    continue;
                }
                if (co.m_Owner == null || !co.m_Owner.gameObject.activeInHierarchy)
                {
                    End(co);
                    continue;
                }
                if (Ready(co, phase))
                {
                    Advance(co);
                }
            }
        }

        private static bool Ready(Coroutine co, Phase phase)
        {
            object w = co.m_Wait;
            if (phase == Phase.EndOfFrame)
            {
                return ReferenceEquals(w, s_EndOfFrame) && EngineHost.s_Frame >= co.m_WaitFrame;
            }
            if (ReferenceEquals(w, s_EndOfFrame) || w is Coroutine)
            {
                return false;
            }
            if (w is WaitForSeconds)
            {
                return EngineHost.s_Frame > co.m_WaitFrame && Time.s_Time + Time.Epsilon >= co.m_WaitUntil;
            }
            if (w is CustomYieldInstruction)
            {
                return !Keep((CustomYieldInstruction)w, co);
            }
            if (w is AsyncOperation)
            {
                return ((AsyncOperation)w).isDone;
            }
            return EngineHost.s_Frame > co.m_WaitFrame;
        }
    }

    /// <summary>Keeps the pending Invoke calls.</summary>
    internal static class Invokes
    {
        private sealed class Entry
        {
            public MonoBehaviour Owner;
            public string Method;
            public double Time;
            public bool Cancelled;
        }

        private static readonly List<Entry> s_All = new List<Entry>();

        internal static void Clear()
        {
            s_All.Clear();
        }

        internal static void Add(MonoBehaviour owner, string method, float time)
        {
            Entry e = new Entry();
            e.Owner = owner;
            e.Method = method;
            e.Time = UnityEngine.Time.s_Time + Math.Max(0f, time);
            s_All.Add(e);
        }

        internal static void Cancel(MonoBehaviour owner)
        {
            foreach (Entry e in s_All.ToArray())
            {
                if (ReferenceEquals(e.Owner, owner))
                {
                    e.Cancelled = true;
                    s_All.Remove(e);
                }
            }
        }

        internal static void Run()
        {
            foreach (Entry e in s_All.ToArray())
            {
                if (e.Cancelled)
                {
                    continue;
                }
                if (e.Owner == null)
                {
                    s_All.Remove(e);
                    continue;
                }
                if (e.Time > UnityEngine.Time.s_Time + UnityEngine.Time.Epsilon)
                {
                    continue;
                }
                s_All.Remove(e);
                if (!Messages.Send(e.Owner, e.Method, null, false))
                {
                    Debug.LogError("Trying to Invoke method: " + e.Owner.GetType().Name + "." + e.Method + " couldn't be called.");
                }
            }
        }
    }
}

// Stand-in helper for the SDK and store stand-ins (ads, Facebook, Unity IAP): one hidden DontDestroyOnLoad runner that raises their callbacks on later frames, as the real services answer asynchronously.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Lives on the "[SDK stand-ins]" object made on first use. Its queue dies with it, so an
    /// engine reset (which destroys every object) also drops every pending callback.
    /// </summary>
    public sealed class StandInScheduler : MonoBehaviour
    {
        private sealed class Entry
        {
            public int Frame;
            public Action Action;
        }

        private static StandInScheduler s_Instance;
        private readonly List<Entry> m_Queue = new List<Entry>();

        private static StandInScheduler Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    GameObject go = new GameObject("[SDK stand-ins]");
                    Object.DontDestroyOnLoad(go);
                    s_Instance = go.AddComponent<StandInScheduler>();
                }
                return s_Instance;
            }
        }

        /// <summary>Runs the action in the Update of the frame that comes frames frames after this one (at least one).</summary>
        public static void Later(int frames, Action action)
        {
            Instance.m_Queue.Add(new Entry { Frame = Time.frameCount + Math.Max(1, frames), Action = action });
        }

        private void Update()
        {
            int frame = Time.frameCount;
            List<Entry> due = m_Queue.FindAll(e => e.Frame <= frame);
            m_Queue.RemoveAll(e => e.Frame <= frame);
            foreach (Entry e in due)
            {
                try
                {
                    e.Action();
                }
                catch (Exception ex)
                {
                    // Logged as Unity logs an exception thrown by an SDK or store callback; the other callbacks still run.
                    Debug.LogError(ex.ToString());
                }
            }
        }
    }
}

// Stand-in for Unity's legacy Animation, AnimationState, AnimationEvent, WrapMode and the clip data of AnimationClip: clips play over their length in game time and fire their events.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum WrapMode
    {
        Loop = 2,
        Default = 0,
        ClampForever = 8
    }

    /// <summary>A call to a function of the animated object's behaviours at a time of a clip.</summary>
    public sealed class AnimationEvent
    {
        public string functionName = "";
        public float time;
    }

    /// <summary>Clip data (the name and constructor are in the engine core): length, events, wrap mode.</summary>
    public partial class AnimationClip
    {
        [SerializeField]
        private float m_Length = 1f;

        [SerializeField]
        private WrapMode m_WrapMode = WrapMode.Default;

        [SerializeField]
        private List<AnimationEvent> m_Events = new List<AnimationEvent>();

        /// <summary>Seconds the clip lasts; a blank .anim asset lasts 1 s (a prefab view may set it).</summary>
        public float length
        {
            get { return m_Length; }
            internal set { m_Length = value; }
        }

        public WrapMode wrapMode
        {
            get { return m_WrapMode; }
            set { m_WrapMode = value; }
        }

        public void AddEvent(AnimationEvent evt)
        {
            m_Events.Add(evt);
            SortEvents();
        }

        private void SortEvents()
        {
            // A stable sort, so events at one time keep the order they were added in.
            List<AnimationEvent> sorted = new List<AnimationEvent>(m_Events);
            m_Events.Clear();
            foreach (AnimationEvent e in sorted)
            {
                int i = m_Events.Count;
                while (i > 0 && m_Events[i - 1].time > e.time)
                {
                    i--;
                }
                m_Events.Insert(i, e);
            }
        }

        /// <summary>A copy of the clip's events, as Unity returns it.</summary>
        public AnimationEvent[] events
        {
            get { return m_Events.ToArray(); }
        }

        internal List<AnimationEvent> EventList
        {
            get { return m_Events; }
        }

        /// <summary>A clip file may hold its length in seconds (a number, or JSON {"length": s}); a blank one keeps 1 s.</summary>
        partial void OnLoadedFromFile(string path)
        {
            float seconds;
            if (ClipFile.TryReadLength(path, out seconds))
            {
                m_Length = seconds;
            }
        }
    }

    /// <summary>Reads the length a clip file may hold.</summary>
    internal static class ClipFile
    {
        internal static bool TryReadLength(string path, out float seconds)
        {
            seconds = 0f;
            string text = System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path).Trim() : "";
            if (text.Length == 0)
            {
                return false;
            }
            if (float.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
            {
                return true;
            }
            try
            {
                using (System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(text))
                {
                    System.Text.Json.JsonElement length;
                    if (doc.RootElement.ValueKind == System.Text.Json.JsonValueKind.Object && doc.RootElement.TryGetProperty("length", out length))
                    {
                        seconds = length.GetSingle();
                        return true;
                    }
                }
            }
            catch (System.Text.Json.JsonException)
            {
            }
            return false;
        }
    }

    /// <summary>One clip of an Animation component and how it is playing.</summary>
    public sealed class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
            speed = 1f;
            wrapMode = clip != null ? clip.wrapMode : WrapMode.Default;
        }

        public string name { get; set; }
        public AnimationClip clip { get; private set; }
        public bool enabled { get; set; }
        public float speed { get; set; }
        public WrapMode wrapMode { get; set; }

        /// <summary>Play time in seconds from the clip's start.</summary>
        public float time { get; set; }

        public float length
        {
            get { return clip != null ? clip.length : 0f; }
        }

        /// <summary>Set by Play: the next frame starts at the clip's start, so events at time 0 fire.</summary>
        internal bool restarted;
    }

    /// <summary>
    /// Legacy animation player: Play starts a clip from its start; each frame (in the Update phase, while
    /// the object is active and the component enabled) it advances by the frame's game time times the
    /// state's speed, calls the clip's events that it passes (SendMessage-like, on the object's
    /// behaviours) and stops a clip that does not loop at its end. Stand-in: a MonoBehaviour, so the engine steps it.
    /// </summary>
    public sealed class Animation : MonoBehaviour
    {
        [SerializeField]
        private AnimationClip m_Animation;

        [SerializeField]
        private AnimationClip[] m_Animations = new AnimationClip[0];

        [SerializeField]
        private bool m_PlayAutomatically = true;

        [NonSerialized]
        private List<AnimationState> m_States;

        /// <summary>The states, made from the serialized clips on first use (each clip under its own name).</summary>
        private List<AnimationState> States
        {
            get
            {
                if (m_States == null)
                {
                    m_States = new List<AnimationState>();
                    foreach (AnimationClip c in m_Animations)
                    {
                        if (c != null && FindState(c.name) == null)
                        {
                            m_States.Add(new AnimationState(c.name, c));
                        }
                    }
                    if (m_Animation != null && FindState(m_Animation.name) == null)
                    {
                        m_States.Add(new AnimationState(m_Animation.name, m_Animation));
                    }
                }
                return m_States;
            }
        }

        private AnimationState FindState(string name)
        {
            foreach (AnimationState s in States)
            {
                if (s.name == name)
                {
                    return s;
                }
            }
            return null;
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState s = FindState(name);
            return s != null ? s.clip : null;
        }

        public bool Play()
        {
            return m_Animation != null && Play(m_Animation.name);
        }

        /// <summary>Stops the other clips and plays this one from its start; false when there is no such clip.</summary>
        public bool Play(string animation)
        {
            AnimationState state = FindState(animation);
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            if (!gameObject.activeInHierarchy)
            {
                return false;
            }
            foreach (AnimationState s in States)
            {
                s.enabled = false;
            }
            state.time = 0f;
            state.enabled = true;
            state.restarted = true;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState s in States)
            {
                s.enabled = false;
                s.time = 0f;
            }
        }

        /// <summary>With playAutomatically on, the default clip plays whenever the object becomes active.</summary>
        private void OnEnable()
        {
            if (m_PlayAutomatically && m_Animation != null)
            {
                Play();
            }
        }

        /// <summary>Advances the playing clips by this frame's game time.</summary>
        private void Update()
        {
            if (m_States == null)
            {
                return;
            }
            float deltaTime = Time.deltaTime;

            foreach (AnimationState state in States.ToArray())
            {
                if (!state.enabled)
                {
                    continue;
                }
                float length = state.length;
                WrapMode mode = state.wrapMode;
                float from = state.restarted ? -1f : state.time;
                float to = state.time + deltaTime * state.speed;
                state.restarted = false;
                if (mode == WrapMode.Loop && length > 0f)
                {
                    // Each pass over the end fires the events up to the end, then wraps to the start.
                    while (to >= length && state.enabled)
                    {
                        FireEvents(state, from, length);
                        to -= length;
                        from = -1f;
                    }
                    state.time = to;
                    FireEvents(state, from, to);
                }
                else if (to >= length)
                {
                    state.time = length;
                    FireEvents(state, from, length);
                    if (mode != WrapMode.ClampForever)
                    {
                        state.enabled = false;
                        state.time = 0f;
                    }
                }
                else
                {
                    state.time = to;
                    FireEvents(state, from, to);
                }
            }
        }

        /// <summary>Calls the events of the clip whose time is after <paramref name="from"/> and at or before <paramref name="to"/>.</summary>
        private void FireEvents(AnimationState state, float from, float to)
        {
            if (state.clip == null)
            {
                return;
            }
            foreach (AnimationEvent e in state.clip.EventList.ToArray())
            {
                if (e.time > from && e.time <= to && state.enabled)
                {
                    SendEvent(e);
                }
            }
        }

        /// <summary>Calls the event's function on each behaviour of this object that has it, with the event if it takes one (another parameter gets its default value).</summary>
        private void SendEvent(AnimationEvent e)
        {
            bool received = false;
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>())
            {
                if (behaviour == this)
                {
                    continue;
                }
                MethodInfo method = FindMethod(behaviour.GetType(), e.functionName);
                if (method == null)
                {
                    continue;
                }
                received = true;
                ParameterInfo[] ps = method.GetParameters();
                object[] args = new object[ps.Length];
                if (ps.Length == 1 && ps[0].ParameterType == typeof(AnimationEvent))
                {
                    args[0] = e;
                }
                try
                {
                    method.Invoke(behaviour, args);
                }
                catch (TargetInvocationException ex)
                {
                    Debug.LogException(ex.InnerException);
                }
            }
            if (!received)
            {
                Debug.LogError("AnimationEvent '" + e.functionName + "' on object '" + name + "' has no receiver!");
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1)
                    {
                        return m;
                    }
                }
            }
            return null;
        }
    }
}

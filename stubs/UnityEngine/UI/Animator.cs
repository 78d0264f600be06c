// Stand-in for Unity's Animator: no state machine runs; triggers, parameters, played states and speed are recorded in order.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Records what the code asks of the animation state machine, for the host and tests to read.</summary>
    public class Animator : Behaviour
    {
        [System.NonSerialized]
        private readonly List<string> m_Calls = new List<string>();

        [SerializeField]
        private float m_Speed = 1f;

        public float speed
        {
            get { return m_Speed; }
            set
            {
                m_Speed = value;
                m_Calls.Add("speed=" + value);
            }
        }

        /// <summary>Stand-in: every recorded call in order, e.g. "SetTrigger Attack", "Play Idle", "speed=0.6".</summary>
        public IList<string> RecordedCalls
        {
            get { return m_Calls.AsReadOnly(); }
        }

        public void SetTrigger(string name)
        {
            m_Calls.Add("SetTrigger " + name);
        }

        public void SetBool(string name, bool value)
        {
            m_Calls.Add("SetBool " + name + " " + value);
        }

        public void SetInteger(string name, int value)
        {
            m_Calls.Add("SetInteger " + name + " " + value);
        }

        public void SetFloat(string name, float value)
        {
            m_Calls.Add("SetFloat " + name + " " + value);
        }

        public void Play(string stateName)
        {
            m_Calls.Add("Play " + stateName);
        }
    }
}

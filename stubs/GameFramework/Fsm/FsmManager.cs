// Stand-in for GameFramework's FSM manager: creates state machines and ticks them.
using System.Collections.Generic;
using GameFramework.Fsm;

namespace GameFramework
{
    /// <summary>
    /// Holds state machines and ticks them. The launcher's procedures run on the framework's own
    /// manager (ticked by BaseComponent); the hot-fix layer creates and ticks one of its own.
    /// </summary>
    public sealed class FsmManager
    {
        private readonly List<FsmBase> m_Fsms = new List<FsmBase>();

        internal IFsm<T> CreateFsm<T>(string name, T owner, FsmState<T>[] states) where T : class
        {
            Fsm<T> fsm = new Fsm<T>(name, owner, states);
            m_Fsms.Add(fsm);
            return fsm;
        }

        internal void DestroyFsm<T>(IFsm<T> fsm) where T : class
        {
            Fsm<T> machine = fsm as Fsm<T>;
            if (machine != null && m_Fsms.Remove(machine))
            {
                machine.Shutdown();
            }
        }

        /// <summary>
        /// Ticks the current state of every machine.
        /// </summary>
        public void Update(float elapseSeconds, float realElapseSeconds)
        {
            foreach (FsmBase fsm in m_Fsms.ToArray())
            {
                fsm.Update(elapseSeconds, realElapseSeconds);
            }
        }

        /// <summary>
        /// Shuts every machine down (current states leave, all states are destroyed).
        /// </summary>
        public void Shutdown()
        {
            FsmBase[] fsms = m_Fsms.ToArray();
            m_Fsms.Clear();
            foreach (FsmBase fsm in fsms)
            {
                fsm.Shutdown();
            }
        }
    }
}

// Stand-in for GameFramework's Fsm<T>: the state machine kept by the FSM manager.
using System;
using System.Collections.Generic;

namespace GameFramework.Fsm
{
    /// <summary>
    /// The part of a machine that the FSM manager ticks and destroys without knowing its owner type.
    /// </summary>
    internal abstract class FsmBase
    {
        public abstract void Update(float elapseSeconds, float realElapseSeconds);

        public abstract void Shutdown();
    }

    /// <summary>
    /// A machine holding one state object per state type; only one state is current.
    /// </summary>
    internal sealed class Fsm<T> : FsmBase, IFsm<T> where T : class
    {
        private readonly List<FsmState<T>> m_States;
        private FsmState<T> m_CurrentState;
        private bool m_IsDestroyed;

        public Fsm(string name, T owner, FsmState<T>[] states)
        {
            if (owner == null)
            {
                throw new GameFrameworkException("FSM owner is invalid.");
            }

            if (states == null || states.Length < 1)
            {
                throw new GameFrameworkException("FSM states is invalid.");
            }

            Name = name ?? string.Empty;
            m_States = new List<FsmState<T>>();
            foreach (FsmState<T> state in states)
            {
                if (state == null)
                {
                    throw new GameFrameworkException("FSM state is invalid.");
                }

                if (GetState(state.GetType()) != null)
                {
                    throw new GameFrameworkException(string.Format("FSM '{0}' state '{1}' is already exist.", Name, state.GetType().FullName));
                }

                m_States.Add(state);
            }

            foreach (FsmState<T> state in m_States)
            {
                state.OnInit(this);
            }
        }

        public string Name
        {
            get;
            private set;
        }

        /// <summary>
        /// Enters the state of the given type; the machine must not have started yet.
        /// </summary>
        public void Start(Type stateType)
        {
            if (m_IsDestroyed)
            {
                throw new GameFrameworkException(string.Format("FSM '{0}' is destroyed.", Name));
            }

            if (m_CurrentState != null)
            {
                throw new GameFrameworkException(string.Format("FSM '{0}' is running, can not start again.", Name));
            }

            FsmState<T> state = RequireState(stateType);
            m_CurrentState = state;
            state.OnEnter(this);
        }

        /// <summary>
        /// Leaves the current state and enters the state of the given type.
        /// </summary>
        public void ChangeState(Type stateType)
        {
            if (m_CurrentState == null)
            {
                throw new GameFrameworkException(string.Format("FSM '{0}' is not running, can not change state.", Name));
            }

            FsmState<T> state = RequireState(stateType);
            m_CurrentState.OnLeave(this, false);
            m_CurrentState = state;
            state.OnEnter(this);
        }

        public override void Update(float elapseSeconds, float realElapseSeconds)
        {
            if (m_CurrentState == null || m_IsDestroyed)
            {
                return;
            }

            m_CurrentState.OnUpdate(this, elapseSeconds, realElapseSeconds);
        }

        /// <summary>
        /// Leaves the current state (isShutdown true) and destroys every state.
        /// </summary>
        public override void Shutdown()
        {
            if (m_IsDestroyed)
            {
                return;
            }

            m_IsDestroyed = true;
            if (m_CurrentState != null)
            {
                m_CurrentState.OnLeave(this, true);
                m_CurrentState = null;
            }

            foreach (FsmState<T> state in m_States)
            {
                state.OnDestroy(this);
            }

            m_States.Clear();
        }

        private FsmState<T> GetState(Type stateType)
        {
            foreach (FsmState<T> state in m_States)
            {
                if (state.GetType() == stateType)
                {
                    return state;
                }
            }

            return null;
        }

        private FsmState<T> RequireState(Type stateType)
        {
            if (stateType == null)
            {
                throw new GameFrameworkException("State type is invalid.");
            }

            FsmState<T> state = GetState(stateType);
            if (state == null)
            {
                throw new GameFrameworkException(string.Format("FSM '{0}' can not find state '{1}'.", Name, stateType.FullName));
            }

            return state;
        }
    }
}

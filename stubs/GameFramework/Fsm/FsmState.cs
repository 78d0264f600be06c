// Stand-in for GameFramework's FsmState<T>: a state's callbacks and its way to change state.
using System;

namespace GameFramework.Fsm
{
    /// <summary>
    /// A state of a machine owned by a T. The machine calls OnInit once when created, OnEnter when
    /// the state becomes current, OnUpdate each tick while current, OnLeave when another state takes
    /// over or the machine shuts down, OnDestroy when the machine is destroyed.
    /// </summary>
    public abstract class FsmState<T> where T : class
    {
        protected internal virtual void OnInit(IFsm<T> fsm)
        {
        }

        protected internal virtual void OnEnter(IFsm<T> fsm)
        {
        }

        protected internal virtual void OnUpdate(IFsm<T> fsm, float elapseSeconds, float realElapseSeconds)
        {
        }

        protected internal virtual void OnLeave(IFsm<T> fsm, bool isShutdown)
        {
        }

        protected internal virtual void OnDestroy(IFsm<T> fsm)
        {
        }

        /// <summary>
        /// Leaves this state and enters the machine's state of type TState at once.
        /// </summary>
        protected void ChangeState<TState>(IFsm<T> fsm) where TState : FsmState<T>
        {
            ChangeState(fsm, typeof(TState));
        }

        /// <summary>
        /// Leaves this state and enters the machine's state of the given type at once.
        /// </summary>
        protected void ChangeState(IFsm<T> fsm, Type stateType)
        {
            Fsm<T> machine = fsm as Fsm<T>;
            if (machine == null)
            {
                throw new GameFrameworkException("FSM is invalid.");
            }

            machine.ChangeState(stateType);
        }
    }
}

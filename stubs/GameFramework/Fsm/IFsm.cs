// Stand-in for GameFramework's IFsm<T>: the state machine a state is given in its callbacks.
namespace GameFramework.Fsm
{
    /// <summary>
    /// A finite state machine owned by an object of type T.
    /// </summary>
    public interface IFsm<T> where T : class
    {
        /// <summary>
        /// The object that owns the machine.
        /// </summary>
        T Owner
        {
            get;
        }

        /// <summary>
        /// The state the machine is in (null before it starts).
        /// </summary>
        FsmState<T> CurrentState
        {
            get;
        }
    }
}

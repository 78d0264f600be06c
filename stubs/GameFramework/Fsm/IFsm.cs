// Stand-in for GameFramework's IFsm<T>: the state machine a state is given in its callbacks.
namespace GameFramework.Fsm
{
    /// <summary>
    /// A finite state machine owned by an object of type T.
    /// </summary>
    public interface IFsm<T> where T : class
    {
    }
}

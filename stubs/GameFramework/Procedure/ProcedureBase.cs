// Stand-in for GameFramework's ProcedureBase: a state of the game's flow.
using GameFramework.Fsm;

namespace GameFramework.Procedure
{
    /// <summary>
    /// A procedure: a state of the procedure machine, with OnInit, OnEnter, OnUpdate, OnLeave,
    /// OnDestroy and ChangeState inherited from FsmState.
    /// </summary>
    public abstract class ProcedureBase : FsmState<IProcedureManager>
    {
    }
}

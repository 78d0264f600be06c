using GameFramework.Fsm;
using GameFramework.Procedure;
using GameMain;

namespace HotFix
{
    /// <summary>
    /// First procedure of the hot-fix FSM: lets the main side go on with preloading (it then enters
    /// ProcedurePreload, which loads the main scene), and moves on to ProcedureChangeScene.
    /// </summary>
    public class ProcedureHotfixEntry : GameFramework.Procedure.ProcedureBase
    {
        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            ProcedurePreloadAllAssetsBundle.ContinuePreload = true;
        }

        protected override void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);
            ChangeState<ProcedureChangeScene>(procedureOwner);
        }
    }
}

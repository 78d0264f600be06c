using GameFramework.Fsm;
using GameFramework.Procedure;

namespace GameMain
{
    /// <summary>
    /// Entered from ProcedureSplash outside editor resource mode. The resources are checked and
    /// updated by ProcedureUpdateResource, so this leaves for it on its first update.
    /// </summary>
    public class ProcedureCheckVersion : ProcedureBase
    {
        public override bool UseNativeDialog => true;

        protected override void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);
            ChangeState<ProcedureUpdateResource>(procedureOwner);
        }
    }
}

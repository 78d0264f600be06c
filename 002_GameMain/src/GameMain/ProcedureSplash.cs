/*
 * Splash procedure that moves on at its first update: to ProcedurePreloadAllAssetsBundle in editor
 * resource mode, otherwise to ProcedureCheckVersion.
 */
using GameFramework.Event;
using GameFramework.Localization;
using GameFramework.Resource;
using UnityEngine.SceneManagement;
using GameFramework.Fsm;
using GameFramework.Procedure;


namespace GameMain
{
    public class ProcedureSplash : ProcedureBase
    {
        public override bool UseNativeDialog => true;

        protected override void OnUpdate(IFsm<IProcedureManager> procedureOwner, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(procedureOwner, elapseSeconds, realElapseSeconds);
            // Switches unconditionally, so the splash state lasts a single update.
            ChangeState(procedureOwner, GameEntry.Base.EditorResourceMode ? typeof(ProcedurePreloadAllAssetsBundle) : typeof(ProcedureCheckVersion));

        }

    }



}

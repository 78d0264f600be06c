using GameFramework.Fsm;
using GameFramework.Procedure;
using UnityEngine.SceneManagement;

namespace GameMain
{
    /// <summary>
    /// Entered from ProcedurePreloadAllAssetsBundle once the hot-fix has let preloading go on. The
    /// assets load on demand (OtherFrameWorkDataComponent's indexer), so this hides the preload
    /// progress form and loads the main scene beside the launcher scene, which keeps the framework.
    /// </summary>
    public class ProcedurePreload : ProcedureBase
    {
        /// <summary>
        /// The main scene: ProjectEnter, its model root with the "3DCamera".
        /// </summary>
        public const string MainSceneName = "Main";

        public override bool UseNativeDialog => false;

        protected override void OnEnter(IFsm<IProcedureManager> procedureOwner)
        {
            base.OnEnter(procedureOwner);
            PreloadResourcesUIForm.Instance?.ShowOrHide(false);
            SceneManager.LoadScene(MainSceneName, LoadSceneMode.Additive);
        }
    }
}

namespace GameMain
{
    /// <summary>
    /// Base of the game's procedures on the launcher's procedure FSM.
    /// </summary>
    public abstract class ProcedureBase : GameFramework.Procedure.ProcedureBase
    {
        /// <summary>
        /// Whether the procedure shows its dialogs natively (before the game's UI exists).
        /// </summary>
        public abstract bool UseNativeDialog
        {
            get;
        }
    }
}

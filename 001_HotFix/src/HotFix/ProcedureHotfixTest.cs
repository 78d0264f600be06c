using GameFramework.Procedure;

namespace HotFix
{
    /// <summary>
    /// A procedure registered with the hot-fix FSM for trying hot-fix code; nothing enters it.
    /// </summary>
    public class ProcedureHotfixTest : GameFramework.Procedure.ProcedureBase
    {
    }
}

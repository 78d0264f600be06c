// Stand-in for GameFramework's IProcedureManager: the owner of the procedure state machine.
namespace GameFramework.Procedure
{
    /// <summary>
    /// Runs the game's procedures (the states of its flow); procedures receive an
    /// IFsm&lt;IProcedureManager&gt; in their callbacks.
    /// </summary>
    public interface IProcedureManager
    {
    }
}

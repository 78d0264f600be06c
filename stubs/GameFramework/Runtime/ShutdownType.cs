// Stand-in for UnityGameFramework.Runtime's ShutdownType: what happens after the framework shuts down.
namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// What to do once the framework is shut down.
    /// </summary>
    public enum ShutdownType : byte
    {
        /// <summary>
        /// Shut down and load the first scene again.
        /// </summary>
        Restart,

        /// <summary>
        /// Shut down and quit the application.
        /// </summary>
        Quit,
    }
}

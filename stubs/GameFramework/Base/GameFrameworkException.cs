// Stand-in for GameFramework's GameFrameworkException: the exception the framework raises on misuse.
using System;

namespace GameFramework
{
    /// <summary>
    /// Raised by the framework replacement when it is called with invalid arguments or in a wrong state.
    /// </summary>
    public class GameFrameworkException : Exception
    {
        public GameFrameworkException(string message)
            : base(message)
        {
        }
    }
}

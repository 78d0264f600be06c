// Stand-in for GameFramework's GameEventArgs: the base of every event sent through the event component.
using System;

namespace GameFramework.Event
{
    /// <summary>
    /// An event of the game. Events are told apart by their Id; subscribers cast to the concrete type.
    /// </summary>
    public abstract class GameEventArgs : EventArgs
    {
        /// <summary>
        /// The number that subscribers use for this kind of event.
        /// </summary>
        public abstract int Id
        {
            get;
        }

        /// <summary>
        /// Resets the event's data.
        /// </summary>
        public abstract void Clear();
    }
}

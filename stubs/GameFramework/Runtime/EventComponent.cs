// Stand-in for UnityGameFramework.Runtime's EventComponent: subscribe to and fire game events.
using System;
using GameFramework;
using GameFramework.Event;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Game events told apart by their Id. Fire queues an event that the framework delivers on the
    /// next frame; FireNow delivers it at once.
    /// </summary>
    public class EventComponent : GameFrameworkComponent
    {
        /// <summary>
        /// Whether the handler is subscribed to the event id.
        /// </summary>
        public bool Check(int id, EventHandler<GameEventArgs> handler)
        {
            return FrameworkModules.EventPool.Check(id, handler);
        }

        /// <summary>
        /// Subscribes the handler to the event id; subscribing the same handler twice throws.
        /// </summary>
        public void Subscribe(int id, EventHandler<GameEventArgs> handler)
        {
            FrameworkModules.EventPool.Subscribe(id, handler);
        }

        /// <summary>
        /// Unsubscribes the handler from the event id; a handler that is not subscribed throws.
        /// </summary>
        public void Unsubscribe(int id, EventHandler<GameEventArgs> handler)
        {
            FrameworkModules.EventPool.Unsubscribe(id, handler);
        }

        /// <summary>
        /// Queues the event; its subscribers get it on the next frame.
        /// </summary>
        public void Fire(object sender, GameEventArgs e)
        {
            FrameworkModules.EventPool.Fire(sender, e, Time.frameCount);
        }

        /// <summary>
        /// Sends the event to its subscribers at once.
        /// </summary>
        public void FireNow(object sender, GameEventArgs e)
        {
            FrameworkModules.EventPool.FireNow(sender, e);
        }
    }
}

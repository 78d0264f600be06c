// Stand-in for GameFramework's event manager: handlers by event id and a queue of fired events.
using System;
using System.Collections.Generic;

namespace GameFramework.Event
{
    /// <summary>
    /// Keeps the handlers of each event id and the events waiting for delivery. An event fired in a
    /// frame is delivered by the first Update of a later frame, so it reaches its subscribers on the
    /// next frame whatever the order of the scripts; FireNow delivers at once.
    /// </summary>
    internal sealed class EventPool
    {
        private sealed class QueuedEvent
        {
            public object Sender;
            public GameEventArgs EventArgs;
            public int Frame;
        }

        private readonly Dictionary<int, List<EventHandler<GameEventArgs>>> m_Handlers = new Dictionary<int, List<EventHandler<GameEventArgs>>>();
        private readonly List<QueuedEvent> m_Events = new List<QueuedEvent>();

        public bool Check(int id, EventHandler<GameEventArgs> handler)
        {
            if (handler == null)
            {
                throw new GameFrameworkException("Event handler is invalid.");
            }

            List<EventHandler<GameEventArgs>> handlers;
            return m_Handlers.TryGetValue(id, out handlers) && handlers.Contains(handler);
        }

        public void Subscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (handler == null)
            {
                throw new GameFrameworkException("Event handler is invalid.");
            }

            List<EventHandler<GameEventArgs>> handlers;
            if (!m_Handlers.TryGetValue(id, out handlers))
            {
                handlers = new List<EventHandler<GameEventArgs>>();
                m_Handlers.Add(id, handlers);
            }
            else if (handlers.Contains(handler))
            {
                throw new GameFrameworkException(string.Format("Event '{0}' already has handler '{1}'.", id, handler.Method.Name));
            }

            handlers.Add(handler);
        }

        public void Unsubscribe(int id, EventHandler<GameEventArgs> handler)
        {
            if (handler == null)
            {
                throw new GameFrameworkException("Event handler is invalid.");
            }

            List<EventHandler<GameEventArgs>> handlers;
            if (!m_Handlers.TryGetValue(id, out handlers) || !handlers.Remove(handler))
            {
                throw new GameFrameworkException(string.Format("Event '{0}' has no handler '{1}'.", id, handler.Method.Name));
            }
        }

        /// <summary>
        /// Queues the event; it is delivered by Update in a frame after the given one.
        /// </summary>
        public void Fire(object sender, GameEventArgs e, int frame)
        {
            if (e == null)
            {
                throw new GameFrameworkException("Event is invalid.");
            }

            m_Events.Add(new QueuedEvent { Sender = sender, EventArgs = e, Frame = frame });
        }

        /// <summary>
        /// Delivers the event to its handlers at once; a handler's exception reaches the caller.
        /// </summary>
        public void FireNow(object sender, GameEventArgs e)
        {
            if (e == null)
            {
                throw new GameFrameworkException("Event is invalid.");
            }

            foreach (EventHandler<GameEventArgs> handler in HandlersOf(e.Id))
            {
                handler(sender, e);
            }
        }

        /// <summary>
        /// Delivers, in firing order, the queued events fired before the given frame. A handler's
        /// exception is logged and the other handlers still run.
        /// </summary>
        public void Update(int frame)
        {
            int index = 0;
            while (index < m_Events.Count)
            {
                QueuedEvent queued = m_Events[index];
                if (queued.Frame >= frame)
                {
                    index++;
                    continue;
                }

                m_Events.RemoveAt(index);
                foreach (EventHandler<GameEventArgs> handler in HandlersOf(queued.EventArgs.Id))
                {
                    try
                    {
                        handler(queued.Sender, queued.EventArgs);
                    }
                    catch (Exception exception)
                    {
                        UnityEngine.Debug.LogException(exception);
                    }
                }
            }
        }

        /// <summary>
        /// Drops every handler and every queued event.
        /// </summary>
        public void Shutdown()
        {
            m_Handlers.Clear();
            m_Events.Clear();
        }

        private EventHandler<GameEventArgs>[] HandlersOf(int id)
        {
            List<EventHandler<GameEventArgs>> handlers;
            if (!m_Handlers.TryGetValue(id, out handlers))
            {
                return Array.Empty<EventHandler<GameEventArgs>>();
            }

            return handlers.ToArray();
        }
    }
}

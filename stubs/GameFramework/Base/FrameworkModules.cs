// Stand-in for GameFramework's module entry: the framework's shared managers, ticked once per frame.
using GameFramework.Event;

namespace GameFramework
{
    /// <summary>
    /// The framework's event queue and the FSM manager that runs the launcher's procedures.
    /// BaseComponent ticks them each frame and shuts them down when it is destroyed; they are
    /// made again on next use.
    /// </summary>
    internal static class FrameworkModules
    {
        private static EventPool s_EventPool;
        private static FsmManager s_FsmManager;

        public static EventPool EventPool
        {
            get
            {
                if (s_EventPool == null)
                {
                    s_EventPool = new EventPool();
                }

                return s_EventPool;
            }
        }

        public static FsmManager FsmManager
        {
            get
            {
                if (s_FsmManager == null)
                {
                    s_FsmManager = new FsmManager();
                }

                return s_FsmManager;
            }
        }

        /// <summary>
        /// Delivers the events fired before this frame, then ticks the state machines.
        /// </summary>
        public static void Update(int frame, float elapseSeconds, float realElapseSeconds)
        {
            EventPool.Update(frame);
            FsmManager.Update(elapseSeconds, realElapseSeconds);
        }

        /// <summary>
        /// Shuts the state machines down and drops every handler and queued event.
        /// </summary>
        public static void Shutdown()
        {
            // The event queue outlives the machines' shutdown, since leaving procedures unsubscribe.
            FsmManager fsmManager = s_FsmManager;
            s_FsmManager = null;
            try
            {
                if (fsmManager != null)
                {
                    fsmManager.Shutdown();
                }
            }
            finally
            {
                if (s_EventPool != null)
                {
                    s_EventPool.Shutdown();
                    s_EventPool = null;
                }
            }
        }
    }
}

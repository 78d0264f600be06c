// Stand-in for Unity's Time (engine stand-in): follows the frames the host steps, not the wall clock.
namespace UnityEngine
{
    /// <summary>
    /// The host writes the clock values into the internal fields on each step, and the public
    /// properties only read them. deltaTime gives the fixed step while s_InFixedUpdate is set.
    /// </summary>
    public static class Time
    {
        internal static double s_Time;
        internal static float s_DeltaTime;
        internal static float s_UnscaledDeltaTime;
        internal static double s_Realtime;
        internal static int s_FrameCount;
        internal static bool s_InFixedUpdate;

        /// <summary>Tolerance of the waits (float frame lengths do not add up exactly).</summary>
        internal const double Epsilon = 1e-5;
        private static float s_TimeScale = 1f;
        private static float s_FixedDeltaTime = 0.02f;

        public static float time
        {
            get { return (float)s_Time; }
        }

        public static float deltaTime
        {
            get { return s_InFixedUpdate ? s_FixedDeltaTime : s_DeltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return s_UnscaledDeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return s_FixedDeltaTime; }
            set { s_FixedDeltaTime = value; }
        }

        public static float fixedUnscaledDeltaTime
        {
            get { return s_TimeScale > 0f ? s_FixedDeltaTime / s_TimeScale : s_FixedDeltaTime; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)s_Realtime; }
        }

        public static int frameCount
        {
            get { return s_FrameCount; }
        }

        internal static void ResetClock()
        {
            s_Time = 0f;
            s_DeltaTime = 0f;
            s_UnscaledDeltaTime = 0f;
            s_Realtime = 0f;
            s_FrameCount = 0;
            s_InFixedUpdate = false;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
        }
    }
}

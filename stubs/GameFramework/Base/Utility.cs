// Stand-in for GameFramework's Utility helpers (only the random numbers the sources use).
namespace GameFramework
{
    /// <summary>
    /// Helper functions of the framework.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// Random numbers from one shared generator.
        /// </summary>
        public static class Random
        {
            private static readonly System.Random s_Random = new System.Random((int)System.DateTime.UtcNow.Ticks);

            /// <summary>
            /// A non-negative random integer below maxValue.
            /// </summary>
            public static int GetRandom(int maxValue)
            {
                return s_Random.Next(maxValue);
            }

            /// <summary>
            /// A random number from 0.0 (included) to 1.0 (excluded).
            /// </summary>
            public static double GetRandomDouble()
            {
                return s_Random.NextDouble();
            }
        }
    }
}

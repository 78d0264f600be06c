// Stand-in for UnityGameFramework.Runtime's Log: framework log lines written through UnityEngine.Debug.
namespace UnityGameFramework.Runtime
{
    /// <summary>
    /// Writes log lines; with arguments the message is a string.Format format.
    /// </summary>
    public static class Log
    {
        public static void Info(string format, params object[] args)
        {
            UnityEngine.Debug.Log(Format(format, args));
        }

        public static void Warning(string format, params object[] args)
        {
            UnityEngine.Debug.LogWarning(Format(format, args));
        }

        public static void Error(string format, params object[] args)
        {
            UnityEngine.Debug.LogError(Format(format, args));
        }

        private static string Format(string format, object[] args)
        {
            if (format == null)
            {
                return string.Empty;
            }

            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}

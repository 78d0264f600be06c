// Stand-in for Unity's Debug (engine stand-in): log messages go to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            // Every level goes to standard output, unlike Unity's console and log file.
            Console.Out.WriteLine(prefix + text);
        }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("[Warning] ", message);
        }

        public static void LogError(object message)
        {
            Write("[Error] ", message);
        }

        public static void LogException(Exception exception)
        {
            Write("[Exception] ", exception);
        }
    }
}

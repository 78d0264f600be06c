/*
 * Thin static wrappers over Uri.EscapeDataString and Uri.UnescapeDataString for percent-encoding
 * strings; for example, a space becomes "%20".
 */
using System;
using GameFramework;

namespace GameMain
{
    public static class WebUtility
    {
        public static string EscapeString(string stringToEscape)
        {
            return Uri.EscapeDataString(stringToEscape);
        }

        public static string UnescapeString(string stringToUnescape)
        {
            return Uri.UnescapeDataString(stringToUnescape);
        }
    }
}

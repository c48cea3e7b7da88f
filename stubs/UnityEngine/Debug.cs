// Stand-in for Unity's UnityEngine.Debug: log lines go to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + (message == null ? "Null" : message.ToString()));
        }

        public static void LogError(object message)
        {
            Write("Error: " + (message == null ? "Null" : message.ToString()));
        }

        /// <summary>
        /// Logs go to standard output here, not to Unity's console or log file.
        /// </summary>
        internal static void Write(string sLine)
        {
            Console.Out.WriteLine(sLine);
            Console.Out.Flush();
        }
    }
}

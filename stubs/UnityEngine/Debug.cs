// Stand-in for UnityEngine.Debug (Unity engine): the log goes to a text writer (standard error
// unless the host or a test sets another); drawing calls draw nothing.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static TextWriter Output = Console.Error;
        public static int ErrorCount;

        public static bool isDebugBuild { get { return false; } }

        private static void Write(string level, object message)
        {
            Output.WriteLine("[" + level + "] " + message);
        }

        public static void Log(object message) { Write("log", message); }
        public static void LogFormat(string format, params object[] args) { Write("log", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("warning", message); }

        public static void LogError(object message)
        {
            ErrorCount++;
            Write("error", message);
        }

        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            ErrorCount++;
            Write("exception", exception);
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}

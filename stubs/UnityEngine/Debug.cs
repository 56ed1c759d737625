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
        public static Exception LastException;

        public static bool isDebugBuild { get { return false; } }

        private static void Write(string level, object message)
        {
            Output.WriteLine("[" + level + "] " + message);
        }

        public static void Log(object message) { Write("log", message); }
        public static void Log(object message, Object context) { Write("log", message); }
        public static void LogFormat(string format, params object[] args) { Write("log", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("warning", message); }
        public static void LogWarning(object message, Object context) { Write("warning", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("warning", string.Format(format, args)); }

        public static void LogError(object message)
        {
            ErrorCount++;
            Write("error", message);
        }

        public static void LogError(object message, Object context) { LogError(message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }

        public static void LogException(Exception exception)
        {
            ErrorCount++;
            LastException = exception;
            Write("exception", exception);
        }

        public static void LogException(Exception exception, Object context) { LogException(exception); }

        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }

        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
    }
}

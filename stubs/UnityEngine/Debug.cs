// Stand-in for the engine's Debug: writes log lines to standard output, as the player's log would.
using System;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        /// <summary>Every line logged, in order; the Player prints it and tests read it.</summary>
        public static event Action<string, LogType> logged;

        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.WriteLine(type == LogType.Log ? text : type + ": " + text);
            logged?.Invoke(text, type);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void Log(object message, Object context) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogError(object message, Object context) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    /// <summary>As the engine does, an exception that escapes a thread a script started is logged and
    /// ends only that thread; the player goes on.</summary>
    static class ThreadExceptions
    {
        static System.Threading.Thread mainThread;

        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Install()
        {
            mainThread = System.Threading.Thread.CurrentThread;
            try
            {
                System.Runtime.ExceptionServices.ExceptionHandling.SetUnhandledExceptionHandler(ex =>
                {
                    if (System.Threading.Thread.CurrentThread == mainThread) return false;
                    // An interrupt still pending here (SocketQuit's) would fire in the console lock's wait.
                    try { System.Threading.Thread.Sleep(0); } catch (System.Threading.ThreadInterruptedException) { }
                    Debug.LogException(ex);
                    return true;
                });
            }
            catch (InvalidOperationException) { }
        }
    }
}

// Stands in for the Unity engine: Debug. Messages go to standard output and to the callback set
// with Application.RegisterLogCallback.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public sealed class Debug
    {
        [ThreadStatic]
        private static bool s_inCallback;

        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString(), string.Empty, LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Write(message == null ? "Null" : message.ToString(), string.Empty, LogType.Warning);
        }

        public static void LogError(object message)
        {
            Write(message == null ? "Null" : message.ToString(), Environment.StackTrace, LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            LogException(exception, null);
        }

        public static void LogException(Exception exception, Object context)
        {
            // The context object is ignored; in Unity it only links the message to that object in
            // the Console.
            Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception);
        }

        private static void Write(string condition, string stackTrace, LogType type)
        {
            string prefix = type == LogType.Log ? string.Empty : type + ": ";
            Console.WriteLine(prefix + condition + (type == LogType.Exception ? Environment.NewLine + stackTrace : string.Empty));
            Application.LogCallback callback = Application.s_logCallback;
            if (callback == null || s_inCallback)
            {
                return;
            }
            s_inCallback = true;
            try
            {
                callback(condition, stackTrace, type);
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in log callback: " + e);
            }
            finally
            {
                s_inCallback = false;
            }
        }
    }
}

/*
 * Static logging front end that drops any message whose level falls below the configured
 * GameConfig level. Debug, Info and ErrorWithoutStack write through LogUtilServer.All, while
 * Error, Warning and Exception write to Unity's console. LogTimeStamp records timing stamps with
 * the interval since the previous stamp, either writing each one at once or buffering it until
 * LogTimeStampFlush. LogTimeStampStart resets the interval baseline.
 */
using System;
using System.Diagnostics;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
public class LogUtil
{
    /// <summary>
    /// DateTime.MinValue marks that there is no previous stamp, so the next stamp prints no
    /// interval.
    /// </summary>
    private static DateTime m_lastTimeStampTime = DateTime.MinValue;
    private static List<string> m_timeStampLogs = new List<string>();
    protected static bool fitLevel(NetMessageCommon.LogLevel logLevel)
    {
        // A message passes when the configured level is at or below its level in enum order, so a
        // higher configured level silences more.
        return Singleton<GameConfig>.getSingleton().LogLevel <= logLevel;
    }
    public static void debug(object message)
    {
        if (!fitLevel(NetMessageCommon.LogLevel.Debug))
        {
            return;
        }
        LogUtilServer.All.Debug(message);
    }
    /// <summary>
    /// The message's ToString is used as the format string, so stray braces in it make
    /// string.Format throw FormatException; the same holds for every args overload.
    /// </summary>
    public static void debug(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Debug))
        {
            LogUtilServer.All.Debug(string.Format(message.ToString(), args));
        }
    }
    public static void Info(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Info))
        {
            LogUtilServer.All.Info(message.ToString());
        }
    }
    public static void Info(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Info))
        {
            LogUtilServer.All.Info(string.Format(message.ToString(), args));
        }
    }
    public static void ErrorWithoutStack(object message)
    {
        if (!fitLevel(NetMessageCommon.LogLevel.Error))
        {
            return;
        }
        // The yellow color tag and local timestamp are added here.
        string stackMessage = "<color=#FFFF00>[" + TimeUtil.NowDateTime().ToLocalTime() + "] " + "[ERROR]  " + message + "</color>";
        LogUtilServer.All.Error(stackMessage);
    }
    public static void ErrorWithoutStack(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Error))
        {
            String str = "[ERROR]  " + message.ToString();

            LogUtilServer.All.Error("<color=#FFFF00>["+ TimeUtil.NowDateTime().ToLocalTime() + "] " + string.Format(str, args) + "</color>");
        }
    }
    public static void Error(object message)
    {
        if (!fitLevel(NetMessageCommon.LogLevel.Error))
        {
            return;
        }
        // Passing true captures file and line information for each frame; the trace goes after the
        // message on its own lines.
        StackTrace strackTrace = new StackTrace(true);
        message += "\n";
        message += strackTrace.ToString();

        Debug.LogError("[ERROR]  " + message);
    }
    /// <summary>
    /// Unlike the single-argument overload, this one appends no stack trace.
    /// </summary>
    public static void Error(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Error))
        {
            String str = "[ERROR]  " + message.ToString();
            Debug.LogError(string.Format(str, args));
        }
    }
    /// <summary>
    /// Not filtered by log level.
    /// </summary>
    public static void Exception(System.Exception exception, UnityEngine.Object context)
    {
        Debug.Log("[EXCEPTION]");
        Debug.LogException(exception, context);
    }
    public static void Warning(object message)
    {
        if (!fitLevel(NetMessageCommon.LogLevel.Warning))
        {
            return;
        }
        Debug.LogWarning("[WARNING]  " + message);
    }
    public static void Warning(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Warning))
        {
            String str = "[WARNING]  " + message.ToString();
            Debug.LogWarning(string.Format(str, args));
        }
    }

    public static void InfoOrDebug(object message, NetMessageCommon.LogLevel logLevel)
    {
        // Levels other than Debug and Info write nothing.
        if (logLevel == NetMessageCommon.LogLevel.Debug)
        {
            debug(message);
        }
        else if (logLevel == NetMessageCommon.LogLevel.Info)
        {
            Info(message);
        }
    }

    public static void LogTimeStamp(string flag, bool immediatelyWrite = false, NetMessageCommon.LogLevel logLevel = NetMessageCommon.LogLevel.Info)
    {
        DateTime currentTime = TimeUtil.NowDateTime();
        // The flag is left-aligned in 45 characters so the time columns line up; the time has
        // seven fractional-second digits.
        string msg = String.Format("TimeStamp : \t{0,-45}\t", flag);
        msg += currentTime.ToString("yyyy-MM-dd HH:mm:ss fffffff");
        if (m_lastTimeStampTime != DateTime.MinValue)
        {
            // Example: two stamps taken 250 ms apart give Interval(milliSecond) = 250 on the
            // second line.
            double deltaTime = (currentTime - m_lastTimeStampTime).TotalMilliseconds;
            msg += "\t Interval(milliSecond) = " + deltaTime;
        }

        if (immediatelyWrite)
        {
            InfoOrDebug(msg, logLevel);
        }
        else
        {
            m_timeStampLogs.Add(msg);
        }

        m_lastTimeStampTime = currentTime;
    }

    public static void LogTimeStampStart()
    {
        // Buffered lines are kept; only the next stamp's interval is suppressed.
        m_lastTimeStampTime = DateTime.MinValue;
    }

    public static void LogTimeStampFlush(NetMessageCommon.LogLevel logLevel = NetMessageCommon.LogLevel.Info)
    {
        foreach (string msg in m_timeStampLogs)
        {
            InfoOrDebug(msg, logLevel);
        }
        // Buffered lines are cleared even when the chosen level makes InfoOrDebug write nothing.
        m_timeStampLogs.Clear();
    }

    public static string getExtendDataPath()
    {
        string path;
        // A Windows standalone player uses the process working directory; every other platform
        // uses persistentDataPath.
        if (Application.platform == RuntimePlatform.WindowsPlayer)
        {
            path = System.Environment.CurrentDirectory;
        }
        else
        {
            path = Application.persistentDataPath;
        }
        return path;
    }
}

/*
 * Builds single log lines for a logger. Each Format method first checks the message's level
 * against the configured setting through fitLevel. It returns null when the message is filtered
 * out, and otherwise prefixes the text with a timestamp and the managed thread id. GetTimeStamp
 * keeps the time of the previous formatted line in a field that every Format call shares, so each
 * line also shows the milliseconds elapsed since the line before it. Init stores the path and
 * module name and then creates and initializes a fresh LogFile.
 */
using System;

using ServerCommon;
using System.Threading;

using NetMessageCommon;
using System.Diagnostics;



public class LogHelper
{
    private LogLevel m_logLevelSetting;
    private LogFile m_logFile = new LogFile();
    private string m_logFileBasePath;
    private string m_moduleName;
    public NetMessageCommon.LogLevel LogLevelSetting
    {
        get { return m_logLevelSetting; }
    }
    public string LogFileBasePath
    {
        get { return m_logFileBasePath; }
    }
    public string ModuleName
    {
        get { return m_moduleName; }
    }
    public LogFile LogFile
    {
        get { return m_logFile; }
    }
    public void Init(string logFileBasePath, string moduleName, bool timeStampOnlyDate)
    {
        m_logFileBasePath = logFileBasePath;
        m_moduleName = moduleName;
        // This replaces the LogFile created by the field initializer, so a LogFile reference taken
        // from the property before Init points to the discarded instance.
        m_logFile = new LogFile();
        m_logFile.Init(LogFileBasePath, ModuleName, timeStampOnlyDate);
    }

    public void SetLogLevel(LogLevel logLevelSetting)
    {
        m_logLevelSetting = logLevelSetting;
    }
    protected bool fitLevel(LogLevel logLevel)
    {
        // A level passes when its enum value is at or above the configured setting. With the
        // setting at Info, an Info message passes, and a message whose value is below Info returns
        // false.
        return LogLevelSetting <= logLevel;
    }
    
    private DateTime m_lastLogTime;
    private string GetTimeStamp()
    {
        // The result is the local time to 100-nanosecond precision, plus the gap since the
        // previous call in milliseconds, right-aligned in ten characters. A gap of 15000 ticks is
        // divided by 10000 and printed as "       1.5". On the first call m_lastLogTime still
        // holds default(DateTime), so the gap is measured from year 1 and is very large.
        DateTime nowDateTimeFast = TimeUtil.NowDateTime().ToLocalTime();
        long intervalTicks = 0;
        intervalTicks = (nowDateTimeFast - m_lastLogTime).Ticks;
        m_lastLogTime = nowDateTimeFast;
        return string.Format("{0:yyyy/MM/dd-HH:mm:ss-fffffff}" , m_lastLogTime) + " " + string.Format("{0,10}" , (intervalTicks / 10000.0f));
    }
    public string FormatDeepDebug(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.DeepDebug))
        {
            return "["+ GetTimeStamp() + "] [" + GetCurrentThreadId() +"]\t" + message;
        }
        return null;
    }
    public string FormatDeepDebug(object message , params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.DeepDebug))
        {
            // The args overloads call message.ToString() and pass it as a format string. A null
            // message therefore throws NullReferenceException, and literal braces must be doubled.
            // The single-argument overloads concatenate null as empty text.
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + String.Format(message.ToString(), args);
        }
        return null;
    }
   
    public string Formatdebug(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Debug))
        {
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + message;
        }
        return null;
    }
    public string Formatdebug(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Debug))
        {
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + String.Format(message.ToString(), args);
        }
        return null;
    }
    public string FormatInfo(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Info))
        {
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + message;
        }
        return null;
    }
    public string FormatInfo(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Info))
        {
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + String.Format(message.ToString(), args);
        }
        return null;
    }
	//新增级别的log，他会将log信息显示为黄色，并且不会打印调用栈
    public string FormatErrorWithoutStack(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.ErrorWithoutStack))
        {
            return "<color=#FFFF00>[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + "[ERROR]  " + message + "</color>";
        }
        return null;
    }
    public string FormatErrorWithoutStack(object message , params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.ErrorWithoutStack))
        {
            // The "[ERROR]  " prefix becomes part of the format string, and the color tag wraps
            // the formatted result, so arguments never land inside the tag.
            string msg = "[ERROR]  " + message.ToString();
            return "<color=#FFFF00>[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + String.Format(msg, args) + "</color>";
        }
        return null;
    }

    public string FormatError(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Error))
        {
			// StackTrace(true) captures the caller's frames with file and line details where
			// available, and the trace is appended after a newline. FormatErrorWithoutStackTrace
			// and the args overload use the same Error threshold but add no trace.
			StackTrace stack = new StackTrace(true);
            message = message + "\n"; 
            message = message + stack.ToString();

            return "["+ GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + "[ERROR]  "+ message;
        }
        return null;
    }
    public string FormatErrorWithoutStackTrace(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Error))
        {
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + "[ERROR]  " + message;
        }
        return null;
    }
    public string FormatError(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Error))
        {
            string msg = "[ERROR]  " + message.ToString();
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + String.Format(msg , args);
        }
        return null;
    }
    public string FormatWarning(object message)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Warning))
        {
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + "[WARNING]  " + message;
        }
        return null;
    }
    public string FormatWarning(object message, params object[] args)
    {
        if (fitLevel(NetMessageCommon.LogLevel.Warning))
        {
            string msg = "[WARNING]  " + message.ToString();
            return "[" + GetTimeStamp() + "] [" + GetCurrentThreadId() + "]\t" + String.Format(msg, args);
        }
        return null;
    }

    private int GetCurrentThreadId()
    {
        return Thread.CurrentThread.ManagedThreadId;
    }
}

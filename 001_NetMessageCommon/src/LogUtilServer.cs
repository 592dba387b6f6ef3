/*
 * A static registry of per-module log helpers that share one log level, one callback and one base
 * path. Modules are created on demand by the All and GameLogic properties, or directly with
 * SetModule, which copies the current level, callback and path into the new helper. SetLogLevel
 * and SetOnLogCallback push later changes to every existing module. LogHelperServer wraps one
 * LogHelper. Each of its methods asks that helper to format the message and writes to the log file
 * only when the result is not null.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NetMessageCommon;

//Server use only!!!
public class LogUtilServer
{
    public const string DefaultModuleName = "All";
	public const string GameModuleName = "GameLogic";
    /// <summary>
    /// Info is the level given to modules when SetLogLevel has not been called.
    /// </summary>
    static NetMessageCommon.LogLevel m_logLevelSetting = NetMessageCommon.LogLevel.Info;
    static LogFile.OnLogCallback m_onLogCallback = null;
    static Dictionary<string, LogHelperServer> m_logHelperServers = new Dictionary<string, LogHelperServer>();
    /// <summary>
    /// Null until Init stores a path.
    /// </summary>
    static string m_logFileBasePath = null;

    public static LogHelperServer All
    {
        get
        {
            // The "All" module is created on first access and reused afterwards.
            var detail = GetModuleLogHelperServer(DefaultModuleName);
            if (null == detail)
            {
                detail = SetModule(DefaultModuleName);
            }
            return detail;
        }
    }

    public static LogHelperServer GameLogic
    {
        get
        {
			var detail = GetModuleLogHelperServer(GameModuleName);
			if (null == detail)
			{
				detail = SetModule(GameModuleName);
			}
			return detail;
        }
    }
    
    public static NetMessageCommon.LogLevel LogLevelSetting
    {
        get
        {
            return m_logLevelSetting;
        }
    }

    public static LogFile.OnLogCallback LogCallback
    {
        get
        {
            return m_onLogCallback;
        }
    }
    public static string LogFileBasePath
    {
        get
        {
            return m_logFileBasePath;
        }
    }

	/// <summary>
	/// Only stores the path. It is read when a module is created, so modules created earlier keep
	/// the path they were given.
	/// </summary>
	public static void Init(string logFileBasePath)
	{
			m_logFileBasePath = logFileBasePath;
	}

    public static void SetLogLevel(NetMessageCommon.LogLevel logLevelSetting)
    {
        // Stored so that modules created later start at this level, and also applied to every
        // existing module.
        m_logLevelSetting = logLevelSetting;

        foreach (var logHelper in m_logHelperServers)
        {
            logHelper.Value.LogHelper.SetLogLevel(logLevelSetting);
        }
    }

    public static void SetOnLogCallback(LogFile.OnLogCallback handle)
    {
        // Stored for future modules and passed to every existing module's LogFile, even when the
        // handle is null.
        m_onLogCallback = handle;

        foreach (var logHelper in m_logHelperServers)
        {
            logHelper.Value.LogHelper.LogFile.SetOnLogCallback(LogCallback);
        }
    }

    public static LogHelperServer SetModule(string moduleName)
    {
        // Duplicate names throw, so All and GameLogic look the module up first and call SetModule
        // only when it is missing.
        if (m_logHelperServers.ContainsKey(moduleName))
        {
            throw new Exception("duplicate SetModule " + moduleName);
        }

        var detail = new LogHelperServer();
        detail.LogHelper.Init(LogFileBasePath, moduleName, true);
        // The callback is attached only once one has been set; otherwise the new LogFile keeps
        // whatever it starts with.
        if (LogCallback != null)
        {
            detail.LogHelper.LogFile.SetOnLogCallback(LogCallback);
        }
        detail.LogHelper.SetLogLevel(LogLevelSetting);

        m_logHelperServers.Add(moduleName, detail);

        return detail;
    }

    public static LogHelperServer GetModuleLogHelperServer(string moduleName)
    {
        // Null or empty names return null, and so do unknown names, instead of throwing.
        if (string.IsNullOrEmpty(moduleName))
        {
            return null;
        }

        if (!m_logHelperServers.ContainsKey(moduleName))
        {
            return null;
        }

        return m_logHelperServers[moduleName];
    }
    
    /// <summary>
    /// Calls Reset on every module's log file.
    /// </summary>
    public static void ResetLogFile()
    {
        foreach (var onePair in m_logHelperServers)
        {
            onePair.Value.LogHelper.LogFile.Reset();
        }
    }

    public static bool IsNeedResetLogFile(DateTime now)
    {
        // Decides for all modules from the first dictionary entry's log file, and returns false
        // when no module exists.
        if (m_logHelperServers.Count > 0)
        {
            var pairArray = m_logHelperServers.ToArray();
            return pairArray[0].Value.LogHelper.LogFile.IsNeedReset(now);
        }
        else
        {
            return false;
        }
    }
}

//Server use only!!!
public class LogHelperServer
{
    /// <summary>
    /// Each LogHelperServer owns exactly one LogHelper, created together with it.
    /// </summary>
    LogHelper m_logHelper = new LogHelper();

    public LogHelper LogHelper
    {
        get
        {
            return m_logHelper;
        }
    }

    public void DeepDebug(object message)
    {
        var resultString = m_logHelper.FormatDeepDebug(message);
        // A null from a Format method means nothing is written for this call.
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }

    public void DeepDebugFormat(string message, params object[] args)
    {
        var resultString = m_logHelper.FormatDeepDebug(message, args);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }

    public void Debug(object message)
    {
        var resultString = m_logHelper.Formatdebug(message);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }

    public void DebugFormat(string message, params object[] args)
    {
        var resultString = m_logHelper.Formatdebug(message, args);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }

    public void Info(string message)
    {
        var resultString = m_logHelper.FormatInfo(message);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }

    public void Error(string message, Exception ex)
    {
        // The exception's type and message come before the caller's message. The stack trace is
        // appended to the written text after formatting.
        var resultString = m_logHelper.FormatError("[ " + ex.GetType() + " ] " + ex.Message + "\n" + message);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString + "\n" + ex.StackTrace);
        }
    }

    public void Error(string message, Exception ex, params string[] detailMessages)
    {
        var resultString = m_logHelper.FormatError("[ " + ex.GetType() + " ] " + ex.Message + "\n" + message);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString + "\n" + ex.StackTrace);
            // The detail messages are written only when the main error line was written, each one
            // as a separate entry without a stack trace.
            ErrorWithoutStackTrace(detailMessages);
        }
    }

    public void Error(string message)
    {
        var resultString = m_logHelper.FormatError(message);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }

    public void ErrorWithoutStackTrace(string message)
    {
        var resultString = m_logHelper.FormatErrorWithoutStackTrace(message);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }

    public void ErrorFormat(string message, params object[] args)
    {
        var resultString = m_logHelper.FormatError(message, args);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }

    public void Error(string[] messages)
    {
        // Each string becomes its own Error entry.
        foreach (var message in messages)
        {
            Error(message);
        }
    }

    public void ErrorWithoutStackTrace(string[] messages)
    {
        foreach (var message in messages)
        {
            ErrorWithoutStackTrace(message);
        }
    }

    public void InfoFormat(string message, params object[] args)
    {
        var resultString = m_logHelper.FormatInfo(message, args);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }

    public void Warning(string message)
    {
        var resultString = m_logHelper.FormatWarning(message);
        if (resultString != null)
        {
            m_logHelper.LogFile.Log(resultString);
        }
    }
}

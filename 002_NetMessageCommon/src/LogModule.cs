/*
 * Collects Unity and server log lines in a shared static queue, writes them to a UTF-8 file once
 * per frame, and mirrors them into an on-screen cycle list. Awake sets up the server log utility,
 * deletes files older than seven days under three name prefixes, and opens a new file named from
 * the current time. HandleLog and OnLogCallback only queue lines, and Update drains the queue to
 * the writer. PauseLog closes the writer, ResumeLog reopens the same file in append mode, and
 * ReadLog wraps its read between the two.
 */
using System;
using System.IO;
using System.Text;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class LogModule : MonoBehaviour
{
    private String m_LogFileName = "five-";    //  日志文件的名字
    /// <summary>
    /// This is read from the game config when the component is constructed, and Update compares
    /// against it each frame to pick up level changes.
    /// </summary>
    public NetMessageCommon.LogLevel m_LogLevel = Singleton<GameConfig>.getSingleton().LogLevel;
    private string m_outpath;
    private StreamWriter m_logWriter = null;
    /// <summary>
    /// The list is static so that LogToScreen works without an instance, and Awake sizes it to 100
    /// entries.
    /// </summary>
    private static CycleList<string> m_showScreenText = new CycleList<string>();
    
    // 记录最新的日志文件的路径
    private static string m_lastLogFilePath;

    public string Outpath
    {
        get { return m_outpath; }
    }

    public static string LastLogFilePath
    {
        get { return m_lastLogFilePath; }
    }


    // 需要清理过期日志
    void clearOverdueLog(String logBasePath, System.DateTime now)
    {
        clearOverdueLogByPrefix(logBasePath, m_LogFileName, now);
        clearOverdueLogByPrefix(logBasePath, "GameLogic-", now);
        clearOverdueLogByPrefix(logBasePath, "All-", now);
    }

    /// <summary>
    /// Only files whose path contains the base path plus the prefix are considered. The eight
    /// characters after the prefix are parsed as yyyyMMdd when a dash or a dot follows them, as in
    /// prefix-yyyyMMdd-HHmmss.log or prefix-yyyyMMdd.log.
    /// </summary>
    void clearOverdueLogByPrefix(String logBasePath, String prefix, System.DateTime now)
    {
        string[] fileEntrys = Directory.GetFiles(logBasePath);

        string prefixInName = logBasePath + prefix;
        foreach (string fileEntry in fileEntrys)
        {
            // Only the presence of the match is tested, and the offset set below assumes the match
            // starts at index 0.
            int indexPrefix = fileEntry.IndexOf(prefixInName, 0);
            if (-1 == indexPrefix)
                continue;
            indexPrefix = prefixInName.Length;
            if (indexPrefix == -1)
            {
                Debug.Log("it's not log file to clean, because not compare prefix : " + fileEntry);
                continue;
            }

            int indexEnd = fileEntry.IndexOf("-", indexPrefix); //找到时间戳开始的位置  
            // The distance must be exactly 8. A dash first matches the date-then-time form that
            // Awake writes, and a dot is accepted as the fallback. Any other distance skips the
            // file.
            if (indexEnd - indexPrefix != 8)
            {
                indexEnd = fileEntry.IndexOf(".", indexPrefix);
                if (indexEnd - indexPrefix != 8)
                {
                    Debug.Log("indexStart : " + indexPrefix);
                    Debug.Log("indexEnd : " + indexEnd);
                    Debug.Log("it's not log file to clean, because without timestamp : " + fileEntry);
                    continue;
                }
            }

            string timeStampStr = fileEntry.Substring(indexPrefix, indexEnd - indexPrefix);
            // If the eight characters are not a valid date, ParseExact throws and the exception
            // leaves this method.
            DateTime date = DateTime.ParseExact(timeStampStr, "yyyyMMdd",
                CultureInfo.CurrentCulture);

            double totalDays = now.Subtract(date).TotalDays;
            // The parsed date is at midnight and the comparison is strict. With now at noon, a
            // file dated seven days earlier is 7.5 days old and gets deleted, while one dated six
            // days earlier is 6.5 days old and stays.
            if (totalDays > 7)
            {
                File.Delete(fileEntry);
                Debug.Log("delete log file : " + fileEntry);
            }
        }
    }

    public void OnLogCallback(string log)
    {
        // This only queues the line; the file write happens on the next Update.
        mWriteTxt.Add(log);
        LogToScreen(log);
    }

    void Awake()
    {
        // The on-screen list is sized before the callbacks registered below can add lines to it.
        m_showScreenText.Init(100);
        string FilePath = "/logs/";
        string path = GameUtil.getExtendDataPath() + FilePath;
        LogUtilServer.Init(path);
        LogUtilServer.SetLogLevel(m_LogLevel);
        LogUtilServer.SetOnLogCallback(OnLogCallback);

        string extendDataPath = GameUtil.getExtendDataPath();
        String logBasePath = extendDataPath + "/logs/";
        if (!Directory.Exists(logBasePath))
        {
            Directory.CreateDirectory(logBasePath);
        }

        System.DateTime now = TimeUtil.NowDateTime();
        clearOverdueLog(logBasePath, now);
        // This builds the new file's name, for example five-yyyyMMdd-HHmmss.log in the logs
        // folder; the dash after the date is what the overdue check looks for.
        m_outpath = logBasePath + m_LogFileName + String.Format("{0:yyyyMMdd-HHmmss}", now) + ".log";
        m_lastLogFilePath = m_outpath;
        // create new log file.
        m_logWriter = new StreamWriter(m_outpath, true, Encoding.UTF8);
        Debug.Log("create log file. path = " + m_outpath);
        // From here on, every Unity log message, including this class's own Debug.Log calls, also
        // reaches HandleLog.
        Application.RegisterLogCallback(HandleLog);
        LogUtil.Info("LogModule Start Work");
        LogUtil.Info("logPath = " + Outpath);
    }


    private static List<string> mWriteTxt = new List<string>();


    // Update is called once per frame
    void Update()
    {
        if (Singleton<GameConfig>.getSingleton().LogLevel != m_LogLevel)
        {
            m_LogLevel = Singleton<GameConfig>.getSingleton().LogLevel;
            LogUtilServer.SetLogLevel(m_LogLevel);
        }

        if (mWriteTxt.Count > 0 && m_logWriter != null)
        {
            // If ToArray throws, the exception text is written and temp stays empty, and the queue
            // is still cleared below, so those lines are not written.
            string[] temp = new string[0];
            try
            {
                temp = mWriteTxt.ToArray();
            }
            catch (Exception e)
            {
                m_logWriter.Write(e.ToString());
            }
            foreach (string t in temp)
            {
                m_logWriter.WriteLine(t);
            }
            mWriteTxt.Clear();
            // Flushing after each batch means the file on disk holds every line queued up to the
            // end of that frame.
            m_logWriter.Flush();
        }
    }

    //---------------If you want to log by yourself, you should clear the following codes------------//
    private void HandleLog(string logString, string stackTrace, LogType type)
    {
        mWriteTxt.Add(logString);
        LogToScreen(logString);
        if (type == UnityEngine.LogType.Error || type == UnityEngine.LogType.Exception)
        {
            // For errors and exceptions, each stack trace line is tagged with [Error], shown on
            // screen, queued after the message, and reported together with it.
            string[] tempStackTrace = stackTrace.Split('\n');
            for (int i = 0; i < tempStackTrace.Length; i++)
            {
                tempStackTrace[i] = "[" + LogType.Error.ToString() + "]  " + tempStackTrace[i];
                LogToScreen(tempStackTrace[i]);
            }
            mWriteTxt.AddRange(tempStackTrace);
            Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.ReportError(logString, tempStackTrace);
        }
    }

    /// <summary>
    /// A message containing n newline characters becomes n+1 entries, so each on-screen row holds
    /// one line.
    /// </summary>
    public static void LogToScreen(string logString)
    {
        string[] lines = logString.Split('\n');
        foreach (var line in lines)
        {
            m_showScreenText.Add(line);
        }
    }

    void OnGUI()
    {
        if (!Singleton<GameSetting>.getSingleton().Log2Screen)
        {
            return;
        }
        GUI.color = Color.green;
        GUI.skin.label.fontSize = 24;
        // This computes how many rows fit on screen: if the screen is 1080 pixels high and
        // lineHeight is 30, then 1080/30 - 1 = 35, and only the newest 35 entries are drawn.
        int maxline = (int)((float)Screen.height / GUI.skin.label.lineHeight) - 1;
        int n = 0;
        if (m_showScreenText.Count > maxline)
        {
            n = m_showScreenText.Count - maxline;
        }
        string reportstring = string.Empty;
        for (var i = n; i < m_showScreenText.Count; ++i)
        {
            reportstring += m_showScreenText[i];
            reportstring += '\n';
        }

        if (reportstring != null)
        {
            // The width is 100 times the screen width, so long lines run past the edge instead of
            // wrapping into extra rows.
            GUI.Label(new Rect(0f, 0f, (float)Screen.width * 100f, (float)Screen.height), reportstring);
        }
    }

    void OnDestroy()
    {
        // Unity stops calling HandleLog before the writer is closed.
        Application.RegisterLogCallback(null);
        PauseLog("OnDestroy");
    }

    public void PauseLog(string reason)
    {
        if (m_logWriter != null)
        {
            LogUtil.Info("PauseLog. reason = " + reason);
            // Calling Update drains the queued lines into the file before it closes, and it also
            // applies any pending log level change.
            Update();
            m_logWriter.Close();
            m_logWriter.Dispose();
            m_logWriter = null;
        }
        else
        {
            LogUtil.Info("Want to PauseLog, but Log isn't running. reason = " + reason);
        }
    }

    public void ResumeLog(string reason)
    {
        if (m_logWriter == null)
        {
            // The same path is reopened in append mode, so earlier content is kept. Lines queued
            // while paused stay in the queue and are written on the next Update.
            m_logWriter = new StreamWriter(m_outpath, true, Encoding.UTF8);
            LogUtil.Info("ResumeLog." + reason);
        }
        else
        {
            LogUtil.Info("Want to ResumeLog, but Log is running. reason = " + reason);
        }
    }

    public string ReadLog()
    {
        // Pausing writes out the queued lines and releases the file handle before the reader opens
        // the file, and ResumeLog reopens the file afterwards.
        PauseLog("ReadLog");
        StreamReader reader = new StreamReader(m_outpath, Encoding.UTF8, true);
        string result = reader.ReadToEnd();
        reader.Close();
        reader.Dispose();
        reader = null;
        ResumeLog("ReadLog");
        return result;
    }
}

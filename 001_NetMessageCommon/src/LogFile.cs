/*
 * One module's log output. Lines go to the callback when one is set, otherwise to the file
 * <basePath><module>_<stamp>.log, where the stamp is the date (or date and hour) of Init or of the
 * last Reset. Without a base path and a callback, lines go to the console.
 */
using System;
using System.IO;

public class LogFile
{
    public delegate void OnLogCallback(string log);

    private string m_basePath;
    private string m_module;
    private bool m_timeStampOnlyDate;
    private string m_filePath;
    private DateTime m_openTime;
    private OnLogCallback m_onLogCallback = null;
    private readonly object m_syncLock = new object();

    public void Init(string basePath, string module, bool timeStampOnlyDate)
    {
        m_basePath = basePath;
        m_module = module;
        m_timeStampOnlyDate = timeStampOnlyDate;
        Reset();
    }

    public void SetOnLogCallback(OnLogCallback onLogCallback)
    {
        m_onLogCallback = onLogCallback;
    }

    public void Reset()
    {
        lock (m_syncLock)
        {
            m_openTime = DateTime.Now;
            m_filePath = null;
            if (string.IsNullOrEmpty(m_basePath))
            {
                return;
            }
            Directory.CreateDirectory(m_basePath);
            string stamp = m_openTime.ToString(m_timeStampOnlyDate ? "yyyyMMdd" : "yyyyMMdd_HH");
            m_filePath = Path.Combine(m_basePath, m_module + "_" + stamp + ".log");
        }
    }

    /// <summary>
    /// True once now lies in another period than the one the file was opened in.
    /// </summary>
    public bool IsNeedReset(DateTime now)
    {
        if (m_timeStampOnlyDate)
        {
            return now.Date != m_openTime.Date;
        }
        return now.Date != m_openTime.Date || now.Hour != m_openTime.Hour;
    }

    public void Log(string log)
    {
        OnLogCallback onLogCallback = m_onLogCallback;
        if (onLogCallback != null)
        {
            onLogCallback(log);
            return;
        }
        lock (m_syncLock)
        {
            if (m_filePath == null)
            {
                Console.WriteLine(log);
                return;
            }
            File.AppendAllText(m_filePath, log + Environment.NewLine);
        }
    }
}

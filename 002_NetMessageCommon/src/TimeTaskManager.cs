/*
 * Schedules events to fire at absolute times. addTimeTask only queues a task. Each update first
 * dispatches the due tasks from the front of a list kept sorted by expire time and removes them.
 * It then merges the queued tasks in, first removing older tasks that match the new one by event
 * id, data or both. A task added during an update therefore never runs in that same update. A
 * single shared instance is kept in a static field.
 */
using System.Collections.Generic;

/*
 add time task to tempTimerList, then move to  task to MyList limit by order by Expire time low->high, can subscribe a task when it activate.
 if add a task make some task expire before now, it activate next update.
 Every Update run all task in myList, then clear the expire tasks.
 */

public class TimeTaskManager
{
    protected static TimeTaskManager instance = new TimeTaskManager();
    private List<TimeTask> m_listTimeTask;
    /// <summary>
    /// Tasks queued since the last update. They join m_listTimeTask only at the end of update, so
    /// the sorted list does not change while due tasks are being dispatched.
    /// </summary>
    private List<TimeTask> m_listTempAddTimeTask = new List<TimeTask>();

    protected TimeTaskManager()
    {
        m_listTimeTask = new List<TimeTask>();
    }

    public static TimeTaskManager Instance
    {
        get { return instance; }
    }

    // if has not task return -1;
    public double getFirstOneExpireTime(short eventId)
    {
        // The list is sorted ascending, so the first match is the earliest expire time for that
        // id. Tasks still queued in the temp list are not seen.
        for (int i = 0; i < m_listTimeTask.Count; i++)
        {
            if (eventId == m_listTimeTask[i].EventId)
            {
                return m_listTimeTask[i].ExpireTime;
            }
        }
        return -1;
    }

    public List<double> getAllExpireTime(short eventId)
    {
        List<double> expireTimeList = new List<double>();
        for (int i = 0; i < m_listTimeTask.Count; i++)
        {
            if (eventId == m_listTimeTask[i].EventId)
            {
                expireTimeList.Add(m_listTimeTask[i].ExpireTime);
            }
        }
        return expireTimeList;
    }

    /// <summary>
    /// With the defaults, an existing task with the same id and the same data is replaced.
    /// </summary>
    public void addTimeTask(double expireTime, int eventId, object eventData, bool replaceByEventId = true,
        bool replaceByEventData = true, NetMessageCommon.LogLevel logLevel = NetMessageCommon.LogLevel.Info)
    {
        TimeTask timeTask = new TimeTask();
        timeTask.ExpireTime = expireTime;
        timeTask.EventId = eventId;
        timeTask.EventData = eventData;
        timeTask.logLevel = logLevel;
        timeTask.ReplaceByEventId = replaceByEventId;
        timeTask.ReplaceByEventData = replaceByEventData;
        m_listTempAddTimeTask.Add(timeTask);
    }

    private void addTimeTask2TempList(TimeTask timeTask)
    {
        int replaceCount = 0;
        // With both flags set, only tasks matching both id and data are removed. Example: with (id
        // 5, data A) and (id 5, data B) stored, adding (id 5, data A) removes just the first.
        // EventData is compared with object ==, which is reference equality, so boxed value types
        // never match.
        if (timeTask.ReplaceByEventData && timeTask.ReplaceByEventId)
        {
            replaceCount =
                m_listTimeTask.RemoveAll(
                    p => p.EventId == timeTask.EventId && p.EventData == timeTask.EventData);
        }
        else if (timeTask.ReplaceByEventId)
        {
            replaceCount = m_listTimeTask.RemoveAll(p => p.EventId == timeTask.EventId);
        }
        else if (timeTask.ReplaceByEventData)
        {
            replaceCount = m_listTimeTask.RemoveAll(p => p.EventData == timeTask.EventData);
        }
        if (replaceCount > 0)
        {
            LogUtil.Info("Time task replace. id = " + timeTask.EventId + " count = " + replaceCount);
        }

        // The new task goes before the first task with an equal or later expire time, so it runs
        // ahead of tasks with the same time. Example: with times [10, 20, 20, 30], a new 20 is
        // inserted at index 1.
        int i = 0;
        for (; i < m_listTimeTask.Count; i++)
        {
            if (m_listTimeTask[i].ExpireTime >= timeTask.ExpireTime)
            {
                break;
            }
        }
        m_listTimeTask.Insert(i, timeTask);
        logTaskInfo("add", timeTask);
    }

    public void logTaskInfo(string reason, TimeTask timeTask)
    {
        // Converts the expire time with TimeUtil.Double2DateTime and logs it in local time, at the
        // task's own log level.
        LogUtil.InfoOrDebug(
            "Time task " + reason + ". id = " + timeTask.EventId + " expire time = " +
            TimeUtil.Double2DateTime(timeTask.ExpireTime).ToLocalTime(),
            timeTask.logLevel);
    }

    public void update()
    {
        double now = TimeUtil.Now();
        List<int> expire = null;

        for (int i = 0; i < m_listTimeTask.Count; i++)
        {
            // The list is sorted, so the first task that is not yet due ends the scan.
            if (m_listTimeTask[i].ExpireTime <= now)
            {
                logTaskInfo("excute", m_listTimeTask[i]);
                int beforeCount = m_listTimeTask.Count;
                GameUtil.DispatchEvent(m_listTimeTask[i].EventId, m_listTimeTask[i].EventData);
                // A listener must not change this list during dispatch: the collected indices are
                // removed afterwards and would otherwise point at the wrong tasks. addTimeTask
                // only touches the temp list, so it does not trigger this.
                if (m_listTimeTask.Count != beforeCount)
                {
                    LogUtil.Error("非常严重的错误！ 发现请立刻通知技术");
                }
                if (expire == null)
                {
                    expire = new List<int>();
                }
                expire.Add(i);
            }
            else
            {
                break;
            }
        }

        if (expire != null)
        {
            // Removing from the highest index down keeps the lower indices valid.
            for (int i = expire.Count - 1; i >= 0; i--)
            {
                m_listTimeTask.RemoveAt(expire[i]);
            }
        }
        // Queued tasks are merged only after the due tasks are removed, so a newly added task that
        // is already due runs on the next update.
        foreach (TimeTask timeTask in m_listTempAddTimeTask)
        {
            addTimeTask2TempList(timeTask);
        }
        m_listTempAddTimeTask.Clear();
    }

    public void clearAll()
    {
        // Only merged tasks are cleared. Tasks queued since the last update are still merged on
        // the next update.
        m_listTimeTask.Clear();
    }
}

/*
 * Base for items that expire a set number of seconds after Init. Init stamps a new Guid, the
 * current time and the deadline, and clears both flags. Update then either marks the item expired
 * and calls OnExpired, or passes the time on to OnUpdate. WantToRemove only sets a flag and calls
 * OnWantToRemove, leaving removal from any list to the caller. If Update runs before Init, the
 * deadline is still DateTime.MinValue, so the first Update expires the item.
 */
using System;

public abstract class TimeLimitData
{
    private bool m_waitRemove = false;
    public bool WaitRemove { get { return m_waitRemove; } }

    private bool m_expired = false;
    public bool Expired { get { return m_expired; } }

    private Guid m_guid;
    public Guid Guid { get { return m_guid; } }

    private DateTime m_addTime;
    public DateTime AddTime { get { return m_addTime; } }

    private DateTime m_expiredLimitTime;
    private DateTime ExpiredLimitTime { get { return m_expiredLimitTime; } }
    public void Init(double limitTime)
    {
        m_waitRemove = false;
        m_expired = false;
        m_guid = Guid.NewGuid();
        m_addTime = TimeUtil.NowDateTime();
        this.m_expiredLimitTime = TimeUtil.TimeAddSeconds(AddTime, limitTime);

        LogUtilServer.All.Debug(Flag + " Init. " + ToString());
    }

    public void Update(DateTime now)
    {
        // The comparison is strictly earlier, so at the exact deadline the item still gets
        // OnUpdate and only expires on a later tick past it.
        if (ExpiredLimitTime.CompareTo(now) < 0)
        {
            m_expired = true;

            LogUtilServer.All.Debug(Flag + " Expired");

            OnExpired();
        }
        else
        {
            OnUpdate(now);
        }
    }

    public void WantToRemove()
    {
        this.m_waitRemove = true;

        LogUtilServer.All.Debug(Flag + " WaitRemove");

        OnWantToRemove();
    }

    protected abstract void OnExpired();

    public abstract void OnWantToRemove();

    protected abstract void OnUpdate(DateTime now);

    public string Flag
    {
        get { return string.Format("TimeLimitData [{0}]", Guid.ToString()); }
    }

    public override string ToString()
    {
        return string.Format(Flag + " [AddTime:{0}][Expired:{1}][WaitRemove:{2}]", AddTime.ToString(), Expired, WaitRemove);
    }
}

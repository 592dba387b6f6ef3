/*
 * Keeps time-limited items that share one lifetime in seconds; Add starts each item with it, so
 * Init must come first or LimitTime is still 0. Update ticks each item, flags expired ones, runs
 * OnUpdate, then drops every flagged item.
 */
using System;
using System.Collections.Generic;

public abstract class TimeLimitDataManager<T> where T : TimeLimitData
{
    private List<T> m_timeLimitDatas = new List<T>();
    public List<T> TimeLimitDatas { get { return m_timeLimitDatas; } }

    private double m_limitTime;
    public double LimitTime { get { return this.m_limitTime; } }

    public void Init(double limitTime)
    {
        this.m_limitTime = limitTime;
    }

    public void Add(T timeLimitData)
    {
        timeLimitData.Init(this.LimitTime);

        TimeLimitDatas.Add(timeLimitData);
    }

    protected List<T> GetAllDatas()
    {
        return this.TimeLimitDatas;
    }

    public void Update(DateTime now)
    {
        foreach (T item in this.TimeLimitDatas)
        {
            TimeLimitData ret = (TimeLimitData)(item);
            ret.Update(now);

            if (ret.Expired)
            {
                ret.WantToRemove();
            }
        }

        OnUpdate(now);

        // Removing after the loop avoids changing the list during foreach, which throws; items
        // flagged by OnUpdate or elsewhere are dropped here too.
        TimeLimitDatas.RemoveAll(p => p.WaitRemove);
    }

    protected abstract void OnUpdate(DateTime now);
}

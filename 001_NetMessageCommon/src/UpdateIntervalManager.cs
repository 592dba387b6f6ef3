/*
 * Throttles periodic work for each integer id by remembering when that id last ran, stored through
 * the RegisterManager base.
 */
using System;


///
/// 用于定时维护。
///
public class UpdateIntervalManager : RegisterManager<int,DateTime>
{
	///
	/// 是否到时间了。
	///
	/// <param name="id">ID</param>
	/// <param name="intervalTime">本次与上次刷新需要间隔的时间，单位毫秒</param>
	/// <param name="now">现在时间</param>
	/// <returns>是否可以更新</returns>
	public bool CanUpdate(int id, int intervalTime, DateTime now)
    {
        // The first call for an id records now and always allows the update.
        if (!HasKey(id))
        {
            Register(id, now);
            return true;
        }

        // Elapsed seconds are multiplied by 1000 to compare with intervalTime; the stored time
        // moves forward only when the check passes.
        if (TimeUtil.TimeSpanInSecond(GetByKey( id), now) * 1000 >= intervalTime)
        {
            m_registed[id]= now;
            return true;
        }

        return false;
    }
}

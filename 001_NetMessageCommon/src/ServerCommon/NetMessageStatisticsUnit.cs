/*
 * Counts Record calls in a window that restarts once more than one second has passed since it
 * began, so the first call opens the window and counts 1. Example: calls at 0, 0.5 and 1.2 seconds
 * give counts 1, 2 and then 1.
 */
using System;

namespace ServerCommon
{
	public class NetMessageStatisticsUnit
	{
		int m_countInSecond = 0;
		DateTime m_lastCounterStartTime = DateTime.MinValue;

		public int CountInSecond
		{
			get
			{
				return  m_countInSecond;
			}

		}

		public void Record()
		{
			DateTime now = TimeUtil.NowDateTime();
			if (m_lastCounterStartTime == DateTime.MinValue)
			{
				m_lastCounterStartTime = now;
			}
			else
			{
				if (TimeUtil.TimeSpanInSecond(m_lastCounterStartTime, now) > 1.0)
				{
					m_countInSecond = 0;
					m_lastCounterStartTime = now;
				}
			}
			m_countInSecond++;
		}
	}
}

/*
 * Works out calendar period boundaries. From a last time it finds the start of the next minute,
 * hour, day, week (counted from Monday), month or year. IsNewNaturePeriod hands last, now and that
 * boundary to TimeUtil.Between to decide whether now falls in a new period.
 */
using System;
using NetMessageCommon;

public class PeriodUtil
{
    public static bool IsNewNaturePeriod(DateTime now, DateTime last, PeriodType periodType)
    {
        DateTime nextNaturePeriodTime = GetNextNaturePeriodTime(last, periodType);
        // The three times go to TimeUtil.Between as doubles in the order last, now, boundary, and
        // its result is returned unchanged.
        if (TimeUtil.Between(TimeUtil.DateTime2Double(last), TimeUtil.DateTime2Double(now), TimeUtil.DateTime2Double(nextNaturePeriodTime)))
        {
            return true;
        }

        return false;
    }

    public static DateTime GetNextNaturePeriodTime(DateTime last, PeriodType periodType)
    {
        // Forever, and any period type without a case below, yields DateTime.MaxValue as the
        // boundary.
        DateTime nextTime = DateTime.MaxValue;
        switch (periodType)
        {
            case PeriodType.Minute:
                {
                    // Example: last 10:15:42 becomes 10:16:42 and is then cut to 10:16:00.
                    DateTime dtNext = last.AddMinutes(1);
                    nextTime = new DateTime(dtNext.Year, dtNext.Month, dtNext.Day, dtNext.Hour, dtNext.Minute, 0, 0);
                }
                break;
            case PeriodType.Hour:
                {
                    DateTime dtNext = last.AddHours(1);
                    nextTime = new DateTime(dtNext.Year, dtNext.Month, dtNext.Day, dtNext.Hour, 0, 0, 0);
                }
                break;
            case PeriodType.Daily:
                {
                    DateTime dtNext = last.AddDays(1);
                    nextTime = new DateTime(dtNext.Year, dtNext.Month, dtNext.Day, 0, 0, 0, 0);
                }
                break;
            case PeriodType.Weekly:
                {
                    // Always steps at least one day, so a Monday input lands on the following
                    // Monday. Monday 15:00 gives next Monday 00:00, and Sunday 23:00 gives the
                    // next day at 00:00.
                    DateTime dtNext = last;
                    while (true)
                    {
                        dtNext = dtNext.AddDays(1);
                        if (dtNext.DayOfWeek == DayOfWeek.Monday)
                        {
                            nextTime = new DateTime(dtNext.Year, dtNext.Month, dtNext.Day, 0, 0, 0, 0);
                            break;
                        }
                    }
                }
                break;
            case PeriodType.Monthly:
                {
                    DateTime dtNext = last.AddMonths(1);
                    // The day is forced to 1, so Jan 31 still yields Feb 1 even though AddMonths
                    // gives Feb 28 or 29.
                    nextTime = new DateTime(dtNext.Year, dtNext.Month, 1, 0, 0, 0, 0);
                }
                break;
            case PeriodType.Year:
                {
                    DateTime dtNext = last.AddYears(1);
                    // Yields January 1 of the following year at midnight.
                    nextTime = new DateTime(dtNext.Year, 1, 1, 0, 0, 0, 0);
                }
                break;
            case PeriodType.Forever:
                {
                    nextTime = DateTime.MaxValue;
                }
                break;
        }

        return nextTime;
    }

    public PeriodUtil()
    {
    }
}

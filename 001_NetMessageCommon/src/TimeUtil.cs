/*
 * Wraps DateTime.Now and converts between DateTime values, seconds counted from 1970-01-01, and
 * two fixed string formats. RefreshNowDateTimeFast copies the current time into static fields, so
 * the Fast properties and NowDateTimeFastOnlyRead can be read without another clock call. Until it
 * is first called, they hold DateTime.MinValue and 0.
 */
using System;
using System.Globalization;

public class TimeUtil
{
    private static System.DateTime m_nowDateTimeFast = System.DateTime.MinValue;
    public static System.DateTime NowDateTimeFastOnlyRead = m_nowDateTimeFast;
    public static System.DateTime NowDateTimeFast
    {
        get
        {
            return m_nowDateTimeFast;
        }
    }
    private static long m_nowTicksFast = 0;
    public static long NowTicksFast
    {
        get
        {
            return m_nowTicksFast;
        }
    }

    private static long m_nowMilliSecondsFast = 0;
    public static long NowMilliSecondsFast
    {
        get
        {
            return m_nowMilliSecondsFast;
        }
    }

    public static void RefreshNowDateTimeFast()
    {
        m_nowDateTimeFast = NowDateTime();
        NowDateTimeFastOnlyRead = NowDateTimeFast;
        m_nowTicksFast = NowDateTimeFast.Ticks;
        // There are 10000 ticks of 100 nanoseconds in a millisecond.
        m_nowMilliSecondsFast = NowTicksFast / 10000;
    }


    public static DateTime NowDateTime()
    {
        return System.DateTime.Now;
    }

    // 获取秒级时间戳
    public static double Now()
    {
        return DateTime2Double(TimeUtil.NowDateTime());
    }

    public static DateTime MinValue
    {
        get
        {
            return System.DateTime.MinValue;
        }
    }
    // 比较时间
    // return > 0：leftTime > rightTime
    // return < 0：leftTime < rightTime
    // return = 0：leftTime = rightTime
    public static int Compare(double leftTime, double rightTime)
    {
        // Both values go through Double2DateTime before comparing, and Between tests the result
        // for exactly 1 and -1.
        DateTime c_leftTime = TimeUtil.Double2DateTime(leftTime);
        DateTime c_rightTime = TimeUtil.Double2DateTime(rightTime);
        return c_leftTime.CompareTo(c_rightTime);
    }

    public static double DateTime2Double(DateTime dateTime)
    {
        // The epoch is parsed without a time zone, and DateTime subtraction ignores Kind, so the
        // result counts seconds from 1970-01-01 on the same clock as dateTime. For NowDateTime
        // that clock is local time.
        System.TimeSpan ts = dateTime - System.DateTime.Parse("1970-01-01");
        return ts.TotalSeconds;
    }

    // 将秒级时间戳转成DateTime格式时间
    public static DateTime Double2DateTime(double time)
    {
        DateTime dateTimeStartTime = System.Convert.ToDateTime("1970-01-01");
        if (time == 0)
        {
            return dateTimeStartTime;
        }
        else
        {
            return dateTimeStartTime.AddSeconds(time);
        }
    }

    // 判断checkTime是否在startTime和endTime之间
    // time：单位秒
    public static bool Between(double startTime, double endTime, double checkTime)
    {
        // Both ends are exclusive: with startTime 100 and endTime 200, a checkTime of 100 or 200
        // returns false. A start not below the end is logged as an error and returns false.
        if (startTime >= endTime)
        {
            LogUtilServer.All.Error("endTime less than startTime");
            return false;
        }
        if (TimeUtil.Compare(checkTime, startTime) == 1
            && TimeUtil.Compare(checkTime, endTime) == -1)
        {
            return true;
        }
        return false;
    }

    // 判断当前系统时间是否在startTime和endTime之间
    // time：单位秒
    public static bool Between(double startTime, double endTime)
    {
        if (startTime >= endTime)
        {
            LogUtilServer.All.Error("endTime less than startTime");
            return false;
        }
        double curTime = TimeUtil.Now();
        if (TimeUtil.Compare(curTime, startTime) == 1
            && TimeUtil.Compare(curTime, endTime) == -1)
        {
            return true;
        }
        return false;
    }

    public static double TimeSpanInSecond(DateTime dateTimeBefore, DateTime dateTimeAfter)
    {
        System.TimeSpan ts = dateTimeAfter - dateTimeBefore;
        return ts.TotalSeconds;
    }

    public static System.DateTime TimeAddSeconds(System.DateTime dateTime, double seconds)
    {
        // The cast truncates to whole ticks: 1.5 seconds becomes 15,000,000 ticks.
        System.TimeSpan ts = new System.TimeSpan((long)(seconds * 1000d * System.TimeSpan.TicksPerMillisecond));
        System.DateTime newTime = dateTime + ts;
        return newTime;
    }

    public static string DateTimeToString(System.DateTime dateTime)
    {
        return string.Format(CultureInfo.InvariantCulture, "{0:yyyy/MM/dd-HH:mm:ss-fffffff}", dateTime);
    }
    public static System.DateTime StringToDateTime(string dateTimeString)
    {
        System.DateTime result;
        string[] formts = {"yyyy/MM/dd-HH:mm:ss-fffffff"};
 
        // Only the exact DateTimeToString layout parses; anything else returns DateTime.MinValue
        // instead of throwing.
        if(DateTime.TryParseExact(dateTimeString, formts, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
        {
            return result;
        }
        else
        {
            return DateTime.MinValue;
        }
    }

    public static string DateTimeToCompactString(System.DateTime dateTime)
    {
        return string.Format("{0:yyyyMMddHHmmss}", dateTime);
    }
    public static System.DateTime CompactStringToDateTime(string dateTimeString)
    {
        System.DateTime result;
        string[] formts = {"yyyyMMddHHmmss"};
 
        // The same MinValue fallback applies to the 14-digit form that DateTimeToCompactString
        // writes.
        if(DateTime.TryParseExact(dateTimeString, formts, CultureInfo.InvariantCulture, DateTimeStyles.None, out result))
        {
            return result;
        }
        else
        {
            return DateTime.MinValue;
        }
    }
}

using NetMessageCommon;

/// <summary>
/// DateTime 的扩展写法
/// </summary>
public static class DateTimeExtensions
{
    /// <summary>
    /// 同 PeriodUtil.GetNextNaturePeriodTime：last 之后的下一个自然周期起点
    /// </summary>
    public static System.DateTime GetNextNaturePeriodTime(this System.DateTime last, PeriodType periodType)
    {
        return PeriodUtil.GetNextNaturePeriodTime(last, periodType);
    }
}

/// <summary>
/// string 的扩展写法
/// </summary>
public static class StringExtensions
{
    /// <summary>
    /// 同 TimeUtil.StringToDateTime：解析 TimeUtil.DateTimeToString 的格式，失败为 DateTime.MinValue
    /// </summary>
    public static System.DateTime StringToDateTime(this string s)
    {
        return TimeUtil.StringToDateTime(s);
    }
}

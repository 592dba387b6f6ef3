/// <summary>
/// Marks which object is excepted: nothing, or the guide mask.
/// </summary>
public enum ExcepteGameObjectType
{
    /// <summary>
    /// 无
    /// </summary>
    None,
    /// <summary>
    /// 盖板
    /// </summary>
    GuideMask,
}

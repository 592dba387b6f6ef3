/// <summary>
/// Hall room-tier buttons, declared from the happy room through the low, middle, high and master
/// tiers, with ordinals 0 to 4.
/// </summary>
public enum HallButtonType
{
    /// <summary>
    /// 欢乐场
    /// </summary>
    HappyGame,
    /// <summary>
    /// 初级场
    /// </summary>
    LowLevelGame,
    /// <summary>
    /// 中级场
    /// </summary>
    MiddleLevelGame,
    /// <summary>
    /// 高级场
    /// </summary>
    HighLevelGame,
    /// <summary>
    /// 大师场
    /// </summary>
    MasterLevelGame,
}

/// <summary>
/// Selects what the card info panel shows; values start at 1, so a zero (default) value matches no
/// named mode.
/// </summary>
public enum CardInfoPanelShowMode
{
    /// <summary>
    /// 一组卡片列表
    /// </summary>
    ShowCardList=1,
    /// <summary>
    /// 卡片结构面板
    /// </summary>
    ShowCardStruct=2,
    /// <summary>
    /// 神算宝鉴 - 胡牌条件 - 胡
    /// </summary>
    ShowWinCondition=3,
    /// <summary>
    /// 神算宝鉴 - 胡牌条件 - 番
    /// </summary>
    ShowFanCondition=4,
}

/// <summary>
/// GameDataModule.CanSelectCard 的返回值
/// </summary>
public enum CanSelectCardResult
{
    CanNoSelectCard = 0,                    //不能选
    CanSelectUrgentCard = 1,                //直接选中（攻击）
    CanSelectAndShowActionPanelCard = 2,    //选中后弹出行为选择面板
    CanSelectOpponentCaptureCard = 3,       //选对手的战胜牌
}

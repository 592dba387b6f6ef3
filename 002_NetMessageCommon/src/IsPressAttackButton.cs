/// <summary>
/// 战斗中的操作按钮，值是 GameDataModule.IsShowButton 的下标（与 NetMessageCommon.ButtonType 相同）
/// </summary>
public enum IsPressAttackButton
{
    isIntervene = 0,    //ButtonType.ButtonTypeIntervene
    isCancel = 1,       //ButtonType.ButtonTypeCancel
    isEndTurn = 2,      //ButtonType.ButtonTypeEndTurn
}

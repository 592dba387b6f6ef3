/*
 * Event ids (EventIdSet). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class EventIdSet
{
    public const int CancelAllClickedUnitForAttack = 34038;
    public const int CloseAllPanelInGaming = (int)LocalMessageType.CloseViews;
    public const int GameExplanation = (int)LocalMessageType.Explanation;
    public const int OnIsShowEndTurnBtn = (int)LocalMessageType.ShowEndTurnButton;
    public const int OnRefreshEndTurnBtnBySelfUnitsOperation = (int)NetMessageCommon.MessageType.GC_ALLOW_ACTIONS_FOR_SELECT_CARDS;
    public const int SCGCException = (int)NetMessageCommon.MessageType.SERVER_EXCEPTION_NOTIFY;
    public const int ScrolledToThePanelAtTheRightOfFreePlay = 34039;
    public const int WCExchangeCdKey = (int)NetMessageCommon.MessageType.WC_EXCHANGE_CD_KEY;
}

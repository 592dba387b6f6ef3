/*
 * Event ids (GameLogicEventType). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public enum GameLogicEventType : int
{
    GameLogicEventType_ConnectedServer = (int)LocalMessageType.SocketConnected,
    GameLogicEventType_DashenAISateChange = (int)LocalMessageType.ChangeTrustState,
    GameLogicEventType_ShowOrHideSomeExplanation = (int)LocalMessageType.Explanation,
    GameLogicEventType_WCCardSlotUpgrade = (int)NetMessageCommon.MessageType.WC_CARD_SLOT_UPGRADE,
    GameLogicEventType_WCVisitorBind = (int)NetMessageCommon.MessageType.WC_VISITOR_BIND,
}

/*
 * Event ids (LocalEventType). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public enum LocalEventType : int
{
    LocalEventType_CheckUpdate = 34047,
    LocalEventType_ConnectedServer = (int)LocalMessageType.SocketConnected,
    LocalEventType_KeyboardEsc = 34048,
    LocalEventType_OpenBuyWindow = (int)LocalMessageType.OpenChargeWindow,
    LocalEventType_ShowPrivateCardInfoPanel = (int)LocalMessageType.OpenCardDetailPanelByTemplateId,
    LocalEventType_ShowPrompt = (int)LocalMessageType.Prompt,
    LocalEventType_SocketRecvDispatch = 34050,
    LocalEventType_SocketReseted = 34051,
    LocalEventType_SyncRoom = (int)NetMessageCommon.MessageType.WC_SYNC_ACCOUNT,
}

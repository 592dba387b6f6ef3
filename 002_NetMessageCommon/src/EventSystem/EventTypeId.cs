/*
 * Event ids (EventTypeId). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class EventTypeId
{
    public const int DATA_EVENT_ACCOUNT_DATA_CHANGE = (int)NetMessageCommon.MessageType.WC_SYNC_ACCOUNT;
    public const int UI_EVENT_CLOSE_HURST_CHAT = 34041;
    public const int UI_EVENT_DISPLAY_CARD_DETAIL_IN_SHOP = (int)LocalMessageType.OpenCardDetailPanelByTemplateId;
    public const int UI_EVENT_DISPLAY_IN_CARDSLOT_DETAIL = (int)LocalMessageType.CardAvatarLongClickStart;
    public const int UI_EVENT_LEAVE_CARD_DETAIL_IN_SHOP = (int)LocalMessageType.CardAvatarLongClickEnd;
    public const int UI_EVENT_REFRESH_CURRENCY = 34042;
}

/*
 * Event ids (UIEventDefine). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public enum UIEventDefine : int
{
    EVENT_UI_ENTERPandoraBoxPanel = (int)LocalMessageType.OpenChargeWindow,
    EVENT_UI_GIFTDETAIL_REFRESH = (int)NetMessageCommon.MessageType.WC_ACCOUNT_INFOS,
    EVENT_UI_SHOW_OPERATE_HINT = 34057,
    EVENT_UI_VIEWMODULE_ADDAWARD = (int)NetMessageCommon.MessageType.WC_GET_AWARD,
    EVENT_UI_VIEWMODULE_CLEARCURSELECTCARD = 34058,
    EVENT_UI_VIEWMODULE_CLICK_CARD = (int)LocalMessageType.CardAvatarClick,
    EVENT_UI_VIEWMODULE_IS_CLOSED = 34059,
    EVENT_UI_VIEWMODULE_IS_OPEN = 34060,
    EVENT_UI_VIEWMODULE_REFRESBYBYSELECTPLAYER = 34061,
    EVENT_UI_VIEWMODULE_REFRESBYNUMBER = (int)NetMessageCommon.MessageType.PC_UPDATE_CHAT_RECORD,
    EVENT_UI_VIEWMODULE_REFRESHURGENTCARD = 34062,
    UI_EVENT_DNS_AND_PING_COMPLETE = (int)LocalMessageType.PingResult,
}

/*
 * Event ids (RecvMessageNames). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public enum RecvMessageNames : int
{
    GC_CONTINUOUS_CARD_MOVE = (int)NetMessageCommon.MessageType.GC_SYNC_CARDS_INFO,
    GC_MOVE_CARD = (int)NetMessageCommon.MessageType.GC_MOVE_CARDS,
    GC_SHOW_CHAT_MESSAGE = (int)NetMessageCommon.MessageType.GC_SHOW_QUICK_CHAT_MSG,
    GC_SHOW_SELECT_CAMP_PANEL = (int)NetMessageCommon.MessageType.GC_SHOW_SELECT_CAMP_PANEL,
    GC_TURNPLAYERCHANGED = (int)NetMessageCommon.MessageType.GC_CUR_PLAYER,
    GC_UPDATECARDDICE = 34055,
    GC_UPDATE_TRUST_SET_NOTIFY = (int)NetMessageCommon.MessageType.GC_SYNC_COUNTDOWN_TIME,
    GC_UPDATE_TRUST_SET_SELF = (int)NetMessageCommon.MessageType.GC_TRUST_AI,
    WC_GAME_END = (int)NetMessageCommon.MessageType.WC_GAME_END,
}

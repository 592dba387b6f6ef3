/*
 * Event ids (BaseGame.EventType). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class BaseGame
{
    public enum EventType : int
    {
        EVENT_CARD_ATTRIBUTE_CHANGE = (int)NetMessageCommon.MessageType.GC_SYNC_CARD_INFO_DATA_ONLY,
        EVENT_PLAYER_ATTRIBUTE_CHANGE = (int)NetMessageCommon.MessageType.GC_ATTRIBUTE_CHANGE,
    }
}

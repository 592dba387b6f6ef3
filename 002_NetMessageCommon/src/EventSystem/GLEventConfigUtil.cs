/*
 * Event ids (GLEventConfigUtil.Id). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class GLEventConfigUtil
{
    public enum Id : int
    {
        REFRESH_ChatGroupInfo = (int)LocalMessageType.RefreshChatGroupPanel,
        SET_ChatGroupTipsUseful = (int)LocalMessageType.ChatRecordsTipsOnOff,
    }
}

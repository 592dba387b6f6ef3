/*
 * Event ids (Define.GameEvent). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class Define
{
    public enum GameEvent : int
    {
        OnGetMissionReward = (int)NetMessageCommon.MessageType.WC_GET_MISSION_REWARD,
        OnReceiveOneSystemNotification = (int)NetMessageCommon.MessageType.SYSTEM_NOTIFICATION,
        OnRecvServerAckPlayerActionRecord = (int)NetMessageCommon.MessageType.WC_SYNC_ACCOUNT,
        OnServerAckBeginMatchGame = 34001,
        OnServerAckCancelMatchGame = (int)NetMessageCommon.MessageType.WC_CANCEL_MATCH_GAME,
        OnServerAckGetMatchGameInfo = (int)NetMessageCommon.MessageType.WC_MATCH_GAME_INFO,
        OnServerNotifyMatchGameProgressing = (int)NetMessageCommon.MessageType.WC_MATCH_GAME_PROGRESSING,
        OnServerSendSelfAccountInfo = (int)NetMessageCommon.MessageType.WC_SYNC_ACCOUNT,
    }
}

/*
 * Event ids (EventConstant). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class EventConstant
{
    public const int ClickDisCardItem = (int)LocalMessageType.SelectCaptureCard;
    public const int CompetitionResult = (int)NetMessageCommon.MessageType.GC_COMPETITION_RESULT;
    public const int ES_DAYLY_ARRANGE_END = (int)LocalMessageType.ShowPromotionPanel;
    public const int GC_WC_MATCH_GAME_INFO = (int)NetMessageCommon.MessageType.WC_MATCH_GAME_INFO;
    public const int SWITCH_HALL_MENU = 34002;
    public const int WCGameEnd = (int)NetMessageCommon.MessageType.WC_GAME_END;
}

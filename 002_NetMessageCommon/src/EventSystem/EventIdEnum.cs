/*
 * Event ids (EventIdEnum). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class EventIdEnum
{
    public const int Game_SwitchToGameUI = 34035;
    public const int Guide_ActionFinish = 34036;
    public const int Guide_CloseGuideClickMask = (int)LocalMessageType.GuideMaskEnd;
    public const int Guide_OpenGuideClickMask = (int)LocalMessageType.GuideMaskStart;
    public const int OwnUserChanged = 34037;
}

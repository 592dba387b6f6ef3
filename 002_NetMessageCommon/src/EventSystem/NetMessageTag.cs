/*
 * Event ids (NetMessageTag). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class NetMessageTag
{
    public const int AfterPopWindow = (int)ComponentEventMessageType.GuideEvent;
}

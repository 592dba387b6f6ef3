/*
 * Events of the game framework. The guide-dialog pair carries the guide template id and takes the
 * LocalMessageType numbers of the dialog guide, as the talk, mask and hint guide handlers do.
 */
public static class FiveEvent
{
    public enum EventBase
    {
        Guide_Start = LocalMessageType.GuideDialogStart,
        Guide_End = LocalMessageType.GuideDialogEnd,
    }
}

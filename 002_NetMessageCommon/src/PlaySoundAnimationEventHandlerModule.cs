/// <summary>
/// Maps the animation function name PlayerSound to the PlaySound message. On that event it passes
/// the event's string parameter to GameUtil.PlaySound.
/// </summary>
public class PlaySoundAnimationEventHandlerModule : AnimationEventHandlerModule
{
    public override string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PlaySoundAnimationEventHandlerModule;
    }

    public override string OnGetAnimationFunctionName()
    {
        return "PlayerSound";
    }

    public override AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.PlaySound;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)AnimationEventMessageType.PlaySound, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)AnimationEventMessageType.PlaySound:
                {
                    var ps = eventObject.m_eventData as AnimationEventParam;
                    // Only the string parameter is passed on; the animated game object is not
                    // used.
                    GameUtil.PlaySound((string)ps.paramData);
                    break;
                }
        }
    }
}

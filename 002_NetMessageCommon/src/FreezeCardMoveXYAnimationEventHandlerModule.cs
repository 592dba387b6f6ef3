/// <summary>
/// Binds the animation function name FreezeCardMoveXY to the UnusedAnimationEvent message type.
/// When that event arrives the handler only logs a warning, so the animation event changes nothing
/// on the card.
/// </summary>
public class FreezeCardMoveXYAnimationEventHandlerModule : AnimationEventHandlerModule
{

    public override string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.FreezeCardMoveXYAnimationEventHandlerModule;
    }

    public override string OnGetAnimationFunctionName()
    {
        return "FreezeCardMoveXY";
    }

    public override AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.UnusedAnimationEvent;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)AnimationEventMessageType.UnusedAnimationEvent, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            // Only the one id this module subscribes to is handled. Any other id matches no case
            // and does nothing.
            case (int)AnimationEventMessageType.UnusedAnimationEvent:
                {
                    var ps = eventObject.m_eventData as AnimationEventParam;
                    LogUtil.Warning("Unused AnimationEvent.");
                    break;
                }
        }
    }
}

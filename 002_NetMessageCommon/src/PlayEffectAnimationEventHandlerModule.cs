/*
 * Maps the animation function name PlayerEffect to the PlayEffect message. On that event it plays
 * the effect named by the event's string parameter on the game object whose animation raised the
 * event.
 */
using UnityEngine;

public class PlayEffectAnimationEventHandlerModule : AnimationEventHandlerModule
{

    public override string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PlayEffectAnimationEventHandlerModule;
    }

    public override string OnGetAnimationFunctionName()
    {
        return "PlayerEffect";
    }

    public override AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.PlayEffect;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)AnimationEventMessageType.PlayEffect, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)AnimationEventMessageType.PlayEffect:
                {
                    var ps = eventObject.m_eventData as AnimationEventParam;
                    // paramData must be a string, because the cast throws InvalidCastException for
                    // any other non-null type.
                    GameUtil.PlayEffect(ps.gameObjectOfAnimation, (string)ps.paramData);
                    break;
                }
        }
    }
}

/*
 * Maps the animation function PlayNormalAttacked to its message type. When that animation event
 * fires, it dispatches the local message NormalAttackTargetEnd with no data, so local listeners
 * learn that the animation reached that point.
 */
using UnityEngine;

public class PlayNormalAttackedAnimationEventHandlerModule : AnimationEventHandlerModule
{

    public override string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PlayNormalAttackedAnimationEventHandlerModule;
    }

    public override string OnGetAnimationFunctionName()
    {
        return "PlayNormalAttacked";
    }

    public override AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.PlayNormalAttacked;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)AnimationEventMessageType.PlayNormalAttacked, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)AnimationEventMessageType.PlayNormalAttacked:
                {
                    var ps = eventObject.m_eventData as AnimationEventParam;
                    // The event parameter is not read here; what matters is only that the event
                    // fired.
                    GameUtil.DispatchEvent((int)LocalMessageType.NormalAttackTargetEnd, null);
                    break;
                }
        }
    }
}

/// <summary>
/// Maps the animation function PlayPassiveSkillAttacked to its message type. When that animation
/// event fires, it dispatches PassiveSkillAttackTargetEnd with no data, the passive-skill
/// counterpart of the normal-attack module.
/// </summary>
public class PlayPassiveSkillAttackedAnimationEventHandlerModule : AnimationEventHandlerModule
{

    public override string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PlayPassiveSkillAttackedAnimationEventHandlerModule;
    }

    public override string OnGetAnimationFunctionName()
    {
        return "PlayPassiveSkillAttacked";
    }

    public override AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.PlayPassiveSkillAttacked;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)AnimationEventMessageType.PlayPassiveSkillAttacked, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)AnimationEventMessageType.PlayPassiveSkillAttacked:
                {
                    var ps = eventObject.m_eventData as AnimationEventParam;
                    // Only the fact that the event fired is passed on. Neither the animated object
                    // nor the parameter is used.
                    GameUtil.DispatchEvent((int)LocalMessageType.PassiveSkillAttackTargetEnd, null);
                    break;
                }
        }
    }
}

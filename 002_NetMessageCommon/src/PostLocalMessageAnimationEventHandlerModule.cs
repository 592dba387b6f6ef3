/*
 * Lets an animation raise any local message. The animation function PostLocalMessageType maps to
 * the PostLocalMessage message, whose string parameter is parsed as a LocalMessageType member name
 * and then dispatched with no data.
 */
using System;

public class PostLocalMessageAnimationEventHandlerModule : AnimationEventHandlerModule
{

    public override string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.PostLocalMessageAnimationEventHandlerModule;
    }

    public override string OnGetAnimationFunctionName()
    {
        return "PostLocalMessageType";
    }

    public override AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.PostLocalMessage;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)AnimationEventMessageType.PostLocalMessage, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)AnimationEventMessageType.PostLocalMessage:
                {
                    var ps = eventObject.m_eventData as AnimationEventParam;
                    var typeString = (string)ps.paramData;
                    // Enum.Parse here is case-sensitive and throws ArgumentException for a name
                    // that is not a member. A numeric string such as "5" also parses, and is cast
                    // to that value.
                    var localMessageType = (LocalMessageType)Enum.Parse(typeof(LocalMessageType), typeString);
                    GameUtil.DispatchEvent((int)localMessageType, null);
                    break;
                }
        }
    }
}

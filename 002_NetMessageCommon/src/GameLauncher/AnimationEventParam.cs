/// <summary>
/// The parameter record of one animation event.
/// </summary>
public class AnimationEventParam
{
    public AnimationEventMessageType messageType;
    public UnityEngine.GameObject gameObjectOfAnimation = null;
    public string animationClipName = "";
    public object paramData = null;
}

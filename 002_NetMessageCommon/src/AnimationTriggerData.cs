/*
 * Plays the clip m_animationClipName on the Animation of the trigger's anchor.
 */
using System;

[Serializable]
public class AnimationTriggerData : TriggerDataBase
{
    public string m_animationClipName;
}

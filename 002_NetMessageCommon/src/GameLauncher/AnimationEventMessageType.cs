/*
 * The kinds of animation event that AnimationEventUtil posts to GameApp. GameApp dispatches each
 * under its own number on the EventSystem, where the animation-event handler module of the same
 * name listens, so the numbers sit above the LocalMessageType codes and clash with no other event.
 */
public enum AnimationEventMessageType : int
{
    PlayEffect = 33001,
    PlaySound,
    PostLocalMessage,
    PlayNormalAttacked,
    PlayPassiveSkillAttacked,
    TriggerEffect,
    UnusedAnimationEvent,
}

/// <summary>
/// Holds one public static string per animation event handler module, each equal to its own field
/// name and returned by that module's OnGetModuleName. The fields are not readonly, so an
/// assignment elsewhere would change the name that module reports.
/// </summary>
public class AnimationEventHandlerModuleName
{
    // ***  General *** //

    public static string PlayEffectAnimationEventHandlerModule = "PlayEffectAnimationEventHandlerModule";

    public static string PostLocalMessageAnimationEventHandlerModule = "PostLocalMessageAnimationEventHandlerModule";

    // **** CardAvatar *** // 

	// still use local event trigger
    public static string PlayNormalAttackedAnimationEventHandlerModule = "PlayNormalAttackedAnimationEventHandlerModule";

    public static string PlayPassiveSkillAttackedAnimationEventHandlerModule = "PlayPassiveSkillAttackedAnimationEventHandlerModule";

    public static string TriggerEffectAnimationEventHandlerModule = "TriggerEffectAnimationEventHandlerModule";

    public static string FreezeCardMoveXYAnimationEventHandlerModule = "FreezeCardMoveXYAnimationEventHandlerModule";

    public static string PlaySoundAnimationEventHandlerModule = "PlaySoundAnimationEventHandlerModule";

}

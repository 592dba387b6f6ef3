/*
 * Event ids (GameEvent). A received net message is dispatched under its MessageType number and a local
 * event under its LocalMessageType number, so a name for either takes that number; the names
 * that several tables give one event share it. An event of its own gets a number from 34001 up,
 * which no message, local message or animation event uses.
 */
public static class GameEvent
{
    public const int AfterCloseSomething = 34043;
    public const int GEID_DEFENSE_RUN_ANIMATION_CARD_FACE_PASSIVE_SKILL_ATTACKED = (int)LocalMessageType.PassiveSkillAttackTargetEnd;
    public const int GEID_DEFENSE_RUN_ANIMATION_CARD_FACE_USE_PASSIVE_SKILL = (int)LocalMessageType.AnimationPlayUsePassiveSkillEffect;
    public const int GEID_GAME_DEALER_COMPLETE = (int)NetMessageCommon.MessageType.GC_GAME_DEALER_COMPLETE;
    public const int GEID_GC_NORMAL_ATTACK_END = (int)NetMessageCommon.MessageType.GC_NORMAL_ATTACK_END;
    public const int GEID_MOVE_CARD = 34044;
    public const int GEID_MOVE_CARD_COMPLETED = (int)NetMessageCommon.MessageType.GC_MOVE_CARDS;
    public const int GEID_MOVE_DEALERCARD = (int)LocalMessageType.MoveCardAnimationCompleted;
    public const int GEID_NORMAL_ATTACK = (int)NetMessageCommon.MessageType.GC_NORMAL_ATTACK_START;
    public const int GEID_NORMAL_ATTACK_END = (int)LocalMessageType.PlayAnimationStepEnd;
    public const int GEID_NORMAL_ATTACK_RESULT = (int)LocalMessageType.PlayAnimationStepPassiveSkillStart;
    public const int GEID_NORMAL_ATTACK_START_PASSIVE_SKILL = (int)LocalMessageType.PlayAnimationStepAttackFirst;
    public const int GEID_PLAY_CARD_EFFECT = (int)NetMessageCommon.MessageType.GC_PLAY_CARD_EFFECT;
    public const int GEID_REFRESH_SCENE_REMAIN_CARD_COUNT = 34045;
    public const int GEID_SELECT_HAND_CARD_CHANGED = (int)LocalMessageType.HighlightSelectedCard;
    public const int GEID_SHOW_STRATEGYCARD_MASK = (int)LocalMessageType.StrategyCardMask;
    public const int GEID_STARTER_RUN_ANIMATION_CARD_FACE_ATTACKED = (int)LocalMessageType.NormalAttackTargetEnd;
    public const int GEID_STARTER_RUN_ANIMATION_CARD_FACE_NORMAL_ATTACK = (int)LocalMessageType.AnimationPlayNormalAttackEffect;
    public const int GEID_STARTER_RUN_ANIMATION_CARD_FACE_USE_SKILL = (int)LocalMessageType.AnimationPlayUseSkillEffect;
    public const int GEID_SYNC_CACHED_MESSAGE = (int)NetMessageCommon.MessageType.GC_SYNC_CACHED_MESSAGE;
    public const int GEID_SYNC_CARDS_INFO = (int)NetMessageCommon.MessageType.GC_SYNC_CARDS_INFO;
    public const int GEID_SYNC_CARDS_INFO_DATA_ONLY = (int)NetMessageCommon.MessageType.GC_SYNC_CARD_INFO_DATA_ONLY;
    public const int GEID_TRIM_CARD = (int)NetMessageCommon.MessageType.GC_TRIM_CARD;
    public const int GLOBAL_CHARGE_WAY = (int)LocalMessageType.OpenChargeWindow;
    public const int GuideCloseTalkPanel = (int)LocalMessageType.GuideTalkEnd;
    public const int GuideShowTalkPanel = (int)LocalMessageType.GuideTalkStart;
    public const int OnCloseGuideHallPanel = 34046;
    public const int SSET_GAME_END = (int)NetMessageCommon.MessageType.WC_GAME_END;
}

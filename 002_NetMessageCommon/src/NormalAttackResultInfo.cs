/// <summary>
/// One normal attack's outcome: the two cards that fought, the triggered passive skill, and the
/// avatars each effect plays on.
/// </summary>
public class NormalAttackResultInfo {
    /// <summary>
    /// 正常对决的结果
    /// </summary>
    public int normalFightResult;
    /// <summary>
    /// 触发的技能卡id
    /// </summary>
    public int passiveSkillCardTransferId;
    /// <summary>
    /// 触发被动技能的 转移特效
    /// </summary>
    public int captureCardTransferId;

    /// <summary>
    /// 发起攻击的牌
    /// </summary>
    public GameLogic.Card cardLeft;

    /// <summary>
    /// 被攻击的牌
    /// </summary>
    public GameLogic.Card cardRight;

    /// <summary>
    /// 触发被动能力的作用目标 左侧
    /// </summary>
    public CardAvatarAsset cardAvatarAssetLeft;

    /// <summary>
    /// 触发被动能力的作用目标 右侧
    /// </summary>
    public CardAvatarAsset cardAvatarAssetRight;

    /// <summary>
    /// 正常攻击 攻击对象
    /// </summary>
    public CardAvatarAsset cardAvatarAssetAttacker;

    /// <summary>
    /// 正常攻击 被攻击对象
    /// </summary>
    public CardAvatarAsset cardAvatarAssetDefender;

    /// <summary>
    /// 触发技能 技能发起者
    /// </summary>
    public CardAvatarAsset cardAvatarAssetUsePassiveSkill;

    /// <summary>
    /// 触发技能 技能被作用对象
    /// </summary>
    public CardAvatarAsset cardAvatarAssetPassiveSkillAttacked;

    /// <summary>
    /// 触发技能 被仇恨值转移掉的卡牌
    /// </summary>
    public CardAvatarAsset cardAvatarAssetCaptured;
}

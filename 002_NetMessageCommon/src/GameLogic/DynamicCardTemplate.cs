namespace GameLogic
{
    /// <summary>
    /// Per-card mutable copy of the table row. Buffs write ATK and StrategyCost here, so these
    /// values can drift from the original template while the remaining fields stay as copied.
    /// </summary>
    public class DynamicCardTemplate
    {
    #region 卡牌基础信息
        /// <summary>
        /// 卡牌Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// 卡牌名字
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 卡牌介绍
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 是否是私有卡牌
        /// </summary>
        public bool PrivateCard { get; set; }
    #endregion


    #region 卡牌属性
        /// <summary>
        /// 卡牌攻击力
        /// </summary>
        public int ATK { get; set; }
        /// <summary>
        /// 国籍 (NetMessageCommon.CampType)
        /// </summary>
        public int Camp { get; set; }
        /// <summary>
        /// 阶位 (NetMessageCommon.ClassType)
        /// </summary>
        public int Class { get; set; }
        /// <summary>
        /// 战技
        /// </summary>
        public int StrategyId { get; set; }
        /// <summary>
        /// 头技
        /// </summary>
        public int PassiveSkillId { get; set; }
        /// <summary>
        /// 战技消耗
        /// </summary>
        public int StrategyCost { get; set; }
        /// <summary>
        /// 性别 (NetMessageCommon.SexType)
        /// </summary>
        public int Sex { get; set; }
    #endregion

    #region 卡牌花费
        /// <summary>
        /// 召唤消耗
        /// </summary>
        public int RecuritCost { get; set; }
        /// <summary>
        /// 攻击消耗
        /// </summary>
        public int AttackCost { get; set; }
    #endregion

    #region 卡牌表现

        /// <summary>
        /// 卡牌送到发来时的正面资源路径 in scene
        /// </summary>
        public string CardInHandFaceResPathForScene { get; set; }

        /// <summary>
        /// 卡牌送到发来时的正面资源路径 in ui
        /// </summary>
        public int CardInHandFaceResPathForUI { get; set; }
        /// <summary>
        /// 卡牌送到发来的名讳提示
        /// </summary>
        public string NameBoardInHandResPath { get; set; }

        /// <summary>
        /// 卡牌被捕获时的正面资源路径 in scene
        /// </summary>
        public string CardInCaptureFaceResPathForScene { get; set; }
        /// <summary>
        /// 卡牌被捕获时的正面资源路径 in ui
        /// </summary>
        public int CardInCaptureFaceResPathForUI { get; set; }
        /// <summary>
        /// 卡牌被捕获时的名讳提示
        /// </summary>
        public string NameBoardInCaptureResPath { get; set; }
        /// <summary>
        /// 卡牌送到发来时详细信息的正面资源路径 in ui
        /// </summary>
        public string CardDetailInHandFaceResPathForUI { get; set; }
        /// <summary>
        /// 发手语音 音频路径
        /// </summary>
        public string FangShouSound { get; set; }
        /// <summary>
        /// 翻面时的动画
        /// </summary>
        public string AnimationCardBackToFace { get; set; }
        /// <summary>
        /// 普通攻击的动画
        /// </summary>
        public string AnimationCardFaceNormalAttack { get; set; }
        /// <summary>
        /// 普通攻击的动画所带的特效
        /// </summary>
        public string AnimationCardFaceNormalAttackEffect { get; set; }
        /// <summary>
        /// 将普通攻击的动画作用于双方卡牌
        /// </summary>
        public string AnimationCardFaceNormalAttackBothSide { get; set; }
        /// <summary>
        /// 普通攻击的动画作用于对方攻击之后
        /// </summary>
        public string AnimationCardFaceAttacked { get; set; }
        /// <summary>
        /// 启动头技的动画
        /// </summary>
        public string AnimationCardFacePassiveSkillStart { get; set; }
        /// <summary>
        /// 发动头技的特效
        /// </summary>
        public string AnimationCardFaceUsePassiveSkillEffect { get; set; }
        /// <summary>
        /// 头技作用于卡牌的动画
        /// </summary>
        public string AnimationCardFacePassiveSkillAttacked { get; set; }
        /// <summary>
        /// 发动战技的特效
        /// </summary>
        public string AnimationCardFaceUseSkillEffect { get; set; }
        /// <summary>
        /// 捕获动画+音效
        /// </summary>
        public string AnimationCardFaceCaptured { get; set; }

    #endregion

    }
}

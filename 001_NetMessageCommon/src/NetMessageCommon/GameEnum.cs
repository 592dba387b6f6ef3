/*
 * The enums of the card table and the client, from the game's messages and the game logic. Where
 * code loops over an enum with Enum.GetValues or sizes an array by it, the values are the ones it
 * needs: ActionType is a bit mask with NotGiven = 0, GameStatus and ButtonType run from 0 without
 * gaps, StrategyType values are Strategy_Strategy ids (the three passive strategies are the ids
 * Player.ShowOrDiscardCurrentStrategyCard does not play). CardPositionType's 0 is Dealer, the
 * zone a card avatar starts in; None is only a marker for no zone.
 */
namespace NetMessageCommon
{
    /// <summary>
    /// Each member is a single bit, so one value can hold several actions. For example, Attack |
    /// Strategy | Discard is 1 + 4 + 8 = 13. To test for one action, mask with &amp; instead of
    /// comparing with ==. All eight bits together make 255.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ActionType")]
    public enum ActionType
    {
        /// <summary>
        /// NotGiven has no bit set, so (value &amp; NotGiven) is 0 for every value. Finding
        /// NotGiven therefore takes value == NotGiven. It is also what an unassigned field of this
        /// type holds.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"NotGiven", Value = 0)]
        NotGiven = 0,
        [ProtoBuf.ProtoEnum(Name = @"Attack", Value = 1)]
        Attack = 1,
        [ProtoBuf.ProtoEnum(Name = @"Passive", Value = 2)]
        Passive = 2,
        [ProtoBuf.ProtoEnum(Name = @"Strategy", Value = 4)]
        Strategy = 4,
        [ProtoBuf.ProtoEnum(Name = @"Discard", Value = 8)]
        Discard = 8,
        [ProtoBuf.ProtoEnum(Name = @"Selectable", Value = 16)]
        Selectable = 16,
        [ProtoBuf.ProtoEnum(Name = @"OnlySelect", Value = 32)]
        OnlySelect = 32,
        [ProtoBuf.ProtoEnum(Name = @"Battle", Value = 64)]
        Battle = 64,
        /// <summary>
        /// CLEANANDCOUNTER holds the highest bit in use. A new action takes the next power of two,
        /// 256. Reusing a lower number would merge two actions in every mask.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"CLEANANDCOUNTER", Value = 128)]
        CLEANANDCOUNTER = 128,
    }

    /// <summary>
    /// Values run 0 to 6 without gaps. Normal is 0, so a field of this type that is never assigned
    /// holds Normal.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"AskMessegeType")]
    public enum AskMessegeType
    {
        [ProtoBuf.ProtoEnum(Name = @"Normal", Value = 0)]
        Normal = 0,
        [ProtoBuf.ProtoEnum(Name = @"OnlyComfirm", Value = 1)]
        OnlyComfirm = 1,
        [ProtoBuf.ProtoEnum(Name = @"OnlyCancel", Value = 2)]
        OnlyCancel = 2,
        [ProtoBuf.ProtoEnum(Name = @"OnlyKnew", Value = 3)]
        OnlyKnew = 3,
        [ProtoBuf.ProtoEnum(Name = @"OnePrice", Value = 4)]
        OnePrice = 4,
        [ProtoBuf.ProtoEnum(Name = @"OnePriceSmall", Value = 5)]
        OnePriceSmall = 5,
        [ProtoBuf.ProtoEnum(Name = @"DoublePrice", Value = 6)]
        DoublePrice = 6,
    }

    /// <summary>
    /// ButtonTypeAll is 3, the same as the number of buttons before it. A loop from 0 while below
    /// ButtonTypeAll visits each button once, but Enum.GetValues returns all four values,
    /// ButtonTypeAll included.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ButtonType")]
    public enum ButtonType
    {
        [ProtoBuf.ProtoEnum(Name = @"ButtonTypeIntervene", Value = 0)]
        ButtonTypeIntervene = 0,
        [ProtoBuf.ProtoEnum(Name = @"ButtonTypeCancel", Value = 1)]
        ButtonTypeCancel = 1,
        [ProtoBuf.ProtoEnum(Name = @"ButtonTypeEndTurn", Value = 2)]
        ButtonTypeEndTurn = 2,
        [ProtoBuf.ProtoEnum(Name = @"ButtonTypeAll", Value = 3)]
        ButtonTypeAll = 3,
    }

    /// <summary>
    /// Numbering starts at 1, so default(CardBuffType) is 0. That matches neither buff kind and
    /// prints as "0".
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"CardBuffType")]
    public enum CardBuffType
    {
        [ProtoBuf.ProtoEnum(Name = @"ChangeATKCardBuffType", Value = 1)]
        ChangeATKCardBuffType = 1,
        [ProtoBuf.ProtoEnum(Name = @"ChangeStrategyCostCardBuffType", Value = 2)]
        ChangeStrategyCostCardBuffType = 2,
    }

    /// <summary>
    /// The eight zones from Dealer (0) to Capture (7) all come before None (8). A loop that stops
    /// before None covers every real zone. An array of length 8 indexed by the zone value holds one
    /// slot per zone.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"CardPositionType")]
    public enum CardPositionType
    {
        [ProtoBuf.ProtoEnum(Name = @"Dealer", Value = 0)]
        Dealer = 0,
        [ProtoBuf.ProtoEnum(Name = @"WaitRecruit", Value = 1)]
        WaitRecruit = 1,
        [ProtoBuf.ProtoEnum(Name = @"InHand", Value = 2)]
        InHand = 2,
        [ProtoBuf.ProtoEnum(Name = @"Rubbish", Value = 3)]
        Rubbish = 3,
        [ProtoBuf.ProtoEnum(Name = @"BattleFieldAttacker", Value = 4)]
        BattleFieldAttacker = 4,
        [ProtoBuf.ProtoEnum(Name = @"BattleFieldOpponent", Value = 5)]
        BattleFieldOpponent = 5,
        [ProtoBuf.ProtoEnum(Name = @"BattleFieldStrategy", Value = 6)]
        BattleFieldStrategy = 6,
        [ProtoBuf.ProtoEnum(Name = @"Capture", Value = 7)]
        Capture = 7,
        [ProtoBuf.ProtoEnum(Name = @"None", Value = 8)]
        None = 8,
    }

    /// <summary>
    /// There are two trust kinds, and eGameTrustTypeNone is 0, so it is what an unassigned field of
    /// this type holds.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"EGameTrustType")]
    public enum EGameTrustType
    {
        [ProtoBuf.ProtoEnum(Name = @"eGameTrustTypeNone", Value = 0)]
        eGameTrustTypeNone = 0,
        [ProtoBuf.ProtoEnum(Name = @"eGameTrustTypeGuide", Value = 1)]
        eGameTrustTypeGuide = 1,
    }

    /// <summary>
    /// Grades rise with their numbers, from 1 for low to 3 for high, so &lt; and &gt; order them.
    /// The value 0 matches no member.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"FightForceGrade")]
    public enum FightForceGrade
    {
        [ProtoBuf.ProtoEnum(Name = @"FightForceGradeLow", Value = 1)]
        FightForceGradeLow = 1,
        [ProtoBuf.ProtoEnum(Name = @"FightForceGradeMiddle", Value = 2)]
        FightForceGradeMiddle = 2,
        [ProtoBuf.ProtoEnum(Name = @"FightForceGradeHigh", Value = 3)]
        FightForceGradeHigh = 3,
    }

    /// <summary>
    /// GameObjectTypeUndefined is 0, so an object whose type is never set reads as Undefined, not
    /// as a card.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"GameObjectType")]
    public enum GameObjectType
    {
        [ProtoBuf.ProtoEnum(Name = @"GameObjectTypeUndefined", Value = 0)]
        GameObjectTypeUndefined = 0,
        [ProtoBuf.ProtoEnum(Name = @"GameObjectTypeCard", Value = 1)]
        GameObjectTypeCard = 1,
        [ProtoBuf.ProtoEnum(Name = @"GameObjectTypeInScene", Value = 2)]
        GameObjectTypeInScene = 2,
        [ProtoBuf.ProtoEnum(Name = @"GameObjectTypeUI", Value = 3)]
        GameObjectTypeUI = 3,
    }

    /// <summary>
    /// There are six states numbered 0 to 5 without gaps. An array of length 6 indexed by status
    /// holds one slot each, and Enum.GetValues returns the states in that order.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"GameStatus")]
    public enum GameStatus
    {
        [ProtoBuf.ProtoEnum(Name = @"GS_InitSitdown", Value = 0)]
        GS_InitSitdown = 0,
        [ProtoBuf.ProtoEnum(Name = @"GS_InitGameClientReady", Value = 1)]
        GS_InitGameClientReady = 1,
        [ProtoBuf.ProtoEnum(Name = @"GS_Play", Value = 2)]
        GS_Play = 2,
        [ProtoBuf.ProtoEnum(Name = @"GS_Pause", Value = 3)]
        GS_Pause = 3,
        [ProtoBuf.ProtoEnum(Name = @"GS_End", Value = 4)]
        GS_End = 4,
        [ProtoBuf.ProtoEnum(Name = @"GS_Unused", Value = 5)]
        GS_Unused = 5,
    }

    /// <summary>
    /// There are two values, NoBlock at 0 and Block at 1, so the field works like a bool whose
    /// default is NoBlock.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"MessageBlockType")]
    public enum MessageBlockType
    {
        [ProtoBuf.ProtoEnum(Name = @"NoBlock", Value = 0)]
        NoBlock = 0,
        [ProtoBuf.ProtoEnum(Name = @"Block", Value = 1)]
        Block = 1,
    }

    /// <summary>
    /// Numbering starts at 1 with no 0 member, so an unset value matches none of the three activity
    /// kinds.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"MissionActivityType")]
    public enum MissionActivityType
    {
        [ProtoBuf.ProtoEnum(Name = @"Daily", Value = 1)]
        Daily = 1,
        [ProtoBuf.ProtoEnum(Name = @"Achievement", Value = 2)]
        Achievement = 2,
        [ProtoBuf.ProtoEnum(Name = @"MissionActivityTopXRank", Value = 3)]
        MissionActivityTopXRank = 3,
    }

    /// <summary>
    /// This enum has a single id, 1. New ids take 2 and onward, because reusing 1 would make two
    /// module messages impossible to tell apart.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"NetModuleMessageId")]
    public enum NetModuleMessageId
    {
        [ProtoBuf.ProtoEnum(Name = @"ClientInnerCheckCountdownTimer", Value = 1)]
        ClientInnerCheckCountdownTimer = 1,
    }

    /// <summary>
    /// PassiveSkillNone (0) is the only member. Casting any other number gives an unnamed value,
    /// and Enum.IsDefined returns false for it.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"PassiveSkillType")]
    public enum PassiveSkillType
    {
        [ProtoBuf.ProtoEnum(Name = @"PassiveSkillNone", Value = 0)]
        PassiveSkillNone = 0,
    }

    /// <summary>
    /// WithOut (0) is the only member, so it is the default of every field of this type.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"PromptResponseType")]
    public enum PromptResponseType
    {
        [ProtoBuf.ProtoEnum(Name = @"WithOut", Value = 0)]
        WithOut = 0,
    }

    /// <summary>
    /// Male is 0, so a player whose sex is never set reads as Male.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"SexType")]
    public enum SexType
    {
        [ProtoBuf.ProtoEnum(Name = @"Male", Value = 0)]
        Male = 0,
        [ProtoBuf.ProtoEnum(Name = @"Female", Value = 1)]
        Female = 1,
    }

    /// <summary>
    /// There are eight channels numbered 1 to 8 without gaps, and the value 0 matches none of them.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ShopChannelType")]
    public enum ShopChannelType
    {
        [ProtoBuf.ProtoEnum(Name = @"SCT_TORRETOR", Value = 1)]
        SCT_TORRETOR = 1,
        [ProtoBuf.ProtoEnum(Name = @"SCT_TORRETOR_ANDROID", Value = 2)]
        SCT_TORRETOR_ANDROID = 2,
        [ProtoBuf.ProtoEnum(Name = @"SCT_TORRETOR_QQ", Value = 3)]
        SCT_TORRETOR_QQ = 3,
        [ProtoBuf.ProtoEnum(Name = @"SCT_TORRETOR_WANG_YOU_QU", Value = 4)]
        SCT_TORRETOR_WANG_YOU_QU = 4,
        [ProtoBuf.ProtoEnum(Name = @"SCT_TENCENT", Value = 5)]
        SCT_TENCENT = 5,
        [ProtoBuf.ProtoEnum(Name = @"SCT_XIAO_MI", Value = 6)]
        SCT_XIAO_MI = 6,
        [ProtoBuf.ProtoEnum(Name = @"SCT_BOCAI", Value = 7)]
        SCT_BOCAI = 7,
        [ProtoBuf.ProtoEnum(Name = @"SCT_SINA_SINA_WEIBO_PAY", Value = 8)]
        SCT_SINA_SINA_WEIBO_PAY = 8,
    }

    /// <summary>
    /// COMPLEX_PLAYER_ATTRIBUTE and ShopTypeGold share the value 1. A switch cannot list both as
    /// cases, since that is a duplicate case label. ToString of 1 may return either name, and
    /// Enum.GetValues returns 1 twice.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ShopType")]
    public enum ShopType
    {
        [ProtoBuf.ProtoEnum(Name = @"ShopTypeGold", Value = 1)]
        ShopTypeGold = 1,
        [ProtoBuf.ProtoEnum(Name = @"ShopTypeFood", Value = 2)]
        ShopTypeFood = 2,
        [ProtoBuf.ProtoEnum(Name = @"PrivateCardShopType", Value = 3)]
        PrivateCardShopType = 3,
        // A sale package's type shares these numbers: 1 is the real-money package (ShopItemPanel
        // prices type 1 from ProductPrice, as ShopDataModule does for this member), 3 a private card.
        [ProtoBuf.ProtoEnum(Name = @"COMPLEX_PLAYER_ATTRIBUTE", Value = 1)]
        COMPLEX_PLAYER_ATTRIBUTE = 1,
        /// <summary>
        /// No member has the value 4, so GIVE at 5 leaves a gap. An array indexed by ShopType needs
        /// length 6.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"GIVE", Value = 5)]
        GIVE = 5,
    }

    /// <summary>
    /// The values are 0, 10, 11 and 14, with gaps. An array indexed by value would need length 15,
    /// while Enum.GetValues gives only four entries. StrategNONE (0) is the default.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"StrategyType")]
    public enum StrategyType
    {
        [ProtoBuf.ProtoEnum(Name = @"StrategNONE", Value = 0)]
        StrategNONE = 0,
        [ProtoBuf.ProtoEnum(Name = @"ShiRen", Value = 10)]
        ShiRen = 10,
        [ProtoBuf.ProtoEnum(Name = @"ShiPo", Value = 11)]
        ShiPo = 11,
        [ProtoBuf.ProtoEnum(Name = @"YouDi", Value = 14)]
        YouDi = 14,
    }

    /// <summary>
    /// There are 22 triggers numbered 1 to 22 without gaps, and 0 matches none. An array indexed by
    /// trigger needs 23 slots, with slot 0 unused. A new trigger takes 23.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"TriggerType")]
    public enum TriggerType
    {
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeGameStart", Value = 1)]
        TriggerTypeGameStart = 1,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeDealerEnd", Value = 2)]
        TriggerTypeDealerEnd = 2,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeTurnStart", Value = 3)]
        TriggerTypeTurnStart = 3,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeTurnEnd", Value = 4)]
        TriggerTypeTurnEnd = 4,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeForceEndTurn", Value = 5)]
        TriggerTypeForceEndTurn = 5,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeSelectOneCard", Value = 6)]
        TriggerTypeSelectOneCard = 6,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeAskToRecruit", Value = 7)]
        TriggerTypeAskToRecruit = 7,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeBeforeRecruit", Value = 8)]
        TriggerTypeBeforeRecruit = 8,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeAfterRecruit", Value = 9)]
        TriggerTypeAfterRecruit = 9,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeAttacking", Value = 10)]
        TriggerTypeAttacking = 10,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeAttacked", Value = 11)]
        TriggerTypeAttacked = 11,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeAttackComplete", Value = 12)]
        TriggerTypeAttackComplete = 12,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeCaptureCard", Value = 13)]
        TriggerTypeCaptureCard = 13,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeSelectCamp", Value = 14)]
        TriggerTypeSelectCamp = 14,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeFanjianOK", Value = 15)]
        TriggerTypeFanjianOK = 15,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeAfterEndTurnDiscard", Value = 16)]
        TriggerTypeAfterEndTurnDiscard = 16,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeAfterNeihongRandom2Cards", Value = 17)]
        TriggerTypeAfterNeihongRandom2Cards = 17,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeBeforeWinSelect", Value = 18)]
        TriggerTypeBeforeWinSelect = 18,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeShowPrompt", Value = 19)]
        TriggerTypeShowPrompt = 19,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeShowPromptBox", Value = 20)]
        TriggerTypeShowPromptBox = 20,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeShowConfirmBox", Value = 21)]
        TriggerTypeShowConfirmBox = 21,
        [ProtoBuf.ProtoEnum(Name = @"TriggerTypeShowSelectActionPanel", Value = 22)]
        TriggerTypeShowSelectActionPanel = 22,
    }

}

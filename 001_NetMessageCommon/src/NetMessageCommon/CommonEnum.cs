/*
 * Enums shared by client and server inside protobuf messages. Each member's ProtoEnum Value is the
 * number sent on the wire and matches its C# value, while Name is the schema name. Renumbering a
 * member changes how data already sent or stored is read. In an enum with no zero member, a
 * default-initialized field holds a value that names no member.
 */
namespace NetMessageCommon
{
    /// <summary>
    /// Kinds of action log entry; no member is 0, so a default-initialized field names none of
    /// them.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ActionLogType")]
    public enum ActionLogType
    {
        [ProtoBuf.ProtoEnum(Name = @"ALT_Login", Value = 1)]
        ALT_Login = 1,
        [ProtoBuf.ProtoEnum(Name = @"ALT_GameEnd", Value = 2)]
        ALT_GameEnd = 2,
        [ProtoBuf.ProtoEnum(Name = @"ALT_PlayerAttributeChange", Value = 3)]
        ALT_PlayerAttributeChange = 3,
        [ProtoBuf.ProtoEnum(Name = @"ALT_MissionFinish", Value = 4)]
        ALT_MissionFinish = 4,
        [ProtoBuf.ProtoEnum(Name = @"ALT_MissionGotReward", Value = 5)]
        ALT_MissionGotReward = 5,
        [ProtoBuf.ProtoEnum(Name = @"ALT_ExchangeCdKey", Value = 6)]
        ALT_ExchangeCdKey = 6,
        [ProtoBuf.ProtoEnum(Name = @"ALT_ActionRecord", Value = 7)]
        ALT_ActionRecord = 7,
        [ProtoBuf.ProtoEnum(Name = @"ALT_Register", Value = 8)]
        ALT_Register = 8,
        [ProtoBuf.ProtoEnum(Name = @"ALT_GmCommand", Value = 9)]
        ALT_GmCommand = 9,
        [ProtoBuf.ProtoEnum(Name = @"ALT_ExtractSalePackage", Value = 10)]
        ALT_ExtractSalePackage = 10,
        [ProtoBuf.ProtoEnum(Name = @"ALT_Iap", Value = 11)]
        ALT_Iap = 11,
        [ProtoBuf.ProtoEnum(Name = @"ALT_GameMatchInviteId", Value = 12)]
        ALT_GameMatchInviteId = 12,
        [ProtoBuf.ProtoEnum(Name = @"ALT_GameStart", Value = 13)]
        ALT_GameStart = 13,
        [ProtoBuf.ProtoEnum(Name = @"ALT_ResetConversionScore", Value = 14)]
        ALT_ResetConversionScore = 14,
        [ProtoBuf.ProtoEnum(Name = @"ALT_GameConfigIdCompletedCount", Value = 15)]
        ALT_GameConfigIdCompletedCount = 15,
        [ProtoBuf.ProtoEnum(Name = @"ALT_GameTypeWinStreakCount", Value = 16)]
        ALT_GameTypeWinStreakCount = 16,
        [ProtoBuf.ProtoEnum(Name = @"ALT_GameTypeWinStreakReward", Value = 17)]
        ALT_GameTypeWinStreakReward = 17,
        [ProtoBuf.ProtoEnum(Name = @"ALT_Item", Value = 18)]
        ALT_Item = 18,
        [ProtoBuf.ProtoEnum(Name = @"ALT_PrivateCard", Value = 19)]
        ALT_PrivateCard = 19,
        [ProtoBuf.ProtoEnum(Name = @"ALT_UseItem", Value = 20)]
        ALT_UseItem = 20,
        [ProtoBuf.ProtoEnum(Name = @"ALT_LevyTax", Value = 21)]
        ALT_LevyTax = 21,
        [ProtoBuf.ProtoEnum(Name = @"ALT_OffLine", Value = 22)]
        ALT_OffLine = 22,
        [ProtoBuf.ProtoEnum(Name = @"ALT_VisitorBind", Value = 23)]
        ALT_VisitorBind = 23,
        [ProtoBuf.ProtoEnum(Name = @"ALT_Suggestion", Value = 24)]
        ALT_Suggestion = 24,
        [ProtoBuf.ProtoEnum(Name = @"ALT_SystemBenefits", Value = 25)]
        ALT_SystemBenefits = 25,
        [ProtoBuf.ProtoEnum(Name = @"ALT_Arena", Value = 26)]
        ALT_Arena = 26,
        [ProtoBuf.ProtoEnum(Name = @"ALT_GiveAward", Value = 27)]
        ALT_GiveAward = 27,
        [ProtoBuf.ProtoEnum(Name = @"ALT_GetAward", Value = 28)]
        ALT_GetAward = 28,
        /// <summary>
        /// The consecutive run 1 to 28 ends before this entry; 99, and then 200 and 201, stand
        /// apart from it, so a new kind can take 29 without clashing.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"ALT_OrderDeliveryFailure", Value = 99)]
        ALT_OrderDeliveryFailure = 99,
        [ProtoBuf.ProtoEnum(Name = @"ALT_Cheat", Value = 200)]
        ALT_Cheat = 200,
        [ProtoBuf.ProtoEnum(Name = @"ALT_Punish", Value = 201)]
        ALT_Punish = 201,
    }

    /// <summary>
    /// Camps use distinct powers of two, so a set of them fits in one integer by OR; for example,
    /// Wei | Wu = 5. Without a Flags attribute, that 5 prints as a number. Zero, CampTypeUnknown,
    /// is also what a default field holds.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"CampType")]
    public enum CampType
    {
        [ProtoBuf.ProtoEnum(Name = @"CampTypeUnknown", Value = 0)]
        CampTypeUnknown = 0,
        [ProtoBuf.ProtoEnum(Name = @"Wei", Value = 1)]
        Wei = 1,
        [ProtoBuf.ProtoEnum(Name = @"Shu", Value = 2)]
        Shu = 2,
        [ProtoBuf.ProtoEnum(Name = @"Wu", Value = 4)]
        Wu = 4,
        [ProtoBuf.ProtoEnum(Name = @"Han", Value = 8)]
        Han = 8,
        [ProtoBuf.ProtoEnum(Name = @"All", Value = 15)]
        All = 15,
    }

    /// <summary>
    /// CGGMT_NONE is 0, so a field that was never set reads as none rather than as an undefined
    /// value.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ChatGiftGiveMethodType")]
    public enum ChatGiftGiveMethodType
    {
        [ProtoBuf.ProtoEnum(Name = @"CGGMT_NONE", Value = 0)]
        CGGMT_NONE = 0,
        [ProtoBuf.ProtoEnum(Name = @"CGGMT_ASSIGN_USER", Value = 1)]
        CGGMT_ASSIGN_USER = 1,
        [ProtoBuf.ProtoEnum(Name = @"CGGMT_UNASSIGN_USER", Value = 2)]
        CGGMT_UNASSIGN_USER = 2,
    }

    /// <summary>
    /// CGT_OneByOne takes 0, so a default-initialized field reads as a one-to-one group rather than
    /// as unset.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ChatGroupType")]
    public enum ChatGroupType
    {
        [ProtoBuf.ProtoEnum(Name = @"CGT_OneByOne", Value = 0)]
        CGT_OneByOne = 0,
        [ProtoBuf.ProtoEnum(Name = @"CGT_FREEDOM", Value = 1)]
        CGT_FREEDOM = 1,
        [ProtoBuf.ProtoEnum(Name = @"CGT_WORLD", Value = 2)]
        CGT_WORLD = 2,
        [ProtoBuf.ProtoEnum(Name = @"CGT_UNION", Value = 3)]
        CGT_UNION = 3,
    }

    /// <summary>
    /// Starts at 1, so a zeroed field is neither CMS_VALID nor CMS_INVALID.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ChatMessageStatus")]
    public enum ChatMessageStatus
    {
        [ProtoBuf.ProtoEnum(Name = @"CMS_VALID", Value = 1)]
        CMS_VALID = 1,
        [ProtoBuf.ProtoEnum(Name = @"CMS_INVALID", Value = 2)]
        CMS_INVALID = 2,
    }

    /// <summary>
    /// Only one type, CMT_TEXT at 1; new types need new numbers, because the existing ones are
    /// already on the wire.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ChatMessageType")]
    public enum ChatMessageType
    {
        [ProtoBuf.ProtoEnum(Name = @"CMT_TEXT", Value = 1)]
        CMT_TEXT = 1,
    }

    /// <summary>
    /// Two states starting at 1; a zero value names neither Idle nor InGame.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"AccountGameStatus")]
    public enum AccountGameStatus
    {
        [ProtoBuf.ProtoEnum(Name = @"Idle", Value = 1)]
        Idle = 1,
        [ProtoBuf.ProtoEnum(Name = @"InGame", Value = 2)]
        InGame = 2,
    }

    /// <summary>
    /// Keys for per-account action records, numbered 1 to 29 with no gaps; the numbers, not the
    /// names, are what is sent, so a new key takes 30.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ActionRecordKey")]
    public enum ActionRecordKey
    {
        [ProtoBuf.ProtoEnum(Name = @"GuideCompleted", Value = 1)]
        GuideCompleted = 1,
        /// <summary>
        /// These four keys follow camp order but run 2 to 5 rather than 1, 2, 4, 8, so a CampType
        /// value cannot be used as a key directly; for example, Han maps from 8 to 5.
        /// </summary>
        [ProtoBuf.ProtoEnum(Name = @"WinByCampWei", Value = 2)]
        WinByCampWei = 2,
        [ProtoBuf.ProtoEnum(Name = @"WinByCampShu", Value = 3)]
        WinByCampShu = 3,
        [ProtoBuf.ProtoEnum(Name = @"WinByCampWu", Value = 4)]
        WinByCampWu = 4,
        [ProtoBuf.ProtoEnum(Name = @"WinByCampHan", Value = 5)]
        WinByCampHan = 5,
        [ProtoBuf.ProtoEnum(Name = @"AccumulativeRecharge", Value = 6)]
        AccumulativeRecharge = 6,
        [ProtoBuf.ProtoEnum(Name = @"AccumulativeLoginDay", Value = 7)]
        AccumulativeLoginDay = 7,
        [ProtoBuf.ProtoEnum(Name = @"Login", Value = 8)]
        Login = 8,
        [ProtoBuf.ProtoEnum(Name = @"AccumulativeGoldVocherFromPve", Value = 9)]
        AccumulativeGoldVocherFromPve = 9,
        [ProtoBuf.ProtoEnum(Name = @"PveWin", Value = 10)]
        PveWin = 10,
        [ProtoBuf.ProtoEnum(Name = @"PvpWin", Value = 11)]
        PvpWin = 11,
        [ProtoBuf.ProtoEnum(Name = @"BrokeCount", Value = 12)]
        BrokeCount = 12,
        [ProtoBuf.ProtoEnum(Name = @"PvpGoldPlayCount", Value = 13)]
        PvpGoldPlayCount = 13,
        [ProtoBuf.ProtoEnum(Name = @"ParticipateArena", Value = 14)]
        ParticipateArena = 14,
        [ProtoBuf.ProtoEnum(Name = @"ParticipateFree", Value = 15)]
        ParticipateFree = 15,
        [ProtoBuf.ProtoEnum(Name = @"ParticipatePVPGame", Value = 16)]
        ParticipatePVPGame = 16,
        [ProtoBuf.ProtoEnum(Name = @"WinTimes", Value = 17)]
        WinTimes = 17,
        [ProtoBuf.ProtoEnum(Name = @"AccumulativeGetGold", Value = 18)]
        AccumulativeGetGold = 18,
        [ProtoBuf.ProtoEnum(Name = @"AccumulativeGetDiamond", Value = 19)]
        AccumulativeGetDiamond = 19,
        [ProtoBuf.ProtoEnum(Name = @"AccumulativeGetExploit", Value = 20)]
        AccumulativeGetExploit = 20,
        [ProtoBuf.ProtoEnum(Name = @"PVPWinStreakCount2", Value = 21)]
        PVPWinStreakCount2 = 21,
        [ProtoBuf.ProtoEnum(Name = @"PVPWinStreakCount3", Value = 22)]
        PVPWinStreakCount3 = 22,
        [ProtoBuf.ProtoEnum(Name = @"RechargeTimes", Value = 23)]
        RechargeTimes = 23,
        [ProtoBuf.ProtoEnum(Name = @"LastRecoveryPointAvailableTime", Value = 24)]
        LastRecoveryPointAvailableTime = 24,
        [ProtoBuf.ProtoEnum(Name = @"FinishUnlockMainMenuStage", Value = 25)]
        FinishUnlockMainMenuStage = 25,
        [ProtoBuf.ProtoEnum(Name = @"SkipFingerPromptStage", Value = 26)]
        SkipFingerPromptStage = 26,
        [ProtoBuf.ProtoEnum(Name = @"PAR_VIEW_LIKE_HALL_TIMESTAMP", Value = 27)]
        PAR_VIEW_LIKE_HALL_TIMESTAMP = 27,
        [ProtoBuf.ProtoEnum(Name = @"PAR_VIEW_HALL_TIMES", Value = 28)]
        PAR_VIEW_HALL_TIMES = 28,
        [ProtoBuf.ProtoEnum(Name = @"Evt_ChangeUsernameOrPassword", Value = 29)]
        Evt_ChangeUsernameOrPassword = 29,
    }

    /// <summary>
    /// New is 0, so a default-initialized status reads as New; Lose, Win and Abort (2 to 4) follow
    /// Doing (1).
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"ArenaStatus")]
    public enum ArenaStatus
    {
        [ProtoBuf.ProtoEnum(Name = @"New", Value = 0)]
        New = 0,
        [ProtoBuf.ProtoEnum(Name = @"Doing", Value = 1)]
        Doing = 1,
        [ProtoBuf.ProtoEnum(Name = @"Lose", Value = 2)]
        Lose = 2,
        [ProtoBuf.ProtoEnum(Name = @"Win", Value = 3)]
        Win = 3,
        [ProtoBuf.ProtoEnum(Name = @"Abort", Value = 4)]
        Abort = 4,
    }

    /// <summary>
    /// Audio categories numbered 1 to 4; 0 names none of them.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"AudioEffectType")]
    public enum AudioEffectType
    {
        [ProtoBuf.ProtoEnum(Name = @"DefaultAudioEffect", Value = 1)]
        DefaultAudioEffect = 1,
        [ProtoBuf.ProtoEnum(Name = @"BackgroundMusic", Value = 2)]
        BackgroundMusic = 2,
        [ProtoBuf.ProtoEnum(Name = @"SceneEffectAudioEffect", Value = 3)]
        SceneEffectAudioEffect = 3,
        [ProtoBuf.ProtoEnum(Name = @"GuideTalk", Value = 4)]
        GuideTalk = 4,
    }

    /// <summary>
    /// Keys start at 1; a zero value names no award.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"AwardKey")]
    public enum AwardKey
    {
        [ProtoBuf.ProtoEnum(Name = @"RealCardSuit1", Value = 1)]
        RealCardSuit1 = 1,
        [ProtoBuf.ProtoEnum(Name = @"AddressStatus", Value = 2)]
        AddressStatus = 2,
    }
}

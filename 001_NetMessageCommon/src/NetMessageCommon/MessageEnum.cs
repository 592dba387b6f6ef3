/*
 * Logical server channels and the enums of the shared messages from M on. The client reaches
 * every channel over its one connection: Public carries the CP/PC messages, Game the CG/GC ones
 * and Watch the CW/WC (hall) ones. The other channel names the client posts to are aliases of the
 * one whose messages they carry, so each reaches a registered channel.
 */
namespace NetMessageCommon
{
    /// <summary>
    /// Only Public, Game and Watch carry ProtoEnum attributes, and every other name reuses one of
    /// their values. So an alias such as Hall compares equal to Watch and is the same key in a
    /// Dictionary keyed by NetChannel. Enum.GetValues returns 13 entries (one 1, three 2s, nine
    /// 3s), so a loop over it visits Watch nine times.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"NetChannel")]
    public enum NetChannel
    {
        [ProtoBuf.ProtoEnum(Name = @"Public", Value = 1)]
        Public = 1,
        [ProtoBuf.ProtoEnum(Name = @"Game", Value = 2)]
        Game = 2,
        [ProtoBuf.ProtoEnum(Name = @"Watch", Value = 3)]
        Watch = 3,
        /// <summary>
        /// GC_Native and TYPE_DEF are aliases of Game, value 2. ToString of 2 may return any of
        /// those three names.
        /// </summary>
        GC_Native = Game,
        TYPE_DEF = Game,
        Hall = Watch,
        WC = Watch,
        CHAT = Watch,
        /// <summary>
        /// C# names are case-sensitive. GAME is an alias of Watch with the value 3, while Game is
        /// 2. Writing one for the other therefore names a different channel.
        /// </summary>
        GAME = Watch,
        TYPE_HALL = Watch,
        Zone = Watch,
        LongPolling = Watch,
        /// <summary>
        /// A new alias goes here as Name = Watch or Name = Game. A channel of its own needs an
        /// unused value, 4 onward.
        /// </summary>
        CONNECTION_WORLD_CENTER = Watch,
    }

    /// <summary>
    /// NoDone is 0, so an unset status reads as not done. The four values run 0 to 3 without gaps.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"MissionStatusType")]
    public enum MissionStatusType
    {
        [ProtoBuf.ProtoEnum(Name = @"NoDone", Value = 0)]
        NoDone = 0,
        [ProtoBuf.ProtoEnum(Name = @"Completed", Value = 1)]
        Completed = 1,
        [ProtoBuf.ProtoEnum(Name = @"Rewarded", Value = 2)]
        Rewarded = 2,
        [ProtoBuf.ProtoEnum(Name = @"MissionStatusClosed", Value = 3)]
        MissionStatusClosed = 3,
    }

    /// <summary>
    /// There are two report kinds, 1 and 2, and 0 matches neither.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"MtaReporterType")]
    public enum MtaReporterType
    {
        [ProtoBuf.ProtoEnum(Name = @"Event", Value = 1)]
        Event = 1,
        [ProtoBuf.ProtoEnum(Name = @"EventUseTime", Value = 2)]
        EventUseTime = 2,
    }

    /// <summary>
    /// Minute to Year (1 to 6) rise with the length of the span they name, so &lt; orders them.
    /// Forever and FixedTime follow at 7 and 8.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"PeriodType")]
    public enum PeriodType
    {
        [ProtoBuf.ProtoEnum(Name = @"Minute", Value = 1)]
        Minute = 1,
        [ProtoBuf.ProtoEnum(Name = @"Hour", Value = 2)]
        Hour = 2,
        [ProtoBuf.ProtoEnum(Name = @"Daily", Value = 3)]
        Daily = 3,
        [ProtoBuf.ProtoEnum(Name = @"Weekly", Value = 4)]
        Weekly = 4,
        [ProtoBuf.ProtoEnum(Name = @"Monthly", Value = 5)]
        Monthly = 5,
        [ProtoBuf.ProtoEnum(Name = @"Year", Value = 6)]
        Year = 6,
        [ProtoBuf.ProtoEnum(Name = @"Forever", Value = 7)]
        Forever = 7,
        [ProtoBuf.ProtoEnum(Name = @"FixedTime", Value = 8)]
        FixedTime = 8,
    }

    /// <summary>
    /// There are 21 keys numbered 1 to 21 without gaps. An array indexed by key needs 22 slots,
    /// with slot 0 unused.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"PlayerAttributeKey")]
    public enum PlayerAttributeKey
    {
        [ProtoBuf.ProtoEnum(Name = @"Gold", Value = 1)]
        Gold = 1,
        [ProtoBuf.ProtoEnum(Name = @"Diamond", Value = 2)]
        Diamond = 2,
        [ProtoBuf.ProtoEnum(Name = @"Score", Value = 3)]
        Score = 3,
        [ProtoBuf.ProtoEnum(Name = @"Energy", Value = 4)]
        Energy = 4,
        [ProtoBuf.ProtoEnum(Name = @"EnergyCurrent", Value = 5)]
        EnergyCurrent = 5,
        [ProtoBuf.ProtoEnum(Name = @"Food", Value = 6)]
        Food = 6,
        [ProtoBuf.ProtoEnum(Name = @"Exp", Value = 7)]
        Exp = 7,
        [ProtoBuf.ProtoEnum(Name = @"Exploit", Value = 8)]
        Exploit = 8,
        [ProtoBuf.ProtoEnum(Name = @"WinCount", Value = 9)]
        WinCount = 9,
        [ProtoBuf.ProtoEnum(Name = @"LostCount", Value = 10)]
        LostCount = 10,
        [ProtoBuf.ProtoEnum(Name = @"DrawCount", Value = 11)]
        DrawCount = 11,
        [ProtoBuf.ProtoEnum(Name = @"SumWin", Value = 12)]
        SumWin = 12,
        [ProtoBuf.ProtoEnum(Name = @"BattleValue", Value = 13)]
        BattleValue = 13,
        [ProtoBuf.ProtoEnum(Name = @"FirstDailyGameWin", Value = 14)]
        FirstDailyGameWin = 14,
        [ProtoBuf.ProtoEnum(Name = @"GoldVocher", Value = 15)]
        GoldVocher = 15,
        [ProtoBuf.ProtoEnum(Name = @"Money", Value = 16)]
        Money = 16,
        [ProtoBuf.ProtoEnum(Name = @"UsedPower", Value = 17)]
        UsedPower = 17,
        [ProtoBuf.ProtoEnum(Name = @"RewardIngot", Value = 18)]
        RewardIngot = 18,
        [ProtoBuf.ProtoEnum(Name = @"SecondCampReborn", Value = 19)]
        SecondCampReborn = 19,
        [ProtoBuf.ProtoEnum(Name = @"VIPPoints", Value = 20)]
        VIPPoints = 20,
        [ProtoBuf.ProtoEnum(Name = @"CompetitionCurrentScore", Value = 21)]
        CompetitionCurrentScore = 21,
    }

    /// <summary>
    /// Normal (0) is the only member and the default of every field of this type.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"PlayerType")]
    public enum PlayerType
    {
        [ProtoBuf.ProtoEnum(Name = @"Normal", Value = 0)]
        Normal = 0,
    }

    /// <summary>
    /// RankingKey numbers its keys separately from PlayerAttributeKey. Score is 2 here but 3 there,
    /// and BattleWin's 3 is Score there. A cast between the two enums lines up only for Gold, which
    /// is 1 in both.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"RankingKey")]
    public enum RankingKey
    {
        [ProtoBuf.ProtoEnum(Name = @"Gold", Value = 1)]
        Gold = 1,
        [ProtoBuf.ProtoEnum(Name = @"Score", Value = 2)]
        Score = 2,
        [ProtoBuf.ProtoEnum(Name = @"BattleWin", Value = 3)]
        BattleWin = 3,
    }

    /// <summary>
    /// There are five relation kinds, 1 to 5, and 0 matches none.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"RelationType")]
    public enum RelationType
    {
        [ProtoBuf.ProtoEnum(Name = @"Add", Value = 1)]
        Add = 1,
        [ProtoBuf.ProtoEnum(Name = @"BeAdd", Value = 2)]
        BeAdd = 2,
        [ProtoBuf.ProtoEnum(Name = @"BeRequestAdded", Value = 3)]
        BeRequestAdded = 3,
        [ProtoBuf.ProtoEnum(Name = @"Deny", Value = 4)]
        Deny = 4,
        [ProtoBuf.ProtoEnum(Name = @"Referee", Value = 5)]
        Referee = 5,
    }

    /// <summary>
    /// This enum has no members, so its only value is the unnamed default 0. Any number can be cast
    /// to it, but Enum.IsDefined is false for all of them.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"SyncBetweenServerType")]
    public enum SyncBetweenServerType
    {
    }

    /// <summary>
    /// There are five notification kinds, 1 to 5, and 0 matches none.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"SystemNotificationType")]
    public enum SystemNotificationType
    {
        [ProtoBuf.ProtoEnum(Name = @"Marquee", Value = 1)]
        Marquee = 1,
        [ProtoBuf.ProtoEnum(Name = @"NoticeMessage", Value = 2)]
        NoticeMessage = 2,
        [ProtoBuf.ProtoEnum(Name = @"GamePlayTipsUI", Value = 3)]
        GamePlayTipsUI = 3,
        [ProtoBuf.ProtoEnum(Name = @"LoginPanelPopUpNotificationUI", Value = 4)]
        LoginPanelPopUpNotificationUI = 4,
        [ProtoBuf.ProtoEnum(Name = @"SystemMaintainAnnouncement", Value = 5)]
        SystemMaintainAnnouncement = 5,
    }

    /// <summary>
    /// This enum is also empty, so fields of this type hold only unnamed numbers, starting from 0.
    /// </summary>
    [ProtoBuf.ProtoContract(Name = @"UserAuthorType")]
    public enum UserAuthorType
    {
    }
}

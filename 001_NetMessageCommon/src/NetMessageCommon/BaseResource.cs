/*
 * Defines the enums that network messages share, each marked for protobuf-net as a ProtoContract,
 * with a ProtoEnum on every member whose Value matches its C# number. protobuf-net writes enum
 * fields as those integers, so changing a number alters what peers decode, while renaming a member
 * only changes the schema name. No other logic lives here; the enums are plain value sets that
 * other message types use.
 */
using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// The zero member is ClassTypeUnkown, so a field that is never set, or default(ClassType),
    /// reads as unknown rather than as General or King.
    /// </summary>
    [ProtoContract(Name = "ClassType")]
	public enum ClassType
	{
		[ProtoEnum(Name = "ClassTypeUnkown", Value = 0)]
		ClassTypeUnkown = 0,
		[ProtoEnum(Name = "General", Value = 1)]
		General = 1,
		[ProtoEnum(Name = "King", Value = 2)]
		King = 2,
    }

    /// <summary>
    /// The members run from 0 to 3, and SignUp is the zero value, so a default status is SignUp.
    /// </summary>
    [ProtoContract(Name = "CompetitionStatus")]
    public enum CompetitionStatus
    {
        [ProtoEnum(Name = "SignUp", Value = 0)]
        SignUp = 0,
        [ProtoEnum(Name = "Playing", Value = 1)]
        Playing = 1,
        [ProtoEnum(Name = "Award", Value = 2)]
        Award = 2,
        [ProtoEnum(Name = "End", Value = 3)]
        End = 3,
    }

    /// <summary>
    /// The numbering starts at 1 and has no zero member, so default(CompetitionType) is 0 and
    /// matches no named value; code that switches on this type must handle that case.
    /// </summary>
    [ProtoContract(Name = "CompetitionType")]
    public enum CompetitionType
    {
        [ProtoEnum(Name = "Relax", Value = 1)]
        Relax = 1,
        [ProtoEnum(Name = "Fixed", Value = 2)]
        Fixed = 2,
        [ProtoEnum(Name = "Floating", Value = 3)]
        Floating = 3,
        [ProtoEnum(Name = "Master", Value = 4)]
        Master = 4,
        [ProtoEnum(Name = "Team", Value = 5)]
        Team = 5,
        [ProtoEnum(Name = "Arena", Value = 6)]
        Arena = 6,
        [ProtoEnum(Name = "CompetitorReadyTime", Value = 7)]
        CompetitorReadyTime = 7,
        [ProtoEnum(Name = "Instant", Value = 8)]
        Instant = 8,
        [ProtoEnum(Name = "Hourly", Value = 9)]
        Hourly = 9,
        [ProtoEnum(Name = "TrainSpecial", Value = 10)]
        TrainSpecial = 10,
    }

    /// <summary>
    /// This enum also starts at 1, so a zero or default value matches none of the three executor
    /// kinds.
    /// </summary>
    [ProtoContract(Name = "EffectExecutorType")]
    public enum EffectExecutorType
    {
        [ProtoEnum(Name = "ChangePlayerAttributeValue", Value = 1)]
        ChangePlayerAttributeValue = 1,
        [ProtoEnum(Name = "ChangeRefereePlayerAttributeValue", Value = 2)]
        ChangeRefereePlayerAttributeValue = 2,
        [ProtoEnum(Name = "GetRankingReward", Value = 3)]
        GetRankingReward = 3,
    }

    /// <summary>
    /// The matcher kinds start at 1, so zero matches no member, as with the other one-based enums
    /// here.
    /// </summary>
    [ProtoContract(Name = "GameMatcherType")]
	public enum GameMatcherType
	{
		[ProtoEnum(Name = "DebugGameMatcherType", Value = 1)]
		DebugGameMatcherType = 1,
		[ProtoEnum(Name = "NormalGameMatcherType", Value = 2)]
        NormalGameMatcherType = 2,
        [ProtoEnum(Name = "CompetitionFixedGameMatcherType", Value = 3)]
        CompetitionFixedGameMatcherType = 3,
    }

    /// <summary>
    /// GRS_Draw is the zero value, so an unset result reads as a draw rather than a loss or win.
    /// </summary>
    [ProtoContract(Name = "GameResultStatus")]
    public enum GameResultStatus
    {
        [ProtoEnum(Name = "GRS_Draw", Value = 0)]
        GRS_Draw = 0,
        [ProtoEnum(Name = "GRS_Lose", Value = 1)]
        GRS_Lose = 1,
        [ProtoEnum(Name = "GRS_Win", Value = 2)]
        GRS_Win = 2,
    }

    /// <summary>
    /// The game types start at 1, so a default value of 0 matches no member.
    /// </summary>
    [ProtoContract(Name = "GameType")]
	public enum GameType
	{
		[ProtoEnum(Name = "PlayerPlayer", Value = 1)]
		PlayerPlayer = 1,
		[ProtoEnum(Name = "PlayerNpc", Value = 2)]
		PlayerNpc = 2,
		[ProtoEnum(Name = "Guide", Value = 3)]
        Guide = 3,
        [ProtoEnum(Name = "UNION_RESCUE_2", Value = 4)]
        UNION_RESCUE_2 = 4,
        [ProtoEnum(Name = "PrivateMatch", Value = 5)]
        PrivateMatch = 5,
        [ProtoEnum(Name = "PromotionMatch", Value = 6)]
        PromotionMatch = 6,
        [ProtoEnum(Name = "GameType_Match", Value = 7)]
        GameType_Match = 7,
    }

    /// <summary>
    /// UselessZone holds zero, so a zone that is never assigned falls into it and not into a
    /// playable zone.
    /// </summary>
    [ProtoContract(Name = "GameZone")]
    public enum GameZone
    {
        [ProtoEnum(Name = "UselessZone", Value = 0)]
        UselessZone = 0,
        [ProtoEnum(Name = "MatchZone", Value = 1)]
        MatchZone = 1,
        [ProtoEnum(Name = "FreeZone", Value = 2)]
        FreeZone = 2,
        [ProtoEnum(Name = "PracticeZone", Value = 3)]
        PracticeZone = 3,
        [ProtoEnum(Name = "GuideZone", Value = 4)]
        GuideZone = 4,
    }

    /// <summary>
    /// GmNone is the zero value, so a default value grants no GM function.
    /// </summary>
    [ProtoContract(Name = "GmAuthorFunctionType")]
	public enum GmAuthorFunctionType
	{
		[ProtoEnum(Name = "GmNone", Value = 0)]
		GmNone = 0,
		[ProtoEnum(Name = "GmQuery", Value = 1)]
		GmQuery = 1,
		[ProtoEnum(Name = "GmModify", Value = 2)]
		GmModify = 2,
		[ProtoEnum(Name = "GmDebug", Value = 3)]
        GmDebug = 3,
    }

    /// <summary>
    /// The item kinds start at 1, so an item type of 0 matches no member.
    /// </summary>
    [ProtoContract(Name = "ItemType")]
    public enum ItemType
    {
        [ProtoEnum(Name = "DiamondItemType", Value = 1)]
        DiamondItemType = 1,
        [ProtoEnum(Name = "GoldItemType", Value = 2)]
        GoldItemType = 2,
        [ProtoEnum(Name = "PrivateCardItemType", Value = 3)]
        PrivateCardItemType = 3,
        [ProtoEnum(Name = "NormalItemType", Value = 4)]
        NormalItemType = 4,
        [ProtoEnum(Name = "FragmentType", Value = 5)]
        FragmentType = 5,
        [ProtoEnum(Name = "ExploitItemType", Value = 6)]
        ExploitItemType = 6,
        [ProtoEnum(Name = "ScoreItemType", Value = 7)]
        ScoreItemType = 7,
    }

    /// <summary>
    /// The numbers rise from DeepDebug at 0 to WithoutLog at 6, so comparing the integers ranks the
    /// levels in that order.
    /// </summary>
    [ProtoContract(Name = "LogLevel")]
    public enum LogLevel
    {
        [ProtoEnum(Name = "DeepDebug", Value = 0)]
        DeepDebug = 0,
        [ProtoEnum(Name = "Debug", Value = 1)]
        Debug = 1,
        [ProtoEnum(Name = "Info", Value = 2)]
        Info = 2,
        [ProtoEnum(Name = "Warning", Value = 3)]
        Warning = 3,
        [ProtoEnum(Name = "ErrorWithoutStack", Value = 4)]
        ErrorWithoutStack = 4,
        [ProtoEnum(Name = "Error", Value = 5)]
        Error = 5,
        [ProtoEnum(Name = "WithoutLog", Value = 6)]
        WithoutLog = 6,
    }

}

/*
 * Holds one match or competition configuration row with thirty-five fields. These cover ids, entry
 * costs in gold, diamonds and conversion score, a tax rate, a seat count, reward lists, invite
 * settings, competition sign-up settings, timer and NPC-matching delays, and text ids. readImpl
 * fills them all in one fixed pass, with no validation or defaults, so every value is exactly what
 * the file holds.
 */
namespace LocalModels.Bean
{
public class GameConfig_GameConfig : LocalBean
{
    public GameConfig_GameConfig()
    {
    }
    
    public int Id { get; private set; }
    /// <summary>
    /// PreCompletedGameConfigId is read as a plain integer, and nothing in this class looks it up.
    /// </summary>
    public int PreCompletedGameConfigId { get; private set; }
    public int GameType { get; private set; }
    public int NpcTrustAiLevel { get; private set; }
    public int EntryConditionGold { get; private set; }
    public int EntryConditionDiamond { get; private set; }
    public int EntryConditionConversionScore { get; private set; }
    public int PlayerAttributeKeyUseInGame { get; private set; }
    /// <summary>
    /// TaxRate is a float taken straight from the file with no range check applied here.
    /// </summary>
    public float TaxRate { get; private set; }
    public bool PrivateCard { get; private set; }
    public int PlayerCount { get; private set; }
    public string Rule { get; private set; }
    public int GameZone { get; private set; }
    public int FirstCompleteReward { get; private set; }
    /// <summary>
    /// WinStreakRewards and AccumulativeWinRewards are integer arrays with DropPoolId between them
    /// in the data. That is why their reads alternate array, int, array.
    /// </summary>
    public int[] WinStreakRewards { get; private set; }
    public int DropPoolId { get; private set; }
    public int[] AccumulativeWinRewards { get; private set; }
    public int GameMatchInviteIdEnable { get; private set; }
    public int GameMatchInvitedIdCostGold { get; private set; }
    public int GameMatchInvitedIdExpiredTime { get; private set; }
    public int CompetitionType { get; private set; }
    public int CompetitionNeedPlayerCount { get; private set; }
    public int CompetitionSignUpCostPlayerAttributeKey { get; private set; }
    public int CompetitionSignUpCostPlayerAttributeValue { get; private set; }
    public int CompetitionTotalTime { get; private set; }
    public float ServerTimerDelay { get; private set; }
    public bool DebugDealer { get; private set; }
    public bool EnableTimer { get; private set; }
    public bool HideOtherCardTemplateId { get; private set; }
    public float DelayTimeForAutoMatchNpc { get; private set; }
    public float DelayTimeForAutoMatchNpcRandomOffset { get; private set; }
    public float PauseAiTimeBeginTurn { get; private set; }
    public string IntroduceOutlineStringId { get; private set; }
    public string IntroduceDetailStringId { get; private set; }
    public string Comment { get; private set; }

    /// <summary>
    /// The reads mix int, float, bool, string and array types. Each read must use the type the file
    /// stores at that position, because a mismatched reader would misalign the rest of the row.
    /// </summary>
    protected override bool readImpl()
    {
        this.Id = readInt();
        this.PreCompletedGameConfigId = readInt();
        this.GameType = readInt();
        this.NpcTrustAiLevel = readInt();
        this.EntryConditionGold = readInt();
        this.EntryConditionDiamond = readInt();
        this.EntryConditionConversionScore = readInt();
        this.PlayerAttributeKeyUseInGame = readInt();
        // TaxRate and PrivateCard are the first non-integer fields and use readFloat and readBool.
        this.TaxRate = readFloat();
        this.PrivateCard = readBool();
        this.PlayerCount = readInt();
        this.Rule = readLocalString();
        this.GameZone = readInt();
        this.FirstCompleteReward = readInt();
        this.WinStreakRewards = readIntArray();
        this.DropPoolId = readInt();
        this.AccumulativeWinRewards = readIntArray();
        this.GameMatchInviteIdEnable = readInt();
        this.GameMatchInvitedIdCostGold = readInt();
        this.GameMatchInvitedIdExpiredTime = readInt();
        this.CompetitionType = readInt();
        this.CompetitionNeedPlayerCount = readInt();
        this.CompetitionSignUpCostPlayerAttributeKey = readInt();
        this.CompetitionSignUpCostPlayerAttributeValue = readInt();
        this.CompetitionTotalTime = readInt();
        // ServerTimerDelay, the three bools and the three delay floats form one block of mixed
        // types. Reordering them in code without reordering the data would swap values silently.
        this.ServerTimerDelay = readFloat();
        this.DebugDealer = readBool();
        this.EnableTimer = readBool();
        this.HideOtherCardTemplateId = readBool();
        this.DelayTimeForAutoMatchNpc = readFloat();
        this.DelayTimeForAutoMatchNpcRandomOffset = readFloat();
        this.PauseAiTimeBeginTurn = readFloat();
        this.IntroduceOutlineStringId = readLocalString();
        this.IntroduceDetailStringId = readLocalString();
        // Comment is read last, so a field appended to the data needs a read placed after this
        // one.
        this.Comment = readLocalString();
        return true;
    }

    public override LocalBean createBean()
    {
        return new GameConfig_GameConfig();
    }

    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "GameConfig_GameConfig";
    }
}

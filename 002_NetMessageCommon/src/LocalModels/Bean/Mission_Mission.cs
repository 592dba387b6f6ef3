/*
 * Holds one mission row with eighteen fields. These are grouping and sort keys, period and reset
 * types, a title and description, start and end times, trigger settings, a ranking key, an effect
 * executor type and a drop pool id. All are integers except the four strings, and readImpl reads
 * them in declaration order.
 */
namespace LocalModels.Bean
{
public class Mission_Mission : LocalBean
{
    public Mission_Mission()
    {
    }
    
    public int Id { get; private set; }
    /// <summary>
    /// Valid is an integer, not a bool, and this class does no filtering on it.
    /// </summary>
    public int Valid { get; private set; }
    public int GroupId { get; private set; }
    public int GroupIndex { get; private set; }
    public int SortPriority { get; private set; }
    public int PeriodStartType { get; private set; }
    public int ResetPeriodType { get; private set; }
    public string Title { get; private set; }
    public string Description { get; private set; }
    public int MissionActivityType { get; private set; }
    /// <summary>
    /// StartTime and EndTime stay strings, and nothing here parses them into times.
    /// </summary>
    public string StartTime { get; private set; }
    public string EndTime { get; private set; }
    public int ActionRecordKey { get; private set; }
    public int TriggerConditionCount { get; private set; }
    public int TriggerConditionNeedIntroducer { get; private set; }
    public int RankingKey { get; private set; }
    public int EffectExecutorType { get; private set; }
    public int DropPoolId { get; private set; }

    /// <summary>
    /// Strings sit in two places: Title and Description come after ResetPeriodType, and StartTime
    /// and EndTime come after MissionActivityType. The reads must keep those positions.
    /// </summary>
    protected override bool readImpl()
    {
        this.Id = readInt();
        this.Valid = readInt();
        this.GroupId = readInt();
        this.GroupIndex = readInt();
        this.SortPriority = readInt();
        this.PeriodStartType = readInt();
        this.ResetPeriodType = readInt();
        this.Title = readLocalString();
        this.Description = readLocalString();
        this.MissionActivityType = readInt();
        this.StartTime = readLocalString();
        this.EndTime = readLocalString();
        this.ActionRecordKey = readInt();
        this.TriggerConditionCount = readInt();
        this.TriggerConditionNeedIntroducer = readInt();
        this.RankingKey = readInt();
        this.EffectExecutorType = readInt();
        this.DropPoolId = readInt();
        return true;
    }

    public override LocalBean createBean()
    {
        return new Mission_Mission();
    }

    public override string GetFilename()
    {
        return data_file;
    }

    public static readonly string data_file = "Mission_Mission";
    }
}

/// <summary>
/// 活动任务按哪种行为记录计数，值与 NetMessageCommon.ActionRecordKey 相同（任务模板的 ActionRecordKey 列）。
/// </summary>
public enum MissionActionType
{
    OfficePayed = 6,        //首充：ActionRecordKey.AccumulativeRecharge
    CultivateSeeds = 7,     //七日登录：ActionRecordKey.AccumulativeLoginDay
}

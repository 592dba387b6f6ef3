/// <summary>
/// Kinds of recommendation prompts, numbered by position from UnReadMail 0 to
/// CardSlotCanFill_Index2 7. The lower-priority group begins at RelationShip 4, so inserting an
/// entry above it renumbers both groups.
/// </summary>
public enum RecommendType
{
    /// <summary>
    /// 有未读的邮件 
    /// </summary>
    UnReadMail,
    /// <summary>
    /// 有任务或成就的奖励可以领取
    /// </summary>
    CanGetMissionReward,
    /// <summary>
    /// 有活动的奖励可以领取
    /// </summary>
    CanGetActivityReward,
    /// <summary>
    /// 玩家的财富不足,可以推荐商店
    /// </summary>
    Shop,
    /// ////////////////////以下推荐优先级比较低
    /// <summary>
    /// 有关系变化可以领取
    /// </summary>
    RelationShip,
    /// <summary>
    /// 这个推荐不用走服务器,每5单位时间在Manager里面判断
    /// </summary>
    BrokeReward,
    /// <summary>
    /// 有称号卡槽可以填充 - 从客户端传过来的卡槽数据 
    /// </summary>
    CardSlotCanFill_Index1,  
     /// <summary>
    /// 有称号卡槽可以填充 - 从客户端传过来的卡槽数据 
    /// </summary>
    CardSlotCanFill_Index2, 
}

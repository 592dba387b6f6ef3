/// <summary>
/// Hall menu states: Main 0, Newer 1 up through PromotionWait 7, Practice 8, Arena 9.
/// </summary>
public enum HallMenuStatus
{
    Main,

    Practice = 8,
    Newer = 1,
    Free,                  //省钱模式
    CompetitionType,
    Competition,
    CompetitionDetail,      //比赛详情
    CompetitionRuleInfo,    //比赛规则
    PromotionWait,
    Arena = 9,
}

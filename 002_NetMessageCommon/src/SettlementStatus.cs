/// <summary>
/// Settlement stages from Start 0 to End 6, with report panels between them.
/// </summary>
public enum SettlementStatus
{
    Start,
    ReportPanelViewModule,
    StreakWinReportPanelViewModule,
    SettlePanelViewModule,
    GuessRewardsPanelViewModule,
    ArenaReporPanelViewModule,
    End,
}

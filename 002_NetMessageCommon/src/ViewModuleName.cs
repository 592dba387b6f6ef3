/// <summary>
/// UI视图的模块名称
/// </summary>
public class ViewModuleName
{
    /// <summary>
    /// Every entry is a public static, non-readonly string rather than a const. That means it can
    /// be reassigned at runtime and cannot be used as a switch case label. Each value spells its
    /// field name exactly, so the field and the same literal name the same screen.
    /// </summary>
    public static string TestPanelViewModule = "TestPanelViewModule";//模拟器
    public static string UIEffectDemoPanelViewModule = "UIEffectDemoPanelViewModule";//模拟器
    //-----登陆相关----
    public static string LoginPanelViewModule = "LoginPanelViewModule";
    /// <summary>
    /// The login, register, bind and address entries are grouped here only by position and comment;
    /// nothing in the class ties them together.
    /// </summary>
    public static string RegisterPanelViewModule = "RegisterPanelViewModule";
    /// <summary>
    /// Returned by VisitorBindPanelViewModule.OnGetModuleName, so changing this value changes the
    /// name that module reports for itself.
    /// </summary>
    public static string VisitorBindPanelViewModule = "VisitorBindPanelViewModule";
    public static string ChangeAddressPanelViewModule = "ChangeAddressPanelViewModule";

    //----tagModule-----
    public static string HallPanelViewModule = "HallPanelViewModule";//模拟器
    public static string TopBarOfHallViewModule = "TopBarOfHallViewModule";//模拟器
    public static string GamePanelViewModule = "GamePanelViewModule";//模拟器
    //-----提示----
    public static string PromptBoxPanelViewModule = "PromptBoxPanelViewModule";
    /// <summary>
    /// The mask and the prompt box each have their own entry and value, so the two are named
    /// separately.
    /// </summary>
    public static string PromptBoxMaskPanelViewModule = "PromptBoxMaskPanelViewModule";
    
    public static string PromptViewModule = "PromptViewModule";

    /// <summary>
    /// The trailing comments only describe the screens; the string value alone is the name, so two
    /// fields given the same value would name the same screen.
    /// </summary>
    public static string SystemInfoPanelViewModule = "SystemInfoPanelViewModule";//系统提示信息
    public static string GCExceptionPanelViewModule = "GCExceptionPanelViewModule";
    public static string SystemNotificationPanelViewModule = "SystemNotificationPanelViewModule";//系统提示信息2
    public static string SuggestionPanelViewModule = "SuggestionPanelViewModule";//操作建议
    public static string TipsPanelViewModule = "TipsPanelViewModule";// 提示框
    public static string ConfirmBoxViewModule = "ConfirmBoxViewModule";//二次确认框
    public static string SelectActionPanelViewModule = "SelectActionPanelViewModule";//选择操作（进阶模式）
    public static string SelectCampPanelViewModule = "SelectCampPanelViewModule";//选择阵营
    public static string GuideTalkPanelViewModule = "GuideTalkPanelViewModule";//新手对白界面
    public static string GuideDialogPanelViewModule = "GuideDialogPanelViewModule";//新手对话界面
    public static string GuideMaskPanelViewModule = "GuideMaskPanelViewModule";//新手遮罩界面
    public static string GuideHintPanelViewModule = "GuideHintPanelViewModule";
    //-----游戏界面----
    public static string GameControlPanelViewModule = "GameControlPanelViewModule";
    //-----游戏主界面层---
    public static string RubbishCardPanelViewModule = "RubbishCardPanelViewModule";
    public static string DiscardCapturePanelViewModule = "DiscardCapturePanelViewModule";
    //-----游戏弹出层---
    public static string ReportPanelViewModule = "ReportPanelViewModule"; //普通比赛成绩
    /// <summary>
    /// Like every entry, the value has to be copied exactly, including case, because it is a plain
    /// string and not an identifier the compiler checks.
    /// </summary>
    public static string CardDetailPanelViewModule = "CardDetailPanelViewModule";
    public static string SettlePanelViewModule = "SettlePanelViewModule";
    public static string GuessRewardsPanelViewModule = "GuessRewardsPanelViewModule";//BB竞猜
    public static string LoadingPanelViewModule = "LoadingPanelViewModule";
    //-----比赛-------
    public static string MatchGamePanelViewModule = "MatchGamePanelViewModule";
    //-----设置--------
    public static string SettingPanelViewModule = "SettingPanelViewModule";
    public static string InBattleSettingViewModule = "InBattleSettingViewModule";
    //-----卡牌信息--------
    public static string CardInfoViewModule = "CardInfoViewModule";
    //-----聊天-------
    public static string QuickChatViewModule = "QuickChatViewModule";
    //新手指引
    public static string GuideAwardViewModule = "GuideAwardViewModule";
    //玩家信息
    public static string AccountInfoPanel = "AccountInfoPanel";
    //排行榜界面
    public static string RankingPanelViewModule = "RankingPanelViewModule";
    //商城界面
    public static string ShopViewModule = "ShopViewModule";

    #region 新手指引小朋友，
    //新手防误触，白色透明点击防误触
    public static string GuideClickPreventViewModule= "GuideClickPreventViewModule";
    //新手引导，控制小朋友动画，对白
    public static string GuideLeadPanelViewModule= "GuideLeadPanelViewModule";
    #endregion

    /// <summary>
    /// From here on, the entries carry no group comments, and their suffixes vary: ViewModule,
    /// Panel, ViewPanel. The suffix is part of the value, so a name cannot be built by appending a
    /// fixed suffix to a base word.
    /// </summary>
    public static string HappyGameAwardPanelViewModule = "HappyGameAwardPanelViewModule";
    public static string CompetitionReportPanelViewModule ="CompetitionReportPanelViewModule";
    public static string StreakWinReportPanelViewModule ="StreakWinReportPanelViewModule";
    public static string ExchangeCdKeyViewPanel ="ExchangeCdKeyViewPanel";
    /// <summary>
    /// This entry and MissionTipsPanel leave out the ViewModule suffix that most entries carry, yet
    /// their values still equal their field names.
    /// </summary>
    public static string MissionPanel ="MissionPanel";
    public static string ActivityPanelViewModule ="ActivityPanelViewModule";
    
    //客户端下载界面
    public static string DownloadClientPanelViewModule ="DownloadClientPanelViewModule";
    //邮件
    public static string MailPanelViewModule ="MailPanelViewModule";
    //战斗信息 
    public static string BattleStatusPanelViewModule = "BattleStatusPanelViewModule";
    public static string ChatGroupsPanelViewModule = "ChatGroupsPanelViewModule";
    public static string ChatRecordsPanelViewModule = "ChatRecordsPanelViewModule";
    public static string ChatRecordTipsPanelViewModule = "ChatRecordTipsPanelViewModule";
    /// <summary>
    /// Like AccountInfoPanel and PrivateCardInfoPanel, this name ends in Panel only; it must be
    /// used exactly as written.
    /// </summary>
    public static string InviteIdInputPanel = "InviteIdInputPanel";

    //-----玩家好友------
    public static string RelationShipPanelViewModule = "RelationShipPanelViewModule";
    public static string OtherAccountInfoViewModule = "OtherAccountInfoViewModule";

    //------礼包页面------
    public static string GiftMoneyInputPanelViewModule = "GiftMoneyInputPanelViewModule";
    public static string GiftDetailPanelViewModule = "GiftDetailPanelViewModule";

    //-----HallModule 页面------
    public static string HallGuidePanelViewModule = "HallGuidePanelViewModule";

    //-----ArenaModule------
    public static string ArenaHallPanelViewModule = "ArenaHallPanelViewModule";
    /// <summary>
    /// The value keeps the field's exact spelling, so any literal used in its place must match it
    /// letter for letter.
    /// </summary>
    public static string ArenaReporPanelViewModule = "ArenaReporPanelViewModule";
    public static string ArenaSignUpPanelViewModule = "ArenaSignUpPanelViewModule";
    
    //-----freePlay------
    public static string FreePlayHallPanelViewModule = "FreePlayHallPanelViewModule";
    //----- GuideStage 页面------
    public static string GuideStageHallPanelViewModule = "GuideStageHallPanelViewModule";
    //-----Competition------
    public static string CompetitionHallPanelViewModule = "CompetitionHallPanelViewModule";

    public static string PrivateCardInfoPanel ="PrivateCardInfoPanel";

    public static string CardStructInfoPanelViewModule ="CardStructInfoPanelViewModule";
    public static string ConfirmQuitViewModule ="ConfirmQuitViewModule";
    public static string MarqueeViewModule ="MarqueeViewModule";
    public static string MissionTipsPanel ="MissionTipsPanel";
    public static string ExplanationPanelViewModule = "ExplanationPanelViewModule";
    public static string CompletedTipsPanelViewModule = "CompletedTipsPanelViewModule";
    /// <summary>
    /// A new screen name is added as another field here, with its value matching the field name
    /// like the rest.
    /// </summary>
    public static string GetAwardPanelViewModule = "GetAwardPanelViewModule";
}

/*
 * Shows a paged leaderboard for one of three ranking kinds (score, gold, battle wins), plus a
 * reward panel for the matching top-rank mission. Opening the view or switching tabs sets
 * currentMode, raises serverDataRetrieving and requests up to MAX_COUNT entries; while that flag
 * is set the list renders empty. When event 3038 arrives the flag is cleared and the view
 * refreshes, rebuilding row panels for the current page from the account module's sorted list. The
 * current player is always shown, appended or swapped into the last slot when absent from the
 * server list. OnCreate must run before any refresh, since every refresh step uses the GameObjects
 * it looks up.
 */
using System;
using System.Collections.Generic;
using NetMessageCommon;
using UnityEngine;
using UnityEngine.UI;
using ViewModules.ViewCommon;

public class RankingPanelViewModule : ViewModule
{
    /// <summary>
    /// Rows per page; page p shows entries (p-1)*6 through p*6-1 of the displayed list.
    /// </summary>
    private readonly int MAX_CARD_PER_PAGE = 6;
    /// <summary>
    /// One-based page index. getRankingDataFromServer resets it to 1, and the page buttons keep it
    /// within 1..m_maxPage.
    /// </summary>
    private int m_curPage = 1;
    private int m_maxPage;

    /// <summary>
    /// True from the moment a ranking request is sent until event 3038 arrives. While it is set,
    /// showRankingList draws no rows.
    /// </summary>
    private bool serverDataRetrieving = false;

    /// <summary>
    /// Header texts per mode. Each array has five entries, written in order to the first five
    /// children of m_ColumnNameArea.
    /// </summary>
    private string[] ColumnNames_Score = new string[] { "名次", "用户数字ID", "昵称", "官职", "积分" };
    private string[] ColumnNames_Gold = new string[] { "名次", "用户数字ID", "昵称", "金币", "军粮" };
    private string[] ColumnNames_Exp = new string[] { "名次", "用户数字ID", "昵称", "对战局数", "胜率" };

    private GameObject m_Tab_Score_BackImg;
    private GameObject m_Tab_Score_Btn;

    private GameObject m_Tab_Gold_BackImg;
    private GameObject m_Tab_Gold_Btn;

    private GameObject m_Tab_Exp_BackImg;
    private GameObject m_Tab_Exp_Btn;

    private GameObject m_ColumnNameArea;
    private GameObject m_ListContainer;

    private GameObject m_PrevButton;
    private GameObject m_NextButton;

    /// <summary>
    /// Selects the column headers, the highlighted tab, the ranking kind requested and which reward
    /// mission is looked up.
    /// </summary>
    private RankingKey currentMode = RankingKey.Score;

    /// <summary>
    /// Row panels built for the visible page; ClearAll destroys them and empties the list before
    /// each rebuild.
    /// </summary>
    private List<RankingRowPanel> m_RankingRowList = new List<RankingRowPanel>();

    private bool selfInRange;

    /// <summary>
    /// Entry count requested from the server, and the list size at which the player's own row
    /// replaces the last entry instead of being appended.
    /// </summary>
    private const int MAX_COUNT = 102;
    private GameObject m_RankingRewardPanel;
    private GameObject m_yesterdayInfoPanel;
    private GameObject m_todayInfoPanel;
    private GameObject m_YesterdayRankingText;
    private GameObject m_GetRewardButton;
    private GameObject m_yesterdayRewardContextAnchor;
    private GameObject m_todayRankingText;
    private GameObject m_todayCanRewardText;
    private GameObject m_todayCanRewardContextAnchor;
    private PlayerAttributeItem m_yesterdayPlayerAttributeItemPanel;
    private PlayerAttributeItem m_todayPlayerAttributeItemPanel;

    public RankingPanelViewModule()
    {

    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.RankingPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(3038, this);
        eventSystem.subscribeEvent(3005, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        // Event 3038 clears the retrieving flag before refreshing, so the rows get drawn; event
        // 3005 only refreshes, which draws nothing while a request is still pending.
        if (eventId != 3038)
        {
            if (eventId == 3005)
            {
                Refresh();
            }
        }
        else
        {
            serverDataRetrieving = false;
            Refresh();
        }
    }

    public override GameObject OnCreate()
    {
        // Every lookup below indexes the dictionary directly, so the prefab must contain each
        // named PG_ element.
        UnityEngine.Object resource = ResourcesManager.Load("UI/RankingPanel", typeof(GameObject));
        var panelRoot = GameObject.Instantiate(resource) as GameObject;
        var viewElements = ViewTools.collectAllGameObjects(panelRoot);

        m_Tab_Score_BackImg = viewElements["PG_Tab_Score_BackImg"];
        m_Tab_Score_Btn = viewElements["PG_Tab_Score"];

        m_Tab_Gold_BackImg = viewElements["PG_Tab_Gold_BackImg"];
        m_Tab_Gold_Btn = viewElements["PG_Tab_Gold"];

        m_Tab_Exp_BackImg = viewElements["PG_Tab_Exp_BackImg"];
        m_Tab_Exp_Btn = viewElements["PG_Tab_Exp"];

        m_ColumnNameArea = viewElements["PG_ColumnNameArea"];

        m_ListContainer = viewElements["PG_ListContainer"];

        m_PrevButton = viewElements["PG_PrevButton"];
        m_NextButton = viewElements["PG_NextButton"];

        m_yesterdayInfoPanel = viewElements["PG_YesterdayInfoPanel"];
        m_todayInfoPanel = viewElements["PG_TodayInfoPanel"];

        m_RankingRewardPanel = viewElements["PG_RankingRewardPanel"];
        m_YesterdayRankingText = viewElements["PG_YesterdayRankingText"];
        m_GetRewardButton = viewElements["PG_GetRewardButton"];
        m_yesterdayRewardContextAnchor = viewElements["PG_YesterdayRewardContextAnchor"];

        m_todayRankingText = viewElements["PG_TodayRankingText"];
        m_todayCanRewardText = viewElements["PG_TodayCanRewardText"];
        m_todayCanRewardContextAnchor = viewElements["PG_TodayCanRewardContextAnchor"];

        //奖励绑定
        var goldItemPanelResource = ResourcesManager.Load("UI/Component/PlayerAttributeItemPanel", typeof(GameObject));
        // Both reward displays are built from the same prefab and stay alive until OnClose
        // destroys them.
        m_yesterdayPlayerAttributeItemPanel = new PlayerAttributeItem();
        m_yesterdayPlayerAttributeItemPanel.Create(m_yesterdayRewardContextAnchor, goldItemPanelResource, 0, null);

        m_todayPlayerAttributeItemPanel = new PlayerAttributeItem();
        m_todayPlayerAttributeItemPanel.Create(m_todayCanRewardContextAnchor, goldItemPanelResource, 0, null);

        ViewTools.subscribeButtonEvent(m_Tab_Score_Btn, onTabBtn1Click, true);
        ViewTools.subscribeButtonEvent(m_Tab_Gold_Btn, onTabBtn2Click, true);
        ViewTools.subscribeButtonEvent(m_Tab_Exp_Btn, onTabBtn3Click, true);

        ViewTools.subscribeButtonEvent(m_PrevButton, onPrevPageBtnClick, true);
        ViewTools.subscribeButtonEvent(m_NextButton, onNextPageBtnClick, true);

        ViewTools.subscribeButtonEvent(m_GetRewardButton, OnGetRewardButtonClick, true);

        // Clears any stale flag so this first refresh can draw whatever list the account module
        // already holds.
        serverDataRetrieving = false;
        Refresh();

        return panelRoot;
    }

    public void OnGetRewardButtonClick()
    {
        // Finds the first mission whose template is a top-X-rank activity for the current ranking
        // kind. It resolves each template twice per candidate.
        var congratsMissionInfo =
            GameUtil.getAccountDataModule()
                .MissionInfos.Find(
                    p =>
                        LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance()
                            .GetElementById(p.MissionTemplateId)
                            .MissionActivityType == (int)MissionActivityType.MissionActivityTopXRank &&
                        LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance()
                            .GetElementById(p.MissionTemplateId)
                            .RankingKey == (int)currentMode);

        // If no such mission exists, the click does nothing; otherwise the button is hidden right
        // after the claim is sent, so it cannot be sent twice from this panel.
        if (congratsMissionInfo != null)
        {
            GameUtil.getAccountDataModule().SendGetMissionReward(congratsMissionInfo.MissionTemplateId);
            m_GetRewardButton.SetActive(false);
        }
    }

    public override void OnOpen()
    {
        // Each opening starts on the score tab and page 1; the page reset happens inside
        // getRankingDataFromServer.
        currentMode = RankingKey.Score;

        getRankingDataFromServer();
        Refresh();
    }

    public override void OnClose()
    {
        // Destroys the visible rows and both reward item panels; OnCreate has to run again before
        // these fields are used.
        ClearAll();

        m_yesterdayPlayerAttributeItemPanel.Destory();
        m_yesterdayPlayerAttributeItemPanel = null;

        m_todayPlayerAttributeItemPanel.Destory();
        m_todayPlayerAttributeItemPanel = null;

        m_RankingRewardPanel = null;
        m_YesterdayRankingText = null;
        m_GetRewardButton = null;
        m_yesterdayRewardContextAnchor = null;

        m_todayRankingText = null;
        m_todayCanRewardText = null;
        m_todayCanRewardContextAnchor = null;

        m_yesterdayInfoPanel = null;
        m_todayInfoPanel = null;
    }

    void SwitchTabMenuStatus()
    {
        // Only the selected tab's back image is active. Any RankingKey outside these three leaves
        // all three images unchanged.
        switch (currentMode)
        {
            case RankingKey.Score:
                m_Tab_Score_BackImg.SetActive(true);
                m_Tab_Gold_BackImg.SetActive(false);
                m_Tab_Exp_BackImg.SetActive(false);
                break;

            case RankingKey.Gold:
                m_Tab_Score_BackImg.SetActive(false);
                m_Tab_Gold_BackImg.SetActive(true);
                m_Tab_Exp_BackImg.SetActive(false);
                break;

            case RankingKey.BattleWin:
                m_Tab_Score_BackImg.SetActive(false);
                m_Tab_Gold_BackImg.SetActive(false);
                m_Tab_Exp_BackImg.SetActive(true);
                break;
        }
    }

    void setColumnNames(string[] names)
    {
        // Assumes m_ColumnNameArea has at least names.Length children, each carrying a Text
        // component.
        for (int i = 0; i < names.Length; i++)
        {
            m_ColumnNameArea.transform.GetChild(i).GetComponent<Text>().text = names[i];
        }
    }

    void showColumnNames()
    {
        switch (currentMode)
        {
            case RankingKey.Score:
                setColumnNames(ColumnNames_Score);
                break;

            case RankingKey.Gold:
                setColumnNames(ColumnNames_Gold);
                break;

            case RankingKey.BattleWin:
                setColumnNames(ColumnNames_Exp);
                break;
        }
    }

    void CalucateMaxPage(int accountInfos)
    {
        // Float division rounded up: 31 entries give 31/6 = 5.17, so 6 pages. An empty list gives
        // 0, which is raised to 1.
        m_maxPage = (int)Math.Ceiling((float)accountInfos / (float)MAX_CARD_PER_PAGE);
        if (m_maxPage < 1)
        {
            m_maxPage = 1;
        }
    }

    void showRankingList()
    {
        // Clears rows even while a request is pending, so the list appears empty until the server
        // answers.
        ClearAll();

        // This early return also skips the page buttons and the reward panel, which keep their
        // previous state.
        if (serverDataRetrieving)
            return;

        var info = GameUtil.getAccountDataModule().SortedAccountList;

        var showData = new List<AccountInfoForPublish>();
        // Copied into showData so that adding or removing the player's own row leaves the module's
        // list untouched.
        showData.AddRange(info);

        // Matches by userId; finding the player in the list means no separate self row is needed.
        var findSelf = info.FindAll((p) => { return p.userId == GameUtil.getAccountDataModule().UserId; });

        if (findSelf.Count > 0)
        {
            selfInRange = true;
        }
        else
        {
            // Builds the player's row from the locally held attributes, nickname and score,
            // because the server list did not include them.
            var selfInfo = new AccountInfoForPublish();

            selfInfo.diamond = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Diamond];
            selfInfo.drawCount = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.DrawCount];
            selfInfo.gold = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold];
            selfInfo.goldVocher = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.GoldVocher];
            selfInfo.lostCount = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.LostCount];
            selfInfo.nickName = GameUtil.getAccountDataModule().NickName;
            selfInfo.score = GameUtil.getAccountDataModule().Score;
            selfInfo.userId = GameUtil.getAccountDataModule().UserId;
            selfInfo.winCount = GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.WinCount];

            // A full list keeps its size: with 102 entries the 102nd is dropped and the player
            // takes that slot. A shorter list of 30 grows to 31.
            if (info.Count >= MAX_COUNT)
            {
                showData.RemoveAt(showData.Count - 1);
                showData.Add(selfInfo);
            }
            else
            {
                showData.Add(selfInfo);
            }
            selfInRange = false;
        }

        UnityEngine.Object resource = ResourcesManager.Load("UI/Component/RankingRowPanel", typeof(GameObject));

        CalucateMaxPage(showData.Count);

        // Page 3 starts at index 12; the loop bound below stops at showData.Count, so the last
        // page may hold fewer than six rows.
        var startIdx = (m_curPage - 1)*MAX_CARD_PER_PAGE;

        for (var i = startIdx; i < Math.Min(startIdx + MAX_CARD_PER_PAGE, showData.Count); i++)
        {
            RankingRowPanel panel = new RankingRowPanel();
            panel.setType(this.currentMode);
            panel.setIsSelfUserId(showData[i].userId == GameUtil.getAccountDataModule().UserId);
            // The index passed is the position in the whole displayed list, not within the page.
            panel.Create(m_ListContainer, resource, i, onRankingListClicked, showData[i]);
            m_RankingRowList.Add(panel);
        }

        // Runs after CalucateMaxPage so the next-button check compares against the page count just
        // computed.
        changePageBtnStat();

        //获奖情况

        if (GameUtil.getAccountDataModule().SnapshotRankings.ContainsKey(currentMode))
        {
            // The reward panel appears only when a snapshot ranking exists for this mode and a
            // top-rank mission of this mode is present.
            var missionInfo =
                GameUtil.getAccountDataModule()
                    .MissionInfos.Find(p =>
                    {
                        var model = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance()
                            .GetElementById(p.MissionTemplateId);
                        return model.MissionActivityType == (int)MissionActivityType.MissionActivityTopXRank &&
                               model.RankingKey == (int)currentMode;
                    });

            if (missionInfo != null)
            {
                m_RankingRewardPanel.SetActive(true);

                //判断是否为领取奖励界面
                if (missionInfo.MissionStatusType == MissionStatusType.MissionStatusClosed)
                {
                    // A closed mission shows yesterday's snapshot rank. The gold amount comes from
                    // the score grade matching the player's current score.
                    m_todayInfoPanel.SetActive(false);
                    m_yesterdayInfoPanel.SetActive(true);

                    var textCom = m_YesterdayRankingText.GetComponent<Text>();

                    textCom.text = GameUtil.getAccountDataModule().SnapshotRankings[currentMode].ToString();

                    var yesterdayReward = new PlayerAttributeKeyValue();
                    yesterdayReward.key = PlayerAttributeKey.Gold;

                    //取得领奖的人的积分排行
                    var rankScoreModel =
                        GameLogic.GameLogicUtil.FindRankingScoreGradeTemplate(GameUtil.getAccountDataModule().Score);

                    var totalReward = rankScoreModel.Reward;
                    yesterdayReward.value = totalReward;

                    //设置玩家属性控件的值，注意，是领取的昨天的奖励
                    m_yesterdayPlayerAttributeItemPanel.SetData(yesterdayReward);
                }
                else
                {
                    m_todayInfoPanel.SetActive(true);
                    m_yesterdayInfoPanel.SetActive(false);

                    // While the mission is not closed, the panel shows the current rank instead,
                    // with a localized caption chosen by mode (score has its own, the other modes
                    // share one).
                    var textCom = m_todayRankingText.GetComponent<Text>();

                    textCom.text = GameUtil.getAccountDataModule().GetRank(currentMode).ToString();

                    string canGetRewardString;

                    if (currentMode == RankingKey.Score)
                    {
                        canGetRewardString = GameLogic.GameLocalString.getStringWithoutFormat("TodayCanRewardString_Score");
                    }
                    else
                    {
                        canGetRewardString = GameLogic.GameLocalString.getStringWithoutFormat("TodayCanRewardString_Default");
                    }

                    m_todayCanRewardText.GetComponent<Text>().text = canGetRewardString;

                    var todayReward = new PlayerAttributeKeyValue();
                    todayReward.key = PlayerAttributeKey.Gold;

                    //取得领奖的人的积分排行
                    var rankScoreModel =
                        GameLogic.GameLogicUtil.FindRankingScoreGradeTemplate(GameUtil.getAccountDataModule().Score);

                    var totalReward = rankScoreModel.Reward;
                    todayReward.value = totalReward;

                    //设置玩家属性控件的值
                    m_todayPlayerAttributeItemPanel.SetData(todayReward);
                }
            }
            else
            {
                // Both the missing-mission and missing-snapshot cases hide the reward panel and
                // both info panels.
                m_RankingRewardPanel.SetActive(false);
                m_todayInfoPanel.SetActive(false);
                m_yesterdayInfoPanel.SetActive(false);
            }
        }
        else
        {
            m_RankingRewardPanel.SetActive(false);
            m_todayInfoPanel.SetActive(false);
            m_yesterdayInfoPanel.SetActive(false);
        }
    }

    public override void OnRefresh()
    {
        // showRankingList calls ClearAll again; the tab and header updates do not depend on the
        // rows.
        ClearAll();
        SwitchTabMenuStatus();
        showColumnNames();
        showRankingList();
    }
    private void changePageBtnStat()
    {
        // On a single page, m_curPage equals both 1 and m_maxPage, so both buttons are hidden.
        if (m_curPage == 1)
        {
            m_PrevButton.SetActive(false);
        }
        else
        {
            m_PrevButton.SetActive(true);
        }

        if (m_curPage == m_maxPage)
        {
            m_NextButton.SetActive(false);
        }
        else
        {
            m_NextButton.SetActive(true);
        }
    }
    public override void ClearAll()
    {
        foreach (RankingRowPanel item in m_RankingRowList)
        {
            item.Destory();
        }

        m_RankingRowList.Clear();
    }
    public void onRankingListClicked(int index, object data)
    {

    }

    void getRankingDataFromServer()
    {
        // The flag is set before the request is sent, so any refresh in between renders an empty
        // list.
        serverDataRetrieving = true;
        m_curPage = 1;
        // Requests entries from offset 0 up to MAX_COUNT for the current mode; the reply arrives
        // later through event 3038.
        GameUtil.getAccountDataModule().RequestRankingInfos(currentMode, 0, MAX_COUNT);
    }

    public void onTabBtn1Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Each tab click re-requests data even when that tab is already selected, and returns to
        // page 1.
        currentMode = RankingKey.Score;
        getRankingDataFromServer();
        Refresh();
    }

    public void onTabBtn2Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        currentMode = RankingKey.Gold;
        getRankingDataFromServer();
        Refresh();
    }

    public void onTabBtn3Click()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        currentMode = RankingKey.BattleWin;
        getRankingDataFromServer();
        Refresh();
    }

    public void onPrevPageBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Stepping below page 1 is undone without a refresh; a valid step rebuilds the view for
        // the new page.
        m_curPage--;
        if (m_curPage < 1)
        {
            m_curPage = 1;
        }
        else
        {
            Refresh();
        }
    }

    public void onNextPageBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Stepping past m_maxPage is clamped back without a refresh; otherwise the view is
        // redrawn.
        m_curPage++;
        if (m_curPage > m_maxPage)
        {
            m_curPage = m_maxPage;
        }
        else
        {
            Refresh();
        }
    }

}

/*
 * Runs the competition hall panel as a small state machine keyed by hallMenuStatus, with five
 * screens: competition-type buttons, the room list for the chosen type, one room's detail and
 * sign-up view, the award or rule text, and the promotion-wait panel. OnCreate must run first,
 * since it looks up every widget by name and wires the buttons. OnRefresh hides all sections and
 * then fills only the one that matches the current status. Button handlers and network events
 * change the status, the selected type or room, the matching count or the stored result, and then
 * call Refresh to redraw.
 */
using System;
using UnityEngine;
using ViewModules.ViewCommon;
using System.Collections.Generic;
using NetMessageCommon;
using LocalModels.Bean;
using LocalModels;
using GameLogic;
using System.ComponentModel;

public class CompetitionHallPanelViewModule : ViewModule{
    public CompetitionHallPanelViewModule() { }

    public override string OnGetModuleName() {
        return ViewModuleName.CompetitionHallPanelViewModule;
    }
    /// <summary>
    /// Registers five event ids, and OnHandleEvent has a case for each one; any other id reaching
    /// the handler falls through to the empty default.
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem) {
        //从协议线程接收到的消息使用事件格式再发送到主线程：只有主线程才能操作界面
        eventSystem.subscribeEvent((int)EventConstant.SWITCH_HALL_MENU, this);
        eventSystem.subscribeEvent((int)MessageType.WC_MATCH_GAME_PROGRESSING, this);
        eventSystem.subscribeEvent((int)EventConstant.ES_DAYLY_ARRANGE_END, this);
        eventSystem.subscribeEvent((int)MessageType.GC_COMPETITION_RESULT, this);
        eventSystem.subscribeEvent((int)EventConstant.GC_WC_MATCH_GAME_INFO, this);
    }

    /// <summary>
    /// Holds the four competition-type buttons built by SetCompetetionTypeTypeRoomButtons.
    /// OnRefresh destroys and clears them on every pass, so the list is only non-empty while the
    /// type screen is shown.
    /// </summary>
    private List<HallRepeatButton> m_btnItemList = new List<HallRepeatButton>();
    /// <summary>
    /// Room buttons added by SetCompetetionRoomButtons, each one for a game config that passed the
    /// filters there.
    /// </summary>
    private List<CompetitionRoomRepeatButton> m_competitionbtnItemList = new List<CompetitionRoomRepeatButton>();

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)MessageType.WC_MATCH_GAME_PROGRESSING:
                // The cast assumes the event data is the matching message type; any other payload
                // throws InvalidCastException here.
                WCMatchGameProgressing wCMatchGameProgressing = (WCMatchGameProgressing)eventObject.m_eventData;
                curMatchingPlayerCnt = wCMatchGameProgressing.signedUpPlayerCount;
                //更新了匹配进度数，需要刷新
                Refresh();
                break;
            case (int)EventConstant.GC_WC_MATCH_GAME_INFO:
                WCMatchGameInfo wCMatchGameInfo = (WCMatchGameInfo)eventObject.m_eventData;
                // When matched, the game config's CompetitionType picks the reaction:
                // CompetitorReadyTime and Floating do nothing here, and Fixed switches to the
                // detail screen in waiting mode.
                if (wCMatchGameInfo.matched)
                {
                    if (GameUtil.GetGameConfigTemplate(wCMatchGameInfo.gameConfigId).CompetitionType == (int)NetMessageCommon.CompetitionType.CompetitorReadyTime ||
                        GameUtil.GetGameConfigTemplate(wCMatchGameInfo.gameConfigId).CompetitionType == (int)NetMessageCommon.CompetitionType.Floating)
                    {
                    }
                    //比赛定时类型
                    else if (GameUtil.GetGameConfigTemplate(wCMatchGameInfo.gameConfigId).CompetitionType == (int)NetMessageCommon.CompetitionType.Fixed)
                    {
                        ShowCompetitionDetaiWaitOnly();
                    }
                    else
                    {
                        // Any other competition type throws out of OnHandleEvent, so the
                        // failReason prompt and the Refresh below are skipped for that message.
                        throw new Exception("Unimplemented CompetitionType. " + (CompetitionType)GameUtil.GetGameConfigTemplate(wCMatchGameInfo.gameConfigId).CompetitionType);
                    }
                }

                // The failure prompt is checked whether or not matched is set, so one message can
                // both switch screens and show a reason.
                if (!string.IsNullOrEmpty(wCMatchGameInfo.failReason)) {
                    GameUtil.showPromptForSystemMessage(wCMatchGameInfo.failReason);
                }

                //更新了匹配进度信息，需要刷新
                Refresh();
                break;
            case (int)EventConstant.SWITCH_HALL_MENU:
                // hallMenuStatus is left as it is, so when the module is opened again, OnOpen
                // redraws the screen that was showing when it closed.
                CloseThisViewModule();
                break;
            case (int)EventConstant.ES_DAYLY_ARRANGE_END:
                // The status is set before opening, so OnOpen's Refresh draws the promotion panel
                // rather than the previous screen.
                hallMenuStatus = HallMenuStatus.PromotionWait;
                OpenThisViewModule();
                break;
            case (int)MessageType.GC_COMPETITION_RESULT:
                GCCompetitionResult gCCompetitionResult = (GCCompetitionResult)eventObject.m_eventData;
                // Only stored, with no Refresh; the ranking appears the next time the
                // PromotionWait screen is drawn.
                competitionResult = gCCompetitionResult;
                break;
            default: break;
        }
    }

    //竞赛房间缓存数据
    private NetMessageCommon.CompetitionType selectCompetitionType = NetMessageCommon.CompetitionType.Fixed;
    /// <summary>
    /// The screen to return to when the award or rule panel is closed. The detail-screen buttons
    /// set it to CompetitionDetail and the promotion buttons set it to PromotionWait.
    /// </summary>
    HallMenuStatus beforeShowRuleStatus = HallMenuStatus.CompetitionDetail;
    /// <summary>
    /// Starts on the competition-type screen, so the first open shows the four type buttons.
    /// </summary>
    HallMenuStatus hallMenuStatus = HallMenuStatus.CompetitionType;
    /// <summary>
    /// Stays null until a GC_COMPETITION_RESULT arrives; while it is null, SetPromotionPanelInfo
    /// leaves the promotion texts unchanged.
    /// </summary>
    GCCompetitionResult competitionResult;

    private GameObject m_RepeatButtonHolder;
    private GameObject m_CompetitionRepeatButtonHolder;
    private GameObject m_CompList_Panel;
    private GameObject m_LeftArrow;
    private GameObject m_RightArrow;
    private GameObject m_Detail_Close_Btn;
    private GameObject m_Competition_Detail;
    private GameObject m_Joint_Btn;
    private GameObject m_JointCancel_Btn;
    private GameObject m_Detail_Title_Text;
    private GameObject m_Award_Btn;
    private GameObject m_Rule_Btn;
    private GameObject m_MemberCnt_Text;
    private GameObject m_Join_Fee;
    private GameObject m_Joined_Member;
    private GameObject m_Promotion_Panel;
    private GameObject m_Promo_Title_Text;
    private GameObject m_Promo_Award_Btn;
    private GameObject m_Promo_Rule_Btn;
    private GameObject m_Promo_Ranking_Text;
    private GameObject m_Promo_Score_Text;
    private GameObject m_Promo_Member_Text;
    

    private GameObject m_Detail_Rule_Info_Panel;
    private GameObject m_Rule_Info_Title;
    private GameObject m_Rule_Info_Close_Btn;
    private GameObject m_Rule_Info_Detail;

    /// <summary>
    /// Count of signed-up players shown on the detail screen. A room click resets it to 0, and each
    /// WC_MATCH_GAME_PROGRESSING message overwrites it.
    /// </summary>
    private int curMatchingPlayerCnt = 0;
    /// <summary>
    /// Chooses which text ShowCompetitionRuleInfo shows: Award, or rule text for any other value.
    /// </summary>
    private CompetitonRuleShowType m_CompetitionRuleType;
    /// <summary>
    /// Game config id of the room on the detail screen. ShowCompetitionDetailPanel uses it as the
    /// key into both the hall room config and the game config, and the join handler passes it to
    /// FindGameConfigId.
    /// </summary>
    private int m_SelectCompetitionRoomId;

    /// <summary>
    /// Every widget is read with the dictionary indexer, so a prefab missing any of these names
    /// makes OnCreate throw KeyNotFoundException.
    /// </summary>
    public override GameObject OnCreate()
    {
        UnityEngine.Object objRes = ResourcesManager.Load("UI/CompetitionHallPanel", typeof(GameObject), false);
        GameObject viewModulePanel = (GameObject)UnityEngine.Object.Instantiate(objRes);
        Dictionary<string, GameObject> widgetObj = ViewTools.collectAllGameObjects(viewModulePanel);

        m_RepeatButtonHolder = widgetObj["PG_RepeatButtonHolder"];
        m_CompetitionRepeatButtonHolder = widgetObj["PG_CompetitionButtonHolder"];
        m_CompList_Panel = widgetObj["PG_CompList_Panel"];
        m_LeftArrow = widgetObj["PG_LeftArrow"];
        m_RightArrow = widgetObj["PG_RightArrow"];
        m_Detail_Close_Btn = widgetObj["PG_DetailClose_Btn"];
        m_Competition_Detail = widgetObj["PG_Competition_Detail"];
        m_Joint_Btn = widgetObj["PG_Joint_Btn"];
        m_JointCancel_Btn = widgetObj["PG_JointCancel_Btn"];
        m_Detail_Title_Text = widgetObj["PG_Detail_Title_Text"];
        m_Award_Btn = widgetObj["PG_Award_Btn"];
        m_Rule_Btn = widgetObj["PG_Rule_Btn"];
        m_MemberCnt_Text = widgetObj["PG_MemberCnt_Text"];
        m_Join_Fee = widgetObj["PG_Join_Fee"];
        m_Joined_Member = widgetObj["PG_Joined_Member"];
        m_Detail_Rule_Info_Panel = widgetObj["PG_Detail_Rule_Info_Panel"];
        m_Rule_Info_Title = widgetObj["PG_Rule_Info_Title"];
        m_Rule_Info_Close_Btn = widgetObj["PG_Rule_Info_Close_Btn"];
        m_Rule_Info_Detail = widgetObj["PG_Rule_Info_Detail"];

        m_Promotion_Panel = widgetObj["PG_Promotion_Panel"];
        m_Promo_Title_Text = widgetObj["PG_Promo_Title_Text"];
        m_Promo_Award_Btn = widgetObj["PG_Promo_Award_Btn"];
        m_Promo_Rule_Btn = widgetObj["PG_Promo_Rule_Btn"];
        m_Promo_Ranking_Text = widgetObj["PG_Promo_Ranking_Text"];
        m_Promo_Score_Text = widgetObj["PG_Promo_Score_Text"];
        m_Promo_Member_Text = widgetObj["PG_Promo_Member_Text"];

        ViewTools.subscribeButtonEvent(m_LeftArrow, OnLeftArrowClick);
        ViewTools.subscribeButtonEvent(m_RightArrow, OnRightArrowClick);
        ViewTools.subscribeButtonEvent(m_Joint_Btn, OnJoinCompetitionBtnClick);
        ViewTools.subscribeButtonEvent(m_JointCancel_Btn, OnCanelJoinCompetitionBtnClick);
        ViewTools.subscribeButtonEvent(m_Detail_Close_Btn, OnDetaiCloseBtnClick);
        ViewTools.subscribeButtonEvent(m_Award_Btn, OnShowAwardBtnClick);
        ViewTools.subscribeButtonEvent(m_Rule_Btn, OnShowRuleBtnClick);
        ViewTools.subscribeButtonEvent(m_Rule_Info_Close_Btn, OnCloseRuleInfoPanel);

        ViewTools.subscribeButtonEvent(m_Promo_Award_Btn, OnPromoShowAwardBtnClick);
        ViewTools.subscribeButtonEvent(m_Promo_Rule_Btn, OnPromoShowRuleBtnClick);

        return viewModulePanel;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
    }

    /// <summary>
    /// Destroys the buttons in both lists. This is the only place m_competitionbtnItemList is
    /// emptied.
    /// </summary>
    public override void ClearAll()
    {
        foreach (HallRepeatButton btn in m_btnItemList)
        {
            btn.Destory();
        }
        m_btnItemList.Clear();

        foreach (CompetitionRoomRepeatButton btn in m_competitionbtnItemList)
        {
            btn.Destory();
        }
        m_competitionbtnItemList.Clear();
    }

    public override void OnRefresh()
    {
        // The top bar is refreshed with every redraw of this panel. Its module is used without a
        // null check, so it must already be registered with the manager.
        TopBarOfHallViewModule topBarOfHallViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<TopBarOfHallViewModule>(ViewModuleName.TopBarOfHallViewModule);
        topBarOfHallViewModule.Refresh();

        // The type buttons are destroyed and rebuilt; the room buttons are removed by destroying
        // the holder's children, while m_competitionbtnItemList keeps growing until ClearAll.
        m_btnItemList.ForEach(p => p.Destory());
        m_btnItemList.Clear();
        GameUtil.DestoryAllChildren(m_CompetitionRepeatButtonHolder, null);
        // The five sections are hidden first, and the switch below shows one. m_Joint_Btn,
        // m_JointCancel_Btn and m_Detail_Close_Btn are never touched here, so the visibility that
        // the sign-up handlers give them survives later refreshes.
        m_RepeatButtonHolder.SetActive(false);
        m_CompList_Panel.SetActive(false);
        m_Competition_Detail.SetActive(false);
        m_Detail_Rule_Info_Panel.SetActive(false);
        m_Promotion_Panel.SetActive(false);

        switch (hallMenuStatus)
        {
            case HallMenuStatus.CompetitionType:
                SetCompetetionTypeTypeRoomButtons();
                break;
            case HallMenuStatus.Competition:
                m_CompList_Panel.SetActive(true);
                SetCompetetionRoomButtons();
                break;
            case HallMenuStatus.CompetitionDetail:
                m_Competition_Detail.SetActive(true);
                ShowCompetitionDetailPanel();
                break;
            case HallMenuStatus.CompetitionRuleInfo:
                m_Detail_Rule_Info_Panel.SetActive(true);
                ShowCompetitionRuleInfo();
                break;
            case HallMenuStatus.PromotionWait:
                m_Promotion_Panel.SetActive(true);
                SetPromotionPanelInfo();
                break;
        }

        // Spacing is 60 × (4 / count)², with integer division. With the four type buttons this
        // gives 4/4 = 1 and spacing 60; with 2 buttons it would be 2² × 60 = 240, and with 5 or
        // more the quotient is 0 and so is the spacing. On the other screens the list is empty, so
        // nothing changes.
        if (m_btnItemList.Count > 1) {
            m_RepeatButtonHolder.GetComponent<UnityEngine.UI.GridLayoutGroup>().spacing = new Vector2(60f * (float)Mathf.Pow((4 / m_btnItemList.Count), 2), 0);
        }
    }

    /// <summary>
    /// The left and right arrows only play the click sound; they change no state.
    /// </summary>
    public void OnLeftArrowClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
    }

    public void OnRightArrowClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
    }

    #region 详情界面的操作
    /// <summary>
    /// Sends the cancel to the world-center channel for the config id stored in the hall data by
    /// the last join. The status stays CompetitionDetail, so the player remains on the detail
    /// screen with the close button restored and the cancel button hidden.
    /// </summary>
    public void OnCanelJoinCompetitionBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        m_Detail_Close_Btn.SetActive(true);
        CWCancelMatchGame cWCancelMatchGame = new CWCancelMatchGame();
        cWCancelMatchGame.userId = GameUtil.getAccountDataModule().UserId;
        cWCancelMatchGame.gameConfigId = GameUtil.getHallDataModule().CurSelectedGameConfigId;
        GameUtil.PostMessage(NetMessageCommon.NetChannel.CONNECTION_WORLD_CENTER, cWCancelMatchGame);
        m_JointCancel_Btn.SetActive(false);
        Refresh();
    }

    /// <summary>
    /// Goes back to the room list for the same selected competition type, and hides the cancel
    /// button so it is not shown on the next detail visit.
    /// </summary>
    public void OnDetaiCloseBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        hallMenuStatus = HallMenuStatus.Competition;
        m_JointCancel_Btn.SetActive(false);
        Refresh();
    }

    public void OnJoinCompetitionBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // The selected config id is resolved before the cost check, because the check reads the
        // sign-up cost from that config.
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigId(m_SelectCompetitionRoomId);

        GameConfig_GameConfig gameConfig = GameLogicUtil.GetGameConfigTemplate(GameUtil.getHallDataModule().CurSelectedGameConfigId);
        // If the player's stored amount of the sign-up attribute is below the config's cost, a
        // prompt names the attribute and the method returns before anything is sent or any button
        // changes.
        if (GameUtil.getAccountDataModule().PlayerAttribute[(PlayerAttributeKey)gameConfig.CompetitionSignUpCostPlayerAttributeKey] < gameConfig.CompetitionSignUpCostPlayerAttributeValue)
        {
            GameUtil.showPromptForSystemMessage("您的" + GameLogic.PlayerAttributeUtil.GetPlayerAttributeName((PlayerAttributeKey)gameConfig.CompetitionSignUpCostPlayerAttributeKey) + "不足");
            return;
        }

        // While the sign-up is pending, the close button is hidden and the cancel button is shown
        // further down. No Refresh follows, so these changes apply directly to the visible
        // widgets.
        m_Detail_Close_Btn.SetActive(false);
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigId(m_SelectCompetitionRoomId);
        //使用游戏配置ID发送报名匹配
        GameUtil.getHallDataModule().SendMatchGame(GameUtil.getHallDataModule().CurSelectedGameConfigId, -1);
        m_JointCancel_Btn.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Opens the info panel with the award text and records the detail screen as the place that
    /// closing the panel returns to.
    /// </summary>
    public void OnShowAwardBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        beforeShowRuleStatus = HallMenuStatus.CompetitionDetail;
        hallMenuStatus = HallMenuStatus.CompetitionRuleInfo;
        m_CompetitionRuleType = CompetitonRuleShowType.Award;
        Refresh();
    }

    public void OnShowRuleBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        beforeShowRuleStatus = HallMenuStatus.CompetitionDetail;
        hallMenuStatus = HallMenuStatus.CompetitionRuleInfo;
        m_CompetitionRuleType = CompetitonRuleShowType.Rule;
        Refresh();
    }

    /// <summary>
    /// Same as the detail-screen award and rule buttons, except that closing the panel returns to
    /// the promotion-wait screen.
    /// </summary>
    public void OnPromoShowAwardBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        beforeShowRuleStatus = HallMenuStatus.PromotionWait;
        hallMenuStatus = HallMenuStatus.CompetitionRuleInfo;
        m_CompetitionRuleType = CompetitonRuleShowType.Award;
        Refresh();
    }

    public void OnPromoShowRuleBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        beforeShowRuleStatus = HallMenuStatus.PromotionWait;
        hallMenuStatus = HallMenuStatus.CompetitionRuleInfo;
        m_CompetitionRuleType = CompetitonRuleShowType.Rule;
        Refresh();
    }

    /// <summary>
    /// Restores whichever screen opened the info panel. Before any award or rule button is pressed,
    /// this is CompetitionDetail.
    /// </summary>
    public void OnCloseRuleInfoPanel()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        hallMenuStatus = beforeShowRuleStatus;
        Refresh();
    }


    #region 展示竞赛类型
    /// <summary>
    /// Builds four type buttons from one loaded prefab, at indexes 0 to 3. The last argument to
    /// Create is the value OnCompetitionTypeButtonClick casts to int and looks up in the hall room
    /// config to get the competition type.
    /// </summary>
    public void SetCompetetionTypeTypeRoomButtons() {
        m_RepeatButtonHolder.SetActive(true);
        UnityEngine.Object objRes = ResourcesManager.Load("UI/Component/HallRoomButton", typeof(GameObject), false);

        HallRepeatButton btn = new HallRepeatButton();
        btn.Create(m_RepeatButtonHolder, objRes, 0, OnCompetitionTypeButtonClick, 3101);
        btn.setRoomButtonType(3101, 0, 0, 0, 0);
        m_btnItemList.Add(btn);

        btn = new HallRepeatButton();
        btn.Create(m_RepeatButtonHolder, objRes, 1, OnCompetitionTypeButtonClick, 3102);
        btn.setRoomButtonType(3102, 0, 0, 0, 0);
        m_btnItemList.Add(btn);

        btn = new HallRepeatButton();
        btn.Create(m_RepeatButtonHolder, objRes, 2, OnCompetitionTypeButtonClick, 3103);
        btn.setRoomButtonType(3103, 0, 0, 0, 0);
        m_btnItemList.Add(btn);

        btn = new HallRepeatButton();
        btn.Create(m_RepeatButtonHolder, objRes, 3, OnCompetitionTypeButtonClick, 3104);
        btn.setRoomButtonType(3104, 0, 0, 0, 0);
        m_btnItemList.Add(btn);
    }

    /// <summary>
    /// When the runtime list is empty, no buttons are created and the room list panel shows empty.
    /// </summary>
    public void SetCompetetionRoomButtons() {
        List<GameConfigRunTimeInfo> gameConfigRunTimeInfos = GameUtil.getHallDataModule().GameConfigRunTimeInfos;

        if (gameConfigRunTimeInfos.Count > 0)
        {
            // Sorts ascending by gameConfigId, so room buttons are laid out in config-id order;
            // for example, ids 205, 201 and 203 become 201, 203, 205.
            gameConfigRunTimeInfos.Sort(delegate(GameConfigRunTimeInfo p, GameConfigRunTimeInfo q) { return (p.gameConfigId - q.gameConfigId); });
            UnityEngine.Object objRes = ResourcesManager.Load("UI/Component/CompetitionRoomButton", typeof(GameObject), false);

            foreach (GameConfigRunTimeInfo gameConfigRunTimeInfo in gameConfigRunTimeInfos)
            {
                GameConfig_GameConfig gameConfig = GameUtil.GetGameConfigTemplate(gameConfigRunTimeInfo.gameConfigId);

                // Guide and PlayerNpc games, CompetitorReadyTime competitions, and any config
                // whose type differs from the type chosen on the type screen get no room button.
                if (gameConfig.GameType == (int)GameType.Guide)
                {
                    continue;
                }

                if (gameConfig.GameType == (int)GameType.PlayerNpc)
                {
                    continue;
                }

                if (gameConfig.CompetitionType == (int)NetMessageCommon.CompetitionType.CompetitorReadyTime)
                {
                    continue;
                }

                if (gameConfig.CompetitionType != (int)selectCompetitionType)
                {
                    continue;
                }

                CompetitionRoomRepeatButton btn = new CompetitionRoomRepeatButton();
                // Each button gets index 0 and carries its whole runtime info, which
                // OnCompetitionRoomButtonClick casts back to read the config id.
                btn.Create(m_CompetitionRepeatButtonHolder, objRes, 0, OnCompetitionRoomButtonClick, gameConfigRunTimeInfo);
                btn.setRoomButtonType(gameConfigRunTimeInfo.gameConfigId);
                m_competitionbtnItemList.Add(btn);
            }
        }
    }

    public void OnCompetitionTypeButtonClick(int index, object data) {
        GameUtil.PlaySound("UI/xuanfangjian");
        // The status and selected type change to the room list only after the closed-type checks,
        // so on those early returns the current screen is kept.
        int curGameConfigId = (int)data;
        // The int from the button is used as a hall room config id, and the competition type read
        // from that entry decides what happens next.
        int competitionType = (int)LocalModelManager.Instance.
            GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(curGameConfigId).CompetitionType;

        NetMessageCommon.CompetitionType clickedType = (NetMessageCommon.CompetitionType)competitionType;

        if (clickedType == NetMessageCommon.CompetitionType.Instant)
        {
            GameUtil.showPromptForSystemMessage("该比赛类型尚未开放");
            return;
        }
        else if (clickedType == NetMessageCommon.CompetitionType.Hourly)
        {
            GameUtil.showPromptForSystemMessage("该比赛类型尚未开放");
            return;
        }
        else if (clickedType == NetMessageCommon.CompetitionType.TrainSpecial)
        {
            GameUtil.showPromptForSystemMessage("该比赛类型尚未开放");
            return;
        }

        // The stored type later filters the rooms shown by SetCompetetionRoomButtons.
        selectCompetitionType = clickedType;
        hallMenuStatus = HallMenuStatus.Competition;
        Refresh();
    }

    #endregion

    #region 显示详情
    /// <summary>
    /// Called when a matched Fixed competition is reported. It shows the detail screen for the
    /// config id already selected in the hall data, with close hidden and cancel shown, as in the
    /// state after a successful join.
    /// </summary>
    public void ShowCompetitionDetaiWaitOnly()
    {
        hallMenuStatus = HallMenuStatus.CompetitionDetail;
        m_SelectCompetitionRoomId = GameUtil.getHallDataModule().CurSelectedGameConfigId;
        m_Detail_Close_Btn.SetActive(false);
        m_JointCancel_Btn.SetActive(true);
        Refresh();
    }

    /// <summary>
    /// The screen is redrawn right away with a count of 0, and then the progress query is sent; the
    /// WC_MATCH_GAME_PROGRESSING reply sets the real count and refreshes again.
    /// </summary>
    public void OnCompetitionRoomButtonClick(int index, object data) {
        GameUtil.PlaySound("UI/U02_anniu");
        hallMenuStatus = HallMenuStatus.CompetitionDetail;
        GameConfigRunTimeInfo curGameConfigRunTimeInfo = (GameConfigRunTimeInfo)data;
        m_SelectCompetitionRoomId = curGameConfigRunTimeInfo.gameConfigId;

        curMatchingPlayerCnt = 0;
        Refresh();

        int gameConfigId = GameUtil.getHallDataModule().FindGameConfigId(m_SelectCompetitionRoomId);
        CGQueryMatchGameProgressing cGQueryMatchGameProgressing = new CGQueryMatchGameProgressing();
        cGQueryMatchGameProgressing.userId = GameUtil.getAccountDataModule().UserId;
        cGQueryMatchGameProgressing.gameConfigId = gameConfigId;
        GameUtil.sendMessage(cGQueryMatchGameProgressing);
    }

    public void ShowCompetitionDetailPanel()
    {
        List<GameConfigRunTimeInfo> gameConfigRunTimeInfos = GameUtil.getHallDataModule().GameConfigRunTimeInfos;
        // The detail texts are filled only when the selected id is in the runtime list; otherwise
        // they keep whatever the previous room wrote.
        List<GameConfigRunTimeInfo> filterResult = gameConfigRunTimeInfos.FindAll(delegate(GameConfigRunTimeInfo p) { return p.gameConfigId == m_SelectCompetitionRoomId; });
        if (filterResult.Count > 0)
        {
            HallRoomConfig_HallRoomConfig hallRoomConfig = LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(m_SelectCompetitionRoomId);
            GameConfig_GameConfig gameConfig = GameUtil.GetGameConfigTemplate(m_SelectCompetitionRoomId);

            string title = hallRoomConfig.Title;
            string compTypeTitle = GameUtil.GetCompetitionTypeName(gameConfig.CompetitionType);
            string titleParameter = string.Empty;

            // The hall room config title is a local-string key, filled with the sign-up cost
            // value, the cost attribute's name and the competition type name, in that order.
            titleParameter = GameUtil.GetLocalString(title, 
                gameConfig.CompetitionSignUpCostPlayerAttributeValue, 
                ((PlayerAttributeKey)gameConfig.CompetitionSignUpCostPlayerAttributeKey).GetPlayerAttributeName(), 
                compTypeTitle);
            this.m_Detail_Title_Text.GetComponent<UnityEngine.UI.Text>().text = titleParameter;

            m_MemberCnt_Text.GetComponent<UnityEngine.UI.Text>().text = GameUtil.GetLocalString("CompetitionNeedPlayerCnt", gameConfig.CompetitionNeedPlayerCount);

            m_Join_Fee.GetComponent<UnityEngine.UI.Text>().text = GameUtil.GetLocalString("CompetitionJointFee", 
                gameConfig.CompetitionSignUpCostPlayerAttributeValue,
                ((PlayerAttributeKey)gameConfig.CompetitionSignUpCostPlayerAttributeKey).GetPlayerAttributeName());

            // Shows the current signed-up count against the config's required player count.
            m_Joined_Member.GetComponent<UnityEngine.UI.Text>().text = GameUtil.GetLocalString("CompetitionMatchingPlayer",
                curMatchingPlayerCnt, 
                gameConfig.CompetitionNeedPlayerCount);
        }
    }
    #endregion

    #region 显示奖励方案 比赛规则信息
    /// <summary>
    /// Both texts are looked up by fixed keys in the simplified Chinese string table.
    /// </summary>
    private void ShowCompetitionRuleInfo() {
        if (m_CompetitionRuleType == CompetitonRuleShowType.Award)
        {
            m_Rule_Info_Title.GetComponent<UnityEngine.UI.Text>().text = "奖励方案";
            string text = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("AwardMethodIntroduce").Value;
            m_Rule_Info_Detail.GetComponent<UnityEngine.UI.Text>().text = text;
        }
        else
        {
            m_Rule_Info_Title.GetComponent<UnityEngine.UI.Text>().text = "比赛规则";
            string text = LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById("CompetitionRuleIntroduce").Value;
            m_Rule_Info_Detail.GetComponent<UnityEngine.UI.Text>().text = text;
        }
    }
    #endregion

    #region 竞赛结果通知
    private void SetPromotionPanelInfo()
    {

        if (competitionResult != null)
        {
            // The result's gameConfigId is used as the key into both the game config and the hall
            // room config, so the title is built the same way as on the detail screen.
            int gameConfigId = competitionResult.gameConfigId;

            GameConfig_GameConfig gameConfig = LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetElementById(gameConfigId);
            HallRoomConfig_HallRoomConfig hallRoomConfig = LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(gameConfigId);

            string title = hallRoomConfig.Title;
            string compTypeTitle = GameUtil.GetCompetitionTypeName(gameConfig.CompetitionType);
            string titleParameter = string.Empty;

            titleParameter = GameUtil.GetLocalString(title,
                gameConfig.CompetitionSignUpCostPlayerAttributeValue,
                ((PlayerAttributeKey)gameConfig.CompetitionSignUpCostPlayerAttributeKey).GetPlayerAttributeName(),
                compTypeTitle);
            this.m_Promo_Title_Text.GetComponent<UnityEngine.UI.Text>().text = titleParameter;

            this.m_Promo_Ranking_Text.GetComponent<UnityEngine.UI.Text>().text = "当前排名：" + competitionResult.ranking;

            // The score comes from the account data's stored competition attributes rather than
            // from the result message; only the ranking comes from the message.
            long curScore = GameUtil.getAccountDataModule().CompetitionResultAttr[PlayerAttributeKey.CompetitionCurrentScore];
            this.m_Promo_Score_Text.GetComponent<UnityEngine.UI.Text>().text = "当前积分：" + curScore.ToString();
            this.m_Promo_Member_Text.GetComponent<UnityEngine.UI.Text>().text = "晋级人数";
        }
    }
    #endregion
}

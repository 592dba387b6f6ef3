/*
 * Drives the game hall (lobby) panel: it builds the panel from a prefab, wires its buttons to open
 * other view modules, and reacts to game-data, account, match, chat and login events dispatched
 * through the event system. The private hallMenuStatus field decides what OnRefresh shows: the
 * main mode buttons with the bottom bar, the list of free-play room buttons, or neither. Most
 * handlers change state and then call Refresh, which rebuilds the room buttons from the hall data
 * module, hides buttons according to the matched version config, and writes the newest chat record
 * of the current group into a one-line preview. OnClose runs ClearAll and destroys the recommend
 * prompts created in OnCreate, and Update hides the whole panel every frame while a game is in the
 * play state.
 */
using UnityEngine;
using System.Collections.Generic;
using GameLogic;
using ViewModules.ViewCommon;
using ServerCommon;
using NetMessageCommon;

//游戏大厅. 当玩家战斗到一半,退出到大厅.此时游戏数据还在.通过大厅界面的战斗按钮回到游戏.

public class HallPanelViewModule : ViewModule
{
    /// <summary>
    /// Maximum length passed to StringUtil.CutOff for the chat preview line built in OnRefresh; the
    /// "..." suffix is passed along with it.
    /// </summary>
    public readonly int CHAT_TIPS_RECORD_LEN_LIMIT = 18;

    private GameObject m_RepeatButtonHolder = null;
    private List<HallRepeatButton> m_btnItemList = new List<HallRepeatButton>();
    private List<StageRoomButton> m_stageBtnItemList = new List<StageRoomButton>();
    private List<CompetitionRoomRepeatButton> m_competitionbtnItemList = new List<CompetitionRoomRepeatButton>();

    private GameObject m_MainBtn_panel = null;
    private List<HallMainButton> m_MainbtnItemList = new List<HallMainButton>();

    private GameObject m_bottombuttonsPanel = null;
    private GameObject m_objCardStructButtonp = null;
    private GameObject m_Herobtn;
    private GameObject m_Mailbtn;
    private GameObject m_Activitybtn;
    private GameObject m_Exchangebtn;
    private GameObject m_PrivateCardInfoBtn;
    private GameObject m_ChatBtn;
    private GameObject m_ChatShowPos;
    protected GameObject m_ChatRecordItemPanelAnchor;
    
    private GameObject m_objOtherMessage = null;
    private GameObject m_objOtherNickName = null;
    private GameObject m_objSelfMessage = null;
    private GameObject m_objSelfNickName = null;


    /// <summary>
    /// Chat group of the last received record batch; set from the first record of each
    /// ON_CHAT_RECORD_SEND batch and used to index the chat data module's per-group lists.
    /// </summary>
    public int m_groupIndex = -1;
    public int GroupIndex { get { return m_groupIndex; } set { m_groupIndex = value; } }

    private RecommendItem m_shopRecommend;
    private RecommendItem m_canGetMissionRewardRecommend;
    private RecommendItem m_canGetActivityRewardRecommend;
    private RecommendItem m_hasUnreadMailRecommend;
    private RecommendItem m_canGetBrokeRewardRecommend;
	
	private GameObject m_Tips;
    private Animation m_Tips_Anim;
    /// <summary>
    /// Target status for a return action; switchHallShowMode sets it to Main for the Newer, Free
    /// and CompetitionType modes and leaves it unchanged for the others.
    /// </summary>
    public HallMenuStatus m_returnBtnCallBackHallMenuStatus;
    /// <summary>
    /// Current hall mode; OnRefresh switches on it to pick which panels and buttons to build, so it
    /// must be set before Refresh is called.
    /// </summary>
    private HallMenuStatus hallMenuStatus;

    /// <summary>
    /// Login switch set by ON_HALL_PANEL_LOGIN_STATUS_CHANGE; while false, chat record events are
    /// ignored and the module has been closed.
    /// </summary>
    private bool m_OnOff = true;

    public bool OnOff{get{return m_OnOff;}}

    /// <summary>
    /// Unity calls Start once before the first Update, so _instance is only set after the panel
    /// object has been created and enabled.
    /// </summary>
    void Start()
    {
        HallPanelViewModule._instance = this;
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.HallPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // These subscriptions decide which cases of OnHandleEvent can run; an ID that is not
        // subscribed here does not reach the handler through this registration.
        eventSystem.subscribeEvent(EventID.ON_GAME_DATA_UPDATE, this);
        eventSystem.subscribeEvent(EventID.WC_JOIN_GAME_SUCCESS, this);
        eventSystem.subscribeEvent(EventID.ON_ACCOUNT_UPDATE, this);
        eventSystem.subscribeEvent(EventID.WC_CANCEL_MATCH_GAME, this);
        eventSystem.subscribeEvent(EventID.WC_MATCH_GAME_INFO, this);
        eventSystem.subscribeEvent(EventID.ON_CHAT_RECORD_SEND, this);
        eventSystem.subscribeEvent(EventID.ON_HALL_PANEL_LOGIN_STATUS_CHANGE, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            // The guide-stage check runs before Refresh so that OnRefresh reads the updated
            // hallMenuStatus in the same pass.
            case EventID.ON_GAME_DATA_UPDATE:
                checkIfShowGuideStage();
                updateButtonStats();
                Refresh();
                break;
            case EventID.WC_JOIN_GAME_SUCCESS:
                WCCurPosition wc = eventObject.m_eventData as WCCurPosition;
                // The loading panel is closed without animation (false) as soon as the join
                // succeeds, whether or not the player ended up seated.
                if (ViewModuleManager.getSingleton().isOpened(ViewModuleName.LoadingPanelViewModule))
                {
                    // 关闭进入游戏时的读取界面.
                    // 注. 比赛场中 比赛完成后的,再一次倒计时后可继续游戏的情况.===================
                    ViewModuleManager.getSingleton().closeView(ViewModuleName.LoadingPanelViewModule, false);
                }


                AccountDataModule account = GameUtil.getAccountDataModule();
                int tempRoomId = account.TargetPosition.roomServerId;
                int tempTableIndex = account.TargetPosition.tableIndex;
                int tempSeatId = account.TargetPosition.seatIndex;
                // 如果玩家坐在座位上，那么closeView MatchGamePanelViewModule.
                if (AccountPositionUtil.IsPointToSeat(account.TargetPosition))
                {
                    GameUtil.DispatchEvent(EventID.ON_HALL_BUTTON_INVISIBLE, false);
                    GameUtil.DispatchEvent(EventID.ON_HALL_TOP_INVISIBLE, true);
                    ViewModuleManager.getSingleton().getViewModule<MatchGamePanelViewModule>(ViewModuleName.MatchGamePanelViewModule).ReprotMatchGame("success");     //上报服务器比赛开始
                    ViewModuleManager.getSingleton().closeView(ViewModuleName.MatchGamePanelViewModule);
                }
                else
                {	// 客户端首次看到的匹配界面之后,有个'点击继续'.
                    // 玩家历史游戏次数是0,自动弹出紫色的新手引导按钮.
                    long v1 = account.ActionRecord[ActionRecordKey.FinishUnlockMainMenuStage];
                    long v2 = account.ActionRecord[ActionRecordKey.SkipFingerPromptStage];
                    if (v1 == 0 && v2 <= 1)
                    {
                        // 检查是否需要显示新手的 引导界面.
                        if (ViewModuleManager.getSingleton().isOpened(ViewModuleName.RegisterPanelViewModule))
                        {
                            ViewModuleManager.getSingleton().closeView(ViewModuleName.RegisterPanelViewModule, false);
                        }
                        ViewModuleManager.getSingleton().openView(ViewModuleName.GuideLeadPanelViewModule);

                        // The extra role data call runs only for this sale channel, and is skipped
                        // when the channel config is the debug proxy.
                        if (ShopChannelType.SCT_TORRETOR_ANDROID.ToString().Equals(account.SaleChannelProxy))
                        {
                            SaleChannelConfig salechannelconfig = SaleChannelConfig.getSingleton();
                            if (salechannelconfig.SaleChannelProxy != "SCT_TORRETOR_DEBUG")
                            {
                                LJSDK.Instance.setExtData("createRole", account.UserId.ToString(), account.UserName, (int)account.CurGradeTemplate.Grade, 1, "全服1区", (int)account.PlayerAttribute[PlayerAttributeKey.SumWin], 0, "无帮派", "extra");
                            }
                        }
                    }
                }

                // A target with a room but no table (-1) and no seat (-1) means the player is in a
                // room but not seated; with AutoSelectTable on, this branch only writes a log
                // line.
                if ((tempRoomId != -1) && (tempTableIndex == -1) && (tempSeatId == -1) && GameConfig.getSingleton().AutoSelectTable)
                {
                    LogUtil.Info("AutoSelectTable. enterRoom()");
                }

                break;
            case EventID.WC_MATCH_GAME_INFO:
                WCMatchGameInfo matchgameinfo = eventObject.m_eventData as WCMatchGameInfo;
                // A matched Relax game hides the hall play buttons unless the match panel is
                // already open; Fixed games need no change here, and any other competition type
                // throws.
                if (matchgameinfo.matched)
                {
                    // 匹配成功.
                    if (GameUtil.GetGameConfigTemplate(matchgameinfo.gameConfigId).CompetitionType == (int)CompetitionType.Relax || GameUtil.GetGameConfigTemplate(matchgameinfo.gameConfigId).CompetitionType == (int)CompetitionType.Relax)
                    {
                        if (!ViewModuleManager.getSingleton().isOpened(ViewModuleName.MatchGamePanelViewModule))
                        {
                            //  and play button invisible.
                            GameUtil.DispatchEvent(EventID.ON_HALL_BUTTON_INVISIBLE, true);
                        }
                    }
                    else if (GameUtil.GetGameConfigTemplate(matchgameinfo.gameConfigId).CompetitionType == (int)CompetitionType.Fixed)
                    {
                    }
                    else
                    {
                        throw new System.Exception("Unimplemented CompetitionType. " + (CompetitionType)GameUtil.GetGameConfigTemplate(matchgameinfo.gameConfigId).CompetitionType);
                    }
                }
                // A non-empty failReason is shown as a system prompt whether or not the match
                // succeeded, and the panel is refreshed in either case.
                if (!string.IsNullOrEmpty( matchgameinfo.failReason))
                {
                    GameUtil.showPromptForSystemMessage(matchgameinfo.failReason, true);
                }
                Refresh();
                break;

            case EventID.ON_CHAT_RECORD_SEND:
                // While logged off, chat records are not previewed and the hall is not refreshed.
                if (false == this.m_OnOff) return;
                // The records received belong to one group; that group's newest record is shown.
                List<ChatRecordInfo> records = (eventObject.m_eventData as PCUpdateChatRecord).chatRecordInfos;
                // An empty batch is skipped before records[0] is read, so GroupIndex keeps its
                // previous value.
                if (records.Count == 0) return;
                GroupIndex = records[0].ChatGroupIndex;
                // The preview uses the data module's stored list rather than the received batch,
                // so it shows that group's last stored record even if it came from an earlier
                // batch.
                int cnt = GameUtil.getChatDataModule().GroupChatRecordInfos[GroupIndex].Count;
                if (cnt == 0) return;
                // m_info is stored even when the refresh below is skipped, so the next Refresh
                // shows it anyway.
                m_info = GameUtil.getChatDataModule().GroupChatRecordInfos[GroupIndex][cnt - 1];
                // Refresh only when the chat records panel is on the same group as the new record,
                // so a message in another group does not change the preview immediately.
                if (ViewModuleManager.getSingleton().getViewModule<ChatRecordsPanelViewModule>(ViewModuleName.ChatRecordsPanelViewModule).GroupIndex == m_info.ChatGroupIndex)
                {
                    this.Refresh();
                }
                break;
            default:
                // Remaining events are handled in a nested switch; each case ends with the outer
                // break.
                switch (eventObject.m_eventId)
                {
                    case EventID.ON_ACCOUNT_UPDATE:
                        WCSyncAccount wsyncacc = eventObject.m_eventData as WCSyncAccount;
                        Refresh();
                        break;
                    case EventID.ON_HALL_PANEL_SHOW:
                        // Showing the hall this way starts it in PromotionWait, for which
                        // OnRefresh builds none of the three button panels.
                        hallMenuStatus = HallMenuStatus.PromotionWait;
                        OpenThisViewModule();
                        break;
                    case EventID.ON_HALL_PANEL_LOGIN_STATUS_CHANGE:
                        // The event data must be a bool; a false value closes the hall module
                        // right away.
                        this.m_OnOff = (bool)eventObject.m_eventData;
                        if (!this.m_OnOff) this.CloseThisViewModule();
                        break;
                }
                break;
        }
    }

    public override GameObject OnCreate()
    {
        // Every named child of the instantiated prefab is collected into dict, and the lookups
        // below use the dictionary indexer, which throws KeyNotFoundException if a named child is
        // missing from the prefab.
        Object objAsset = ResourcesManager.Load("UI/HallPanel", typeof(GameObject)) as UnityEngine.Object;
        GameObject gameObjectCreate = Instantiate(objAsset) as GameObject;
        Dictionary<string, GameObject> dict = ViewTools.collectAllGameObjects(gameObjectCreate);

        #region createview
        m_Tips = dict["PG_Tips"] as GameObject;
        m_Tips_Anim = m_Tips.GetComponent<Animation>();
        
        m_RepeatButtonHolder = dict["PG_RepeatButtonHolder"] as GameObject;

        m_bottombuttonsPanel = dict["PG_bottombuttons"] as GameObject;
        m_MainBtn_panel = dict["PG_MainBtn_panel"] as GameObject;
        m_objCardStructButtonp = dict["PG_PlayingBtn"] as GameObject;

        m_PrivateCardInfoBtn = dict["PG_PrivateHeroBtn"] as GameObject;
        m_ChatBtn = dict["PG_ChatBtn"] as GameObject;
        m_ChatShowPos = dict["PG_ChatInputField"] as GameObject;
        m_ChatRecordItemPanelAnchor = dict["PG_ChatRecordItemPanelAnchor"] as GameObject;
        this.m_objOtherMessage = dict["PG_OtherMessageText"] as GameObject;
        this.m_objOtherNickName = dict["PG_OhterNickNameText"] as GameObject;
        this.m_objSelfMessage = dict["PG_SelfMessageText"] as GameObject;
        this.m_objSelfNickName = dict["PG_SelfNickNameText"] as GameObject;

        m_Herobtn = dict["PG_HeroBtn"] as GameObject;
        m_Mailbtn = dict["PG_MailBtn"] as GameObject;
        m_Activitybtn = dict["PG_Activitybtn"] as GameObject;
        m_Exchangebtn = dict["PG_Exchangebtn"] as GameObject;

        // Each recommend prompt is bound to its prefab child and a RecommendType; OnClose destroys
        // these four and sets them to null.
        m_canGetMissionRewardRecommend = new RecommendItem(dict["PG_Prompt_CanGetMissionReward"], RecommendType.CanGetMissionReward);
        m_canGetActivityRewardRecommend = new RecommendItem(dict["PG_Prompt_CanGetActivityReward"], RecommendType.CanGetActivityReward);
        m_hasUnreadMailRecommend = new RecommendItem(dict["PG_Prompt_HasUnreadMail"], RecommendType.UnReadMail);
        m_shopRecommend = new RecommendItem(dict["PG_Prompt_Shop"], RecommendType.Shop);
        
        //按钮注册
        ViewTools.subscribeButtonEvent(m_Herobtn, OnHeroBtnClick);
        ViewTools.subscribeButtonEvent(m_Mailbtn, OnMailBtnClick);
        ViewTools.subscribeButtonEvent(m_Activitybtn, OnActivityBtnClick);
        ViewTools.subscribeButtonEvent(m_Exchangebtn, OnExchangeCdKeyBtnClick);

        
        // These three buttons are also hidden by the version checks in OnRefresh, so they are kept
        // in fields rather than only subscribed.
        m_cardInfoButton = dict["PG_DealerBtn"] as GameObject;
        m_awardButton = dict["PG_AwardBtn"] as GameObject;
        m_shopButton = dict["PG_ShopBtn"] as GameObject;
        ViewTools.subscribeButtonEvent(m_cardInfoButton, OnButtonShowAllCardInfos);
        ViewTools.subscribeButtonEvent(m_awardButton, OnButtonShowAwardPanel);
        // The friend button is subscribed without keeping a field, because nothing else in this
        // module changes it.
        ViewTools.subscribeButtonEvent(dict["PG_FriendBtn"] as GameObject, OnButtonShowFriend);
        ViewTools.subscribeButtonEvent(m_shopButton, OnButtonShowShop);

        ViewTools.subscribeButtonEvent(m_PrivateCardInfoBtn, OnButtonShowPrivateCard);
        ViewTools.subscribeButtonEvent(m_ChatBtn, OnButtonShowChatPanel);
        ViewTools.subscribeButtonEvent(m_objCardStructButtonp, onCardStructBtnClick);

        #endregion

        #region setui
        // A freshly created panel starts in Main mode, so the first Refresh builds the main mode
        // buttons and the bottom bar.
        hallMenuStatus = HallMenuStatus.Main;
        #endregion

        return gameObjectCreate;
    }

    public override void OnOpen()
    {
        // The lobby music and audio group are set on every open, then the tip banner is hidden so
        // a tip left from a previous open does not show.
        FiveGameApp.getSingleton().AudioEffectDJ.WantToOrder((int)AUDIO_TYPE.AT_MAILLI_LAIS, true);
        FiveGameApp.getSingleton().AudioEffectDJ.WantToGroup((int)AUDIO_GROUP.AG_LOBBY);
        this.m_Tips.SetActive(false);
        Refresh();
    }

    public override void OnClose()
    {
        // ClearAll runs first so that the button lists are destroyed before the recommend prompts.
        ClearAll();

        m_canGetMissionRewardRecommend.destory();
        m_canGetMissionRewardRecommend = null;

        m_canGetActivityRewardRecommend.destory();
        m_canGetActivityRewardRecommend = null;

        m_hasUnreadMailRecommend.destory();
        m_hasUnreadMailRecommend = null;

        m_shopRecommend.destory();
        m_shopRecommend = null;

        // The broke-reward prompt is null-checked because it may never have been created, unlike
        // the four prompts made in OnCreate.
        if (null != m_canGetBrokeRewardRecommend)
        {
            m_canGetBrokeRewardRecommend.destory();
            m_canGetBrokeRewardRecommend = null;
        }
    }

    public void onCardStructBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        ViewModuleManager.getSingleton().openView(ViewModuleName.CardStructInfoPanelViewModule);
    }

    public void OnHeroBtnClick()
    {
        // Pushed onto the view stack instead of opened directly, like the other full-page modules.
        ViewModuleManager.getSingleton().OpenAndPushViewModule(ViewModuleName.RankingPanelViewModule);
    }

    public void OnMailBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        ViewModuleManager.getSingleton().openView(ViewModuleName.MailPanelViewModule);
    }

    public void OnActivityBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        ViewModuleManager.getSingleton().OpenAndPushViewModule(ViewModuleName.ActivityPanelViewModule);
    }

    /// <summary>
    /// CD兑换码.
    /// </summary>
    public void OnExchangeCdKeyBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        ViewModuleManager.getSingleton().openView(ViewModuleName.ExchangeCdKeyViewPanel);
    }

    public void OnButtonShowSetting()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        ViewModuleManager.getSingleton().openView(ViewModuleName.SettingPanelViewModule);
    }

    public void OnRoomButtonClick(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanfangjian", false);

        // The clicked button's data is cast to GameConfigRunTimeInfo; its id is mapped through
        // FindGameConfigId and stored as the current selection before the match request uses it.
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigId((data as GameConfigRunTimeInfo).gameConfigId);
        // -1 as the invite id is passed when the match comes from a room button rather than an
        // invitation.
        SendMatchGame(GameUtil.getHallDataModule().CurSelectedGameConfigId, -1);
    }

    private void switchHallShowMode(HallMenuStatus _hallMenuStatus)
    {
        // Both panels are hidden first; the Refresh at the end turns on the ones the new mode
        // needs.
        m_MainBtn_panel.SetActive(false);
        m_bottombuttonsPanel.SetActive(false);
        hallMenuStatus = _hallMenuStatus;
        // Other modules are told about the mode change before the per-mode handling below runs.
        GameUtil.DispatchEvent(EventConstant.SWITCH_HALL_MENU, hallMenuStatus);

        switch (hallMenuStatus)
        {
            case HallMenuStatus.Newer:
                m_returnBtnCallBackHallMenuStatus = HallMenuStatus.Main;
                break;
            case HallMenuStatus.Practice:
                List<GameConfigRunTimeInfo> infos = GameUtil.getHallDataModule().GameConfigRunTimeInfos;
                // Practice mode starts a match at once with the first PlayerNpc config; the list
                // must have at least one entry, since the indexer throws on an empty list.
                List<GameConfigRunTimeInfo> practiceInfos = infos.FindAll(p => { return GameUtil.GetGameConfigTemplate(p.gameConfigId).GameType == (int)GameType.PlayerNpc; });
                OnRoomButtonClick(0, practiceInfos[0]);
                break;
            case HallMenuStatus.Free:
                m_returnBtnCallBackHallMenuStatus = HallMenuStatus.Main;
                break;
            case HallMenuStatus.CompetitionType:
                m_returnBtnCallBackHallMenuStatus = HallMenuStatus.Main;
                break;
            case HallMenuStatus.Arena:
                break;
        }
        Refresh();
    }

    public void OnMainButtonClick(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanfangjian", false);

        // Arena shows a "not open" prompt, and Free, Newer and CompetitionType push their own hall
        // modules; any other value, such as Practice, switches this panel's own mode.
        HallMenuStatus hms = (HallMenuStatus)data;
        if (HallMenuStatus.Arena == hms)
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.GetString("NoOpen"), true);
        }
        else if (HallMenuStatus.Free == hms)
        {
            ViewModuleManager.getSingleton().OpenAndPushViewModule(ViewModuleName.FreePlayHallPanelViewModule);
        }
        else if (HallMenuStatus.Newer == hms)
        {
            ViewModuleManager.getSingleton().OpenAndPushViewModule(ViewModuleName.GuideStageHallPanelViewModule);
        }
        else if (HallMenuStatus.CompetitionType == hms)
        {
            ViewModuleManager.getSingleton().OpenAndPushViewModule(ViewModuleName.CompetitionHallPanelViewModule);
        }
        else
        {
            switchHallShowMode(hms);
        }
    }

    public void OnChargeGoldBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Both charge buttons dispatch the same event and differ only in the ShopChannelType value
        // sent as its data.
        GameUtil.DispatchEvent(EventID.SHOP_SCENE_CHARGE_USERID_PLAY, (int)ShopChannelType.SCT_BOCAI);
    }

    public void OnChargeFoodBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        GameUtil.DispatchEvent(EventID.SHOP_SCENE_CHARGE_USERID_PLAY, (int)ShopChannelType.SCT_SINA_SINA_WEIBO_PAY);
    }

    public void OnButtonShowShop()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        ViewModuleManager.getSingleton().OpenAndPushViewModule(ViewModuleName.ShopViewModule);
    }

    public void OnButtonShowPrivateCard()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        ViewModuleManager.getSingleton().openView(ViewModuleName.PrivateCardInfoPanel);
    }

    public void OnButtonShowChatPanel()
    {
        ChatGroupsPanelViewModule.Instance.OnButtonShow();
    }

    public void OnButtonShowFriend()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        showTips("暂时没有好友在线");
    }

    private void showTips(string tipstext)
    {
        // The text is replaced on every call, but the animation and hide timer start only when no
        // hide is pending.
        m_Tips.SetActive(true);
        m_Tips.GetComponentInChildren<UnityEngine.UI.Text>().text = tipstext;

        // Because of this guard, a second tip shown during the first one's animation goes away
        // when the first timer ends, e.g. a tip shown 0.5 s into a 2 s clip stays for 1.5 s.
        if (!this.IsInvoking("onTipsHide"))
        {
            m_Tips_Anim.Play(m_Tips_Anim.clip.name);
            // The hide is timed to the default clip's length so the banner goes away when its
            // animation ends.
            this.Invoke("onTipsHide", m_Tips_Anim.clip.length);
        }
    }

    private void onTipsHide()
    {
        m_Tips.SetActive(false);
        m_Tips_Anim.Stop();
        // Cancelling here clears any pending call, so the next showTips starts a new animation and
        // timer.
        this.CancelInvoke("onTipsHide");
    }

    public void OnButtonShowAwardPanel()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        ViewModuleManager.getSingleton().openView(ViewModuleName.GetAwardPanelViewModule);
    }

    public void OnButtonShowAllCardInfos()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        ViewModuleManager.getSingleton().OpenAndPushViewModule(ViewModuleName.CardInfoViewModule);
    }

    private void SendMatchGame(int gameConfigId, int inviteId)
    {
        // Forwards to the hall data module, which holds the selected config and sends the match
        // request.
        GameUtil.getHallDataModule().SendMatchGame(gameConfigId, inviteId);
    }

    public void SetMainMenuButtons()
    {
        // The main buttons are built once; the guard lets a later Refresh reuse them until
        // ClearAll empties the list.
        if (0 < m_MainbtnItemList.Count) return;

        // Each button reuses an existing prefab child found by name as its model, and passes its
        // index and HallMenuStatus to OnMainButtonClick when clicked.
        HallMainButton btnItem = new HallMainButton();
        GameObject btnItemModel = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Newer");
        btnItem.CreateWithInstantiated( m_MainBtn_panel, btnItemModel, 0, OnMainButtonClick, HallMenuStatus.Newer);
        m_MainbtnItemList.Add(btnItem);
        
        btnItem = new HallMainButton();
        btnItemModel = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Practice");
        btnItem.CreateWithInstantiated( m_MainBtn_panel, btnItemModel, 1, OnMainButtonClick, HallMenuStatus.Practice);
        m_MainbtnItemList.Add(btnItem);

        btnItem = new HallMainButton();
        btnItemModel = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Free");
        btnItem.CreateWithInstantiated( m_MainBtn_panel, btnItemModel, 2, OnMainButtonClick, HallMenuStatus.Free);
        m_MainbtnItemList.Add(btnItem);

        btnItem = new HallMainButton();
        btnItemModel = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Arena");
        // Arena gets index 9 while the others use 0 to 3; the index is handed to the button
        // unchanged.
        btnItem.CreateWithInstantiated( m_MainBtn_panel, btnItemModel, 9, OnMainButtonClick, HallMenuStatus.Arena);
        m_MainbtnItemList.Add(btnItem);

        btnItem = new HallMainButton();
        btnItemModel = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Competetion");
        btnItem.CreateWithInstantiated( m_MainBtn_panel, btnItemModel, 3, OnMainButtonClick, HallMenuStatus.CompetitionType);
        m_MainbtnItemList.Add(btnItem);

        VersionConfig check = VersionListConfig.getSingleton().MatchVersionConfig(GameVersion.Version);
        // This flag hides the mode buttons by their prefab names.
        if (null != check && check.GetLowKeyForYingyongbao())
        {
            btnItemModel = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Practice");
            btnItemModel.SetActive(false);
            btnItemModel = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Free");
            btnItemModel.SetActive(false);
            btnItemModel = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Competetion");
            btnItemModel.SetActive(false);
            btnItemModel = GameUtil.FindGameObjectByName(m_MainBtn_panel, "PG_MainBtn_Arena");
            btnItemModel.SetActive(false);
        }
    }

    private void updateButtonStats()
    {
        List<GameConfigRunTimeInfo> gameconfigs = GameUtil.getHallDataModule().GameConfigRunTimeInfos;
        // Existing room buttons get new entry conditions and player counts in place; a button
        // whose config id is no longer listed keeps its old values.
        if (gameconfigs.Count > 0)
        {
            foreach (HallRepeatButton btnItem in m_btnItemList)
            {
                // Buttons carrying other data are skipped so that the cast in the Find predicate
                // cannot fail.
                if (!(btnItem.Data is GameConfigRunTimeInfo))
                    continue;

                GameConfigRunTimeInfo gameconfig = gameconfigs.Find(p => { return p.gameConfigId == (btnItem.Data as GameConfigRunTimeInfo).gameConfigId; });
                if (null != gameconfig)
                {
                    LocalModels.Bean.GameConfig_GameConfig gameConfigDef = GameUtil.GetGameConfigTemplate(gameconfig.gameConfigId);
                    btnItem.setRoomButtonType((int)gameconfig.gameConfigId, gameConfigDef.EntryConditionGold, gameConfigDef.EntryConditionDiamond,
                                            (int)gameconfig.wantToMatchPlayerCount, (int)gameconfig.playingPlayerCount);
                }
            }
        }
    }

    private void checkIfShowGuideStage()
    {
        // The check only runs while the hall is open and not already in Newer mode, so it never
        // switches the mode back out of Newer.
        if (!ViewModuleManager.getSingleton().isOpened(ViewModuleName.HallPanelViewModule)) return;
        if (hallMenuStatus == HallMenuStatus.Newer) return;

        List<GameConfigRunTimeInfo> _canEnters = GameUtil.getHallDataModule().GuideStageCanEnters;
        List<LocalModels.Bean.GameConfig_GameConfig> _Enabled = GameUtil.getHallDataModule().GuideStageEnabled;

        // Newer is chosen when exactly one guide stage can be entered and at least one is enabled;
        // two enterable stages leave the mode unchanged.
        if (null != _canEnters && null != _Enabled && _canEnters.Count == 1 && _Enabled.Count > 0)
        {
            hallMenuStatus = HallMenuStatus.Newer;
        }
    }

    public void SetFreeTypeRoomButtons()
    {
        m_RepeatButtonHolder.SetActive(true);
        List<GameConfigRunTimeInfo> gameconfigs = GameUtil.getHallDataModule().GameConfigRunTimeInfos;

        if (gameconfigs.Count > 0)
        {
            // The shared list from the hall data module is sorted in place by ascending
            // gameConfigId, so button order follows config ids.
            gameconfigs.Sort((p, q) => { return (int)(p.gameConfigId - q.gameConfigId); });
            Object objAsset = ResourcesManager.Load("UI/Component/HallRoomButton", typeof(GameObject)) as UnityEngine.Object;
            // index counts only the buttons actually created: with ids 2, 5 and 7 where 2 is a
            // Guide config, 5 gets index 0 and 7 gets index 1.
            int index = 0;
            foreach (GameConfigRunTimeInfo info in gameconfigs)
            {
                LocalModels.Bean.GameConfig_GameConfig gameConfigDef = GameUtil.GetGameConfigTemplate(info.gameConfigId);
                // Guide and PlayerNpc configs, and any config whose competition type is not Relax,
                // get no room button.
                if (GameType.Guide == (GameType)gameConfigDef.GameType)
                    continue;

                if (GameType.PlayerNpc == (GameType)gameConfigDef.GameType)
                    continue;

                if (CompetitionType.Relax != (CompetitionType)gameConfigDef.CompetitionType)
                    continue;

                HallRepeatButton btnItem = new HallRepeatButton();
				btnItem.Create(this.m_RepeatButtonHolder, objAsset, index, OnRoomButtonClick, info);       // bottom bar buttons container.
                btnItem.setRoomButtonType((int)info.gameConfigId, gameConfigDef.EntryConditionGold, gameConfigDef.EntryConditionDiamond,
                                            (int)info.wantToMatchPlayerCount, (int)info.playingPlayerCount);
                btnItem.SetData(info);
                m_btnItemList.Add(btnItem);
                ++index;
            }
        }
    }

    public override void OnRefresh()
    {
        // The room buttons are destroyed through the holder's children and their list is cleared
        // before rebuilding; the main button list is kept, so SetMainMenuButtons builds only once.
        GameUtil.DestoryAllChildren(m_RepeatButtonHolder);
        m_btnItemList.Clear();
        m_stageBtnItemList.Clear();

        m_RepeatButtonHolder.SetActive(false);
        m_bottombuttonsPanel.SetActive(false);
        m_MainBtn_panel.SetActive(false);
        // Main, Newer and Practice all show the main mode buttons with the bottom bar, Free shows
        // only the room list, and any other status leaves all three hidden.
        switch (hallMenuStatus)
        {
            case HallMenuStatus.Main:
            case HallMenuStatus.Newer:
            case HallMenuStatus.Practice:
                m_MainBtn_panel.SetActive(true);
                m_bottombuttonsPanel.SetActive(true);
                SetMainMenuButtons();
                break;
            case HallMenuStatus.Free:
                SetFreeTypeRoomButtons();
                break;
        }
		
		if (m_btnItemList.Count > 1)
        {
            // The spacing uses integer division: with 2 buttons 4/2 = 2 gives 60 * 4 = 240, with 3
            // or 4 buttons the quotient is 1 and the spacing is 60, and with 5 or more it is 0.
            m_RepeatButtonHolder.GetComponent<UnityEngine.UI.GridLayoutGroup>().spacing = new UnityEngine.Vector2(60f * UnityEngine.Mathf.Pow(4 / m_btnItemList.Count, 2), 0);
        }

        // Two version flags hide buttons independently; the second hides a larger set, including
        // the two buttons the first one hides.
        VersionConfig check = VersionListConfig.getSingleton().MatchVersionConfig(GameVersion.Version);
        if (null != check && check.GetLowKey())
        {
            m_Exchangebtn.SetActive(false);
            m_awardButton.SetActive(false);
        }

        if (null != check && check.GetLowKeyForYingyongbao())
        {
            m_cardInfoButton.SetActive(false);
            m_shopButton.SetActive(false);
            m_Exchangebtn.SetActive(false);
            m_Activitybtn.SetActive(false);
            m_Herobtn.SetActive(false);
            m_Mailbtn.SetActive(false);
            m_awardButton.SetActive(false);
        }

        // The hall top bar is refreshed on every hall refresh so both stay in step.
        ViewModuleManager.getSingleton().getViewModule<TopBarOfHallViewModule>(ViewModuleName.TopBarOfHallViewModule).Refresh();

        // The preview is written only after a chat record has been received, so before the first
        // record the chat text objects are left as the prefab has them.
        if (null != m_info)
        {
            ChatRecordInfo info = m_info;
			string m_txt;
			// A gift record with at least one opener shows a localized notice instead of its text,
			// chosen by whether the sender is the local user; any other record shows its message
			// text.
			if (info.GiftTotalDiamond > 0 && info.OpenedGiftUserIdList.Count > 0 && info.SendUserId != GameUtil.getAccountDataModule().UserId)
				m_txt = GameLocalString.getStringWithoutFormat("SomeOneGetGiftFromChatRecord");
			else if (info.GiftTotalDiamond > 0 && info.OpenedGiftUserIdList.Count > 0 && info.SendUserId == GameUtil.getAccountDataModule().UserId)
				m_txt = GameLocalString.getStringWithoutFormat("SomeOtherOneGetGiftFromYourChatRecord");
			else
				m_txt = info.MessageText;
			string cuttxt = StringUtil.CutOff(m_txt, CHAT_TIPS_RECORD_LEN_LIMIT, "...");
            // Records sent by the local user go to the self text objects and others' records to
            // the other ones; only the nickname text gets the combined "name:message" string,
            // while the message objects are just shown or hidden.
            bool show = info.SendUserId == GameUtil.getAccountDataModule().UserId;
            if (show)
            {
                this.m_objSelfNickName.GetComponent<UnityEngine.UI.Text>().text = info.SenderNickName + ":" + cuttxt;
            }
            else
            {
                this.m_objOtherNickName.GetComponent<UnityEngine.UI.Text>().text = info.SenderNickName + ":" + cuttxt;
            }
            this.m_objOtherMessage.SetActive(!show);
            this.m_objOtherNickName.SetActive(!show);
            this.m_objSelfMessage.SetActive(show);
            this.m_objSelfNickName.SetActive(show);
            // The chat groups panel is refreshed together with the preview so it reflects the same
            // record.
            ViewModuleManager.getSingleton().getViewModule<ChatGroupsPanelViewModule>(ViewModuleName.ChatGroupsPanelViewModule).Refresh();
        }
    }

    void Update()
    {
        // Visibility is checked every frame: the hall is hidden while a game exists and is in
        // GS_Play, and shown again in any other state, including when no game exists.
        if (GameUtil.getGameDataModule().Game != null && GameUtil.getGameDataModule().Game.CurGameStatus == GameStatus.GS_Play)
        {
            //在游戏中.隐藏大厅界面.
            if (ViewModuleManager.getSingleton().isVisible(this.OnGetModuleName()))
            {
                ViewModuleManager.getSingleton().setVisible(this.OnGetModuleName(), false);
            }
        }
        else
        {
            if (!ViewModuleManager.getSingleton().isVisible(this.OnGetModuleName()))
            {
                ViewModuleManager.getSingleton().setVisible(this.OnGetModuleName(), true);
            }
        }
    }

    public override void ClearAll()
    {
        foreach (HallRepeatButton btnItem in m_btnItemList)
        {
            // Every button list is destroyed item by item and then cleared, so a later
            // SetMainMenuButtons builds its buttons again.
            btnItem.Destory();
        }
        m_btnItemList.Clear();

        foreach (StageRoomButton btnItem in m_stageBtnItemList)
        {
            btnItem.Destory();
        }
        m_stageBtnItemList.Clear();

        foreach (HallMainButton btnItem in m_MainbtnItemList)
        {
            btnItem.Destory();
        }
        m_MainbtnItemList.Clear();

        foreach (CompetitionRoomRepeatButton btnItem in m_competitionbtnItemList)
        {
            btnItem.Destory();
        }
        m_competitionbtnItemList.Clear();

        // OnRefresh and SetFreeTypeRoomButtons use this holder, so after ClearAll they depend on
        // OnCreate having assigned it again.
        m_RepeatButtonHolder = null;
    }

    GameObject m_cardInfoButton;
    GameObject m_shopButton;
    GameObject m_awardButton;

    /// <summary>
    /// Newest chat record of the current group, set by ON_CHAT_RECORD_SEND and read by OnRefresh
    /// for the preview line.
    /// </summary>
    ChatRecordInfo m_info = null;

    /// <summary>
    /// Static handle to the live panel, assigned in Start.
    /// </summary>
    public static HallPanelViewModule _instance;
}

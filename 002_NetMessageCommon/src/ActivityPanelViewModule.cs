/*
 * Drives an activity panel with four tabs: a seven-day login reward list, a first-charge reward
 * page, a scrolling list of time-limited activities, and a tab that opens a separate mission
 * panel. OnCreate instantiates the prefab, looks up named children and wires buttons. Tab buttons
 * set m_TabMenu_SelectIndex and call Refresh, and OnRefresh shows the matching group and rebuilds
 * its content from mission templates and the account's MissionInfos. Reward claims go out through
 * SendGetMissionReward. The WCGetMissionReward and WCSyncAccount events then redraw the panel, so
 * what is shown always comes from the account data rather than from local guesses.
 */
using LocalModels;
using LocalModels.Bean;
using UnityEngine;
using UnityEngine.UI;
using GameService.ClientServerCommon.TemplateUtil;
using NetMessageCommon;
using ServerCommon;
using System;
using System.Collections.Generic;
using ViewModules.ViewCommon;
using GameLogic;
using System.Linq;
using Object = UnityEngine.Object;

/// <summary>
/// View module whose state is the selected tab index, the day sub-panels it created, and the
/// filtered mission lists that button handlers read back by index or by trigger count.
/// </summary>
class ActivityPanelViewModule : ViewModule
{
    public override string OnGetModuleName()
    {
        return ViewModuleName.ActivityPanelViewModule;
    }

    /// <summary>
    /// Only these two server events reach OnHandleEvent, so any other account change leaves the
    /// panel as it is until a tab is clicked or the panel is reopened.
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.WCGetMissionReward, this);
        eventSystem.subscribeEvent(EventId.WCSyncAccount, this);
    }

    /// <summary>
    /// Both events end in a redraw from account data. A failed claim only shows a prompt and keeps
    /// the current layout.
    /// </summary>
    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventId.WCGetMissionReward:
                {
                    WCGetMissionReward wcGetMissionRewardEvent = eventObject.m_eventData as WCGetMissionReward;
                    // On success the panel is redrawn so the claimed day gets its check mark and
                    // the prompt text moves on to the next completed day.
                    if (wcGetMissionRewardEvent.result)
                    {
                        GameUtil.showPromptForSystemMessage(GameLocalString.GetString("ReceiveSuccess"), true);
                        Refresh();
                    }
                    else
                    {
                        GameUtil.showPromptForSystemMessage(GameLocalString.GetString("ReceiveFailed"), true);
                    }
                    // onGetAwardBtnClick disables this button while a request is in flight. It is
                    // re-enabled here on success and on failure alike, so a failed claim can be
                    // retried.
                    if (m_GetAwardBtn != null)
                    {
                        GameUtil.setButtonEnable(m_GetAwardBtn.GetComponent<Button>(), true);
                    }                   
                }
                break;

            // The account sync carries new MissionInfos, and redrawing lets the tab's statuses and
            // buttons follow them.
            case EventId.WCSyncAccount:
                {
                    WCSyncAccount wcSyncAccountEvent = eventObject.m_eventData as WCSyncAccount;
                    Refresh();
                }
                break;
        }
    }

    /// <summary>
    /// Builds the view once per creation. The later show methods only toggle and fill the objects
    /// cached here.
    /// </summary>
    public override GameObject OnCreate()
    {
        //得到UI资源
        Object obj = ResourcesManager.Load("UI/ActivityPanel", typeof(GameObject));
        // The dictionary lookups below use the indexer, so a child name missing from the prefab
        // throws KeyNotFoundException here rather than leaving a null field.
        GameObject viewObject = Object.Instantiate(obj) as GameObject;

        //获得UI下的所有游戏对象
        Dictionary<string, GameObject> objects = ViewTools.collectAllGameObjects(viewObject);

        //获取UI中具体元素
        m_Tab_7_login_BackImg = objects["PG_Tab_7_login_BackImg"];
        m_Tab_7_LoginBtn = objects["PG_Tab_7_LoginBtn"];

        m_Tab_FirstCharge_BackImg = objects["PG_Tab_FirstCharge_BackImg"];
        m_Tab_FirstChargeBtn = objects["PG_Tab_FirstChargeBtn"];

        m_Tab_Missionbtn_BackImg = objects["PG_Tab_Missionbtn_BackImg"];
        m_Missionbtn = objects["PG_Missionbtn"];

        m_Tab_TimeActivity_BackImg = objects["PG_Tab_TimeActivity_BackImg"];
        m_Tab_TimeActivityBtn = objects["PG_Tab_TimeActivityBtn"];
        
        //签到界面
        m_7LoginDetailGroup = objects["PG_7LoginDetailGroup"];
        m_DayLoginPanelList = objects["PG_DayLoginPanelList"];
        m_Award_Content = objects["PG_Award_Content"];
        m_GetAwardBtn = objects["PG_GetAwardBtn"];
        m_GetAwardBtn_Disable = objects["PG_GetAwardBtn_Disable"];

        //首充界面
        m_FirstChargeDetailGroup = objects["PG_FirstChargeDetailGroup"];
        m_Remain_Time = objects["PG_Remain_Time"];
        m_Charg_btn = objects["PG_Charg_btn"];
        m_Charge_GetAward_Btn = objects["PG_Charge_GetAward_Btn"];
        m_Charge_GetAward_Btn_Disable = objects["PG_Charge_GetAward_Btn_Disable"];
        m_DropItemsAnchorOfFirstCharge = objects["PG_FirstChargeDropItemsAnchor"];

        // 限时活动界面
        m_TimeActivityDetailGroup = objects["PG_TimeActivityDetailGroup"];
        m_scrollGroupListObject = objects["PG_TimeActivityItemPanelList"];
        // ScrollList creates and reuses row objects itself. These two callbacks are how it builds
        // a row's panel and binds a row index to m_timeActivtiyMissionInfos.
        m_scrollGroupList = m_scrollGroupListObject.GetComponent<ScrollList>();
        m_scrollGroupList.OnCreateListItem = OnCreateListItem;
        m_scrollGroupList.OnRefreshListItem = OnRefreshListItem;
        m_listContentObject = objects["PG_ListContent"];
        m_CompleteBtn = objects["PG_CompleteBtn"];

        // Four tab buttons map to indices 0 to 3, in the same order that OnRefresh checks.
        ViewTools.subscribeButtonEvent(m_Tab_7_LoginBtn, onTabBtn1Click);
        ViewTools.subscribeButtonEvent(m_Tab_FirstChargeBtn, onTabBtn2Click);
        ViewTools.subscribeButtonEvent(m_Tab_TimeActivityBtn, onTabBtn3Click);
        ViewTools.subscribeButtonEvent(m_Missionbtn, onTabBtn4Click);       

        ViewTools.subscribeButtonEvent(m_GetAwardBtn, onGetAwardBtnClick);
        ViewTools.subscribeButtonEvent(m_GetAwardBtn_Disable, onGetAwardBtnDisablenClick);
        ViewTools.subscribeButtonEvent(m_Charg_btn, onChargeBtnClick);
        ViewTools.subscribeButtonEvent(m_Charge_GetAward_Btn, onChargeGetAwardBtn);
        ViewTools.subscribeButtonEvent(m_Charge_GetAward_Btn_Disable, onChargeGetAwardBtnDisable);
        ViewTools.subscribeButtonEvent(m_CompleteBtn, onButtonShowNoOpen);

        //返回Obj
        return viewObject;
    }

    /// <summary>
    /// Every opening starts on the seven-day login tab, whatever tab was active when the panel was
    /// last closed.
    /// </summary>
    public override void OnOpen()
    {
        m_TabMenu_SelectIndex = 0;

        Refresh();
    }

    /// <summary>
    /// Destroys the day sub-panels and drops the list references. OnCreate is where they are set
    /// again.
    /// </summary>
    public override void OnClose()
    {   
        ClearAll();
        m_scrollGroupListObject = null;
        m_scrollGroupList = null;
        m_listContentObject = null;
        m_DropItemsAnchorOfFirstCharge = null;
    }

    /// <summary>
    /// Builds one sub-panel per login template, sorted by GroupIndex, and tallies claimed days. It
    /// records in m_minNotGetRewardIndex the smallest GroupIndex whose mission is completed but not
    /// yet claimed, which the claim button later uses. Example: days 1 and 2 Rewarded and days 3
    /// and 4 Completed give readyGetNum 2 and a minimum index of 3.
    /// </summary>
    void show7LoginPanel()
    {
        //前7天登陆需要处理的数据
        //MissionActivityType 活动类型，1.免费播种引导
        //GroupId 任务组ID
        m_allLoginMissionTemplates = LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        //获得数据
        m_allLoginMissionTemplates = m_allLoginMissionTemplates.FindAll(p => (p.MissionActivityType == 1 && p.GroupId == 1000));

        //按照组内序号排序，用于传给UI显示
        m_allLoginMissionTemplates = m_allLoginMissionTemplates.OrderBy(p => p.GroupIndex).ToList();

        //得到进度数据
        List<NetMessageCommon.MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos;

        // The prefab is loaded once and shared by every sub-panel the loop creates.
        Object subPanelResource = ResourcesManager.Load("UI/Component/SevenDaySubPanel", typeof(GameObject));

        //记录最小未领取奖励的index
        m_minNotGetRewardIndex = int.MaxValue;
        // Counts templates whose status is Rewarded, meaning already claimed. It is compared with
        // the template count to tell whether every day is done.
        int readyGetNum = 0;
        //创建七个子界面用来显示
        foreach (var missionTemplate in m_allLoginMissionTemplates)
        {
            SevenDaySubPanel panel = new SevenDaySubPanel();
            //用对应状态的item显示
            NetMessageCommon.MissionInfo missionInfo = missionInfos.Find(p => p.MissionTemplateId == missionTemplate.Id);
            // A template with no MissionInfo skips both setters, so its panel keeps whatever state
            // SevenDaySubPanel starts with.
            if (missionInfo != null)
            {
                panel.setShowCheck(false);
                panel.setCanGetReward(false);
                // The status checks are separate ifs, but a status can match only one of them, so
                // a panel shows a check or is claimable, never both.
                if (missionInfo.MissionStatusType == MissionStatusType.Rewarded)
                {
                    panel.setShowCheck(true);
                    readyGetNum++;
                }                
                if (missionInfo.MissionStatusType == MissionStatusType.Completed)
                {
                    panel.setCanGetReward(true);
                    if (m_minNotGetRewardIndex > missionTemplate.GroupIndex)
                    {
                        m_minNotGetRewardIndex = missionTemplate.GroupIndex;
                    }
                }
            }
            // Panels are tracked in m_DayPanelList so that ClearAll can destroy them before the
            // next redraw. Without that, each refresh would add seven more.
            panel.Create(m_DayLoginPanelList, subPanelResource, missionTemplate.GroupIndex, onDayPanelClicked, missionTemplate.Id);
            m_DayPanelList.Add(panel);
        }

        //处理7天奖励
        m_GetAwardBtn.SetActive(false);
        m_GetAwardBtn_Disable.SetActive(false);
        // All three controls are hidden first so that each branch below only turns on what it
        // needs. A state from the last redraw cannot leak through.
        m_Award_Content.SetActive(false);
        //如果七个节点都已经被领取了，那么
        if (readyGetNum == m_allLoginMissionTemplates.Count)
        {
            m_Award_Content.SetActive(true);
            m_Award_Content.GetComponent<Text>().text = GameUtil.GetLocalString("All7DayGuideRewardGot");
            m_GetAwardBtn.SetActive(false);
            m_GetAwardBtn_Disable.SetActive(false);
        }
        else //有任务没有被领取
        {
            // int.MaxValue here means no day is in the Completed state. The text and both buttons
            // then stay hidden.
            if (m_minNotGetRewardIndex == int.MaxValue)
            {
                //如果没有一个奖励
            }
            else
            {
                //找到排序随着七天未领取的奖励
                Mission_Mission finalMission = m_allLoginMissionTemplates.Find(p => p.TriggerConditionCount == m_minNotGetRewardIndex);
                if (finalMission != null)
                {
                    List<ItemInfo> dropInfoList = DropTemplateUtil.GetMaybeDropItemInfos(finalMission.DropPoolId);
                    m_Award_Content.SetActive(true);
                    // The prompt is filled with the day index and the pile count of the first item
                    // that the day's drop pool may give.
                    m_Award_Content.GetComponent<Text>().text = string.Format(GameLogic.GameLocalString.getStringWithoutFormat("Activity_7DayLogin_GetRewardPrompt"), m_minNotGetRewardIndex, dropInfoList[0].PileCount);
                    m_GetAwardBtn.SetActive(true);
                    m_GetAwardBtn_Disable.SetActive(false);
                }
                else
                {
                    m_Award_Content.GetComponent<Text>().text = "七登的任务数量应该是7个，请修改excel文件。小林，如果看到这个就不对。这是老代码里面的，莫名其妙";
                }
            }
        }
    }

    /// <summary>
    /// Maps Gold to "goldicon" and Food to "foodicon". Any other key gives an empty string.
    /// </summary>
    string getMoneyIconId(PlayerAttributeKey key)
    {
        string name = string.Empty;
        switch (key)
        {
        case PlayerAttributeKey.Gold:
            {
                name = "goldicon";
            }
            break;

        case PlayerAttributeKey.Food:
            {
                name = "foodicon";
            }
            break;

        default:
            {
                name = string.Empty;
            }
            break;
        }

        return name;
    }

    /// <summary>
    /// Uses only the first template with activity type 1 and action OfficePayed. It lists that
    /// template's possible drops and sets the countdown text and the single visible action button
    /// from the account's status for it.
    /// </summary>
    void showFirstChargeDetail()
    {
        List<Mission_Mission> missionTemplates = LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        // 意思是首充活动：活动类型为引导活动，完成条件为充值
        missionTemplates = missionTemplates.FindAll(p => (p.MissionActivityType == 1 && p.ActionRecordKey == (uint)MissionActionType.OfficePayed));
        //需要加载与此相关的数据
        if (missionTemplates.Count == 0)
        {
            // Returns before the drop anchor is cleared, so earlier item panels stay on screen.
            GameUtil.showPromptForSystemMessage("The first charge is not configured correctly！", true);
            return;
        }

        List<MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos;

        // Old item panels are destroyed first, because this method runs on every refresh of tab 1
        // and would otherwise stack duplicates under the anchor.
        GameUtil.DestoryAllChildren(m_DropItemsAnchorOfFirstCharge);
        Mission_Mission finalMission = missionTemplates[0];
        List<ItemInfo> dropInfoList = DropTemplateUtil.GetMaybeDropItemInfos(finalMission.DropPoolId);
        Object subPanelResource = ResourcesManager.Load("UI/Component/ItemPanel", typeof(GameObject));
        //消费者提供给下层的奖励
        foreach (var dropInfo in dropInfoList)
        {
            ItemPanel panel = new ItemPanel();
            panel.Create(m_DropItemsAnchorOfFirstCharge, subPanelResource, 0, null, dropInfo);
        }

        //此玩家拥有的该任务记录
        missionInfos = missionInfos.FindAll(p => p.MissionTemplateId == finalMission.Id);
        // Only the first record for the template is read. With none, the countdown and buttons
        // keep their previous state and an error is logged.
        if (missionInfos.Count > 0)
        {
            NetMessageCommon.MissionInfo info = missionInfos[0];
            // Time left runs from now to the next natural period boundary after the mission's start time.
            // FixedTime missions show no limit.
            if (finalMission.ResetPeriodType != (int)PeriodType.FixedTime)
            {
                DateTime resetTime = info.StartTime.StringToDateTime().GetNextNaturePeriodTime((PeriodType)finalMission.ResetPeriodType);
                TimeSpan remainTime = resetTime - TimeUtil.NowDateTime();

                // Example: 1 day 5 hours left gives "剩1天5小时". 2 days 0 hours gives "剩2天". 0 days 0
                // hours 42 minutes is replaced below by "剩42分".
                string remainInfo = "剩";
                if (remainTime.Days > 0)
                    remainInfo += remainTime.Days + "天";
                if (remainTime.Hours > 0)
                    remainInfo += remainTime.Hours + "小时";

                // Minutes are only shown when less than an hour remains. Otherwise the day and
                // hour parts are kept.
                if (remainTime.Hours == 0 && remainTime.Days == 0)
                    remainInfo = "剩" + remainTime.Minutes + "分";

                m_Remain_Time.GetComponent<Text>().text = remainInfo;

            }
            else
            {
                m_Remain_Time.GetComponent<Text>().text = "无期限";
            }

            // Completed means the charge is done and the reward is unclaimed, so only the claim
            // button shows. NoDone shows the charge button that leads to the shop.
            if (info.MissionStatusType == MissionStatusType.Completed)
            {
                m_Charge_GetAward_Btn.SetActive(true);
                m_Charge_GetAward_Btn_Disable.SetActive(false);
                m_Charg_btn.SetActive(false);
            }
            else if (info.MissionStatusType == MissionStatusType.NoDone)
            {
                m_Charge_GetAward_Btn.SetActive(false);
                m_Charge_GetAward_Btn_Disable.SetActive(false);
                m_Charg_btn.SetActive(true);
            }
            else
            {
                // Every other status is treated as already claimed. The disabled claim button only
                // explains that a second claim is not possible.
                m_Charge_GetAward_Btn.SetActive(false);
                m_Charge_GetAward_Btn_Disable.SetActive(true);
                m_Charg_btn.SetActive(false);
            }
        }
        else
        {
            LogUtil.Error("The mission data not exsit in db");
        }
    }

    /// <summary>
    /// Keeps only the account missions whose template IsActivityByTime accepts, in the account
    /// list's order. Setting ItemCount to that count and forcing a refresh makes the rows match the
    /// list exactly.
    /// </summary>
    void ShowTimeActivity()
    {
        DateTime now = TimeUtil.NowDateTime();
        List<MissionInfo> allMissionInfos = GameUtil.getAccountDataModule().MissionInfos;
        m_timeActivtiyMissionInfos.Clear();
        foreach (var missionInfo in allMissionInfos)
        {
            var missionTemplate = LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(missionInfo.MissionTemplateId);
            // The template is looked up by each MissionInfo's template id, so the list holds
            // account records and not templates.
            if (MissionTemplateUtil.IsActivityByTime(missionTemplate))
            {
                m_timeActivtiyMissionInfos.Add(missionInfo);
            }
        }
        m_scrollGroupList.ItemCount = m_timeActivtiyMissionInfos.Count;
        m_scrollGroupList.forceRefreshAll();
    }

    #region Activity ItemList

    //创建活动节点
    protected void OnCreateListItem(GameObject rootGameObject, out object userData)
    {
        // A new item panel is built around the row object ScrollList supplies and stored as the
        // row's userData, which OnRefreshListItem gets back when the row is reused.
        TimeActivityItemPanel timeActivityItemPanel = new TimeActivityItemPanel();
        timeActivityItemPanel.CreateWithInstantiated(m_listContentObject, rootGameObject, 0, OnTimeActivityItemClicked, null);
        timeActivityItemPanel.SetButtonClick(OnTimeActivityItemGetRewardButtonClicked);
        userData = timeActivityItemPanel;
    }

    //对当前点击的节点的数据刷新显示
    protected void OnRefreshListItem(ScrollList.ListItem listItem)
    {
        TimeActivityItemPanel timeActivityItemPanel = listItem.UserData as TimeActivityItemPanel;
        // Reused rows get the current index, and their data comes from m_timeActivtiyMissionInfos
        // at that index. ItemCount was set from the same list, so the index is within range.
        timeActivityItemPanel.Index = listItem.Index;
        timeActivityItemPanel.SetData(m_timeActivtiyMissionInfos[listItem.Index]);
    }

    public void OnTimeActivityItemClicked(int index, object data)
    {
    }

    public void OnTimeActivityItemGetRewardButtonClicked(int index, object data)
    {
        // Reads the same list by index, so a click sends the template id of the record that row
        // was last bound to.
        MissionInfo missionInfo = m_timeActivtiyMissionInfos[index];
        GameUtil.getAccountDataModule().SendGetMissionReward(missionInfo.MissionTemplateId);
    }

    #endregion

    /// <summary>
    /// Destroys the day panels and then sets every group and tab highlight for the selected index.
    /// Only index 0 creates day panels again. Index 3 turns on just the mission tab highlight,
    /// because its content is a separate pushed module.
    /// </summary>
    public override void OnRefresh()
    {
        ClearAll();
        if (m_TabMenu_SelectIndex == 0)
        {
            m_7LoginDetailGroup.SetActive(true);
            m_Tab_7_login_BackImg.SetActive(true);

            m_FirstChargeDetailGroup.SetActive(false);
            m_Tab_FirstCharge_BackImg.SetActive(false);

            m_TimeActivityDetailGroup.SetActive(false);
            m_Tab_TimeActivity_BackImg.SetActive(false);

            m_Tab_Missionbtn_BackImg.SetActive(false);

            //显示前七天登陆显示奖励
            show7LoginPanel();
        }
        else if (m_TabMenu_SelectIndex == 1)
        {
            m_7LoginDetailGroup.SetActive(false);
            m_Tab_7_login_BackImg.SetActive(false);

            m_FirstChargeDetailGroup.SetActive(true);
            m_Tab_FirstCharge_BackImg.SetActive(true);

            m_TimeActivityDetailGroup.SetActive(false);
            m_Tab_TimeActivity_BackImg.SetActive(false);
            
            m_Tab_Missionbtn_BackImg.SetActive(false);
            //显示首次充值闲置
            showFirstChargeDetail();
        }
        else if (m_TabMenu_SelectIndex == 2)
        {
            m_7LoginDetailGroup.SetActive(false);
            m_Tab_7_login_BackImg.SetActive(false);

            m_FirstChargeDetailGroup.SetActive(false);
            m_Tab_FirstCharge_BackImg.SetActive(false);

            m_TimeActivityDetailGroup.SetActive(true);
            m_Tab_TimeActivity_BackImg.SetActive(true);
            m_Tab_Missionbtn_BackImg.SetActive(false);

            //显示时间活动
            ShowTimeActivity();
        }
        else if (m_TabMenu_SelectIndex == 3)
        {
            m_7LoginDetailGroup.SetActive(false);
            m_Tab_7_login_BackImg.SetActive(false);

            m_FirstChargeDetailGroup.SetActive(false);
            m_Tab_FirstCharge_BackImg.SetActive(false);

            m_TimeActivityDetailGroup.SetActive(false);
            m_Tab_TimeActivity_BackImg.SetActive(false);

            m_Tab_Missionbtn_BackImg.SetActive(true);
        }
        //审核屏蔽任务按钮  

        VersionConfig config = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        // Runs after the tab branches and hides the mission tab button when the config matched for
        // GameVersion.Version returns true from its flag method. Nothing in this module shows the
        // button again.
        if (config != null && config.GetLowKeyForYingyongbao())
        {
            m_Missionbtn.SetActive(false);
        }
    }

    /// <summary>
    /// Only the seven-day sub-panels are destroyed here. First-charge items are cleared by
    /// showFirstChargeDetail, and list rows belong to ScrollList.
    /// </summary>
    public override void ClearAll()
    {
        foreach (var panel in m_DayPanelList)
        {
            panel.Destory();
        }

        m_DayPanelList.Clear();
    }

    public void onDayPanelClicked(int index, object data)
    {
    }

    public void onTabBtn1Click()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        m_TabMenu_SelectIndex = 0;

        // Tabs 0 to 2 close the mission panel if tab 3 opened it, so it does not stay stacked over
        // the activity content.
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.MissionPanel))
        {
            Singleton<ViewModuleManager>.getSingleton().CloseAndPopViewModuleOnlyOne();
        }

        Refresh();
    }

    public void onTabBtn2Click()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        m_TabMenu_SelectIndex = 1;

        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.MissionPanel))
        {
            Singleton<ViewModuleManager>.getSingleton().CloseAndPopViewModuleOnlyOne();
        }
 
        Refresh();
    }

    public void onTabBtn3Click()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        m_TabMenu_SelectIndex = 2;

        if(Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.MissionPanel))
        {
            Singleton<ViewModuleManager>.getSingleton().CloseAndPopViewModuleOnlyOne();
        }
        
        Refresh();
    }

    public void onTabBtn4Click()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        m_TabMenu_SelectIndex = 3;
        // The mission panel is pushed as its own module. This panel then only highlights tab 3.
        Singleton<ViewModuleManager>.getSingleton().OpenAndPushViewModule(ViewModuleName.MissionPanel);
        Refresh();
    }


    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }

    #region 7Login
    /// <summary>
    /// m_minNotGetRewardIndex comes from the last show7LoginPanel run. int.MaxValue means no
    /// completed day, so nothing is sent and the button stays enabled.
    /// </summary>
    public void onGetAwardBtnClick()
    {
        if(m_minNotGetRewardIndex == int.MaxValue)
        {
            return;
        }

        GameUtil.PlaySound("UI/U02_anniu");
        //MissionActivityType 活动类型，1.免费播种引导
        //GroupId 任务组ID
        //找到前七天模板数据
        List<Mission_Mission> missionTemplates = LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        // The template is picked by action type CultivateSeeds and a TriggerConditionCount equal
        // to the earliest claimable GroupIndex. It is not picked by GroupId as in show7LoginPanel.
        missionTemplates = missionTemplates.FindAll(p => (p.MissionActivityType == 1 && p.ActionRecordKey == (uint)MissionActionType.CultivateSeeds));
        //找到排序随着七天未领取的奖励
        Mission_Mission finalMission = missionTemplates.Find(p => p.TriggerConditionCount == m_minNotGetRewardIndex);
        if (finalMission != null)
        {
            GameUtil.getAccountDataModule().SendGetMissionReward(finalMission.Id);
        }

        // Disabled until the WCGetMissionReward reply comes back, which blocks duplicate sends.
        // This also happens when no template matched.
        GameUtil.setButtonEnable(m_GetAwardBtn.GetComponent<Button>(), false);
    }

    public void onGetAwardBtnDisablenClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        //MissionActivityType 活动类型，1.免费播种引导
        //GroupId 任务组ID
        //找到前七天模板数据
        List<Mission_Mission> missionTemplates = LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        // Looks at the template whose TriggerConditionCount equals the number of login templates,
        // so m_allLoginMissionTemplates must already be filled by show7LoginPanel.
        missionTemplates = missionTemplates.FindAll(p => (p.MissionActivityType == 1 && p.ActionRecordKey == (uint)MissionActionType.CultivateSeeds));
        // 所有任务完成情况
        List<MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos;
        //真正任务是序号和任务模板数量一样的任务而并非序号相同
        Mission_Mission finalMission = missionTemplates.Find(p => p.TriggerConditionCount == m_allLoginMissionTemplates.Count);
        // The prompt chosen below depends on this record's status: NoDone means not completed yet,
        // and any other status is reported as already claimed.
        MissionInfo info = missionInfos.Find(p => p.MissionTemplateId == finalMission.Id);
        StringTF st = new StringTF();

        //如果是未完成的任务
        if (info.MissionStatusType == MissionStatusType.NoDone)
        {
            st.stringId = "MissionIsNotComplete";
        }
        else
        {
            //其他任务状态都是除了是Done外都是领取后状态，所以结论是领取过
            st.stringId = "CanNotGetRewardTwice";
        }
        // After the prompt the panel is redrawn, so the buttons follow current account data.
        GameUtil.showPrompt(st);
        Refresh();
    }
    #endregion
    public void onChargeBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // Pops the top view module and then opens the shop, so the shop takes this panel's place
        // on the stack.
        Singleton<ViewModuleManager>.getSingleton().CloseAndPopViewModuleOnlyOne();
        Singleton<ViewModuleManager>.getSingleton().OpenAndPushViewModule(ViewModuleName.ShopViewModule);
    }

    public void onChargeGetAwardBtn()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        //找到相应模板
        List<Mission_Mission> missionTemplates = LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        missionTemplates = missionTemplates.FindAll(p => (p.MissionActivityType == 1 && p.ActionRecordKey == (uint)MissionActionType.OfficePayed));

        // Same template choice as showFirstChargeDetail: the first OfficePayed template of
        // activity type 1. The reply arrives as WCGetMissionReward and triggers the redraw.
        if (missionTemplates.Count > 0)
        {
            Mission_Mission finalMission = missionTemplates[0];
            GameUtil.getAccountDataModule().SendGetMissionReward(finalMission.Id);
        }
    }

    public void onChargeGetAwardBtnDisable()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        NetMessageCommon.StringTF st = new NetMessageCommon.StringTF();
        st.stringId = "CanNotGetRewardTwice";
        GameUtil.showPrompt(st);
        // The redraw resets the first-charge buttons to the account's current status.
        Refresh();
    }

    public void onButtonShowNoOpen()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.GetString("NoOpen"), true);
    }
    //前7天登陆的界面
    private GameObject m_Tab_7_login_BackImg;
    private GameObject m_Tab_7_LoginBtn;

    //首次充值界面
    private GameObject m_Tab_FirstCharge_BackImg;
    private GameObject m_Tab_FirstChargeBtn;

    //任务界面
    private GameObject m_Tab_Missionbtn_BackImg;
    private GameObject m_Missionbtn;

    //限时活动界面
    private GameObject m_Tab_TimeActivity_BackImg;
    private GameObject m_Tab_TimeActivityBtn;

    //分别是七天登录界面和首冲界面内容
    private GameObject m_7LoginDetailGroup;
    private GameObject m_DayLoginPanelList;
    
    //7天登陆界面的
    private GameObject m_Award_Content;
    //领取按钮
    private GameObject m_GetAwardBtn;
    //不可领取的按钮（按下会提示不能领取内容）
    private GameObject m_GetAwardBtn_Disable;    

    //首充界面变量
    private GameObject m_FirstChargeDetailGroup;
    private GameObject m_Remain_Time;
    private GameObject m_Charg_btn;
    private GameObject m_Charge_GetAward_Btn;
    private GameObject m_Charge_GetAward_Btn_Disable;
    private GameObject m_DropItemsAnchorOfFirstCharge;

    //限时活动界面变量
    private GameObject m_TimeActivityDetailGroup;
    /// <summary>
    /// These list references are nulled in OnClose and set only in OnCreate.
    /// </summary>
    protected GameObject m_scrollGroupListObject = null;
    protected ScrollList m_scrollGroupList = null;
    protected GameObject m_listContentObject = null;
    protected GameObject m_CompleteBtn = null;

    /// <summary>
    /// Holds the GroupIndex-sorted login templates from the last show7LoginPanel run.
    /// onGetAwardBtnDisablenClick reads its Count.
    /// </summary>
    private List<Mission_Mission> m_allLoginMissionTemplates;

    //页面类型
    private int m_TabMenu_SelectIndex;

    readonly int MAX_CARD_PER_PAGE = 12;

    /// <summary>
    /// Owned sub-panels of the login tab. They are destroyed and the list emptied in ClearAll.
    /// </summary>
    List<SevenDaySubPanel> m_DayPanelList = new List<SevenDaySubPanel>();
    /// <summary>
    /// Backs the time-activity rows. Row index n shows element n, and the reward click reads the
    /// same element.
    /// </summary>
    List<MissionInfo> m_timeActivtiyMissionInfos = new List<MissionInfo>();

    //最小未领取奖励的节点
    int m_minNotGetRewardIndex = int.MaxValue;
}

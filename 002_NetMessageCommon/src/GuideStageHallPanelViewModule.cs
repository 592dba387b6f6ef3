/*
 * Shows the guide-stage hall as a list of stage buttons, and lets the player pick a stage and
 * start a match on it. OnCreate instantiates the prefab and caches its named children, and OnOpen
 * and OnRefresh rebuild one StageRoomButton per enabled guide stage that has runtime info, also
 * filling a reward label per slot index. A selection made of ProxyenableEnter and ProxyConfigId is
 * shared state with three writers: the auto-selected next stage, the all-stages-completed branch
 * and a button click. onButtonPlayGo reads it to show a locked prompt or send a match request.
 * OnCreate must run before any refresh, because OnClose nulls every cached child.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideStageHallPanelViewModule : ViewModule
{
    //  以下每一次打开都会刷新
    private Dictionary<string, GameObject> allCtrls;
    /// <summary>
    /// Whether the selected stage may be entered; onButtonPlayGo reads it, and while it is false
    /// Play only shows the locked prompt.
    /// </summary>
    private bool ProxyenableEnter = false;
    /// <summary>
    /// Selected stage id; refresh stores a FindGameConfigId result, a click stores the raw
    /// gameConfigId, and onButtonPlayGo passes either through FindGameConfigId again.
    /// </summary>
    private int  ProxyConfigId;

    //  以下的物件嵌在预置体中
    private GameObject m_GuideStagePanel;
    private GameObject m_StageButtonHolder;
    private GameObject m_StageListLeftArrow;
    private GameObject m_StageListRightArrow;
    private GameObject m_PlayGo;


    /// <summary>
    /// Page size for CalucateMaxStagePage, so 7 stages give ceil(7/6) = 2 pages.
    /// </summary>
    private readonly int MAX_STAGE_PER_PAGE = 6;

    //  数据
    //  用于限制当前第几页、最大显示几页；每次打开都会刷新一次数据。
    private int m_curStagePage = 1;
    /// <summary>
    /// Stays -1 until CalucateMaxStagePage runs; onButtonNext clamps the current page to this
    /// value.
    /// </summary>
    private int m_maxStagePage = -1;

    //  每次生成或刷新时，更新的数据
    private List<ViewModules.ViewCommon.StageRoomButton> m_stageBtnItemList = new List<ViewModules.ViewCommon.StageRoomButton>();

    //  ViewModules基类中要求实现的接口 =========================================================

    public GuideStageHallPanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        //  只是用于标记这个ViewModule的名字，没有其他多余作用。
        return ViewModuleName.GuideStageHallPanelViewModule;
    }

    //  事件订阅，同一对象不可重复订阅
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        //  订阅一个事件
        eventSystem.subscribeEvent(GameEvent.OnCloseGuideHallPanel, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        // Only OnCloseGuideHallPanel is handled; any other event id falls through with no effect.
        switch (eventObject.m_eventId)
        {
            case GameEvent.OnCloseGuideHallPanel:
                // Closing the guide hall is done by switching the app state to InGameState, not by
                // closing this view directly.
                Singleton<FiveGameApp>.getSingleton().StateManager.ActiveState(StateName.InGameState);
                break;
        }
    }

    //  创建界面: 在Canvas下创建ViewModule及它的子物件。
    public override GameObject OnCreate()
    {
        //  实例化预置体
        Object panelPrefab = ResourcesManager.Load("UI/GuideStageHallPanel", typeof(GameObject));
        GameObject panelRoot = (GameObject)Instantiate(panelPrefab);

        //  初始化子物件类成员变量
        allCtrls = ViewTools.collectAllGameObjects(panelRoot);
        // Dictionary lookups by exact child name, which throw KeyNotFoundException if the prefab
        // lacks that child.
        m_GuideStagePanel = allCtrls["PG_GuideStagePanel"];
        m_StageButtonHolder = allCtrls["PG_StageButtonHolder"];
        m_PlayGo = allCtrls["PG_Play"];

        //  订阅按钮事件委托
        ViewTools.subscribeButtonEvent(m_PlayGo, onButtonPlayGo);

        return panelRoot;
    }

    //  打开时，如果是之前创建的reuse物件被打开的，
    //  就把当前的状态和数据刷新下，不然新打开什么也没刷新，还显示的上次关闭时的状态。
    public override void OnOpen()
    {
        // A reused panel would otherwise keep the stages and selection from when it was last
        // closed.
        Refresh();
    }

    //  关闭时，记得重置状态
    public override void OnClose()
    {
        // After this, allCtrls and the holders are null, so refresh or highlight calls fail until
        // OnCreate runs again.
        allCtrls = null;
        m_GuideStagePanel = null;
        m_StageButtonHolder = null;
        m_PlayGo = null;
        ClearAll();
    }

    //  有些关闭时才需要做的清理操作。对应OnCleanRes()
    //  OnClose后打开其他界面后，为释放内存要清理无用的UI资源。
    public override void ClearAll()
    {
        // Each button item is released through its own Destory before the list forgets it.
        foreach (var item in m_stageBtnItemList)
        {
            item.Destory();
        }
        m_stageBtnItemList.Clear();
    }

    //  刷新界面
    public override void OnRefresh()
    {
        //  顶部状态栏 
        var topBarViewMod =
            Singleton<ViewModuleManager>.getSingleton().getViewModule<TopBarOfHallViewModule>(ViewModuleName.TopBarOfHallViewModule);
        // The hall top bar is refreshed together with the stage list so both show the same data.
        topBarViewMod.Refresh();
        
       // Old buttons under the holder are removed first; without this, each refresh would add a
       // second set of buttons.
       GameUtil.DestoryAllChildren(m_StageButtonHolder);
        

        RefreshNewerTypeRoomButtons();
    }

    private void CalucateMaxStagePage(int cardCount)
    {
        // The float cast avoids integer division, so 7 / 6 gives 1.17 and rounds up to 2; a count
        // of 0 gives 0, which is then raised to the minimum of 1.
        m_maxStagePage = (int)System.Math.Ceiling((float)cardCount / MAX_STAGE_PER_PAGE);
        if (m_maxStagePage < 1)
        {
            m_maxStagePage = 1;
        }
    }

    public void RefreshNewerTypeRoomButtons()
    {

        // Only empties the list; unlike ClearAll it does not call Destory on the previous items.
        m_stageBtnItemList.Clear();
        
        m_GuideStagePanel.SetActive(true);
        
        //  需要显示这么多个房间按钮

        Object roomButtonPrefab = ResourcesManager.Load("UI/Component/StageRoomButton", typeof(GameObject));
        var hallDataModule = GameUtil.getHallDataModule();

        var gameConfigRunTimeInfos = hallDataModule.GameConfigRunTimeInfos;
        var stageCanEnters = hallDataModule.GuideStageCanEnters;
        
        var enableGameConfigs = hallDataModule.GuideStageEnabled;
        // With no enabled stages, no button is built and the current selection is left as it was.
        if (enableGameConfigs.Count > 0)
        {
            //  我的场局状态
            int startIndex = (m_curStagePage - 1) * MAX_STAGE_PER_PAGE;
            // The loop index i is also the slot index that SetFirstComplateReward and
            // CheckCurrentStatus map to fixed named controls 0 to 6.
            for (int i = 0; i < enableGameConfigs.Count; i++)
            {
                var gameConfig = enableGameConfigs[i];
                string FirstCompleteRewardText;
                {
                    int gold = gameConfig.FirstCompleteReward;
                    FirstCompleteRewardText = gold.ToString();
                }
                // The reward label is set even when no runtime info matches this stage and no
                // button is built for it.
                SetFirstComplateReward(i, FirstCompleteRewardText);
                // Linear search for the runtime entry with the same id; a null result means this
                // stage gets no button.
                var myGameConfigInfo = gameConfigRunTimeInfos.Find(delegate(NetMessageCommon.GameConfigRunTimeInfo p)
                {
                    return p.gameConfigId == gameConfig.Id;
                });
                if (myGameConfigInfo != null)
                {
                    {
                        var roomBtnItem = new ViewModules.ViewCommon.StageRoomButton();
                        // The last entry of GuideStageCanEnters counts as the furthest stage. If
                        // this stage is that entry and has zero completions, it is marked next and
                        // auto-selected. For example, with can-enter ids [1, 2] and id 2 at count
                        // 0, the stage with Id 2 is selected and highlighted.
                        if (stageCanEnters.Count > 0 && gameConfig.Id == stageCanEnters[stageCanEnters.Count - 1].gameConfigId &&
                            stageCanEnters[stageCanEnters.Count - 1].gameCompletedCount <= 0)
                        {
                            roomBtnItem.setNextCanEnter(true);
                            ProxyenableEnter = myGameConfigInfo.enableEnter;
                            ProxyConfigId = hallDataModule.FindGameConfigId(gameConfig.Id);
                            CheckCurrentStatus(i);

                        }
                        else
                        {
                            roomBtnItem.setNextCanEnter(false);
                            
                        }

                        // The locked or unlocked look comes only from enableEnter, separately from
                        // the next-stage flag.
                        roomBtnItem.setStageStatus(myGameConfigInfo.enableEnter);
                        // Index i and the runtime info are handed to the button and come back as
                        // (index, data) in OnGuideStageRoomClick.
                        roomBtnItem.Create(m_StageButtonHolder, roomButtonPrefab, i, OnGuideStageRoomClick, myGameConfigInfo);
                        m_stageBtnItemList.Add(roomBtnItem);
                    }
                }
            }

            // Runs after the loop, so it replaces any selection made there. When there are at
            // least as many can-enter entries as enabled stages and the last one has been
            // completed, the last enabled stage is selected and the completed tips open. With 7
            // stages, 7 entries and a last count of 1, index 6 is selected.
            if (stageCanEnters.Count >= enableGameConfigs.Count && stageCanEnters[stageCanEnters.Count - 1].gameCompletedCount >= 1)
            {
                ProxyenableEnter = true;
                ProxyConfigId = hallDataModule.FindGameConfigId(enableGameConfigs[enableGameConfigs.Count - 1].Id);
                CheckCurrentStatus(enableGameConfigs.Count - 1);
                ShowCompletedTipsPanel();
            }


        }
    }

    public void SetFirstComplateReward(int index,string FirstCompleteReward)
    {
        // Indices above 6 set no label.
        switch (index)
        {
            case 0:
                allCtrls["PG_ShuReward"].GetComponent<Text>().text = FirstCompleteReward;
                break;
            case 1:
                allCtrls["PG_WeiReward"].GetComponent<Text>().text = FirstCompleteReward;
                break;
             case 2:
                allCtrls["PG_WuReward"].GetComponent<Text>().text = FirstCompleteReward;
                break;
             case 3:
                allCtrls["PG_AnyReward"].GetComponent<Text>().text = FirstCompleteReward;
                break;
             case 4:
                allCtrls["PG_YiReward"].GetComponent<Text>().text = FirstCompleteReward;
                break;
             case 5:
                allCtrls["PG_HouReward"].GetComponent<Text>().text = FirstCompleteReward;
                break;
             case 6:
                allCtrls["PG_SiReward"].GetComponent<Text>().text = FirstCompleteReward;
                break;

        }
    }
    
    public void RefreshShowPicture() 
    {
        // Every show/clicked pair is hidden so CheckCurrentStatus can then show exactly one pair.
        allCtrls["PG_ShowShu"].SetActive(false);
        allCtrls["PG_ShuClicked"].SetActive(false);
        allCtrls["PG_ShowWei"].SetActive(false);
        allCtrls["PG_WeiClicked"].SetActive(false);
        allCtrls["PG_ShowWu"].SetActive(false);
        allCtrls["PG_WuClicked"].SetActive(false);
        allCtrls["PG_ShowAny"].SetActive(false);
        allCtrls["PG_AnyClicked"].SetActive(false);
        allCtrls["PG_ShowYiguzuoqi"].SetActive(false);
        allCtrls["PG_YiClicked"].SetActive(false);
        allCtrls["PG_ShowHoufazhiren"].SetActive(false);
        allCtrls["PG_HouClicked"].SetActive(false);
        allCtrls["PG_ShowPrivateCard"].SetActive(false);
        allCtrls["PG_SiClicked"].SetActive(false);
    }



    public void onButtonPrevious()
    {
        // At page 1, the decrement is undone and the method returns without a refresh.
        --m_curStagePage;

        if (m_curStagePage < 1)
        {
            m_curStagePage = 1;
            return;
        }

        Refresh();
    }

    public void onButtonNext()
    {
        // Past the last page, the page is clamped back and no refresh happens.
        ++m_curStagePage;

        if (m_curStagePage > m_maxStagePage)
        {
            m_curStagePage = m_maxStagePage;
            return;
        }

        Refresh();
    }

    public void onButtonPlayGo()
    {

        // Locked stages only show a localized prompt, looked up by string id, and send no request.
        if (!ProxyenableEnter)
        {
            var _reason = new NetMessageCommon.StringTF();
             _reason.stringId = "TheStageIsLockedNow";
            GameUtil.showPrompt(_reason);
            return;
        }
        GameUtil.PlaySound("UI/xuanfangjian");

        // The selection is stored on the hall data module before SendMatchGame reads it back as
        // the id to match.
        GameUtil.getHallDataModule().CurSelectedGameConfigId = GameUtil.getHallDataModule().FindGameConfigId(ProxyConfigId);
        GameUtil.getHallDataModule().SendMatchGame(GameUtil.getHallDataModule().CurSelectedGameConfigId, -1);
    }

    public void OnGuideStageRoomClick(int index, object data)
    {
        // Data must be the GameConfigRunTimeInfo passed to Create; any other type throws
        // InvalidCastException.
        var myGameConfigInfo = (NetMessageCommon.GameConfigRunTimeInfo)data;

        ProxyenableEnter = myGameConfigInfo.enableEnter;
        ProxyConfigId = myGameConfigInfo.gameConfigId;
        CheckCurrentStatus(index);
        
    }
    
    /// <summary>
    /// An index outside 0 to 6 leaves every picture hidden after RefreshShowPicture.
    /// </summary>
    public void CheckCurrentStatus(int index)
    {
        RefreshShowPicture();
        switch (index)
        {
            case 0:
                allCtrls["PG_ShowShu"].SetActive(true);
                allCtrls["PG_ShuClicked"].SetActive(true);
                break;
            case 1:
                allCtrls["PG_ShowWei"].SetActive(true);
                allCtrls["PG_WeiClicked"].SetActive(true);
                break;
            case 2:
                allCtrls["PG_ShowWu"].SetActive(true);
                allCtrls["PG_WuClicked"].SetActive(true);
                break;
            case 3:
                allCtrls["PG_ShowAny"].SetActive(true);
                allCtrls["PG_AnyClicked"].SetActive(true);
                break;
            case 4:
                allCtrls["PG_ShowYiguzuoqi"].SetActive(true);
                allCtrls["PG_YiClicked"].SetActive(true);
                break;
            case 5:
                allCtrls["PG_ShowHoufazhiren"].SetActive(true);
                allCtrls["PG_HouClicked"].SetActive(true);
                break;
            case 6:
                allCtrls["PG_ShowPrivateCard"].SetActive(true);
                allCtrls["PG_SiClicked"].SetActive(true);
                break;
        }
    }


    public void OnButtonShowNoOpen()
    {
        GameUtil.PlaySound("UI/xuanfangjian");

        // Plays the click sound and shows the localized "NoOpen" system message; nothing else
        // changes.
        GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.GetString("NoOpen"));
    }

    public void ShowCompletedTipsPanel()
    {
        // Opens a separate view by name; this panel stays open.
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.CompletedTipsPanelViewModule);
    }
}

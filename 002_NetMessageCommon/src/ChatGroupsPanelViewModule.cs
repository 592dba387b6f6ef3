/*
 * Shows a slide-out list of chat groups with one row per entry in the chat data module's
 * ChatGroupInfos, in reverse order. The ScrollList builds rows through OnCreateListItem and fills
 * them through OnRefreshListItem. Clicking a row hands its group index to the records panel and
 * opens it. The panel is slid in and out with the hide button and, on desktop, the Tab key. Update
 * also makes the whole module invisible while a player-vs-player game is in GS_Play and visible
 * again otherwise. Group info is loaded on first open or show, and REFRESH_ChatGroupInfo or event
 * 5009 rebuild the list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GameLogic;
using DataContract;
using DataAccess;
using Framework;
using System.Collections.Generic;
using ViewModules.ViewCommon;

public class ChatGroupsPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;


    protected GameObject m_scrollGroupListObject;
    protected ScrollList m_scrollGroupList;

    private GameObject m_listContentObject;
    protected Text m_textObj;

    protected GameObject m_onTipsButtonObject;
    protected GameObject m_offTipsButtonObject;

    protected GameObject m_objButtonHide;
    protected Button m_buttonHide;
    protected Button m_buttonShow;

    /// <summary>
    /// True while the panel is slid out; the Tab handling in Update reads it to choose between
    /// OnButtonHide and OnButtonShow.
    /// </summary>
    bool m_isShow;
    /// <summary>
    /// Recomputed on each row refresh as the last index of ChatGroupInfos.
    /// </summary>
    protected int _Count;

    protected GameObject m_objMask;
    protected GameObject m_objPanelAnimationAnchor;

    RecommendItem m_relationShipRecommend;

    /// <summary>
    /// Set in Start, so it holds the last instance whose Start ran and is null before that.
    /// </summary>
    public static ChatGroupsPanelViewModule Instance;//方面其他脚本调用
	void Start()
	{
        Instance = this;
	}

    void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.OSXPlayer
            || Application.platform == RuntimePlatform.OSXEditor)
        {
            // Tab toggling applies only on the Windows and macOS players and editors, and only
            // while the module is visible.
            if (Singleton<ViewModuleManager>.getSingleton().isVisible(OnGetModuleName()) && Input.GetKeyUp(KeyCode.Tab))
            {
                if (m_isShow)
                {
                    OnButtonHide();
                }
                else
                {
                    OnButtonShow();
                }

            }
        }

        // During a player-vs-player game in GS_Play the panel is collapsed and the module made
        // invisible; otherwise it is made visible again in any frame it is not.
        if (GameUtil.getGameDataModule().GameType == NetMessageCommon.GameType.PlayerPlayer
            && GameUtil.getGameDataModule().Game != null
            && GameUtil.getGameDataModule().Game.CurGameStatus == NetMessageCommon.GameStatus.GS_Play)
        {
            if (Singleton<ViewModuleManager>.getSingleton().isVisible(OnGetModuleName()))
            {
                OnButtonHide();
                Singleton<ViewModuleManager>.getSingleton().setVisible(OnGetModuleName(), false);
            }

        }
        else
        {
            if (!Singleton<ViewModuleManager>.getSingleton().isVisible(OnGetModuleName()))
            {
                Singleton<ViewModuleManager>.getSingleton().setVisible(OnGetModuleName(), true);
            }

        }
    }
    
    public void onOpen()
    {
    }
    
    public void onClose()
    {
        m_panelRoot = null;
        m_textObj = null;
    }
    
    public override GameObject OnCreate()
    {
		m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/ChatGroupsPanel", typeof(GameObject), false)) as GameObject;
        Dictionary<string, GameObject> kidGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_scrollGroupListObject = kidGameObjects["PG_GroupList"];
        m_scrollGroupList = m_scrollGroupListObject.GetComponent<ScrollList>();
        m_scrollGroupList.OnCreateListItem = OnCreateListItem;
        m_scrollGroupList.OnRefreshListItem = OnRefreshListItem;
        m_listContentObject = kidGameObjects["PG_ListContent"];

        m_onTipsButtonObject = kidGameObjects["PG_OnTipsButton"];
        m_offTipsButtonObject = kidGameObjects["PG_OffTipsButton"];

        m_objButtonHide = kidGameObjects["PG_HideButton"];
        m_buttonHide = m_objButtonHide.GetComponent<Button>();
        // The panel starts collapsed, so the first Tab press shows it.
        m_isShow = false;

        m_objMask = kidGameObjects["PG_MaskPanel"];
        m_objPanelAnimationAnchor = kidGameObjects["PG_PanelAnimationAnchor"];

        m_relationShipRecommend = new RecommendItem(kidGameObjects["PG_Prompt_RelationShip"], RecommendType.RelationShip);

        ViewTools.subscribeButtonEvent(kidGameObjects["PG_HideButton"], OnButtonHide);

        ViewTools.subscribeButtonEvent(kidGameObjects["PG_RelationShipButton"], OnButtonRelationShip);

        ViewTools.subscribeButtonEvent(m_onTipsButtonObject, OnButtonOnTips);
        ViewTools.subscribeButtonEvent(m_offTipsButtonObject, OnButtonOffTips);

        // Started here, not in OnOpen, so it runs once per created panel; see RefreshTimer for
        // when it stops.
        StartCoroutine(RefreshTimer());


        return m_panelRoot;
    }
    
    public override void OnOpen()
    {
        // Opens collapsed, with the hide button, mask, list content and animation anchor all
        // switched off.
        m_objButtonHide.SetActive(false);
        m_objMask.SetActive(false);
        m_listContentObject.SetActive(false);
        // On first open the chat data module is asked to load group info, and the list then waits
        // for a subscribed event to call Refresh; once info is loaded, Refresh runs at once.
        if (!GameUtil.getChatDataModule().HasInitChatGroupInfo)
        {
            GameUtil.getChatDataModule().InitChatGroupInfo();
        }
        else
        {
            this.Refresh();
        }
       
        m_objPanelAnimationAnchor.SetActive(false);
    }
    
    public override void OnClose()
    {
        m_buttonHide = null;
        m_buttonShow = null;

        m_objButtonHide = null;
        
        m_scrollGroupListObject = null;
        m_scrollGroupList = null;
        m_listContentObject = null;

        m_onTipsButtonObject = null;
        m_offTipsButtonObject = null;
        m_objMask = null;
        m_objPanelAnimationAnchor = null;
        // CancelInvoke drops a pending SetPanelUnvisibleAfterHidAnimation call, which would
        // otherwise run against the cleared fields.
        m_relationShipRecommend.destory();
        m_relationShipRecommend = null;
        CancelInvoke();
    }
    public override string OnGetModuleName()
    {
        return ViewModuleName.ChatGroupsPanelViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(5009, this);
        eventSystem.subscribeEvent((int)GLEventConfigUtil.Id.REFRESH_ChatGroupInfo, this);
    }
    public override void OnHandleEvent(EventObject eventObject)
    {
        int id = eventObject.m_eventId;
        switch (id)
        {
            case (int)GLEventConfigUtil.Id.REFRESH_ChatGroupInfo:
                this.Refresh();
                break;
            case 5009:
                this.Refresh();
                break;
        }
    }
    public override void OnRefresh()
    {
        //显示一开始就存在的聊天分组信息

        m_scrollGroupList.ItemCount = GameUtil.getChatDataModule().ChatGroupInfos.Count;
        // Setting ItemCount and then forcing a full refresh rebuilds every visible row from the
        // current ChatGroupInfos, and the scroll content is reset to position 0.
        m_scrollGroupList.forceRefreshAll();
        m_scrollGroupList.setScrollContentPosition(0);

        OnRefreshTipsButton();
    }

    void OnRefreshTipsButton()
    {
        // This method always hides both tip buttons, whatever the current tip setting.
        m_onTipsButtonObject.SetActive(false);
        m_offTipsButtonObject.SetActive(false);

    }

    public override void ClearAll()
    {
    }
    //关闭按钮
    public void OnButtonClose()
    {
        CloseThisViewModule();
    }

    //打开钉子提示
    public void OnButtonOnTips()
    {
        GameUtil.PlaySound("UI/A14_shezhi1", false);
        // The setting is broadcast as SET_ChatGroupTipsUseful with a bool payload, which
        // ChatRecordTipsPanelViewModule stores as its on/off switch.
        GameUtil.DispatchEvent((int)GLEventConfigUtil.Id.SET_ChatGroupTipsUseful, true);
        OnRefreshTipsButton();
    }

    //关闭钉子提示
    public void OnButtonOffTips()
    {
        GameUtil.PlaySound("UI/A14_shezhi1", false);
        GameUtil.DispatchEvent((int)GLEventConfigUtil.Id.SET_ChatGroupTipsUseful, false);
        OnRefreshTipsButton();
    }





    protected void OnCreateListItem(GameObject rootGameObject, out object userData)
    {
        ChatGroupItemPanel chatGroupItemPanel = new ChatGroupItemPanel();

        // Passes the list content object, the row root, a starting index of 0 and
        // OnGroupItemClicked as the click callback; the real index is set in OnRefreshListItem.
        chatGroupItemPanel.CreateWithInstantiated
        (
           m_listContentObject,
            rootGameObject,
            0,  // 初始索引
            OnGroupItemClicked,
            null
        );
        // The content object is switched off after each row is created and switched back on once a
        // row has been filled.
        m_listContentObject.SetActive(false);
        userData = chatGroupItemPanel;
    }
    protected void OnRefreshListItem(ScrollList.ListItem listItem)
    {
        ChatGroupItemPanel chatGroupItemPanel = listItem.UserData as ChatGroupItemPanel;
        chatGroupItemPanel.Index = listItem.Index;
        // Rows show groups in reverse: with 5 groups _Count is 4, so row 0 shows ChatGroupInfos[4]
        // and row 4 shows ChatGroupInfos[0].
        _Count = GameUtil.getChatDataModule().ChatGroupInfos.Count - 1;
        chatGroupItemPanel.SetData(GameUtil.getChatDataModule().ChatGroupInfos[_Count - listItem.Index]);
        m_listContentObject.SetActive(true);
    }

    public void OnGroupItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/A14_shezhi1", false);
        NetMessageCommon.ChatGroupInfo chatGroupInfo = data as NetMessageCommon.ChatGroupInfo;
        
        // The clicked group's GroupIndex is set on the records module before that module is
        // opened.
        Singleton<ViewModuleManager>.getSingleton().getViewModule<ChatRecordsPanelViewModule>(ViewModuleName.ChatRecordsPanelViewModule).GroupIndex = chatGroupInfo.GroupIndex;
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ChatRecordsPanelViewModule);
        
    }

    public void OnButtonHide()
    {
        
        
        // Returns early once OnClose has cleared m_objMask, since Update can still call this
        // method.
        if(m_objMask == null)
        {
            return;
        }
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_objMask.SetActive(false);
        m_isShow = false;
        
        // Hiding the hide button and animation anchor is delayed by 0.01 seconds; Invoke finds the
        // method by its string name, so the string must match the method name.
        Invoke("SetPanelUnvisibleAfterHidAnimation", 0.01f);
    }
    public void OnButtonShow()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_objPanelAnimationAnchor.SetActive(true);
        m_objButtonHide.SetActive(true);
        m_objMask.SetActive(true);
        // Showing also starts the load of group info if it is still not loaded.
        if (!GameUtil.getChatDataModule().HasInitChatGroupInfo)
        {
            GameUtil.getChatDataModule().InitChatGroupInfo();
        }
        m_isShow = true;
        
    }
    public void OnButtonRelationShip()
    {
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RelationShipPanelViewModule);
    }

    void SetPanelUnvisibleAfterHidAnimation()
    {
         m_objButtonHide.SetActive(false);
        m_objPanelAnimationAnchor.SetActive(false);
    }
    IEnumerator RefreshTimer()
    {
        while (true)
        {
            // Every 0.1 seconds the list is redrawn. The loop ends for good the first time the
            // module is found invisible, and only OnCreate starts it, so once Update hides the
            // module during a game the timer stays stopped.
            yield return new WaitForSeconds(0.1f);
            if (!Singleton<ViewModuleManager>.getSingleton().isVisible(OnGetModuleName()))
            {
                break;
            }
            m_scrollGroupList.forceRefreshAll();

        }
    }
}

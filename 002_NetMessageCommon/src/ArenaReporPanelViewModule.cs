/*
 * Shows an arena's progress. Win and lose counts come from an ArenaInfo set by the caller, a row
 * of reward item panels appears while settlement is in progress, and the abort and play buttons
 * are visible only while the arena status is Doing. SetArenaInfo must run before the view opens,
 * and SetGCGameEnd must run before any refresh during settlement, because OnRefresh dereferences
 * both. A refresh happens on open and on event 3029. Abort asks for confirmation in a message box
 * and then sends an abort request for the config id; play sends a match request; both then close
 * the view. Closing during settlement also calls the settlement module's ShowNext.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using NetMessageCommon;
using LocalModels.Bean;
using GameLogic;
using CommonDll;
using XmlEntity;
using WindowAnimation;
using ViewModules.ViewCommon;
using Object = UnityEngine.Object;

/// <summary>
/// 比赛，战况界面
/// </summary>
public class ArenaReporPanelViewModule : ViewModule
{
	private GameObject m_objWinCountText														= null;										///< 胜场数文本
	private GameObject m_objLoseCountText														= null;										///< 负场数文本
	private GameObject m_objCloseButton															= null;										///< 关闭按钮
    private GameObject m_objAbortButton                                                         = null;                                        ///< 放弃按钮
    private GameObject m_objPlayButton                                                          = null;                                        ///< 比赛按钮
    private GameObject m_itemPanelListPanel                                                     = null;                                        ///< 展示物品列表面板

    /// <summary>
    /// Set by SetArenaInfo and read through the ArenaInfo property by every refresh and button
    /// handler.
    /// </summary>
    private ArenaInfo m_arenaInfo												                = null;

    private List<ItemInfo> m_itemInfos                                                          = null;

    /// <summary>
    /// Game-end message set by SetGCGameEnd. Its accumulated win reward items fill the item row
    /// during settlement.
    /// </summary>
    private WCGameEnd m_msgGCGameEnd                                                            = null;

    /// <summary>
    /// Item panels built by the last refresh. This list is cleared each time their objects are
    /// destroyed.
    /// </summary>
    private List<ItemPanel> m_itemPanelList                                                     = new List<ItemPanel>();

    public ArenaInfo ArenaInfo
    {
        get
        {
            return m_arenaInfo;
        }
        
    }

    public WCGameEnd MsgGCGameEnd
    {
        get
        {
            return m_msgGCGameEnd;
        }

    }


    /// <summary>
    /// 获取模块名称
    /// </summary>
    public override string OnGetModuleName()
	{
		return ViewModuleName.ArenaReporPanelViewModule;
	}
	
	/// <summary>
	/// 订阅感兴趣的事件
	/// </summary>
	public override void OnSubscribeEvents( EventSystem eventSystem )
	{
		eventSystem.subscribeEvent( EventIdType.EIT_ClickCloseCurrentWindow, this );
        eventSystem.subscribeEvent(3029, this);
    }
	
	/// <summary>
	/// 处理订阅的事件
	/// </summary>
	public override void OnHandleEvent( EventObject eventObject )
	{
		switch ( eventObject.m_eventId )
		{
		    case EventIdType.EIT_ClickCloseCurrentWindow:
			    {
				    CloseThisViewModule();
			    }
			    break;
            // This event only re-runs the refresh, so the counts and button visibility are redrawn
            // from the stored ArenaInfo.
            case 3029:
                {
                    Refresh();
                }
                break;
		}
	}

	/// <summary>
	/// 创建界面
	/// </summary>
	public override GameObject OnCreate()
	{
		Object objPrefab										= ResourcesManager.Load( "UI/ArenaReportPanel", typeof(GameObject) );
		GameObject view											= (GameObject)Object.Instantiate( objPrefab );
		Dictionary<string, GameObject> listObjectComponent		= ViewTools.collectAllGameObjects( view );

		m_objWinCountText										= listObjectComponent[ "PG_WinCountText" ];
		m_objLoseCountText										= listObjectComponent[ "PG_LoseCountText" ];
		m_objCloseButton										= listObjectComponent[ "PG_CloseButton" ];
        m_objAbortButton                                        = listObjectComponent["PG_AbortButton"];
        m_objPlayButton                                         = listObjectComponent["PG_PlayButton"];
        m_itemPanelListPanel                                    = listObjectComponent["PG_ItemPanelListPanel"];

		ViewTools.subscribeButtonEvent( m_objCloseButton, OnButtonClose, true );
        ViewTools.subscribeButtonEvent(m_objAbortButton, OnButtonAbort, true);
        ViewTools.subscribeButtonEvent(m_objPlayButton, OnButtonPlay, true);




        return view;
	}

	/// <summary>
	/// 打开界面
	/// </summary>
	public override void OnOpen ()
	{
		Refresh ();
	}

	/// <summary>
	/// 关闭界面
	/// </summary>
	public override void OnClose ()
	{
        // The references are dropped so that a later OnCreate assigns fresh ones. The item panel
        // list is emptied as well.
        m_objWinCountText = null;
        m_objLoseCountText = null;
        m_objCloseButton = null;
        m_objAbortButton = null;
        m_objPlayButton = null;

        m_itemPanelList.Clear();
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public override void OnRefresh()
    {
        m_objWinCountText.GetComponent<Text>().text = ArenaInfo.WinCount.ToString();
        m_objLoseCountText.GetComponent<Text>().text = ArenaInfo.LoseCount.ToString();

        // Old item objects are destroyed before rebuilding, so repeated refreshes (on open and on
        // event 3029) do not add rows on top of each other.
        GameUtil.DestoryAllChildren(m_itemPanelListPanel);
        m_itemPanelList.Clear();
        
        if (Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>(DataModuleName.SettlementDataModule).InSettlement)
        {
            // The prefab is loaded once per refresh and shared by every item panel built from it.
            Object objItemPanel = ResourcesManager.Load("UI/Component/ItemPanel", typeof(GameObject));
            foreach (ItemInfo itemInfo in MsgGCGameEnd.arenaAccumulativeWinRewardDropItemInfos)
            {
                ItemPanel itemPanel = new ItemPanel();
                // Every panel is created with index 0 and no click callback.
                itemPanel.Create(m_itemPanelListPanel, objItemPanel, 0, null, itemInfo);

                m_itemPanelList.Add(itemPanel);
            }
        }
        

        // Both buttons share one flag, so any status other than Doing hides both of them.
        bool isEnable = (ArenaInfo.ArenaStatus == ArenaStatus.Doing);
        m_objAbortButton.SetActive(isEnable);
        m_objPlayButton.SetActive(isEnable);
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public override void ClearAll()
	{
	}

	/// <summary>
	/// 关闭按钮被点击
	/// </summary>
	public void OnButtonClose()
	{
        // When settlement is in progress, closing is followed by ShowNext on the settlement
        // module; otherwise the view only closes.
        if (Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>(DataModuleName.SettlementDataModule).InSettlement)
        {
            CloseThisViewModule();
            Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>(DataModuleName.SettlementDataModule).ShowNext();
        }
        else
        {
            CloseThisViewModule();
        }
	}

    /// <summary>
    /// 放弃按钮被点击
    /// </summary>
    public void OnButtonAbort()
    {
        // The confirmation is offered only while the status is Doing; in any other status the
        // click does nothing.
        if (ArenaInfo.ArenaStatus == ArenaStatus.Doing)
        {
            var stringContent = GameLocalString.getStringTF("ConfirmAbort");
            // OnButtonConfirmAbort is the confirm callback of this message box, so nothing is sent
            // until the user confirms.
            GameUtil.showMessageBox(stringContent, AskMessegeType.Normal, MessageBlockType.NoBlock, 0, 0, OnButtonConfirmAbort, null);
        }
           
    }

    /// <summary>
    /// Sends the abort for the arena's config id and closes, without checking the status again.
    /// </summary>
    protected void OnButtonConfirmAbort(ConfirmDelegateData userData, object data)
    {
        GameUtil.getHallDataModule().SendAbortArenaGameInfo(ArenaInfo.GameConfigId);
        CloseThisViewModule();
    }

    /// <summary>
    /// 开始按钮被点击
    /// </summary>
    public void OnButtonPlay()
    {
        if (ArenaInfo.ArenaStatus == ArenaStatus.Doing)
        {
            // Passes -1 as the second argument of SendMatchGame, the same value the sign-up panel
            // uses.
            GameUtil.getHallDataModule().SendMatchGame(ArenaInfo.GameConfigId, -1);
            CloseThisViewModule();
        }
        
    }

    /// <summary>
    /// Stores the reference only. Nothing is redrawn until the view opens or event 3029 arrives.
    /// </summary>
    public void SetArenaInfo(ArenaInfo arenaInfo)
    {
        m_arenaInfo = arenaInfo;
    }

    /// <summary>
    /// Stores the game-end message that OnRefresh reads while settlement is in progress.
    /// </summary>
    public void SetGCGameEnd(WCGameEnd msgGCGameEnd)
    {
        m_msgGCGameEnd = msgGCGameEnd;
    }
}

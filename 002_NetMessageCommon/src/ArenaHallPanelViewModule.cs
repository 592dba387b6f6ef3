/*
 * Shows the arena hall: on open it asks the hall data module for every runtime game config of the
 * Arena competition type, builds one room button per entry under the room button group, and then
 * refreshes the hall top bar. A room button click chooses the next view by the matching ArenaInfo.
 * When there is none, or it is not in the Doing state, the sign-up panel gets the config id and is
 * pushed onto the view stack. Otherwise the report panel gets the ArenaInfo and is opened.
 * OnCreate must run before OnRefresh, since the buttons are parented to the group found there.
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
/// 比赛，大厅界面
/// </summary>
public class ArenaHallPanelViewModule : ViewModule
{
	/// <summary>
	/// Parent object for the room buttons. It is found by name in OnCreate and set back to null in
	/// OnClose.
	/// </summary>
	private GameObject m_objRoomButtonGroup										= null;										///< 房间按钮

	/// <summary>
	/// Holds the buttons built by OnRefresh, in the order of the config list. OnClose empties it.
	/// </summary>
	private List<HallRepeatButton> m_roomButtonList = new List<HallRepeatButton>(); ///< 房间按钮列表

	/// <summary>
	/// 获取模块名称
	/// </summary>
	public override string OnGetModuleName()
	{
		return ViewModuleName.ArenaHallPanelViewModule;
	}
	
	/// <summary>
	/// 订阅感兴趣的事件
	/// </summary>
	public override void OnSubscribeEvents( EventSystem eventSystem )
	{
		eventSystem.subscribeEvent( EventIdType.EIT_ClickCloseCurrentWindow, this );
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
		}
	}

	/// <summary>
	/// 创建界面
	/// </summary>
	public override GameObject OnCreate()
	{
		Object objPrefab										= ResourcesManager.Load( "UI/ArenaHallPanel", typeof(GameObject) );
		GameObject view											= (GameObject)Object.Instantiate( objPrefab );
		Dictionary<string, GameObject> listObjectComponent		= ViewTools.collectAllGameObjects( view );

		// The dictionary indexer throws KeyNotFoundException if the prefab has no object named
		// PG_RoomButtonGroup.
		m_objRoomButtonGroup									= listObjectComponent[ "PG_RoomButtonGroup" ];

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
		// OnClose resets only when the group is set, so a second close, or a close without a
		// create, leaves the list untouched.
		if ( m_objRoomButtonGroup != null )
		{
			m_objRoomButtonGroup		= null;
			m_roomButtonList.Clear();
		}
	}

    /// <summary>
    /// 刷新界面
    /// </summary>
    public override void OnRefresh()
    {
        List<GameConfigRunTimeInfo> listGameConfigRunTimeInfo = GameUtil.getHallDataModule().FindAllGameConfigRunTimeInfoByGameType(CompetitionType.Arena);
        Object objRoomButton = ResourcesManager.Load("UI/Component/HallRoomButton", typeof(GameObject));
        // Each button gets its position, post-incremented, so a list of three configs gives 0, 1,
        // 2.
        int index = 0;
        foreach (GameConfigRunTimeInfo gameConfigRunTimeInfo in listGameConfigRunTimeInfo)
        {
            // The template supplies the entry gold and diamond conditions, and the runtime info
            // supplies the wanted and playing player counts.
            GameConfig_GameConfig gameConfigTemplate = GameUtil.GetGameConfigTemplate(gameConfigRunTimeInfo.gameConfigId);

            HallRepeatButton roomButton = new HallRepeatButton();
            // The runtime info passed as the last argument is the object OnRoomButtonClick expects
            // as data and casts back to GameConfigRunTimeInfo.
            roomButton.Create(m_objRoomButtonGroup, objRoomButton, index++, OnRoomButtonClick, gameConfigRunTimeInfo);
            roomButton.setRoomButtonType(gameConfigRunTimeInfo.gameConfigId, gameConfigTemplate.EntryConditionGold, gameConfigTemplate.EntryConditionDiamond, gameConfigRunTimeInfo.wantToMatchPlayerCount, gameConfigRunTimeInfo.playingPlayerCount);
            roomButton.SetData(gameConfigRunTimeInfo);
            roomButton.ChangeSize();
            m_roomButtonList.Add(roomButton);
        }

        // The top bar is a separate module and is refreshed each time the hall refreshes.
        TopBarOfHallViewModule topBarOfHallViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<TopBarOfHallViewModule>(ViewModuleName.TopBarOfHallViewModule);
        topBarOfHallViewModule.Refresh();
    }

	/// <summary>
	/// 清除数据
	/// </summary>
	public override void ClearAll()
	{
	}

	/// <summary>
	/// 房间按钮被单击
	/// </summary>
	public void OnRoomButtonClick( int index, object data )
	{
		GameUtil.PlaySound( "UI/xuanfangjian" );

        // The cast throws InvalidCastException if data is any other type. A null passes the cast
        // but fails on the field access that follows.
        GameConfigRunTimeInfo gameConfigRuntimeInfo = (GameConfigRunTimeInfo)data;
        // The id is resolved through the hall data module, and the result keys both the ArenaInfo
        // lookup and the sign-up panel.
        int gameConfigId = GameUtil.getHallDataModule().FindGameConfigId(gameConfigRuntimeInfo.gameConfigId);


        ArenaInfo arenaInfo = GameUtil.getHallDataModule().FindArenaInfoByGameConfigId(gameConfigId);
        // A missing ArenaInfo is treated like one not in progress, so the player is sent to
        // sign-up.
        if (arenaInfo == null || arenaInfo.ArenaStatus != ArenaStatus.Doing)
        {
            ArenaSignUpPanelViewModule arenaSignUpPanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<ArenaSignUpPanelViewModule>(ViewModuleName.ArenaSignUpPanelViewModule);
            // The id is set before opening because the sign-up panel's refresh reads it as soon as
            // the panel opens.
            arenaSignUpPanelViewModule.SetGameConfigId(gameConfigId);

            Singleton<ViewModuleManager>.getSingleton().OpenAndPushViewModule(ViewModuleName.ArenaSignUpPanelViewModule);
        }
        else
        {
            // The report panel reads its ArenaInfo in OnRefresh, so the ArenaInfo is set before
            // openView.
            ArenaReporPanelViewModule arenaReporPanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<ArenaReporPanelViewModule>(ViewModuleName.ArenaReporPanelViewModule);
            arenaReporPanelViewModule.SetArenaInfo(arenaInfo);


            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ArenaReporPanelViewModule);
        }
	}

	/// <summary>
	/// 关闭按钮被点击
	/// </summary>
	public void OnButtonClose()
	{
		CloseThisViewModule ();
	}
}

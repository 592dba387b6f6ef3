/*
 * Popup that tells the player today's rounds are used up and offers a jump to the free-play hall.
 * OnCreate binds the close and jump buttons, OnRefresh fills in the localized text, and OnClose
 * drops the cached references.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using LocalModels;
using UnityEngine.UI;
using UnityEngine;

/// 打完30次之后，弹出：今日麻将已经打完，去免费场继续赚积分（按钮每个游戏都有不同填写）
public class CompletedTipsPanelViewModule : ViewModule
{
	private GameObject m_CloseBtn;
	private Text m_details;
	private GameObject m_TurnTo;

	public override string OnGetModuleName()
	{ 
		return ViewModuleName.CompletedTipsPanelViewModule;
	}
	
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{

	}
	
	public override void OnHandleEvent(EventObject eventObject)
	{
	}
	
	public override GameObject OnCreate()
	{
		UnityEngine.Object obj = ResourcesManager.Load("UI/CompletedTipsPanel",typeof(GameObject),false);
		GameObject panelRoot = (GameObject)GameObject.Instantiate(obj);
		Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panelRoot);

		m_TurnTo = allGameObjects["PG_TurnTo"];
		m_CloseBtn = allGameObjects["PG_CloseBtn"];
		m_details = allGameObjects["PG_details"].GetComponent<Text>();

		ViewTools.subscribeButtonEvent(m_CloseBtn, OnButtonClose);
		ViewTools.subscribeButtonEvent(m_TurnTo, OnButtonTurnToFreeZone);

		return panelRoot;
	}
	
	public override void OnOpen()
	{
		Refresh();
	}
	
	public override void OnClose()
	{
		// The references are valid again only after OnCreate has run.
		m_CloseBtn = null;
		m_details = null;
		m_TurnTo = null;
		ClearAll();
	}
	
	public override void OnRefresh()
	{
		m_details.text = GameLogic.GameLocalString.GetString("CompletedTips");
	}
	
	public override void ClearAll()
	{
	}
	
	/// <summary>
	/// Closes this popup and pops the manager's top view. It then opens the free-play hall by
	/// pushing it onto the view stack.
	/// </summary>
	public void OnButtonTurnToFreeZone()
	{
		CloseThisViewModule();
		ViewModuleManager.getSingleton().CloseAndPopViewModule();
		ViewModuleManager.getSingleton().OpenAndPushViewModule(ViewModuleName.FreePlayHallPanelViewModule);
	}
	
	public void OnButtonClose()
	{
		CloseThisViewModule();
	}
}

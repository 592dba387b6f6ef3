/*
 * Shows the rule details of the current game on two pages, a win-condition page and a game-rule
 * page, which the next and previous buttons swap. Every refresh fills in the total bet, the
 * outline text and the detail text from the game data module and from the config template for the
 * current game config id. Opening always resets the view to the first page. Event 80 refreshes the
 * view and event 3054 closes it. Both the close button and the mask close the view.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using GameLogic;
/// <summary>
/// 对局面板，规则详解
/// </summary>
public class BattleStatusPanelViewModule : ViewModule
{
    /// <summary>
    /// First page, shown on open and by the previous button.
    /// </summary>
    private GameObject m_WinConditionPanel = null;
    /// <summary>
    /// Second page, shown by the next button.
    /// </summary>
    private GameObject m_GameRulePoint = null;

    /// <summary>
    /// 玩法简介
    /// </summary>
    private GameObject m_IntroduceOutlineText = null;
    /// <summary>
    /// 玩法详解
    /// </summary>
    private GameObject m_IntroduceDetailText = null;
    /// <summary>
    /// Text that shows the game's total bet.
    /// </summary>
    private GameObject m_TotalGold = null;
    private GameObject m_objNextButton = null;
    private GameObject m_objPreviousButton = null;
    /// <summary>
    /// The mask is wired to the same close handler as the close button.
    /// </summary>
    private GameObject m_Mask;

    /// <summary>
    /// 获取模块名称
    /// </summary>
	public override string OnGetModuleName()
	{
		return ViewModuleName.BattleStatusPanelViewModule;
	}

    /// <summary>
    /// 订阅感兴趣的事件
    /// </summary>
	public override void OnSubscribeEvents( EventSystem eventSystem )
	{
        eventSystem.subscribeEvent(3054, this);
        eventSystem.subscribeEvent(80, this);
	}

    /// <summary>
    /// 处理订阅的事件
    /// </summary>
	public override void OnHandleEvent( EventObject eventObject )
	{
		switch ( eventObject.m_eventId )
		{
            case 3054:
            {
                CloseThisViewModule();
            }
            break;
            case 80:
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
		Object objPrefab								        = ResourcesManager.Load( "UI/BattleStatusPanel", typeof(GameObject) );
		GameObject view									        = (GameObject)Object.Instantiate( objPrefab );
		Dictionary<string, GameObject> objectComponent			= ViewTools.collectAllGameObjects( view );
					
        m_WinConditionPanel    = objectComponent["PG_WinConditionPanel"];
        m_GameRulePoint        = objectComponent["PG_GameRulePoint"];
        m_IntroduceOutlineText = objectComponent["PG_IntroduceOutlineText"];
        m_IntroduceDetailText  = objectComponent["PG_IntroduceDetailText"];
        m_TotalGold = objectComponent["PG_TotalGold"];
        m_objPreviousButton = objectComponent["PG_PreviousPage"];
        m_objNextButton = objectComponent["PG_NextPage"];
        m_Mask = objectComponent["PG_Mask"];

        ViewTools.subscribeButtonEvent(m_objPreviousButton, onButtonPrevious, true);
        ViewTools.subscribeButtonEvent(m_objNextButton,onButtonNext, true);
        ViewTools.subscribeButtonEvent(objectComponent["PG_CloseButton"],onButtonClose, true);
        ViewTools.subscribeButtonEvent(m_Mask, onButtonClose, true);
       
		return view;
	}
    /// <summary>
    /// 打开界面
    /// </summary>
	public override void OnOpen()
	{
        // The page state is reset on every open, so the panel always starts on the win conditions
        // with only the next button visible.
        m_WinConditionPanel.SetActive(true);
        m_GameRulePoint.SetActive(false);
        m_objNextButton.SetActive(true);
        m_objPreviousButton.SetActive(false);
        Refresh();
	}

    /// <summary>
    /// 关闭界面
    /// </summary>
	public override void OnClose()
	{
        ClearAll();
	}

    /// <summary>
	/// 清除数据
	/// </summary>
	public override void ClearAll()
	{
        // Only the two text references are dropped on close. A later OnCreate assigns them again.
        m_IntroduceOutlineText = null;
        m_IntroduceDetailText  = null;
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public override void OnRefresh()
    {
        Text totalGoldText = m_TotalGold.GetComponent<Text>();
        long totalGold = GameUtil.getGameDataModule().Game.TotalBetting;
        totalGoldText.text = totalGold.ToString() ;

        int cardDealerCount = GameUtil.getGameDataModule().CardDealerCount;

        int gameConfigId = GameUtil.getGameDataModule().GameConfigId;

        // The template is looked up once for each string id, and both ids are resolved through the
        // localized string table.
        string str = GameUtil.GetGameConfigTemplate(gameConfigId).IntroduceOutlineStringId;
        m_IntroduceOutlineText.GetComponent<Text>().text = GameLocalString.GetString(str);

        str = GameUtil.GetGameConfigTemplate(gameConfigId).IntroduceDetailStringId;
        m_IntroduceDetailText.GetComponent<Text>().text = GameLocalString.GetString(str);
    }

    public void onButtonClose()
	{
        GameUtil.PlaySound("UI/A14_shezhi2");
		CloseThisViewModule();
	}

    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        // Previous and next set the same four objects to opposite states, so exactly one page and
        // one paging button are visible at a time.
        m_WinConditionPanel.SetActive(true);
        m_GameRulePoint.SetActive(false);
        m_objNextButton.SetActive(true);
        m_objPreviousButton.SetActive(false);
        Refresh();
    }
    public void onButtonNext()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        m_WinConditionPanel.SetActive(false);
        m_GameRulePoint.SetActive(true);
        m_objNextButton.SetActive(false);
        m_objPreviousButton.SetActive(true);
        // The refresh re-reads the total bet and texts; which page is showing has no effect on
        // their content.
        Refresh();
    }  
}

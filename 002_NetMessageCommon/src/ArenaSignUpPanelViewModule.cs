/*
 * Shows the sign-up panel for one arena game config. Its cost line and rule text come from the
 * config template for the id set through SetGameConfigId, and the hall top bar is refreshed
 * alongside them. Play opens a message box built from the same cost. Confirming it sends a match
 * request for that id and pops this view off the view stack, which the close button also does. The
 * id must be set before the view opens, since OnRefresh looks up the template with it.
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
/// 比赛，报名界面
/// </summary>
public class ArenaSignUpPanelViewModule : ViewModule
{
	private GameObject m_objCostText															= null;										///< 报名费用文本
	private GameObject m_objIntroductionText													= null;										///< 比赛规则文本
	private GameObject m_objCloseButton															= null;										///< 关闭按钮
	private GameObject m_objPlayButton															= null;										///< 比赛按钮

	/// <summary>
	/// Stays 0 until SetGameConfigId is called. The hall panel sets it before pushing this view.
	/// </summary>
	private int m_gameConfigId                                                                  = 0;										///< 游戏配置

    public int GameConfigId
    {
        get
        {
            return m_gameConfigId;
        }
        
    }

    /// <summary>
    /// 获取模块名称
    /// </summary>
    public override string OnGetModuleName()
	{
		return ViewModuleName.ArenaSignUpPanelViewModule;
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
		Object objPrefab										= ResourcesManager.Load( "UI/ArenaSignUpPanel", typeof(GameObject) );
		GameObject view											= (GameObject)Object.Instantiate( objPrefab );
		Dictionary<string, GameObject> listObjectComponent		= ViewTools.collectAllGameObjects( view );

		m_objCostText											= listObjectComponent[ "PG_CostText" ];
		m_objIntroductionText									= listObjectComponent[ "PG_IntroductionText" ];
		m_objCloseButton										= listObjectComponent[ "PG_CloseButton" ];
		m_objPlayButton											= listObjectComponent[ "PG_PlayButton" ];

		ViewTools.subscribeButtonEvent( m_objCloseButton, OnButtonClose, true );
		ViewTools.subscribeButtonEvent( m_objPlayButton, OnButtonPlay, true );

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
		m_objCostText											= null;										
		m_objIntroductionText									= null;										
		m_objCloseButton										= null;										
		m_objPlayButton											= null;		
	}

    /// <summary>
    /// 刷新界面
    /// </summary>
    public override void OnRefresh()
    {
        // The template is looked up again on each refresh and on each play click, so the shown
        // cost always matches the current id.
        GameConfig_GameConfig gameConfigTemplate = GameLogic.GameConfigTemplateUtil.GetGameConfigTemplate(this.GameConfigId);

        // The template's cost attribute key is cast to PlayerAttributeKey to get its display name,
        // and the cost value is turned into a string. Both are passed as arguments for the
        // ArenaSignUpCost localized string.
        string stringCost = GameLogic.GameLocalString.GetString("ArenaSignUpCost", PlayerAttributeUtil.GetPlayerAttributeName((PlayerAttributeKey)gameConfigTemplate.CompetitionSignUpCostPlayerAttributeKey), gameConfigTemplate.CompetitionSignUpCostPlayerAttributeValue.ToString());
        m_objCostText.GetComponent<Text>().text = stringCost;

        // Rule holds a string id, which is resolved through the localized string table.
        m_objIntroductionText.GetComponent<Text>().text = GameLogic.GameLocalString.GetString(gameConfigTemplate.Rule);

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
	/// 关闭按钮被点击
	/// </summary>
	public void OnButtonClose()
	{
        // This pop pairs with the OpenAndPushViewModule call the hall panel uses to open this
        // view.
        Singleton<ViewModuleManager>.getSingleton().CloseAndPopViewModule();
	}

    /// <summary>
    /// 开始按钮被点击
    /// </summary>
    public void OnButtonPlay()
    {
        GameConfig_GameConfig gameConfigTemplate = GameLogic.GameConfigTemplateUtil.GetGameConfigTemplate(this.GameConfigId);

        var stringContent = GameLocalString.getStringTF("CostAndReward", PlayerAttributeUtil.GetPlayerAttributeName((PlayerAttributeKey)gameConfigTemplate.CompetitionSignUpCostPlayerAttributeKey), gameConfigTemplate.CompetitionSignUpCostPlayerAttributeValue.ToString());
        // Nothing is sent until the message box is confirmed, because OnConfirmentry is its
        // confirm callback.
        GameUtil.showMessageBox(stringContent, AskMessegeType.Normal, MessageBlockType.NoBlock, 0, 0, OnConfirmentry, null);
    }


    /// <summary>
    /// Stores the id only. The panel reads it on its next refresh or play click.
    /// </summary>
    public void SetGameConfigId(int gameConfigId)
    {
        m_gameConfigId = gameConfigId;
    }

    protected void OnConfirmentry(ConfirmDelegateData userData, object data)
    {
        // The request uses the id current at the moment of confirmation. It goes out before the
        // view is popped.
        GameUtil.getHallDataModule().SendMatchGame(this.GameConfigId, -1);
        Singleton<ViewModuleManager>.getSingleton().CloseAndPopViewModule();
    }
}

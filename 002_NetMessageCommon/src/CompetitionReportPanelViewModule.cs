/*
 * Shows the end-of-competition summary in one of two forms. A win shows reward, experience and
 * rank; an elimination shows only experience and rank. Two events feed it separately:
 * CompetitionResult stores the result object, and WCGameEnd stores the game-end message and
 * rebuilds three lookups keyed by player attribute. OnRefresh reads both, so both events must have
 * arrived before the panel is refreshed. The close button plays a sound, closes this panel and
 * opens the hall.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels;
using GameLogic;
using NetMessageCommon;
using UnityEngine.UI;
using UnityEngine;
using System;

/// 打比赛结束后的总结画面
/// 需要处理两种情况： 1. 赛赛胜利;2.败者复活失败,也就是被淘汰

class CompetitionReportPanelViewModule : ViewModule
{
	/// <summary>
	/// Name-to-object map of the instantiated panel, filled in OnCreate; each m_ field below is
	/// taken from it by its PG_ name.
	/// </summary>
	private Dictionary<string, GameObject> allGameObjects;
	private GCCompetitionResult competitionResult;

	private GameObject m_win_title;
	private GameObject m_fail_title;
	private GameObject m_PromptText;
	private GameObject m_CloseButton;
	private GameObject m_Ranking;
	private GameObject m_Experience;
	private GameObject m_ExpUpDownArrow;
	private GameObject m_Award_value;
	private GameObject m_AwardUpDownArrow;
	private GameObject m_AwardArea;
	private GameObject m_AwardTitleText;

	public override string OnGetModuleName()
	{ 
		return ViewModuleName.CompetitionReportPanelViewModule;
	}
	
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent (EventConstant.CompetitionResult, this);
        eventSystem.subscribeEvent (EventConstant.WCGameEnd, this);
    }

	private NetMessageCommon.WCGameEnd  m_msgGameEnd;
    /// <summary>
    /// Per-attribute entries of the latest WCGameEnd message, rebuilt on each such event; OnRefresh
    /// reads only the Exp entry.
    /// </summary>
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBounds = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicBoundsSum = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();
    private Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue> dicTotal = new Dictionary<PlayerAttributeKey, PlayerAttributeKeyValue>();

    public override void OnHandleEvent(EventObject eventObject)
	{
		switch (eventObject.m_eventId)
		{
		case EventConstant.CompetitionResult:
			// Kept until the next CompetitionResult event; OnRefresh reads isWeedOut,
			// gameConfigId, userId and ranking from it.
			competitionResult = eventObject.m_eventData as GCCompetitionResult;
			break;
        case EventConstant.WCGameEnd:
            m_msgGameEnd = eventObject.m_eventData as NetMessageCommon.WCGameEnd;
            // Each map is cleared before it is filled, so entries from an earlier game never
            // survive. Dictionary.Add throws if one list carries the same key twice.
            dicBounds.Clear();
            foreach (var a in m_msgGameEnd.bounds)
            {
                dicBounds.Add(a.key, a);
            }
            dicBoundsSum.Clear();
            foreach (var a in m_msgGameEnd.boundsSum)
            {
                dicBoundsSum.Add(a.key, a);
            }
            dicTotal.Clear();
            foreach (var a in m_msgGameEnd.totalMaybe)
            {
                dicTotal.Add(a.key, a);
            }
            break;
        }
	}
	
	public override GameObject OnCreate()
	{
		// Each OnCreate instantiates a new copy of the prefab and rebuilds the lookup. The indexer
		// throws KeyNotFoundException if a PG_ name is missing from the prefab.
		UnityEngine.Object obj = ResourcesManager.Load("UI/CompetitionReportPanel",typeof(GameObject),false);
		GameObject panelRoot = (GameObject)GameObject.Instantiate(obj);
		allGameObjects = ViewTools.collectAllGameObjects(panelRoot);

		m_win_title = allGameObjects["PG_win_title"];
		m_fail_title = allGameObjects["PG_fail_title"];
		m_PromptText = allGameObjects["PG_PromptText"];
		m_CloseButton = allGameObjects["PG_CloseButton"];
		m_Ranking = allGameObjects["PG_Ranking"];
		m_Experience = allGameObjects["PG_Experience"];
		m_ExpUpDownArrow = allGameObjects["PG_ExpUpDownArrow"];
		m_Award_value = allGameObjects["PG_Award_value"];
		m_AwardUpDownArrow = allGameObjects["PG_AwardUpDownArrow"];
		m_AwardArea = allGameObjects["PG_AwardArea"];
		m_AwardTitleText = allGameObjects["PG_AwardTitleText"];

		ViewTools.subscribeButtonEvent(m_CloseButton, onReturnButtonClick);

		return panelRoot;
	}

	public override void OnOpen()
	{
		Refresh();
	}

	public override void OnClose()
	{

	}

	/// <summary>
	/// Formats a change for display: a positive value gets a leading plus, so 50 gives "+50", while
	/// -20 stays "-20" and 0 stays "0".
	/// </summary>
	private string plusSign(long value)
	{
		if (value > 0)
		{
			return "+" + value.ToString();
		}
		return value.ToString();
	}

	/// <summary>
	/// Picks the arrow sprite by the sign of the change: up for positive, down for negative and
	/// flat for zero. It then loads that sprite from the SettlePanel folder.
	/// </summary>
	private void SetValueChangeArraw(Image arrawImage, long changeValue)
	{
		string spriteName = string.Empty;
		if (changeValue > 0)
		{
			spriteName = "ValueUp";
		}
		else if (changeValue < 0)
		{
			spriteName = "ValueDown";
		}
		else
		{
			spriteName = "ValueNotChange";
		}
		
		// Resources.Load returns null if no sprite has that name, and the image is then left
		// without a sprite.
		var spriteUp = UnityEngine.Resources.Load(string.Format("UI/SettlePanel/{0}", spriteName), typeof(Sprite)) as Sprite;
		arrawImage.sprite = spriteUp;
	}

	public override void OnRefresh()
	{
		// Elimination branch: the award area is hidden and only experience is filled in. The Exp
		// lookup throws if the last WCGameEnd carried no Exp entry.
		if (competitionResult.isWeedOut)
		{
			m_win_title.SetActive(false);
			m_fail_title.SetActive(true);
			m_PromptText.GetComponent<Text>().text = GameUtil.GetLocalString("WeedOutPromotText");
			m_AwardArea.SetActive(false);

			var exp = dicBounds[NetMessageCommon.PlayerAttributeKey.Exp].value;
			m_Experience.GetComponent<Text>().text = plusSign(exp);
			SetValueChangeArraw(m_ExpUpDownArrow.GetComponent<Image>(), exp);
		}
		else
		{
			m_win_title.SetActive(true);
			m_fail_title.SetActive(false);
			var competitionConfig = GameUtil.GetGameConfigTemplate(competitionResult.gameConfigId);
			//比赛房间
			var roomConfig = LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(competitionResult.gameConfigId);

			var sigunUpCostHead = "";
			var signUpCost = competitionConfig.CompetitionSignUpCostPlayerAttributeValue;
			// The cost number, the cost attribute name and the competition type name are joined
			// with no separators. The result is passed as one format argument, together with the
			// user id and the required player count.
			sigunUpCostHead = signUpCost.ToString() + GameLogic.PlayerAttributeUtil.GetPlayerAttributeName((NetMessageCommon.PlayerAttributeKey)competitionConfig.CompetitionSignUpCostPlayerAttributeKey) +
			            GameUtil.GetCompetitionTypeName(competitionConfig.CompetitionType);

			m_PromptText.GetComponent<Text>().text = GameUtil.GetLocalString("CongratuationToWinCompetition",
				competitionResult.userId, sigunUpCostHead, competitionConfig.CompetitionNeedPlayerCount);

			m_AwardArea.SetActive(true);
            // The reward comes from the account data module's CompetitionResultAttr, not from the
            // WCGameEnd maps. The award title below shows the name of the signup-cost attribute.
            var reward = GameUtil.getAccountDataModule().CompetitionResultAttr[PlayerAttributeKey.RewardIngot]; //变化的元宝
            m_Award_value.GetComponent<Text>().text = plusSign(reward);
			SetValueChangeArraw(m_AwardUpDownArrow.GetComponent<Image>(), reward);
            m_AwardTitleText.GetComponent<Text>().text = GameLogic.PlayerAttributeUtil.GetPlayerAttributeName((NetMessageCommon.PlayerAttributeKey)competitionConfig.CompetitionSignUpCostPlayerAttributeKey);

            var exp = dicBounds[PlayerAttributeKey.Exp].value;
            m_Experience.GetComponent<Text>().text = plusSign(exp);
			SetValueChangeArraw(m_ExpUpDownArrow.GetComponent<Image>(), exp);
		}
		// The rank is filled in for both the win and the elimination branch.
		m_Ranking.GetComponent<Text>().text = competitionResult.ranking.ToString();
	}
	
	public override void ClearAll()
	{
	}
    /// <summary>
    /// Plays the button sound, closes this panel, then opens the hall panel through the view
    /// manager.
    /// </summary>
    public void onReturnButtonClick()
    {
        //关闭比赛结束总结界面
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
        //进入大厅界面
        ViewModuleManager viewModuleManager = ViewModuleManager.getSingleton();
        viewModuleManager.openView(ViewModuleName.HallPanelViewModule);
    }
}

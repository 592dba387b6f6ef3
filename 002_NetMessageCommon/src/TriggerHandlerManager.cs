/*
 * Dispatches a trigger type to the guide trigger rows configured for the current game. Init
 * registers one handler per type and sets every TriggerType off, so nothing fires until
 * TurnOnOffAll(true). Trigger then filters the Trigger_Trigger rows by type and GameConfigId. It
 * asks the registered handler's OnConditionCheck for each row and calls OnTrigger on those that
 * pass.
 */
using System;
using System.Collections.Generic;
using LocalModels.Bean;
using NetMessageCommon;

public class TriggerHandlerManager : RegisterAble<TriggerType, ITriggerHandler>
{
	/// <summary>
	/// Holds an on/off flag for each TriggerType. Its keys exist only after Init, so calling
	/// Trigger before Init throws KeyNotFoundException.
	/// </summary>
	private Dictionary<TriggerType, bool> m_turnOnOffDict = new Dictionary<TriggerType, bool>();

	public static TriggerHandlerManager Instance
	{
		get { return Singleton<TriggerHandlerManager>.getSingleton(); }
	}

	public static TriggerHandlerManager getSingleton()
	{
		return Singleton<TriggerHandlerManager>.getSingleton();
	}

	/// <summary>
	/// Run once: the flag loop uses Dictionary.Add, which throws for a key already present.
	/// </summary>
	public void Init()
	{
		register(TriggerType.TriggerTypeGameStart, new GameStartTriggerHandler());
		register(TriggerType.TriggerTypeDealerEnd, new DealerEndTriggerHandler());
		register(TriggerType.TriggerTypeShowPromptBox, new ShowPromptBoxTriggerHandler());
		register(TriggerType.TriggerTypeShowPrompt, new ShowPromptTriggerHandler());
		register(TriggerType.TriggerTypeShowConfirmBox, new ShowConfirmBoxTriggerHandler());
		register(TriggerType.TriggerTypeTurnStart, new TurnStartTriggerHandler());
		register(TriggerType.TriggerTypeTurnEnd, new TurnEndTriggerHandler());
		register(TriggerType.TriggerTypeCaptureCard, new CaptureCardTriggerHandler());
		register(TriggerType.TriggerTypeAttacked, new AttackedTriggerHandler());
		register(TriggerType.TriggerTypeAttacking, new AttackingTriggerHandler());
		register(TriggerType.TriggerTypeShowSelectActionPanel, new ShowSelectActionPanelTriggerHandler());
		register(TriggerType.TriggerTypeBeforeRecruit, new BeforeRecruitTriggerHandler());
		register(TriggerType.TriggerTypeAfterRecruit, new AfterRecruitTriggerHandler());
		register(TriggerType.TriggerTypeAttackComplete, new AttackCompleteTriggerHandler());
		register(TriggerType.TriggerTypeSelectOneCard, new SelectOneCardTriggerHandler());
		register(TriggerType.TriggerTypeAskToRecruit, new AskToRecruitTriggerHandler());
		register(TriggerType.TriggerTypeAfterNeihongRandom2Cards, new AfterNeihongRandom2CardsHandler());
		register(TriggerType.TriggerTypeBeforeWinSelect, new BeforeWinSelectHandler());
		register(TriggerType.TriggerTypeAfterEndTurnDiscard, new AfterEndTurnDiscardTriggerHandler());
		register(TriggerType.TriggerTypeSelectCamp, new ShowSelectCampPanelTriggerHandler());
		register(TriggerType.TriggerTypeFanjianOK, new StrategyFanjianOKTriggerHandler());
		register(TriggerType.TriggerTypeForceEndTurn, new ForceEndTurnTriggerHandler());
		// Flags start false for every enum value, including types that have no registered handler.
		foreach (TriggerType item in Enum.GetValues(typeof(TriggerType)))
		{
			m_turnOnOffDict.Add(item, false);
		}
	}

	/// <summary>
	/// Private, so callers outside this class can only switch all types together through
	/// TurnOnOffAll.
	/// </summary>
	private void TurnOnOff(TriggerType triggerType, bool on)
	{
		m_turnOnOffDict[triggerType] = on;
	}

	public void TurnOnOffAll(bool on)
	{
		foreach (TriggerType item in Enum.GetValues(typeof(TriggerType)))
		{
			TurnOnOff(item, on);
		}
	}

	/// <summary>
	/// Several rows may pass and fire in one call. For example, with GameConfigId 3,
	/// Trigger(TriggerTypeTurnStart) scans the rows of that type with config 3, and each row whose
	/// round and seat match the game starts its own guide.
	/// </summary>
	public void Trigger(TriggerType triggerType)
	{
		if (m_turnOnOffDict[triggerType])
		{
			// Read once before filtering, so every row is compared against the same config id.
			int gameConfigId = GameUtil.getGameDataModule().GameConfigId;
			List<Trigger_Trigger> list = LocalModels.LocalModelManager.Instance.GetTrigger_TriggerModelInstance().GetAllElements().FindAll((Trigger_Trigger p) => p.TriggerType == (int)triggerType && p.GameConfigId == gameConfigId);
			if (list == null)
			{
				LogUtil.Error("TriggerType can't find in TriggerTemplate. TriggerType = " + triggerType);
				return;
			}
			foreach (Trigger_Trigger item in list)
			{
				// The handler depends only on triggerType, so every row in the list is checked by
				// the same handler.
				ITriggerHandler byKey = getByKey(triggerType);
				if (byKey == null)
				{
					LogUtil.Error("ITriggerHandler can't find. TriggerType = " + triggerType);
					return;
				}
				if (byKey.OnConditionCheck(item))
				{
					LogUtil.Info("Trigger : type = " + triggerType);
					byKey.OnTrigger(item);
				}
			}
		}
	}
}

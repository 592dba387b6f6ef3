/*
 * Guide trigger handler: a row matches when both the attacker and opponent card lists are
 * non-empty, the round and current player seat equal the row's, and the first attacker card's
 * TemplateId equals the row's CardId.
 */
using GameLogic;
using LocalModels.Bean;

public class AttackingTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		// An empty opponent list also rejects the row, even though only AttackerCard[0] is
		// compared below.
		if (GameUtil.getGameDataModule().Game.AttackerCard.Count == 0 || GameUtil.getGameDataModule().Game.OpponentCard.Count == 0)
		{
			return false;
		}
		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}
		return GameUtil.getGameDataModule().Game.AttackerCard[0].TemplateId == triggerTemplate.CardId;
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
	}
}

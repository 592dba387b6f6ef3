/*
 * Guide trigger handler: a row matches when there is at least one attacker card, the round and
 * current player seat equal the row's, and the first attacker card's TemplateId equals the row's
 * CardId.
 */
using GameLogic;
using LocalModels.Bean;

public class AttackedTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		// Checked first so that the AttackerCard[0] read at the end is never made on an empty
		// list.
		if (GameUtil.getGameDataModule().Game.AttackerCard.Count == 0)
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

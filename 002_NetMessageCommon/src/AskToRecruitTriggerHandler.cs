/*
 * Guide trigger handler: OnConditionCheck compares the game's round number and current player
 * index with the row's RoundNumber and CurPlayerSeatIndex, and OnTrigger starts the row's GuideId
 * when both match.
 */
using LocalModels.Bean;

internal class AskToRecruitTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		return GameUtil.getGameDataModule().Game.RoundNumber == triggerTemplate.RoundNumber && GameUtil.getGameDataModule().Game.CurPlayerIndex == triggerTemplate.CurPlayerSeatIndex;
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
	}
}

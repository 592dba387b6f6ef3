/*
 * Guide trigger handler: beyond the round and seat match, the current player's PutCardTimes must
 * equal the row's PutCardTimes before the row's GuideId is started.
 */
using LocalModels.Bean;

internal class SelectOneCardTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}
		// A row with PutCardTimes 2 matches only while the current player's counter reads exactly
		// 2, so each row fires at one put count.
		if (GameUtil.getGameDataModule().Game.PlayerList[GameUtil.getGameDataModule().Game.CurPlayerIndex].PutCardTimes == triggerTemplate.PutCardTimes)
		{
			return true;
		}
		return false;
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
	}
}

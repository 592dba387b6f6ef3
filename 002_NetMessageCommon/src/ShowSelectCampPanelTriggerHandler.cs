/*
 * Guide trigger handler for the camp selection panel: a row matches while
 * SelectCampPanelViewModule is visible and the round and current player seat equal the row's.
 */
using LocalModels.Bean;

public class ShowSelectCampPanelTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		// Only the panel's visibility is tested; no message text is compared for this trigger
		// type.
		if (!Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.SelectCampPanelViewModule))
		{
			return false;
		}
		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}
		return true;
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
	}
}

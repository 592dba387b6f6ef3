/*
 * Guide trigger handler for the select-action panel: the round and seat must match the row, the
 * panel must be visible, and its Message must equal the row's DialogBoxContext before the GuideId
 * starts.
 */
using LocalModels.Bean;

public class ShowSelectActionPanelTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		// Unlike the box handlers, the round and seat test comes before the visibility test; the
		// result is the same either way.
		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}
		if (!Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.SelectActionPanelViewModule))
		{
			return false;
		}
		string message = Singleton<ViewModuleManager>.getSingleton().getViewModule<SelectActionPanelViewModule>(ViewModuleName.SelectActionPanelViewModule).Message;
		return message.Equals(triggerTemplate.DialogBoxContext);
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
	}
}

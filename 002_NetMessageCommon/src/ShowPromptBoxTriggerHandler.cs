/*
 * Guide trigger handler for the prompt box panel: a row matches only while
 * PromptBoxPanelViewModule is visible, the round and current player seat equal the row's, and the
 * panel's Message equals the row's DialogBoxContext.
 */
using LocalModels.Bean;

public class ShowPromptBoxTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		if (!Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.PromptBoxPanelViewModule))
		{
			return false;
		}
		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}
		string message = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptBoxPanelViewModule>(ViewModuleName.PromptBoxPanelViewModule).Message;
		// The comparison is exact and case-sensitive, so a DialogBoxContext that differs from the
		// panel text even by whitespace never fires.
		return message.Equals(triggerTemplate.DialogBoxContext);
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
	}
}

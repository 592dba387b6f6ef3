/*
 * Guide trigger handler for the confirm box: a row matches only while ConfirmBoxViewModule is
 * visible, the round and current player seat equal the row's, and the box's Message equals the
 * row's DialogBoxContext.
 */
using LocalModels.Bean;

public class ShowConfirmBoxTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		if (!Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.ConfirmBoxViewModule))
		{
			return false;
		}
		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}
		string message = Singleton<ViewModuleManager>.getSingleton().getViewModule<ConfirmBoxViewModule>(ViewModuleName.ConfirmBoxViewModule).Message;
		// string.Equals is an ordinal, case-sensitive comparison, so the DialogBoxContext text
		// must match the shown message exactly.
		return message.Equals(triggerTemplate.DialogBoxContext);
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
	}
}

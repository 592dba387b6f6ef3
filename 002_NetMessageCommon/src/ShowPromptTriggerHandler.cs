/*
 * Guide trigger handler for PromptViewModule: after the round and seat match, the view's m_text
 * must equal the row's DialogBoxContext exactly.
 */
using LocalModels.Bean;

internal class ShowPromptTriggerHandler : ITriggerHandler
{
	public bool OnConditionCheck(Trigger_Trigger triggerTemplate)
	{
		// No visibility check is made here, so the text compared is whatever m_text the view
		// currently holds.
		if (GameUtil.getGameDataModule().Game.RoundNumber != triggerTemplate.RoundNumber || GameUtil.getGameDataModule().Game.CurPlayerIndex != triggerTemplate.CurPlayerSeatIndex)
		{
			return false;
		}
		string m_text = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptViewModule>(ViewModuleName.PromptViewModule).m_text;
		return m_text.Equals(triggerTemplate.DialogBoxContext);
	}

	public void OnTrigger(Trigger_Trigger triggerTemplate)
	{
		Singleton<GuideHandlerManager>.getSingleton().Start(triggerTemplate.GuideId);
	}
}

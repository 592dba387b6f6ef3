/*
 * Reports whether a trigger template's condition holds, and runs that trigger.
 */
using LocalModels.Bean;

public interface ITriggerHandler
{
    bool OnConditionCheck(Trigger_Trigger triggerTemplate);
    void OnTrigger(Trigger_Trigger triggerTemplate);
}

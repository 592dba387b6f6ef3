/*
 * Shows or hides the trigger's anchor.
 */
using System;

[Serializable]
public class SetActiveTriggerData : TriggerDataBase
{
    public bool m_isActive;
}

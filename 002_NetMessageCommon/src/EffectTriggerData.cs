/*
 * Plays the effect prefab m_prefabPath at the trigger's anchor, following it when m_follow is set.
 */
using System;

[Serializable]
public class EffectTriggerData : TriggerDataBase
{
    public string m_prefabPath;

    public bool m_follow;
}

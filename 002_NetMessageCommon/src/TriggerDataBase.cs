/*
 * What an animation's TriggerEffect event names: the trigger name it is found by and the anchor it
 * acts on. The anchor is a child named m_anchorName, searched under the card avatar when
 * m_isCardAnchor is set, otherwise under m_anchorParentPath (or the animated object when that path
 * is empty).
 */
using System;

[Serializable]
public class TriggerDataBase
{
    public string m_triggerName;

    public bool m_isCardAnchor;

    public string m_anchorName;

    public string m_anchorParentPath;
}

/*
 * Sits on an animated object and lists what each TriggerEffect animation event does, by trigger
 * name: effects, animations, shakes and show/hide.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnimationEventData : MonoBehaviour
{
    public List<EffectTriggerData> m_effectTriggerDataList = new List<EffectTriggerData>();

    public List<AnimationTriggerData> m_animationTriggerDataList = new List<AnimationTriggerData>();

    public List<ShakeTriggerData> m_shakeTriggerDataList = new List<ShakeTriggerData>();

    public List<SetActiveTriggerData> m_setActiveTriggerDataList = new List<SetActiveTriggerData>();
}

/*
 * Runs named triggers configured on the animated object's AnimationEventData component. The
 * event's string parameter is a trigger name, looked up in four separate lists: effect,
 * animation-clip, shake and set-active triggers. Every list with a match fires, so one name can
 * play an effect, an animation, a shake and a set-active change together, in that order. Each
 * trigger finds its target through FindEffectAnchor. A missing target logs an error and skips only
 * that trigger. A name that matches no list logs a single error.
 */
using System;
using UnityEngine;

public class TriggerEffectAnimationEventHandlerModule : AnimationEventHandlerModule
{
    public override string OnGetModuleName()
    {
        return AnimationEventHandlerModuleName.TriggerEffectAnimationEventHandlerModule;
    }

    public override string OnGetAnimationFunctionName()
    {
        return "TriggerEffect";
    }

    public override AnimationEventMessageType OnGetAnimationEventMessageType()
    {
        return AnimationEventMessageType.TriggerEffect;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)AnimationEventMessageType.TriggerEffect, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)AnimationEventMessageType.TriggerEffect:
                {
                    var ps = eventObject.m_eventData as AnimationEventParam;
                    var gameObjectOfAnimation = ps.gameObjectOfAnimation;
                    // The animated object must carry an AnimationEventData component, because each
                    // lookup below reads its lists directly.
                    var animationEventData = gameObjectOfAnimation.GetComponent<AnimationEventData>();
                    var name = (string)ps.paramData;
                    // Becomes true when any of the four lists matched. It decides whether the "no
                    // trigger data" error is logged at the end.
                    var hasData = false;

                    var effectTriggerData = GetEffectTriggerData(ps, animationEventData);
                    if (effectTriggerData != null)
                    {
                        hasData = true;
                        var anchorGameObject = FindEffectAnchor(ps, effectTriggerData);
                        // Unity's bool conversion treats both a null and a destroyed object as
                        // false.
                        if (anchorGameObject)
                        {
                            GameUtil.PlayEffect(anchorGameObject, effectTriggerData.m_prefabPath, effectTriggerData.m_follow);
                        }
                        else
                        {
                            LogUtil.Error("TriggerEffectAnimationEventHandlerModule anchorGameObject didn't find. If you are animation debugging mode, to ignore this error.");
                        }
                        LogUtil.Info("TriggerEffectAnimationEventHandlerModule in " + gameObjectOfAnimation.name + "  PlayEffect(EffectTriggerData) : " + effectTriggerData);
                    }

                    var animationTriggerData = GetAnimationTriggerData(ps, animationEventData);
                    if (animationTriggerData != null)
                    {
                        hasData = true;
                        var anchorGameObject = FindEffectAnchor(ps, animationTriggerData);
                        // Like the set-active branch, this branch checks for a missing anchor or
                        // Animation component.
                        var anchorAnimation = anchorGameObject ? anchorGameObject.GetComponent<Animation>() : null;
                        if (anchorAnimation)
                        {
                            // Plays the named clip on the anchor's legacy Animation component.
                            anchorAnimation.Play(animationTriggerData.m_animationClipName);
                        }
                        else
                        {
                            LogUtil.Error("TriggerEffectAnimationEventHandlerModule anchorGameObject or its Animation didn't find. If you are animation debugging mode, to ignore this error.");
                        }
                        LogUtil.Info("TriggerEffectAnimationEventHandlerModule in " + gameObjectOfAnimation.name + "   PlayAnimation(AnimationTriggerData) : " + animationTriggerData);
                    }

                    var shakeTriggerData = GetShakeTriggerData(ps, animationEventData);
                    if (shakeTriggerData != null)
                    {
                        hasData = true;
                        var anchorGameObject = FindEffectAnchor(ps, shakeTriggerData);
                        if (anchorGameObject)
                        {
                            // Shake time, delta and fps come straight from the trigger data.
                            GameUtil.Shake(anchorGameObject, shakeTriggerData.m_shakeTime, shakeTriggerData.m_shakeDelta, shakeTriggerData.m_fps);
                        }
                        else
                        {
                            LogUtil.Error("TriggerEffectAnimationEventHandlerModule anchorGameObject didn't find. If you are animation debugging mode, to ignore this error.");
                        }
                        LogUtil.Info("TriggerEffectAnimationEventHandlerModule in " + gameObjectOfAnimation.name + "   Shake(ShakeTriggerData) : " + shakeTriggerData);
                    }

                    var setActiveTriggerData = GetSetActiveTriggerData(ps, animationEventData);
                    if (setActiveTriggerData != null)
                    {
                        hasData = true;
                        var anchorGameObject = FindEffectAnchor(ps, setActiveTriggerData);
                        if (anchorGameObject)
                        {
                            // Sets the anchor's active state to the trigger's m_isActive value.
                            anchorGameObject.SetActive(setActiveTriggerData.m_isActive);
                        }
                        else
                        {
                            LogUtil.Error("TriggerEffectAnimationEventHandlerModule anchorGameObject didn't find. If you are animation debugging mode, to ignore this error.");
                        }
                        LogUtil.Info("TriggerEffectAnimationEventHandlerModule in " + gameObjectOfAnimation.name + "   SetActive(SetActiveTriggerData) : " + setActiveTriggerData);
                    }

                    // Reached only when none of the four lists had an entry with this name.
                    if (!hasData)
                    {
                        LogUtil.Error("Didn't find any TriggerData  in " + gameObjectOfAnimation.name  + "  with name = " + name);
                    }
                    break;
                }

        }
    }

    private EffectTriggerData GetEffectTriggerData(AnimationEventParam ps, AnimationEventData animationEventData)
    {
        var triggerName = (string)ps.paramData;
        // List.Find returns the first trigger whose name equals the parameter, or null when none
        // does. string.Equals is an ordinal, case-sensitive match, and a later duplicate name in
        // the same list never runs.
        return animationEventData.m_effectTriggerDataList.Find(p => p.m_triggerName.Equals(triggerName));
    }

    private AnimationTriggerData GetAnimationTriggerData(AnimationEventParam ps, AnimationEventData animationEventData)
    {
        var triggerName = (string)ps.paramData;
        return animationEventData.m_animationTriggerDataList.Find(p => p.m_triggerName.Equals(triggerName));
    }

    private ShakeTriggerData GetShakeTriggerData(AnimationEventParam ps, AnimationEventData animationEventData)
    {
        var triggerName = (string)ps.paramData;
        return animationEventData.m_shakeTriggerDataList.Find(p => p.m_triggerName.Equals(triggerName));
    }

    private SetActiveTriggerData GetSetActiveTriggerData(AnimationEventParam ps, AnimationEventData animationEventData)
    {
        var triggerName = (string)ps.paramData;
        return animationEventData.m_setActiveTriggerDataList.Find(p => p.m_triggerName.Equals(triggerName));
    }

    /// <summary>
    /// Card-anchor triggers search the card avatar asset found from the animated object's name.
    /// Other triggers search under the object at m_anchorParentPath, or under the animated object
    /// itself when that path is null or empty.
    /// </summary>
    private GameObject FindEffectAnchor(AnimationEventParam ps, TriggerDataBase triggerDataBase)
    {
        if (triggerDataBase.m_isCardAnchor)
        {
            CardAvatarAsset cardAvatarAsset = GameUtil.GetCardAvatarAssetByManualAnimationHelperName(ps.gameObjectOfAnimation.name);
            var cardAnchor = GameUtil.FindGameObjectByName(cardAvatarAsset.gameObject, triggerDataBase.m_anchorName);
            return cardAnchor;
        }

        GameObject parentGameObject;
        if (string.IsNullOrEmpty(triggerDataBase.m_anchorParentPath))
        {
            parentGameObject = ps.gameObjectOfAnimation;
        }
        else
        {
            // GameObject.Find only returns active objects. An inactive or absent path gives null,
            // and the method then returns null.
            parentGameObject = GameObject.Find(triggerDataBase.m_anchorParentPath);
        }
        if (parentGameObject)
        {
            // Looks up m_anchorName under the chosen root.
            return GameUtil.FindGameObjectByName(parentGameObject, triggerDataBase.m_anchorName);
        }
        return null;
    }
}

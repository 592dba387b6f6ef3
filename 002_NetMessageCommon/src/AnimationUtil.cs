using UnityEngine;

public class AnimationUtil 
{
    /// <summary>
    /// Silently does nothing if there is no Animation component. The callback is stored on the
    /// delegate component, which is added to the object if it is missing.
    /// </summary>
    public static void registAnimationEvent(GameObject gameObject, string clipName, AnimationEventDelegate.AnimationCallBack callback, float eventTime)
    {
        Animation anima = gameObject.GetComponent<Animation>();
        if (anima == null)
            return;

        AnimationClip clip = anima.GetClip(clipName);

        if (clip == null)
        {
            LogUtil.Error("Do not have this clip in Animation. GameObject=" + gameObject.name + " clip=" + clipName);
            return;
        }

        //注册动画事件
        AnimationEventDelegate animationDelegate = gameObject.GetComponent<AnimationEventDelegate>();
        if (animationDelegate == null)
            animationDelegate = gameObject.AddComponent<AnimationEventDelegate>();
        animationDelegate.setCallBackFunction(clipName, callback);
        foreach (AnimationEvent existing in clip.events)
        {
            if (existing.functionName == AnimationEventDelegate.functionName && existing.stringParameter == clipName && existing.time == eventTime)
                return;
        }
        AnimationEvent evt = new AnimationEvent();
        evt.time = eventTime;
        evt.functionName = AnimationEventDelegate.functionName;
        evt.stringParameter = clipName;
        // Events are added to the shared clip asset. An identical event is added only once,
        // and removeEvent does not remove clip events.
        clip.AddEvent(evt);
    }

    public void removeEvent(GameObject gameObject, string clipName)
    {
        if (gameObject.GetComponent<AnimationEventDelegate>() == null)
            return;

        gameObject.GetComponent<AnimationEventDelegate>().removeCallBackFunction(clipName);
    }
}

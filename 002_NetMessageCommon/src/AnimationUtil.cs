using UnityEngine;

public class AnimationUtil 
{
    /// <summary>
    /// Silently does nothing if there is no Animation component. The callback is stored only when
    /// the delegate component is first added, so later calls on the same object add clip events
    /// without registering their callbacks.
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
        if (gameObject.GetComponent<AnimationEventDelegate>() == null)
        {
            AnimationEventDelegate animationDelegate = gameObject.AddComponent<AnimationEventDelegate>();
            animationDelegate.setCallBackFunction(clipName, callback);
        }
        AnimationEvent evt = new AnimationEvent();
        evt.time = eventTime;
        evt.functionName = AnimationEventDelegate.functionName;
        evt.stringParameter = clipName;
        // Events are added to the shared clip asset. Calling this again adds a duplicate event,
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

/*
 * Drives a legacy Animation component by hand. Start switches off the component's own playback,
 * and every FixedUpdate advances a private clock and samples the current clip at that time.
 * runAnimation picks a clip, sets crossfade weights against the previous clip and samples once at
 * time zero. Tick then advances the clock and fires clip events that fall in the elapsed window.
 * It also blends weights, and for non-looping clips it poses the last frame, fires the completion
 * callback once and starts any clip queued by runAnimationAfterCurrent. The pause, speed and query
 * methods read or change the same shared fields.
 */
using UnityEngine;

public class ManualAnimation : MonoBehaviour
{
    /// <summary>
    /// Must be set before runAnimation or any sampling method, since every clip state is looked up
    /// through it by name.
    /// </summary>
    public Animation m_animation;
    private AnimationClip m_animationClip = null;
    private string m_animationName;
    private string m_animationLastName;
    /// <summary>
    /// Unwrapped clip clock in seconds. It keeps growing past the clip length, which
    /// IsEventInWindow relies on for looping clips and which the play-once end check compares
    /// against.
    /// </summary>
    private float m_animationCurrentTime;
    private bool m_animationHasFinished;
    /// <summary>
    /// Value of m_frameCount when the current clip started. While the two are equal, Tick does not
    /// advance the clock, so the sample taken inside runAnimation stays at time 0.
    /// </summary>
    private int m_animationStartFrameCount;
    private float m_animationSpeed = 1f;
    private float m_FadeTime;
    private bool m_playOnlyOnce;
    private bool m_crossFade;
    private bool m_nextAnimationCrossFade;
    private int m_frameCount;
    /// <summary>
    /// Starts true so that Tick does nothing until runAnimation is called.
    /// </summary>
    private bool m_pauseAnimation = true;
    /// <summary>
    /// Clock value at the previous Tick. The starting -1 makes the first event window include
    /// events placed at time 0.
    /// </summary>
    private float m_animationLastTime = -1;
    protected GameUtil.EventDelegate m_animationCallBack;
    /// <summary>
    /// Makes the completion callback run at most once per runAnimation call; runAnimation resets
    /// it.
    /// </summary>
    private bool m_hasCallBackonAnimationPlayComplete = false;
    private string m_nextAnimationName = string.Empty;
    public float TIME_PER_FRAME = 10;


    // Use this for initialization
    void Start()
    {
        // The component is stopped and disabled so it never advances clips by itself; poses come
        // only from the Sample calls in this class.
        if(gameObject.GetComponent<Animation>())
        {
            gameObject.GetComponent<Animation>().Stop();
            gameObject.GetComponent<Animation>().playAutomatically = false;
            gameObject.GetComponent<Animation>().enabled = false;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void FixedUpdate()
    {
        // Driving from FixedUpdate ties the clock to the fixed time step, so the playback rate
        // does not depend on the render frame rate.
        Tick(Time.fixedDeltaTime);
    }

    public float getCurrentTime()
    {
        return m_animationCurrentTime;
    }

    private void Tick(float deltaTime)
    {
        if (m_animationName == null)
        {
            return;
        }

        if (m_pauseAnimation)
        {
            return;
        }

        if (m_animationStartFrameCount != m_frameCount)
        {
            // Speed scales the clock, so 0.5 plays the clip at half rate and also halves the
            // crossfade rate below.
            m_animationCurrentTime += deltaTime * m_animationSpeed;
        }

        // Events are checked against the window from the previous tick's time to the new time
        // before the new time is saved, so each event fires once per pass.
        CheckAnimationEvent();

        m_animationLastTime = m_animationCurrentTime;

        // m_animationHasFinished stops a finished play-once clip from repeating its end handling
        // on later ticks. It is cleared whenever the clock is below the clip length, as it is
        // after a new runAnimation.
        if (m_animationCurrentTime < m_animation[m_animationName].length)
        {
            m_animationHasFinished = false;
        }
        else if (m_animationHasFinished)
        {
            return;
        }

        // 循环一遍回调
        if (m_playOnlyOnce && m_animationCurrentTime >= m_animation[m_animationName].length)
        {
            // The last frame is posed at exactly the clip length, because the clock has usually
            // overshot it by part of a step.
            m_animation[m_animationName].time = m_animation[m_animationName].length;
            m_animation[m_animationName].weight = 1.0f;

            if (m_animationLastName != null)
            {
                m_animation[m_animationLastName].weight = 0;
                m_animation[m_animationLastName].enabled = false;
            }

            m_animation[m_animationName].enabled = true;
            m_animation.Sample();
            m_animation[m_animationName].enabled = false;
            m_animationHasFinished = true;
            // The callback runs before the queued clip starts. If the callback calls runAnimation
            // itself, that call clears m_nextAnimationName, so the queued clip is skipped.
            onAnimationPlayComplete();

            if (m_nextAnimationName != string.Empty)
            {
                runAnimation(m_nextAnimationName, m_nextAnimationCrossFade, null);
            }

            return;
        }

        if (m_crossFade && m_animationLastName != null)
        {
            // The weight step is scaled by delta time, so the fade completes over m_FadeTime of
            // clip time.
            m_animation[m_animationName].weight += deltaTime / m_FadeTime * m_animationSpeed;
            m_animation[m_animationLastName].weight -= deltaTime / m_FadeTime * m_animationSpeed;
            // Example: with a 0.2 s fade, a 0.02 s step and speed 1, each tick moves 0.1 of weight
            // from the old clip to the new one, so the fade finishes in ten ticks. At full weight
            // the old state is zeroed and disabled.
            if (m_animation[m_animationName].weight >= 1.0f)
            {
                m_animation[m_animationName].weight = 1.0f;
                m_animation[m_animationLastName].weight = 0;
                m_animation[m_animationLastName].enabled = false;
            }
            else
            {
                m_animation[m_animationLastName].enabled = true;
            }
        }
        else
        {
            m_animation[m_animationName].weight = 1;
        }

        // Enabling the state only around Sample poses the object at exactly this time, without the
        // state advancing on its own between ticks.
        m_animation[m_animationName].time = m_animationCurrentTime;
        m_animation[m_animationName].enabled = true;
        m_animation.Sample();
        m_animation[m_animationName].enabled = false;

        if (m_crossFade && m_animationLastName != null)
        {
            // The old clip is disabled again after sampling, so it only contributes during this
            // Sample. The fade ends once the new clip reaches full weight.
            m_animation[m_animationLastName].enabled = false;
            if (m_animation[m_animationName].weight >= 1.0f)
            {
                m_crossFade = false;
            }
        }

        ++m_frameCount;
    }

    public void clearAnimationCallBack()
    {
        m_animationCallBack = null;
    }

    public void onAnimationPlayComplete()
    {
        if (m_hasCallBackonAnimationPlayComplete)
        {
            return;
        }

        m_hasCallBackonAnimationPlayComplete = true;

        if (m_animationCallBack != null)
        {
            // Only logs. The callback still runs when a play-once clip is reported complete before
            // reaching its length, as happens with a direct call.
            if ((m_playOnlyOnce) && (m_animationCurrentTime < (m_animation[m_animationName].length)))
            {
                LogUtil.Info("onAnimationPlayComplete  fail name = " + m_animationName);
            }

            LogUtil.Info("RunAnimation OnComplete. clipName = " + m_animationName);
            // The flag is set before the callback is invoked, so a callback that starts another
            // clip gets a fresh flag from runAnimation.
            m_animationCallBack();
        }
    }

    public bool isPlaying()
    {
        if (m_playOnlyOnce)
        {
            // A play-once clip counts as playing until its completion has fired or its clock has
            // reached the clip length; a looping clip counts as playing whenever it is not paused.
            return (!m_hasCallBackonAnimationPlayComplete) && (m_animationCurrentTime < (m_animation[m_animationName].length));
        }
        else
        {
            return !m_pauseAnimation;
        }
    }

    public void runAnimation(string animationName, bool crossFade = true, GameUtil.EventDelegate callBack = null)
    {
        // The outgoing clip name is kept as the crossfade source, even when the new name turns out
        // to be missing.
        m_animationLastName = m_animationName;
        m_hasCallBackonAnimationPlayComplete = false;

        AnimationClip clip = m_animation.GetClip(animationName);

        if (clip == null)
        {
            LogUtil.Error("PlayerAvatarL::runAnimation error animationName :" + animationName);
            // A missing clip stops playback and reports completion at once, so the caller's
            // callback still runs.
            stopAnimation();
            m_animationCallBack = callBack;
            m_animationHasFinished = true;
            onAnimationPlayComplete();

            return;
        }

        m_nextAnimationName = string.Empty;
        m_animationName = animationName;
        m_animationClip = clip;
        m_animationCallBack = callBack;

        // Any wrap mode other than Loop is treated as play-once.
        if (m_animationClip.wrapMode != WrapMode.Loop)
        {
            m_playOnlyOnce = true;
        }
        else
        {
            m_playOnlyOnce = false;
        }

        m_crossFade = crossFade;
        if (m_crossFade && m_animationName.Equals(m_animationLastName))
        {
            // fix crossFade two animation with the same name.
            m_animation[m_animationName].weight = 1;
            m_crossFade = false;
        }
        if (m_crossFade && m_animationLastName != null)
        {
            // The fade lasts 20% of the new clip's length, capped at 0.3 s: a 1 s clip fades in
            // 0.2 s, and a 2 s clip in 0.3 s.
            m_FadeTime = Mathf.Min(m_animationClip.length * 0.2f, 0.3f); // 当前animation和上次animation的crossFade动画时长
            m_animation[m_animationLastName].weight = 1;
            m_animation[m_animationName].weight = 0;
        }
        else
        {
            m_FadeTime = 0;
            if (m_animationLastName != null)
            {
                m_animation[m_animationLastName].weight = 0;
            }
            m_animation[m_animationName].weight = 1;
        }
        // Resetting the clock and the event window and recording the start frame makes the Tick(0)
        // below sample the first frame and fire events at time 0. That Tick also advances the
        // frame counter, so the next FixedUpdate moves the clock.
        m_animationCurrentTime = 0;
        m_animationStartFrameCount = m_frameCount;
        m_pauseAnimation = false;
        m_animationLastTime = -1;

        Tick(0);

        LogUtil.Info("RunAnimation clipName = " + m_animationName);
    }

    public void runAnimationAfterCurrent(string animationName, bool crossFade)
    {
        // Only stored here. Tick starts the clip when the current play-once clip completes, and a
        // later runAnimation discards it; a looping current clip never reaches that point.
        m_nextAnimationName = animationName;
        m_nextAnimationCrossFade = crossFade;
    }

    public void stopAnimation()
    {
        m_animation.Stop();
        m_pauseAnimation = true;
    }

    public void pauseAllAnimation()
    {
        m_pauseAnimation = true;

        // Sets the speed of the component's own states, while Tick stops advancing because of
        // m_pauseAnimation.
        foreach (AnimationState animationState in m_animation)
        {
            animationState.speed = 0.0f;
        }
    }

    public void continueAllAnimation()
    {
        m_pauseAnimation = false;

        foreach (AnimationState animationState in m_animation)
        {
            animationState.speed = m_animationSpeed;
        }
    }

    public void setAnimationSpeed(float speed)
    {
        // The stored speed is used by Tick at once. State speeds are only pushed while playing,
        // and continueAllAnimation applies the stored value on resume.
        m_animationSpeed = speed;

        if (!m_pauseAnimation)
        {
            foreach (AnimationState animationState in m_animation)
            {
                animationState.speed = speed;
            }
        }
    }
    public string getCurAnimationName()
    {
        return m_animationName;
    }
    public float getCurAnimationTotalTime()
    {
        if (m_animation != null && m_animationName != null)
        {
            return m_animation[m_animationName].length;
        }

        // -1 signals that there is no component or no current clip.
        return -1;
    }

    protected void CheckAnimationEvent()
    {
        if (m_animationClip != null)
        {
            foreach (AnimationEvent animationEvent in m_animationClip.events)
            {
                if (IsEventInWindow(animationEvent.time))
                {
                    AnimationEventMessageType eventType = Singleton<AnimationEventHandlerModuleManager>.getSingleton().getAnimationEventMessageType(animationEvent.functionName);
                    AnimationEventParam param = new AnimationEventParam();
                    param.gameObjectOfAnimation = gameObject;
                    param.messageType = eventType;
                    param.animationClipName = m_animationClip.name;

                    // The payload is the first available of: the string parameter, the object
                    // reference, the float parameter for FreezeCardMoveXY events, and otherwise
                    // the int parameter. A non-empty string wins even for FreezeCardMoveXY.
                    if (!string.IsNullOrEmpty(animationEvent.stringParameter))
                    {
                        param.paramData = animationEvent.stringParameter;
                    }
                    else if (animationEvent.objectReferenceParameter != null)
                    {
                        param.paramData = animationEvent.objectReferenceParameter;
                    }
                    else if (animationEvent.functionName.Equals("FreezeCardMoveXY"))
                    {
                        param.paramData = animationEvent.floatParameter;
                    }
                    else
                    {
                        param.paramData = animationEvent.intParameter;
                    }

                    LogUtil.Info("ManualAnimation Fire Animation Event. functionName = " + animationEvent.functionName + " messageType = " + eventType + " clipName = " + m_animationClip.name + " obj = " + gameObject.name + " param = " + param.paramData);
                    GameUtil.DispatchEvent((int)eventType, param);
                }
            }
        }
    }
    /// <summary>
    /// Looping clips repeat their events on every cycle of the unwrapped clock.
    /// </summary>
    private bool IsEventInWindow(float eventTime)
    {
        float length = m_animationClip.length;
        if (m_playOnlyOnce || length <= 0)
        {
            // Play-once clips use the half-open window (last, current]. With last 0.3 and current
            // 0.32, an event at 0.32 fires and one at 0.3 does not.
            return eventTime > m_animationLastTime && eventTime <= m_animationCurrentTime;
        }
        // For loops, the count of completed passes over the event time is compared between the two
        // clock values. Example: length 2, event 0.5, last 1.9 and current 2.6 give floor(1.4/2)=0
        // and floor(2.1/2)=1, so the event fires on the second pass. Clamping to -1 keeps an event
        // not yet reached in the first pass (say 1.5, with last -1 and current 0) from counting as
        // crossed.
        float lastCycle = Mathf.Max(Mathf.Floor((m_animationLastTime - eventTime) / length), -1f);
        return Mathf.Floor((m_animationCurrentTime - eventTime) / length) > lastCycle;
    }
    public float GetFreezeMoveXYTotalTime()
    {
        float freezeTime = 0;
        if (m_animationClip != null)
        {
            foreach (AnimationEvent animationEvent in m_animationClip.events)
            {
                if (animationEvent.functionName.Equals("FreezeCardMoveXY"))
                {
                    // Sums the floatParameter of every FreezeCardMoveXY event in the current clip.
                    freezeTime += animationEvent.floatParameter;
                }
            }
        }
        return freezeTime;
    }
    public float GetMoveXYTotalTimeWithoutFreeze()
    {
        float totalTime = 0;
        if (m_animationClip != null)
        {
            // Example: a 1.0 s clip with FreezeCardMoveXY values 0.2 and 0.1 gives 0.7. The result
            // is 0 when no clip has been started.
            totalTime = m_animation[m_animationName].length;
            totalTime -= GetFreezeMoveXYTotalTime();
        }

        return totalTime;
    }
    public float GetCurPassFreezeMoveXYTotalTime()
    {
        float freezeTime = 0;
        if (m_animationClip != null)
        {
            foreach (AnimationEvent animationEvent in m_animationClip.events)
            {
                // Compared with the unwrapped clock, so once a looping clip passes its length,
                // every matching event counts, each only once.
                if (animationEvent.time <= m_animationCurrentTime && animationEvent.functionName.Equals("FreezeCardMoveXY"))
                {
                    freezeTime += animationEvent.floatParameter;
                }
            }
        }
        return freezeTime;
    }
    public void SetAnimationFrame(float time)
    {
        // Same enable, Sample, disable step as Tick. It requires a current clip name and leaves
        // the clock unchanged.
        m_animation[m_animationName].time = time;
        m_animation[m_animationName].enabled = true;
        m_animation.Sample();
        m_animation[m_animationName].enabled = false;
    }
    public float GetAnimationLength()
    {
        return m_animation[m_animationName].length;
    }
}

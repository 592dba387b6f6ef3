/*
 * Wraps one AudioSource GameObject with volume, pitch, pause, stop and a timed self-destroy.
 * Pausing records the playhead, and FixedUpdate snaps the source back to it on each physics step
 * until resume clears the flag. The lifetime countdown runs only while unpaused. A block flag
 * turned on through SetBlock is switched off again in destory, just before the GameObject is
 * destroyed.
 */
using UnityEngine;
using AudioEffectType = NetMessageCommon.AudioEffectType;

public class AudioEffect : MonoBehaviour
{
    public string path;
    public GameObject audioSourceGameObject;
    protected float m_volume = 1;
    /// <summary>
    /// Seconds until FixedUpdate destroys the effect; the default -1, or any value not above zero,
    /// turns timed destruction off.
    /// </summary>
    public float m_lifeTime = -1;
    public AudioEffectType audioEffectType;
    protected bool m_pause = false;
    protected float m_pauseTime;
    protected int m_pauseSamples;
    protected bool m_forceNoSound = false;
    protected bool m_block = false;
    /// <summary>
    /// Set from a static counter shared by every AudioEffect, so instances get 0, 1, 2 and so on in
    /// creation order.
    /// </summary>
    public int runTimeId = 0;
    protected static int ms_runTimeIdCounter = 0;

    public AudioEffect()
        : base()
    {
        runTimeId = ms_runTimeIdCounter++;
    }

    public bool isValid()
    {
        // Uses Unity's GameObject-to-bool conversion, which gives false once the object is null or
        // has been destroyed.
        return audioSourceGameObject;

    }

    public void pause()
    {
        AudioSource audioSource = audioSourceGameObject.GetComponent<AudioSource>();

        m_pauseTime = audioSource.time;
        m_pause = true;
    }


    public void resume()
    {
        AudioSource audioSource = audioSourceGameObject.GetComponent<AudioSource>();

        m_pause = false;
    }

    public void stop()
    {
        AudioSource audioSource = audioSourceGameObject.GetComponent<AudioSource>();
        audioSource.Stop();
    }

    public float m_curTime = 0;
    public void FixedUpdate()
    {
        // While paused, the source keeps playing, but its time is forced back to the recorded
        // position on every physics step.
        if (m_pause == true)
        {
            AudioSource audioSource = audioSourceGameObject.GetComponent<AudioSource>();
            audioSource.time = m_pauseTime;
        }

        if (m_pause == false && m_lifeTime > 0)
        {
            m_curTime += Time.fixedDeltaTime;
            // Example: a 2.5 s lifetime with a 0.02 s fixed step destroys the effect on about the
            // 125th unpaused step; paused steps do not count.
            if (m_curTime >= m_lifeTime)
            {
                destory();
                m_curTime = 0;
            }
        }
    }

    public float GetRemainTime()
    {
        AudioSource audioSource = audioSourceGameObject.GetComponent<AudioSource>();
        // For a looping source, this is only the time left in the current pass.
        return audioSource.clip.length - audioSource.time;
    }

    public void setVolume(float volume)
    {
        if (isValid())
        {
            AudioSource audioSource = audioSourceGameObject.GetComponent<AudioSource>();
            audioSource.volume = volume;
            m_volume = volume;
        }
    }

    public void setSpeed(float speed)
    {
        if (isValid())
        {
            AudioSource audioSource = audioSourceGameObject.GetComponent<AudioSource>();
            audioSource.pitch = speed;
        }
    }

    public void setForceNoSound(bool forceNoSound)
    {
        if (isValid())
        {
            m_forceNoSound = forceNoSound;
            AudioSource audioSource = audioSourceGameObject.GetComponent<AudioSource>();
            audioSource.volume = m_forceNoSound ? 0 : m_volume;
        }
    }

    public void SetBlock(bool block)
    {
        m_block = block;
        if (m_block)
        {
            GameUtil.setSocketClientBlockReciveDispatch(m_block);
        }
    }

    public void destory()
    {
        if (m_block)
        {
            GameUtil.setSocketClientBlockReciveDispatch(false);
        }
        if (audioSourceGameObject)
            GameObject.Destroy(audioSourceGameObject);
    }
}

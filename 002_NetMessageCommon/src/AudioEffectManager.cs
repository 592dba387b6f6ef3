/*
 * Singleton that creates, tracks and adjusts played audio effects. An effect's volume is the
 * product of an enable flag (0 or 1), a per-type volume and a per-type factor. That volume is
 * computed when PlayAudioEffect creates the effect, and again for all live effects in update after
 * a volume, enable or speed setter has marked the settings dirty. update also drops effects whose
 * GameObject has been destroyed, which is how effects ended by their lifetime leave the list.
 */
using UnityEngine;
using System.Collections.Generic;
using AudioEffectType = NetMessageCommon.AudioEffectType;

public class AudioEffectManager
{
    public static AudioEffectManager Instance
    {
        get { return Singleton<AudioEffectManager>.getSingleton(); }
    }

    /// <summary>
    /// Effects started by PlayAudioEffect; entries leave through the Stop methods or when update
    /// finds them invalid.
    /// </summary>
    protected List<AudioEffect> m_allAudioEffects;
    protected float m_effectSpeed = 1;
    /// <summary>
    /// Set by the volume, enable and speed setters and cleared by update; the factor setter does
    /// not set it.
    /// </summary>
    protected bool m_effectSettingDirty = false;
    protected Dictionary<AudioEffectType, float> m_volumeFactors;
    protected Dictionary<AudioEffectType, float> m_effectVolumes;
    protected Dictionary<AudioEffectType, bool> m_effectEnableds;

    public AudioEffectManager()
    {
        m_allAudioEffects = new List<AudioEffect>();
        // All four types are seeded so that PlayAudioEffect's direct indexer read of
        // m_effectVolumes finds them.
        m_volumeFactors = new Dictionary<AudioEffectType, float>
        {
            { AudioEffectType.DefaultAudioEffect, 1 },
            { AudioEffectType.BackgroundMusic, 1 },
            { AudioEffectType.SceneEffectAudioEffect, 1 },
            { AudioEffectType.GuideTalk, 1 },
        };
        m_effectVolumes = new Dictionary<AudioEffectType, float>
        {
            { AudioEffectType.DefaultAudioEffect, 1 },
            { AudioEffectType.BackgroundMusic, 1 },
            { AudioEffectType.SceneEffectAudioEffect, 1 },
            { AudioEffectType.GuideTalk, 1 },
        };
        m_effectEnableds = new Dictionary<AudioEffectType, bool>
        {
            { AudioEffectType.DefaultAudioEffect, true },
            { AudioEffectType.BackgroundMusic, true },
            { AudioEffectType.SceneEffectAudioEffect, true },
            { AudioEffectType.GuideTalk, true },
        };
        // Only the default-effect and background-music factors come from GameConfig; the other two
        // stay at 1.
        SetAudioEffectVolumeFactor(AudioEffectType.DefaultAudioEffect, Singleton<GameConfig>.getSingleton().DefaultAudioEffectFactor);
        SetAudioEffectVolumeFactor(AudioEffectType.BackgroundMusic, Singleton<GameConfig>.getSingleton().BackgroundMusicFactor);
    }

    /// <summary>
    /// Live effects pick up a new factor only at the next dirty update; new effects pick it up at
    /// play time.
    /// </summary>
    public void SetAudioEffectVolumeFactor(AudioEffectType audioEffectType, float factor)
    {
        if (m_volumeFactors.ContainsKey(audioEffectType))
        {
            m_volumeFactors[audioEffectType] = factor;
        }
        else
        {
            m_volumeFactors.Add(audioEffectType, factor);
        }
    }

    public float GetAudioEffectVolumeFactor(AudioEffectType audioEffectType)
    {
        if (m_volumeFactors.ContainsKey(audioEffectType))
        {
            return m_volumeFactors[audioEffectType];
        }

        return 1.0f;
    }

    /// <summary>
    /// Background music is left out, so its volume changes only through SetAudioEffectVolume.
    /// </summary>
    public void SetAllAudioEffect(float volume)
    {
        SetAudioEffectVolume(AudioEffectType.DefaultAudioEffect, volume);
        SetAudioEffectVolume(AudioEffectType.SceneEffectAudioEffect, volume);
        SetAudioEffectVolume(AudioEffectType.GuideTalk, volume);
    }

    public void SetAudioEffectVolume(AudioEffectType audioEffectType, float volume)
    {
        if (m_effectVolumes.ContainsKey(audioEffectType))
        {
            m_effectVolumes[audioEffectType] = volume;
        }
        else
        {
            m_effectVolumes.Add(audioEffectType, volume);
        }
        m_effectSettingDirty = true;
    }

    public float GetAudioEffectVolume(AudioEffectType audioEffectType)
    {
        if (m_effectVolumes.ContainsKey(audioEffectType))
        {
            return m_effectVolumes[audioEffectType];
        }
        return 1;
    }

    public void SetAudioEffectEnable(AudioEffectType audioEffectType, bool enable)
    {
        if (m_effectEnableds.ContainsKey(audioEffectType))
        {
            m_effectEnableds[audioEffectType] = enable;
        }
        else
        {
            m_effectEnableds.Add(audioEffectType, enable);
        }
        m_effectSettingDirty = true;
    }

    public bool GetAudioEffectEnable(AudioEffectType audioEffectType)
    {
        // A type with no entry counts as enabled.
        return !m_effectEnableds.ContainsKey(audioEffectType) || m_effectEnableds[audioEffectType];
    }

    public float StartPlayDefaultAudioEffect(string path, bool block = false)
    {
        return PlayAudioEffect(AudioEffectType.DefaultAudioEffect, path, 1, block);
    }

    public float StartPlaySceneEffectAudioEffect(string path, bool block = false)
    {
        return PlayAudioEffect(AudioEffectType.SceneEffectAudioEffect, path, 1, block);
    }

    public float StartPlayGuideTalkAudioEffect(string path, bool block = false)
    {
        return PlayAudioEffect(AudioEffectType.GuideTalk, path, 1, block);
    }

    public float StartPlayBackgroundMusic(string path)
    {
        // If the same track is already among the background effects, it keeps playing and its
        // remaining time is returned instead of restarting it.
        foreach (AudioEffect audioEffect in m_allAudioEffects)
        {
            if(audioEffect.audioEffectType == AudioEffectType.BackgroundMusic)
            {
                if(audioEffect.path.Equals(path))
                {
                    return audioEffect.GetRemainTime();
                }
            }
        }
        // Every background effect in the list is destroyed first, so the new track replaces them.
        StopBackgroundMusic();
        return PlayAudioEffect(AudioEffectType.BackgroundMusic, path, 1, false);
    }

    public void StopBackgroundMusic()
    {
        StopAudioEffect(AudioEffectType.BackgroundMusic);
    }

    public void StopAudioEffect(AudioEffectType audiotype)
    {
        // Matches are gathered and removed after the loop, because removing from a List while a
        // foreach enumerates it throws InvalidOperationException.
        List<AudioEffect> remove = new List<AudioEffect>();
        foreach (AudioEffect audioEffect in m_allAudioEffects)
        {
            if (audioEffect.audioEffectType == audiotype)
            {
                audioEffect.destory();
                remove.Add(audioEffect);
            }
        }

        foreach(AudioEffect audioEffect in remove)
        {
            m_allAudioEffects.Remove(audioEffect);
        }
    }

    protected float PlayAudioEffect(AudioEffectType audioEffectType, string path, int loopTimes, bool block)
    {
        AudioClip clip = ((AudioClip)ResourcesManager.Load(path, typeof(AudioClip), false));
        // A missing asset returns -1, and nothing is created or added to the list.
        if (clip == null)
        {
            LogUtil.Error("asset not found:" + path);
            return -1;
        }

        GameObject sound = new GameObject("EffectSoundSource");
        AudioSource audioSource = sound.AddComponent<AudioSource>();

        audioSource.pitch = 1;

       audioSource.clip = clip;
        audioSource.loop = false;
        audioSource.Play();

        AudioEffect effect = sound.AddComponent<AudioEffect>();
        effect.audioSourceGameObject = sound;
        effect.audioEffectType = audioEffectType;
        effect.path = path;

        effect.SetBlock(block);

        // loopTimes picks the play mode. 0 or less loops forever with no lifetime. Above 1 loops
        // and ends after that many passes, e.g. a 3 s clip with loopTimes 3 is destroyed after 9
        // s. Exactly 1 plays once and ends after the clip length. Every public Start method passes
        // 1.
        if (loopTimes <= 0)
        {
            audioSource.loop = true;
        }
        else if(loopTimes > 1)
        {
            audioSource.loop = true;
            effect.m_lifeTime = audioSource.clip.length * loopTimes;
        }
        else
        {
            effect.m_lifeTime = audioSource.clip.length;
        }

        // Example: enabled, volume 0.8 and factor 0.5 give 1 × 0.8 × 0.5 = 0.4, while a disabled
        // type gives 0. The indexer read needs the type to have an entry.
        float audioEffectVolumeFactor = GetAudioEffectVolumeFactor(audioEffectType);
        // The initial volume applies the enable flag, and the current speed is applied at once.
        effect.setVolume((GetAudioEffectEnable(audioEffectType) ? 1 : 0) * m_effectVolumes[audioEffectType] * audioEffectVolumeFactor);
        effect.setSpeed(m_effectSpeed);

        m_allAudioEffects.Add(effect);
        LogUtil.Info("PlaySound soundPath = " + path);

        return audioSource.clip.length;
    }

    public void StopAudioEffect(string path)
    {
        // Only the first effect with this path is handled, and it is stopped rather than
        // destroyed. Its GameObject and any block remain until its own lifetime, if it has one,
        // ends it.
        var audioeffect = m_allAudioEffects.Find(p => p.path == path);
        if (audioeffect == null)
        {
            return;
        }
        audioeffect.stop();
        m_allAudioEffects.Remove(audioeffect);
    }

    public void update(float delta)
    {
        List<AudioEffect> removeEffects = new List<AudioEffect>();

            foreach (AudioEffect audioEffect in m_allAudioEffects)
            {
                // Invalid means the GameObject was destroyed, for example by its lifetime running
                // out in FixedUpdate.
                if (!audioEffect.isValid())
                {
                    removeEffects.Add(audioEffect);
                }
                else if (m_effectSettingDirty)
                {
                    audioEffect.setVolume((GetAudioEffectEnable(audioEffect.audioEffectType) ? 1 : 0) * GetAudioEffectVolume(audioEffect.audioEffectType) * GetAudioEffectVolumeFactor(audioEffect.audioEffectType));
                    audioEffect.setSpeed(m_effectSpeed);
                }
            }
            foreach (AudioEffect audioEffect in removeEffects)
            {
                m_allAudioEffects.Remove(audioEffect);
            }
            // Cleared even when the list is empty; effects created later still get current
            // settings at creation.
            m_effectSettingDirty = false;
    }

    public void SetEffectPlaySpeed(float speed)
    {
        // Applied as AudioSource pitch to every type, background music included.
        m_effectSpeed = speed;
        m_effectSettingDirty = true;
    }
}

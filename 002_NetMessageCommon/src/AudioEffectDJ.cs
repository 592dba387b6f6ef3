/*
 * Lives on the GameLauncher object and keeps background music playing: a track that a view
 * ordered plays first, then tracks picked at random, by RandomWeight, from the group the view
 * wants (Sound_Sound rows with the BackgroundMusic audio effect type).
 */
using System.Collections.Generic;
using LocalModels.Bean;
using NetMessageCommon;
using UnityEngine;

public class AudioEffectDJ : MonoBehaviour
{
    private List<Sound_Sound> m_musics = new List<Sound_Sound>();
    private bool m_started = false;
    private int m_group = 0;
    private int m_orderedSoundId = 0;
    // Time.time at which the current track ends.
    private float m_currentEndTime = 0;

    public void Init()
    {
        m_musics.Clear();
        foreach (Sound_Sound sound in new LocalModels.Model.LocalModelBase<Sound_Sound>().GetAllElements())
        {
            if (sound.AudioEffectType == (int)AudioEffectType.BackgroundMusic)
            {
                m_musics.Add(sound);
            }
        }
    }

    public void StartDJ()
    {
        m_started = true;
    }

    /// <summary>
    /// Plays soundId next: at once when immediately is set, else when the current track ends.
    /// </summary>
    public void WantToOrder(int soundId, bool immediately)
    {
        m_orderedSoundId = soundId;
        if (immediately)
        {
            PlayNext();
        }
    }

    /// <summary>
    /// The group later tracks are picked from.
    /// </summary>
    public void WantToGroup(int group)
    {
        m_group = group;
    }

    void Update()
    {
        if (m_started && Time.time >= m_currentEndTime)
        {
            PlayNext();
        }
    }

    private void PlayNext()
    {
        Sound_Sound sound = null;
        if (m_orderedSoundId != 0)
        {
            sound = m_musics.Find(p => p.Id == m_orderedSoundId);
            m_orderedSoundId = 0;
        }
        if (sound == null)
        {
            sound = PickFromGroup();
        }
        if (sound == null)
        {
            // Nothing to play in this group; look again in a second.
            m_currentEndTime = Time.time + 1;
            return;
        }
        float length = AudioEffectManager.Instance.StartPlayBackgroundMusic(sound.SoundPath);
        m_currentEndTime = Time.time + System.Math.Max(length, 1);
    }

    private Sound_Sound PickFromGroup()
    {
        return RandomUtil.RandomByWeight(m_musics.FindAll(p => p.Group == m_group), p => p.RandomWeight);
    }
}

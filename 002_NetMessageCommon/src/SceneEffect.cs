/*
 * Lives on the GameLauncher object and shows scene effects (SceneEffect_SceneEffect rows): an
 * effect that a view ordered first, then effects picked at random, by RandomWeight, from the
 * wanted group. Each effect is loaded from EffectPath, placed on the scene object named
 * EffectAnchor (or at the origin when there is none), plays EffectSound and is destroyed after
 * LifeTime seconds, when the next one is shown.
 */
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;

public class SceneEffect : MonoBehaviour
{
    private List<SceneEffect_SceneEffect> m_sceneEffects = new List<SceneEffect_SceneEffect>();
    private bool m_started = false;
    private int m_group = 0;
    private int m_orderedEffectId = 0;
    private GameObject m_currentEffect = null;
    private float m_currentEndTime = 0;

    public void Init()
    {
        m_sceneEffects = new LocalModels.Model.LocalModelBase<SceneEffect_SceneEffect>().GetAllElements();
    }

    public void StartEffectDJ()
    {
        m_started = true;
    }

    /// <summary>
    /// Shows sceneEffectId next (at once when immediately is set) and then effects of group.
    /// </summary>
    public void WantToOrder(int sceneEffectId, bool immediately, int group)
    {
        m_orderedEffectId = sceneEffectId;
        m_group = group;
        if (immediately)
        {
            ShowNext();
        }
    }

    /// <summary>
    /// Removes the effect on show and stops ordering new ones until WantToOrder is called again.
    /// </summary>
    public void DestroyOrderedEffect()
    {
        DestroyCurrentEffect();
        m_orderedEffectId = 0;
        m_group = 0;
    }

    void Update()
    {
        if (m_started && m_group != 0 && Time.time >= m_currentEndTime)
        {
            ShowNext();
        }
    }

    private void ShowNext()
    {
        DestroyCurrentEffect();
        SceneEffect_SceneEffect sceneEffect = null;
        if (m_orderedEffectId != 0)
        {
            sceneEffect = m_sceneEffects.Find(p => p.Id == m_orderedEffectId);
            m_orderedEffectId = 0;
        }
        if (sceneEffect == null)
        {
            sceneEffect = PickFromGroup();
        }
        if (sceneEffect == null)
        {
            m_currentEndTime = Time.time + 1;
            return;
        }

        GameObject prefab = ResourcesManager.Load(sceneEffect.EffectPath, typeof(GameObject)) as GameObject;
        if (prefab != null)
        {
            m_currentEffect = GameObject.Instantiate(prefab);
            GameObject anchor = string.IsNullOrEmpty(sceneEffect.EffectAnchor) ? null : GameObject.Find(sceneEffect.EffectAnchor);
            if (anchor != null)
            {
                m_currentEffect.transform.SetParent(anchor.transform);
                m_currentEffect.transform.localPosition = Vector3.zero;
            }
        }
        if (!string.IsNullOrEmpty(sceneEffect.EffectSound))
        {
            AudioEffectManager.Instance.StartPlaySceneEffectAudioEffect(sceneEffect.EffectSound);
        }
        m_currentEndTime = Time.time + System.Math.Max(sceneEffect.LifeTime, 1);
    }

    private void DestroyCurrentEffect()
    {
        if (m_currentEffect != null)
        {
            GameObject.Destroy(m_currentEffect);
            m_currentEffect = null;
        }
    }

    private SceneEffect_SceneEffect PickFromGroup()
    {
        return RandomUtil.RandomByWeight(m_sceneEffects.FindAll(p => p.Group == m_group), p => p.RandomWeight);
    }
}

/*
 * Each LateUpdate, after animations have set m_alpha for the frame, the alpha is compared with the
 * value last applied, and only a change rewrites the alpha of every Graphic below this object,
 * inactive ones included.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 把 m_alpha 作用到自身及所有子节点的 Graphic 上，动画改 m_alpha 即可让整组一起淡入淡出。
/// </summary>
public class AffectChildrenGameObject : MonoBehaviour
{
    public float m_alpha = 1.0f;
    /// <summary>
    /// -1 differs from the default 1.0, so the first LateUpdate always applies the alpha.
    /// </summary>
    private float m_lastAlpha = -1.0f;

    void LateUpdate()
    {
        if (m_alpha == m_lastAlpha)
        {
            return;
        }
        m_lastAlpha = m_alpha;
        foreach (Graphic graphic in gameObject.GetComponentsInChildren<Graphic>(true))
        {
            Color color = graphic.color;
            color.a = m_alpha;
            graphic.color = color;
        }
    }
}

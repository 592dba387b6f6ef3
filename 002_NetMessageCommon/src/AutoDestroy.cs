/*
 * Destroys its object m_lifeTime seconds after it starts (effects, click markers).
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    public float m_lifeTime = 1.0f;

    private float m_passedTime;

    void Update()
    {
        m_passedTime += Time.deltaTime;
        if (m_passedTime >= m_lifeTime)
        {
            Destroy(gameObject);
        }
    }
}

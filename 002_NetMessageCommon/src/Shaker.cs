/*
 * Shakes its object: for m_shakeTime seconds, m_fps times a second, the object is moved to a
 * random offset of at most m_shakeDelta from where it stood when Play was called, and it is put
 * back there at the end.
 */
using UnityEngine;

public class Shaker : MonoBehaviour
{
    public float m_shakeTime = 1.0f;

    public float m_shakeDelta = 0.5f;

    public float m_fps = 20.0f;

    private bool m_isShaking;

    private float m_leftTime;

    private float m_nextShakeTime;

    private Vector3 m_originalPosition;

    public void Play()
    {
        // A shake already running keeps its original position, so the object returns there.
        if (!m_isShaking)
        {
            m_originalPosition = transform.localPosition;
        }
        m_isShaking = true;
        m_leftTime = m_shakeTime;
        m_nextShakeTime = 0f;
    }

    void Update()
    {
        if (!m_isShaking)
        {
            return;
        }

        m_leftTime -= Time.deltaTime;
        if (m_leftTime <= 0f)
        {
            m_isShaking = false;
            transform.localPosition = m_originalPosition;
            return;
        }

        m_nextShakeTime -= Time.deltaTime;
        if (m_nextShakeTime <= 0f)
        {
            m_nextShakeTime = m_fps > 0f ? 1.0f / m_fps : 0f;
            transform.localPosition = m_originalPosition + new Vector3(
                Random.Range(-m_shakeDelta, m_shakeDelta),
                Random.Range(-m_shakeDelta, m_shakeDelta),
                Random.Range(-m_shakeDelta, m_shakeDelta));
        }
    }
}

/*
 * Shakes the trigger's anchor for m_shakeTime seconds, m_shakeDelta units at most, m_fps times a
 * second.
 */
using System;

[Serializable]
public class ShakeTriggerData : TriggerDataBase
{
    public float m_shakeTime = 1.0f;

    public float m_shakeDelta = 0.5f;

    public float m_fps = 20.0f;
}

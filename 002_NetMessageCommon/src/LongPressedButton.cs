/*
 * Adds a hold gesture to the Unity UI Button. OnPointerDown arms a timer from Time.time, and
 * Update checks it each frame and invokes OnLongPressed once. OnPointerUp disarms the timer, and
 * OnPointerClick drops the one click that follows a fired long press. Time.time is scaled time, so
 * while Time.timeScale is 0 a hold never fires.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 可长按的按钮：按住超过设定时间触发 OnLongPressed，此时松开不再触发 onClick；短按同普通按钮。
/// </summary>
public class LongPressedButton : Button
{
    public UnityEvent OnLongPressed = new UnityEvent();

    /// <summary>
    /// Seconds of holding before OnLongPressed fires, 1 by default. Zero or less makes the first
    /// Update after the press fire it.
    /// </summary>
    private float m_longPressTime = 1.0f;
    private bool m_isPressing = false;
    private bool m_longPressed = false;
    private float m_pressStartTime = 0;

    public void SetLongPressTime(float seconds)
    {
        m_longPressTime = seconds;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        m_isPressing = true;
        m_longPressed = false;
        m_pressStartTime = Time.time;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        m_isPressing = false;
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (m_longPressed)
        {
            m_longPressed = false;
            return;
        }
        base.OnPointerClick(eventData);
    }

    void Update()
    {
        if (m_isPressing && !m_longPressed && Time.time - m_pressStartTime >= m_longPressTime)
        {
            m_longPressed = true;
            OnLongPressed.Invoke();
        }
    }
}

/*
 * Tells a swipe from a tap on one UI element. OnPointerDown records where the press began.
 * OnPointerUp measures the travel and, when it reaches m_scrollDistance on either axis, raises
 * scrollEvent with the dominant direction and sets m_scrolled. That flag makes the OnPointerClick
 * that follows the release swallow the click instead of raising clickedEvent.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 可滑动的按钮：在按钮上横向或纵向划过时发出 scrollEvent（带方向），轻点时发出 clickedEvent。
/// </summary>
public class ScrollButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public enum Direction
    {
        Left,
        Right,
        Up,
        Down,
    }

    public class ScrollEvent : UnityEvent<Direction>
    {
    }

    public class ClickedEvent : UnityEvent<PointerEventData>
    {
    }

    public ScrollEvent scrollEvent = new ScrollEvent();
    public ClickedEvent clickedEvent = new ClickedEvent();

    /// <summary>
    /// 划过多少像素算一次滑动
    /// </summary>
    public float m_scrollDistance = 30;

    private Vector2 m_pressPosition;
    private bool m_scrolled = false;

    public void OnPointerDown(PointerEventData eventData)
    {
        m_pressPosition = eventData.position;
        m_scrolled = false;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Vector2 delta = eventData.position - m_pressPosition;
        // A move under the threshold on both axes counts as a tap. With 30, a move of (20, -25)
        // returns here and m_scrolled stays false.
        if (System.Math.Abs(delta.x) < m_scrollDistance && System.Math.Abs(delta.y) < m_scrollDistance)
        {
            return;
        }
        m_scrolled = true;
        // Ties go to the horizontal axis, so a delta of (-40, 40) raises Left.
        if (System.Math.Abs(delta.x) >= System.Math.Abs(delta.y))
        {
            scrollEvent.Invoke(delta.x < 0 ? Direction.Left : Direction.Right);
        }
        else
        {
            scrollEvent.Invoke(delta.y < 0 ? Direction.Down : Direction.Up);
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (m_scrolled)
        {
            m_scrolled = false;
            return;
        }
        clickedEvent.Invoke(eventData);
    }
}

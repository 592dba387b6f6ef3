/*
 * Base of the objects in the scene that answer taps (cards, the dealer pile, the discard book, the
 * table surface). A tap calls OnClickAvatar; when long clicks are enabled, a press held past
 * LONG_CLICK_TIME calls OnLongClickAvatar instead, and its release OnLongClickAvatarRelease. The
 * screen position of the press is kept in m_clickScreenPos for the subclasses.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class Avatar : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    /// <summary>
    /// 长按判定时间(秒)
    /// </summary>
    public const float LONG_CLICK_TIME = 0.5f;

    private int m_avatarId;

    private bool m_enableLongClick;

    private bool m_isPressed;

    private bool m_isLongClicked;

    private float m_pressedTime;

    protected Vector3 m_clickScreenPos;

    /// <summary>
    /// A caller-supplied tap callback (e.g. a guide step); it runs once, after OnClickAvatar.
    /// </summary>
    private string m_onClickReason;

    private Action<string> m_onClick;

    public int AvatarId
    {
        get { return m_avatarId; }
    }

    public GameObject AvatarRoot
    {
        get { return gameObject; }
    }

    public void Init(int avatarId)
    {
        m_avatarId = avatarId;
        OnInit(avatarId);
    }

    public void SetData(object data)
    {
        OnSetData(data);
    }

    public void DestoryAvatar()
    {
        OnDestroyAvatar();
        m_onClick = null;
        Destroy(this);
    }

    public void SetEnableLongClick(bool enable)
    {
        m_enableLongClick = enable;
    }

    public void SetOnClick(string reason, Action<string> onClick)
    {
        m_onClickReason = reason;
        m_onClick = onClick;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        m_isPressed = true;
        m_isLongClicked = false;
        m_pressedTime = Time.time;
        m_clickScreenPos = eventData.position;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        m_isPressed = false;
        if (m_isLongClicked)
        {
            OnLongClickAvatarRelease();
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // A press that became a long click is not a tap.
        if (m_isLongClicked)
        {
            m_isLongClicked = false;
            return;
        }

        OnClickAvatar();

        if (m_onClick != null)
        {
            Action<string> onClick = m_onClick;
            m_onClick = null;
            onClick(m_onClickReason);
        }
    }

    void Update()
    {
        if (m_isPressed && m_enableLongClick && !m_isLongClicked && Time.time - m_pressedTime >= LONG_CLICK_TIME)
        {
            m_isLongClicked = true;
            OnLongClickAvatar();
        }
    }

    protected abstract void OnInit(int avatarId);

    protected abstract void OnSetData(object data);

    protected abstract void OnClickAvatar();

    protected abstract void OnLongClickAvatar();

    protected abstract void OnLongClickAvatarRelease();

    protected abstract void OnDestroyAvatar();
}

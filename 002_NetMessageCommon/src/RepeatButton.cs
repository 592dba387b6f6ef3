/*
 * On a click the EventSystem calls OnPointerClick, which passes m_index and m_data to OnRepeat's
 * listeners. Both are read at click time, so later changes take effect.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// 列表里重复出现的按钮：点击时发出 OnRepeat，带上它在列表里的序号和所带的数据。
/// </summary>
public class RepeatButton : MonoBehaviour, IPointerClickHandler
{
    public class RepeatEvent : UnityEvent<int, System.Object>
    {
    }

    public int m_index;
    public System.Object m_data;
    public RepeatEvent OnRepeat = new RepeatEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        OnRepeat.Invoke(m_index, m_data);
    }
}

/*
 * Recycles a small pool of rows for a long vertical list. At most m_maxItemCount rows exist, and
 * m_firstIndex decides which data indices they show. ItemCount, setScrollContentPosition and
 * Update each clamp m_firstIndex and then call forceRefreshAll. That method grows the pool as
 * needed, hides spare rows and passes each visible row to OnRefreshListItem. Update turns every
 * change of the ScrollRect's vertical position into a new first index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 循环滚动列表：只创建一屏能显示的行（最多 MaxItemCount 行），滚动时复用这些行，
/// 由 OnRefreshListItem 按行的 Index 填数据。行由 m_itemPrefab 实例化，挂在第一个子节点（内容节点）下。
/// 滚到顶部（verticalNormalizedPosition 到 1）或底部（到 0）时通知 OnTheEndOfListFunc。
/// </summary>
public class ScrollList : MonoBehaviour
{
    public class ListItem
    {
        public GameObject GameObject;
        public object UserData;
        public int Index;
    }

    public delegate void OnCreateListItemHandler(GameObject rootGameObject, out object userData);

    public OnCreateListItemHandler OnCreateListItem;
    public Action<ListItem> OnRefreshListItem;
    /// <summary>
    /// 参数：是否是顶部，超出的行数
    /// </summary>
    public Action<bool, int> OnTheEndOfListFunc;

    /// <summary>
    /// 行预制（Resources 路径）
    /// </summary>
    public GameObject m_itemPrefab;
    /// <summary>
    /// 一屏最多显示的行数
    /// </summary>
    public int m_maxItemCount = 9;

    private List<ListItem> m_listItems = new List<ListItem>();
    private int m_itemCount = 0;
    /// <summary>
    /// Data index shown by the first pooled row, kept between 0 and ItemCount minus MaxItemCount.
    /// </summary>
    private int m_firstIndex = 0;
    /// <summary>
    /// Last vertical position seen, so Update only recalculates when the scroll has moved.
    /// </summary>
    private float m_lastNormalizedPosition = 0;

    public ScrollRect ScrollRect
    {
        get { return GetComponent<ScrollRect>(); }
    }

    public int MaxItemCount
    {
        get { return m_maxItemCount; }
    }

    public int ItemCount
    {
        get { return m_itemCount; }
        set
        {
            m_itemCount = value;
            // The clamp keeps the last page full. With 20 items and 9 rows the first index stays
            // within 0..11, and fewer items than rows give 0.
            m_firstIndex = Math.Max(0, Math.Min(m_firstIndex, m_itemCount - m_maxItemCount));
            forceRefreshAll();
        }
    }

    private Transform Content
    {
        get { return transform.childCount > 0 ? transform.GetChild(0) : transform; }
    }

    /// <summary>
    /// 按当前位置重新填充所有可见行
    /// </summary>
    public void forceRefreshAll()
    {
        int showCount = Math.Min(m_itemCount, m_maxItemCount);
        // Rows are only ever added here; a shrinking list just deactivates the surplus in the loop
        // below.
        while (m_listItems.Count < showCount)
        {
            GameObject row = (GameObject)GameObject.Instantiate(m_itemPrefab);
            row.transform.SetParent(Content, false);
            ListItem listItem = new ListItem();
            listItem.GameObject = row;
            if (OnCreateListItem != null)
            {
                OnCreateListItem(row, out listItem.UserData);
            }
            m_listItems.Add(listItem);
        }
        for (int i = 0; i < m_listItems.Count; i++)
        {
            ListItem listItem = m_listItems[i];
            listItem.GameObject.SetActive(i < showCount);
            if (i < showCount)
            {
                // Row i shows item m_firstIndex + i, and OnRefreshListItem must fill it from that
                // index.
                listItem.Index = m_firstIndex + i;
                if (OnRefreshListItem != null)
                {
                    OnRefreshListItem(listItem);
                }
            }
        }
    }

    /// <summary>
    /// 把第 index 行滚到最上面
    /// </summary>
    public void setScrollContentPosition(int index)
    {
        m_firstIndex = Math.Max(0, Math.Min(index, m_itemCount - m_maxItemCount));
        forceRefreshAll();
    }

    public void SetScrollContentToEnd()
    {
        // Passing the item count lets the clamp land on the last full page.
        setScrollContentPosition(m_itemCount);
        if (ScrollRect != null)
        {
            ScrollRect.verticalNormalizedPosition = 0;
            m_lastNormalizedPosition = 0;
        }
    }

    void Update()
    {
        ScrollRect scrollRect = ScrollRect;
        if (scrollRect == null || scrollRect.verticalNormalizedPosition == m_lastNormalizedPosition)
        {
            return;
        }
        m_lastNormalizedPosition = scrollRect.verticalNormalizedPosition;
        int hidden = Math.Max(0, m_itemCount - m_maxItemCount);
        // Position 1 is the top and maps to index 0, while position 0 maps to the last page. With
        // 20 items, 9 rows and position 0.5, round(5.5) gives 6.
        setScrollContentPosition((int)Math.Round((1 - m_lastNormalizedPosition) * hidden));
        if (OnTheEndOfListFunc != null && (m_lastNormalizedPosition >= 1 || m_lastNormalizedPosition <= 0))
        {
            // The first argument is true at the top, and the overflow count passed here is always
            // 0.
            OnTheEndOfListFunc(m_lastNormalizedPosition >= 1, 0);
        }
    }
}

/*
 * Keeps the last WC_GAME_END message it received, whether or not the panel is open, and shows that
 * message's drops when the panel opens. OnCreate loads the prefab and wires the close button.
 * OnOpen calls Refresh, and OnRefresh rebuilds the item list from scratch, one ItemPanel per entry
 * in dropItemInfos.
 */
using UnityEngine;
using NetMessageCommon;
using UnityEngine.UI;
using System.Collections.Generic;
using ViewModules.ViewCommon;

/// <summary>
/// 欢乐场（无入场金币的人机局）结束后的奖励弹窗：显示最近一次 WC_GAME_END 掉落的物品。
/// </summary>
class HappyGameAwardPanelViewModule : ViewModule
{
    private GameObject m_CloseButton = null;
    private GameObject m_itemPanelListPanel = null;

    /// <summary>
    /// Stays null until the first game end arrives. Each later game end replaces it, and closing
    /// the panel does not clear it.
    /// </summary>
    private NetMessageCommon.WCGameEnd m_msgGameEnd = null;
    private List<ItemPanel> m_itemPanelList = new List<ItemPanel>();

    public override string OnGetModuleName()
    {
        return ViewModuleName.HappyGameAwardPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventId.WC_GAME_END, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)EventId.WC_GAME_END:
                // The as-cast yields null for any other data type, so the next refresh then shows
                // an empty list.
                m_msgGameEnd = eventObject.m_eventData as NetMessageCommon.WCGameEnd;
                break;
        }
    }

    public override GameObject OnCreate()
    {
        Object preb = ResourcesManager.Load("UI/HappyGameAwardPanel", typeof(GameObject));
        GameObject panelRoot = (GameObject)GameObject.Instantiate(preb);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panelRoot);

        m_CloseButton = allGameObjects["PG_CloseButton"];
        m_itemPanelListPanel = allGameObjects["PG_ItemPanelListPanel"];

        ViewTools.subscribeButtonEvent(m_CloseButton, onReturnButtonClick);

        return panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_itemPanelList.Clear();
    }

    public override void OnRefresh()
    {
        // Old item objects are destroyed before the null check, so with no message the list is
        // left empty rather than showing the previous game's items.
        GameUtil.DestoryAllChildren(this.m_itemPanelListPanel);
        m_itemPanelList.Clear();
        if (m_msgGameEnd == null)
        {
            return;
        }
        Object preb = ResourcesManager.Load("UI/Component/ItemPanel", typeof(GameObject));
        foreach (ItemInfo item in m_msgGameEnd.dropItemInfos)
        {
            ItemPanel itemPanel = new ItemPanel();
            itemPanel.Create(m_itemPanelListPanel, preb, 0, null, item);
            m_itemPanelList.Add(itemPanel);
        }
    }

    public override void ClearAll()
    {

    }

    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
    }
}

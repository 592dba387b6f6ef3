/*
 * Shows the item rewards of a guess result and returns to the hall when closed. A caller must pass
 * the items in with SetItemInfos before the view opens, because OnRefresh reads that list on every
 * refresh. Each refresh destroys the old children of the placeholder panel and builds ItemPanel
 * entries from the list again. Closing clears the tracked panels and switches the app state to
 * InHallState.
 */
using GameLogic;
using NetMessageCommon;
using System.Collections.Generic;
using ViewModules.ViewCommon;
using UnityEngine;
using UnityEngine.UI;

public class GuessRewardsPanelViewModule : ViewModule
{
    private GameObject m_itemPanelListPanel;
    private GameObject m_Bei;

    private List<NetMessageCommon.ItemInfo> m_itemInfos;

    private List<ItemPanel> m_itemPanelList = new List<ItemPanel>();

    public override string OnGetModuleName()
    {
        return ViewModuleName.GuessRewardsPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // The event is subscribed, but OnHandleEvent takes no action for it.
        eventSystem.subscribeEvent((int)EventID.GuessRewardsMessageEvent, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventID = eventObject.m_eventId;

        switch (eventID)
        {
            case (int)EventID.GuessRewardsMessageEvent:
                break;
            default:
                break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object pack = ResourcesManager.Load("UI/GuessRewardsPanel", typeof(GameObject));
        GameObject gameObject = GameObject.Instantiate(pack) as GameObject;
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(gameObject);

        m_itemPanelListPanel = allGameObjects["PG_ItemPanelListPanel"];
        m_Bei = allGameObjects["PG_Bei"];

        ViewTools.subscribeButtonEvent(allGameObjects["PG_CloseButton"], OnCloseButtonClick);

        return gameObject;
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
        // 清理站位符panel下的全部子节点
        GameUtil.DestoryAllChildren(m_itemPanelListPanel);
        // The tracked list is emptied together with the destroyed children, so it only holds
        // panels from this refresh.
        m_itemPanelList.Clear();
        UnityEngine.Object itemPanelPrefab = ResourcesManager.Load("UI/Component/ItemPanel", typeof(GameObject));

        // The multiplier label shows the item count, for example "X3" for three items. With one
        // item or none, the label keeps whatever active state it already had.
        if (m_itemInfos.Count > 1)
        {
            m_Bei.SetActive(true);
            m_Bei.GetComponent<UnityEngine.UI.Text>().text = "X" + m_itemInfos.Count.ToString();
        }

        foreach (NetMessageCommon.ItemInfo itemInfo in m_itemInfos)
        {
            ItemPanel itemPanel = new ItemPanel();

            // The ItemPanel is created as a child of the placeholder panel from the prefab loaded
            // once above, and receives the item-info popup type and the item.
            itemPanel.Create(m_itemPanelListPanel, itemPanelPrefab, (int)EPopupType.ePopupType_ItemInfoPanel, null, itemInfo);

            m_itemPanelList.Add(itemPanel);
            break;
        }
    }

    public override void ClearAll()
    { }

    // ============================================================ //

    public void SetItemInfos(List<NetMessageCommon.ItemInfo> itemInfos)
    {
        m_itemInfos = itemInfos;
    }

    public void OnCloseButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();
        FiveGameApp.getSingleton().StateManager.ActiveState(StateName.InHallState);
    }
}

/*
 * Lists the player's relations in a ScrollList that reuses row objects. OnCreateListItem wraps
 * each pooled row in a RelationShipItemPanel, and OnRefreshListItem binds it to the RelationInfos
 * entry at the row's index. Event 3008 and opening the view both reset the item count, redraw
 * every row and scroll to the top. Clicking an entry closes the view and dispatches the relation's
 * user id: event 32819 in select mode, 32818 otherwise.
 */
using UnityEngine;
using NetMessageCommon;
using ViewModules.ViewCommon;

public class RelationShipPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;

    protected GameObject m_scrollGroupListObject;
    protected ScrollList m_scrollGroupList;
    protected GameObject m_listContentObject;
    protected UnityEngine.UI.Text m_textObj;

    /// <summary>
    /// Set by SetSelectModel and cleared in OnClose, so a caller must set it again for each opening
    /// that should use select mode.
    /// </summary>
    private bool m_onSelectModel = false;

    public RelationShipPanelViewModule()
    {

    }

    public void SetSelectModel()
    {
        m_onSelectModel = true;
    }

    void Update()
    {
    }

    public override GameObject OnCreate()
    {
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/RelationShipPanel", typeof(GameObject))) as GameObject;
        var viewElements = ViewTools.collectAllGameObjects(m_panelRoot);

        m_scrollGroupListObject = viewElements["PG_GroupList"];
        m_scrollGroupList = m_scrollGroupListObject.GetComponent<ScrollList>();
        // These callbacks let the ScrollList build and rebind rows itself, instead of this module
        // creating one panel per relation.
        m_scrollGroupList.OnCreateListItem = OnCreateListItem;
        m_scrollGroupList.OnRefreshListItem = OnRefreshListItem;

        m_listContentObject = viewElements["PG_ListContent"];

        ViewTools.subscribeButtonEvent(viewElements["PG_CloseButton"], OnButtonClose, true);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_onSelectModel = false;

        m_scrollGroupListObject = null;
        m_scrollGroupList = null;
        m_listContentObject = null;

        CancelInvoke();
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.RelationShipPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(3008, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        if (eventId != 3008)
        {
        }
        else
        {
            Refresh();
        }
    }

    public override void OnRefresh()
    {
        // The item count comes from the live RelationInfos list, and every row indexes into it on
        // refresh.
        m_scrollGroupList.ItemCount = GameUtil.getAccountDataModule().RelationInfos.Count;
        m_scrollGroupList.forceRefreshAll();

        m_scrollGroupList.setScrollContentPosition(0);
    }

    public override void ClearAll()
    {

    }

    public void OnButtonClose()
    {
        CloseThisViewModule();
    }

    protected void OnCreateListItem(GameObject rootGameObject, out object userData)
    {
        RelationShipItemPanel item = new RelationShipItemPanel();
        // The item is created with index 0; OnRefreshListItem sets the real index each time the
        // row is bound.
        item.CreateWithInstantiated(m_listContentObject, rootGameObject, 0, OnRelationShipItemClicked, null);
        userData = item;
    }

    protected void OnRefreshListItem(ScrollList.ListItem listItem)
    {
        RelationShipItemPanel item = listItem.UserData as RelationShipItemPanel;
        item.Index = listItem.Index;
        item.SetData(GameUtil.getAccountDataModule().RelationInfos[listItem.Index]);
    }

    public void OnRelationShipItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/A14_shezhi1", false);
        var relationInfo = data as RelationInfo;

        if (m_onSelectModel)
        {
            // Closing happens before the dispatch in both branches; only the event id differs.
            CloseThisViewModule();
            GameUtil.DispatchEvent(32819, relationInfo.RelationUserId);
        }
        else
        {
            CloseThisViewModule();
            GameUtil.DispatchEvent(32818, relationInfo.RelationUserId);
        }
    }
}

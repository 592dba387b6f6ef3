using System; 
using System.Collections.Generic; 
using ViewModules.ViewCommon;
using UnityEngine; 
using UnityEngine.UI;
using UnityEngine.Events;
using GameLogic;
using NetMessageCommon;
#if SERVER_LUNZHAN
using ServerNetworkClientLib;
using ServerPlatformLib;
using PlayerServerLib; 
#endif

/// <summary>
/// 礼物详情界面
/// </summary>
public class GiftDetailPanelViewModule : ViewModule
{
    private NetMessageCommon.ChatRecordInfo m_chatRecordInfo = null;
    //礼物详情的预设
    protected GameObject m_panelRoot;
    //任务列表的容器
    protected GameObject m_scrollGroupListObject;
    //任务列表的滚动类
    protected ScrollList m_scrollGroupList;
    protected GameObject m_listContentObject;
    protected Text m_textObj;

    public GiftDetailPanelViewModule()
    {
       
    }

    // 当前显示的聊天记录
    public NetMessageCommon.ChatRecordInfo ChatRecordInfo
    {
        get { return m_chatRecordInfo; }
    }

    private void Update()
    {
       
    }

    /// <summary>
    /// Generate
    /// </summary>
    /// <returns></returns>
    public override GameObject OnCreate()
    {
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/GiftDetailPanel", typeof(GameObject))) as GameObject;
        Dictionary<string, GameObject> m_gameObjectDic =
            ViewTools.collectAllGameObjects(m_panelRoot);

        m_scrollGroupListObject = m_gameObjectDic["PG_GroupList"];
        m_scrollGroupList = m_scrollGroupListObject.GetComponent<ScrollList>();
        m_scrollGroupList.OnCreateListItem = OnCreateListItem;
        m_scrollGroupList.OnRefreshListItem = OnRefreshListItem;

        m_listContentObject = m_gameObjectDic["PG_ListContent"];

        ViewTools.subscribeButtonEvent(m_gameObjectDic["PG_CloseButton"], new UnityAction(OnButtonClose), true);

        return m_panelRoot;
    }

    // 打开界面
    public override void OnOpen()
    {
        Refresh();
    }

    // 关闭界面
    public override void OnClose()
    {
        m_scrollGroupListObject = null; 
        m_scrollGroupList = null;
        m_listContentObject = null; 
        CancelInvoke();    
    }

    /// <summary>
    /// 获得界面
    /// </summary>
    /// <returns></returns>
    public override string OnGetModuleName()
    {
        return ViewModuleName.GiftDetailPanelViewModule;
    }

    // 事件定义
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_REFRESBYNUMBER, this);
        eventSystem.subscribeEvent((int)UIEventDefine.EVENT_UI_GIFTDETAIL_REFRESH, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)UIEventDefine.EVENT_UI_VIEWMODULE_REFRESBYNUMBER:
                {
                    if (null != this.ChatRecordInfo)
                    {
                        List<NetMessageCommon.ChatRecordInfo> records = GameUtil.getChatDataModule().GroupChatRecordInfos[ChatRecordInfo.ChatGroupIndex];
                        m_chatRecordInfo = records.Find(p => p.RecordIndex == ChatRecordInfo.RecordIndex);
                        Refresh();
                    }
                }
                break;
            case (int)UIEventDefine.EVENT_UI_GIFTDETAIL_REFRESH:
                Refresh();
                break;
            default:
                break;
        }
    }

    public override void OnRefresh()
    {
        m_scrollGroupList.ItemCount = this.ChatRecordInfo.OpenedGiftUserIdList.Count;
        m_scrollGroupList.forceRefreshAll();
        m_scrollGroupList.setScrollContentPosition(0);
    }

    public override void ClearAll()
    {
        
    }

    #region 内部函数
    public void OnButtonClose()
    {
        m_chatRecordInfo = null;
        CloseThisViewModule();
    }

    protected void OnCreateListItem(GameObject rootGameObject, out object userData)
    {
        GiftDetailItemPanel itemPanel = new GiftDetailItemPanel();
        //显示玩家送出的礼物用得到的prefab
        itemPanel.CreateWithInstantiated(this.m_listContentObject, rootGameObject, 0,
            new RepeatViewItem.OnClick(OnItemClicked), null);
        userData = itemPanel;
    }

    protected void OnRefreshListItem(ScrollList.ListItem listItem)
    {
        GiftDetailItemPanel itemPanel = listItem.UserData as GiftDetailItemPanel;
        itemPanel.Index = listItem.Index;
        itemPanel.SetGiftInfo(this.ChatRecordInfo.OpenedGiftUserIdList[listItem.Index], this.ChatRecordInfo.OpenedGiftCountList[listItem.Index]);
        itemPanel.SetData(this.ChatRecordInfo);
    }

    public void OnItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/A14_shezhi1", false);
    }
    #endregion

    public void SetChatRecordInfo(NetMessageCommon.ChatRecordInfo chatRecordInfo)
    {
        m_chatRecordInfo = chatRecordInfo;
    }
 }

/*
 * Queues system notifications and shows them one at a time, either as a gameplay-tip prompt or in
 * this panel. Notices arrive through the SystemNotificationReceived event, including those built
 * by AddSystemNotificationByClient, and are appended to m_systemNotifications. PopCheck takes the
 * head of the queue only when the view showing the previous notice is no longer open. Closing this
 * panel (OnClosed) or the tracked prompt (AfterCloseSomething) calls PopCheck again, which moves
 * the queue on. OnRefresh and OnButtonClose read m_currentSystemNotification, so it has to hold a
 * notice by the time the panel opens.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NetMessageCommon;

public class SystemNotificationPanelViewModule : GameControllerModule.ViewModule
{   
    // **************** 成員 ******************        
    protected GameObject m_panelRoot;        
    protected Text m_textTitle;
    protected Text m_textContext;
    /// <summary>
    /// The view showing the current notice: this panel, the prompt view for gameplay tips, or null
    /// before the first notice. PopCheck holds the queue back while it is open.
    /// </summary>
    private ViewModule m_currentShowView;
    protected SystemNotification m_currentSystemNotification;

    /// <summary>
    /// First-in, first-out queue: Add appends at the end and PopCheck removes index 0.
    /// </summary>
    public List<SystemNotification> m_systemNotifications = new List<SystemNotification>();


    // ***************** 方法 **********************                        
    void Update () 
    {
    }

    public void onOpen()
    {
    }
    
    public void onClose()
    {
        m_panelRoot = null;
        m_textTitle = null;
    }
    
    public override UnityEngine.GameObject OnCreate()
    {
        // The children looked up below must exist under these names, because the Dictionary
        // indexer throws KeyNotFoundException on a missing key.
        m_panelRoot = Object.Instantiate(ResourcesManager.Load("UI/SystemNotificationPanel", 
                                                                typeof(GameObject), 
                                                                false)) as GameObject;
        
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_textTitle = allGameObjects["PG_TextTitle"].GetComponent<Text>();
        m_textContext = allGameObjects["PG_TextContext"].GetComponent<Text>();

        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonClose"], OnButtonClose);       

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_textTitle.text = null;
        m_textContext.text = null;
    }

    public override void OnClosed()
    {
        // Moves the queue on after this panel closes, so the next waiting notice, if any, is
        // shown.
        PopCheck();
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.SystemNotificationPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // 接收到系统消息
        // 数据：ClientEvent_SystemNotificationReceived
        eventSystem.subscribeEvent(EventId.SystemNotificationReceived, this);

        // 接收玩家货币资源信息
        eventSystem.subscribeEvent(EventId.ByteArrayPlayerAttributesReceived, this);

        // 注册
        eventSystem.subscribeEvent(EventId.PCRegister, this);

        // 界面关闭
        eventSystem.subscribeEvent(GameEvent.AfterCloseSomething, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int iEvtID = eventObject.m_eventId;

        switch (iEvtID)
        { 
            // 接收到系统消息
            // 数据：ClientEvent_SystemNotificationReceived
            case EventId.SystemNotificationReceived:
                SystemNotification systemNotification = eventObject.m_eventData as SystemNotification;
                // While the load test runs, incoming notices are dropped rather than queued.
                if (!Singleton<LoadTestController>.getSingleton().Running)
                {
                    m_systemNotifications.Add(systemNotification);
                    PopCheck();
                }
            break;

            // 接收玩家货币资源信息
            // 数据：ClientEvent_ByteArrayPlayerAttributesReceived
            case EventId.ByteArrayPlayerAttributesReceived:
                // A recorded value of zero for this action key closes the panel; any other value
                // leaves it open.
                long exploit = GameUtil.getAccountDataModule().ActionRecord[ActionRecordKey.Evt_ChangeUsernameOrPassword];
                if (exploit == 0)
                {
                    CloseThisViewModule();
                }
            break;

            // 注册
            case EventId.PCRegister:
                PCRegister pCRegister = eventObject.m_eventData as PCRegister;
                // Only a successful registration as a visitor closes the panel; failed and
                // non-visitor results keep it shown.
                if (pCRegister.result && pCRegister.isVisitor)
                {
                    CloseThisViewModule();
                }
            break;

            // 界面关闭
            // A closed prompt that showed a gameplay tip lets the next queued notice show.
            case GameEvent.AfterCloseSomething:
                if (eventObject.m_eventData == m_currentShowView)
                {
                    PopCheck();
                }
            break;
        }
    }

    /// <summary>
    /// 客户端产生提示讯息
    /// </summary>
    /// <param name="title">提示标题</param>
    /// <param name="context">提示内容</param>
    /// <param name="forceRelogin">是否强制关闭联机重新登入</param>
    public void AddSystemNotificationByClient(string title, string context, SystemNotificationType systemNotificationType, bool forceRelogin = false)
    {
        SystemNotification systemNotification = new SystemNotification();

        systemNotification = new SystemNotification();
        systemNotification.title = title;
        systemNotification.context = context;
        systemNotification.systemNotificationType = systemNotificationType;
        systemNotification.forceRelogin = forceRelogin;

        // Goes out through the same SystemNotificationReceived event this module subscribes to, so
        // a notice made here is queued, or dropped during a load test, the same way as any
        // received notice.
        GameUtil.DispatchEvent(EventId.SystemNotificationReceived, systemNotification);
    }

    /// <summary>
    /// Reached through Refresh, for example from OnOpen. A login-popup notice is not shown once the
    /// game control panel is open; in every other case the panel opens. The title and text are then
    /// copied from the current notice.
    /// </summary>
    public override void OnRefresh()
    {
        // 如果遊戲中的系統訊息不用於Prompt的話，而遊戲還未進入login的話則要把系統訊息介面關閉
        if (m_currentSystemNotification.systemNotificationType == SystemNotificationType.LoginPanelPopUpNotificationUI
            && Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GameControlPanelViewModule))
        {
            CloseThisViewModule();
        }
        else
        {
            OpenThisViewModule();
        }
        
        m_textTitle.text = m_currentSystemNotification.title;
        m_textContext.text = m_currentSystemNotification.context;
    }

    private void PopCheck()
    {
        // Waits while the view showing the previous notice is still open, because closing that
        // view calls PopCheck again.
        if (m_currentShowView != null && Singleton<ViewModuleManager>.getSingleton().isOpened(m_currentShowView.OnGetModuleName()))
        {
            return;
        }

        // Example: a tip A and then a normal notice B arrive. A is dequeued and shown in the
        // prompt while B waits; when the prompt closes, B is dequeued and this panel opens.
        if (m_systemNotifications.Count > 0)
        {
            m_currentSystemNotification = m_systemNotifications[0];
            m_systemNotifications.RemoveAt(0);
            ShowNotification();
        }
    }

    private void ShowNotification()
    {
        // Gameplay tips go to the shared prompt, and the prompt is tracked so the queue waits for
        // it to close.
        if (m_currentSystemNotification.systemNotificationType == SystemNotificationType.GamePlayTipsUI)
        {
            GameUtil.showPromptForSystemMessage(m_currentSystemNotification.context);
            m_currentShowView = Singleton<ViewModuleManager>.getSingleton().getViewModule<PromptViewModule>(ViewModuleName.PromptViewModule);
        }
        else if (m_currentSystemNotification.systemNotificationType != SystemNotificationType.LoginPanelPopUpNotificationUI)
        {
            m_currentShowView = this;
            OpenThisViewModule();
        }
        else
        {
            // Login-popup notices are dropped from the queue here. m_currentShowView is unchanged
            // and not open, so the recursive PopCheck moves on to the next entry, adding one call
            // level for each such entry in a row.
            PopCheck();
        }
    }

    public override void ClearAll()
    {
        
    }
    
    // **************** UI事件 （Button事件）***********************           
    public void OnButtonClose()
    {
        // A notice flagged for relogin resets the whole app on close instead of only closing the
        // panel.
        if (m_currentSystemNotification.forceRelogin)
        {
            Singleton<FiveGameApp>.getSingleton().ResetAll();
        }
        else
        {
            CloseThisViewModule();
        }
    }
}

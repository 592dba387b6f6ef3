/*
 * Hosts the login screen by delegating every view callback to an ILoginPanel chosen from the sale
 * channel configuration: the TorreTor panel, its debug variant, or the office panel. Until the
 * channel config has loaded, the office panel is used. OnSubscribeEvents must run before OnCreate,
 * because it installs a one-shot delegate that subscribes the chosen panel's events and then
 * clears itself. Events other than CURRENT_SALE_CHANNEL_READY are passed to whichever panel is
 * current.
 */
using UnityEngine;

public class LoginPanelViewModule : ViewModule
{
    private delegate void deleOnSubscribeEvents(ILoginPanel loginPanelImpl);
    private ILoginPanel m_LoginPanelImpl = null;
    /// <summary>
    /// One-shot subscriber installed by OnSubscribeEvents; once it has been used it is null, which
    /// also makes CreateLoginPanelImpl return without building a panel.
    /// </summary>
    private deleOnSubscribeEvents m_deleOnSubscribeEvents = null;

    public LoginPanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.LoginPanelViewModule;
    }

    public override GameObject OnCreate()
    {
        // Until the channel config loads, the office panel is created and consumes the
        // subscription delegate, so the CURRENT_SALE_CHANNEL_READY case later finds a panel
        // already present; a later create reuses it.
        if (!Singleton<SaleChannelConfig>.getSingleton().LoadCompleted && null == m_LoginPanelImpl)
        {
            // 默认先加载销售渠道配置
            m_LoginPanelImpl = new OfficeLoginPanel(this);
            m_deleOnSubscribeEvents(m_LoginPanelImpl);
            if (null == m_LoginPanelImpl)
                return null;
        }

        if (null == m_LoginPanelImpl)
        {
            CreateLoginPanelImpl();
            if (null == m_LoginPanelImpl)
                return null;
        }

        return m_LoginPanelImpl.OnCreate();
    }

    public override void OnOpen()
    {
        if (null == m_LoginPanelImpl)
            return;

        m_LoginPanelImpl.OnOpen();
    }

    public override void OnClose()
    {
        m_LoginPanelImpl.OnClose();
    }

    public override void OnRefresh()
    {
        if (null == m_LoginPanelImpl)
            return;

        m_LoginPanelImpl.OnRefresh();
    }

    public override void ClearAll()
    {
        if (null == m_LoginPanelImpl)
            return;

        m_LoginPanelImpl.ClearAll();
    }

    void Update()
    {
        if (null == m_LoginPanelImpl)
            return;

        m_LoginPanelImpl.Update();
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventID.CURRENT_SALE_CHANNEL_READY, this);

        /*
 *下面这段委托是需要好好思考思考的，尤为不要在this上添加方法，而是添加一个与this相互独立的类
 */
        m_deleOnSubscribeEvents = loginPanelImpl =>
        {
            // Clearing the field before subscribing makes the delegate one-shot; the lambda
            // captures the eventSystem passed to OnSubscribeEvents.
            m_deleOnSubscribeEvents = null;

            loginPanelImpl.OnSubscribeEvents(eventSystem);
        };
    }

    void CreateLoginPanelImpl()
    {
        if (null == m_deleOnSubscribeEvents)
            return;


        SaleChannelConfig saleChannelConfig = Singleton<SaleChannelConfig>.getSingleton();

        // The proxy string is compared with the SCT_TORRETOR enum name; that name with a "_DEBUG"
        // suffix selects the debug panel, and anything else selects the office panel.
        if (NetMessageCommon.ShopChannelType.SCT_TORRETOR.ToString().Equals(saleChannelConfig.SaleChannelProxy))
        {
            m_LoginPanelImpl = new TorreTorLoginPanel(this);
        }
        else if ((NetMessageCommon.ShopChannelType.SCT_TORRETOR.ToString() + "_DEBUG").Equals(saleChannelConfig.SaleChannelProxy))
        {
            m_LoginPanelImpl = new TorreTorLoginDebugPanel(this);
        }
        else
        {
            m_LoginPanelImpl = new OfficeLoginPanel(this);
        }

        m_deleOnSubscribeEvents(m_LoginPanelImpl);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventID.CURRENT_SALE_CHANNEL_READY:
                {
                    // A panel is created here only if OnCreate has not already made one.
                    if (null == m_LoginPanelImpl)
                    {
                        CreateLoginPanelImpl();
                    }
                }
                break;
            default:
                if (null == m_LoginPanelImpl)
                    return;

                m_LoginPanelImpl.OnHandleEvent(eventObject);
                break;
        }
    }
}

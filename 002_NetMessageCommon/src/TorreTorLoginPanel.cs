/*
 * Drives the login screen for the TorreTor sales channel. OnCreate builds the shared login prefab,
 * hides the account and password controls, and keeps one visitor-login button that hands sign-in
 * to the TorreTorGlobal component. While that login runs, a mask with animated dotted text covers
 * the panel until a PC_LOGIN result or a hide event arrives. Events are subscribed on the owning
 * LoginPanelViewModule, which forwards them to OnHandleEvent here, where login results,
 * server-list readiness, channel payment requests, logout and full reset are routed. OnCreate must
 * run before OnRefresh, Update or any event handling, since they all use the controls it looks up.
 */
using AutoStateMachineModule;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;

// 登录界面 具体到冷静渠道
internal class TorreTorLoginPanel : ILoginPanel
{
    /// <summary>
    /// Owning view module: it is registered for this panel's events, and it is refreshed and closed
    /// on this panel's behalf.
    /// </summary>
    LoginPanelViewModule m_mudule;
    TorreTorGlobal m_TorreTorGlobal;
    GameObject m_Login_Mask;
    private GameObject m_PG_Loading;
    GameObject m_visitorLoginButton = null;
    GameObject m_loadingConfigWaitPrompt = null;
    Text m_textLoadingConfigWaitPrompt = null;

    /// <summary>
    /// Dot suffixes that Update cycles through once a second; m_LoadingTextDotLen indexes into this
    /// array and stays in the range 0..2.
    /// </summary>
    string[] m_strLoadingText = { ".", "..", "..." };
    Text m_LoadingText;
    private Text m_textBanShuInfo = null;
    int m_LoadingTextDotLen;
    /// <summary>
    /// Time of the last dot change; it is set when visitor login starts and reset on every step in
    /// Update.
    /// </summary>
    System.DateTime startTime;

    public TorreTorLoginPanel(LoginPanelViewModule mudule)
    {
        m_mudule = mudule;
    }

    public GameObject OnCreate()
    {
        // 手游内切换状态一定要和PC区分开
        var instance = Singleton<FiveGameApp>.getSingleton();
        instance.StateManager.ActiveState(StateName.InLoginState);

        // 有一些初始化逻辑只做一次
        // 比如说一些sdk回调，如果重复添加会导致无数次的重复回调
        // 尽量不要在这里初始化
        m_TorreTorGlobal = m_mudule.gameObject.GetComponent<TorreTorGlobal>();
        // The component lives on the module's GameObject and outlives panel re-creation, so
        // LJ_Init runs only on the first creation, while LJ_Reset below runs on every one.
        if (null == m_TorreTorGlobal)
        {
            m_TorreTorGlobal = m_mudule.gameObject.AddComponent<TorreTorGlobal>();
            m_TorreTorGlobal.LJ_Init();
        }

        // 重置SDK
        m_TorreTorGlobal.LJ_Reset();

        Object ProFormaSharedTriggerPrefab = ResourcesManager.Load("UI/LoginPanel", typeof(GameObject));
        GameObject newSharedTriggerPanel = (GameObject)Object.Instantiate(ProFormaSharedTriggerPrefab);
        // Children are looked up by name, and the dictionary indexer throws KeyNotFoundException
        // for any name missing from the prefab.
        var allchildObjs = ViewTools.collectAllGameObjects(newSharedTriggerPanel);

        m_textBanShuInfo = allchildObjs["PG_BanShuInfoText"].GetComponent<Text>();

        // 隐藏用不到的组件
        var pgInputFieldUserName = allchildObjs["PG_InputFieldUserName"];
        var pgInputFieldPassword = allchildObjs["PG_InputFieldPassword"];
        var pgButtonLogin = allchildObjs["PG_ButtonLogin"];
        var pgButtonRigist = allchildObjs["PG_ButtonRigist"];
        pgInputFieldUserName.SetActive(false);
        pgInputFieldPassword.SetActive(false);
        pgButtonLogin.SetActive(false);
        pgButtonRigist.SetActive(false);

        // 游客登陆
        m_visitorLoginButton = allchildObjs["PG_VisitorLoginButton"];
        m_loadingConfigWaitPrompt = allchildObjs["PG_TalkSubPanel_Normal"];
        m_textLoadingConfigWaitPrompt = allchildObjs["PG_TextMessage"].GetComponent<Text>();

		// The visitor button's child Text is relabelled with the localized LJLogin string.
		var childNodes = m_visitorLoginButton.transform.Find ("Text");
		var textNode=childNodes.gameObject;
		var textComponent=textNode.GetComponent<Text>();
		textComponent.text = GameLogic.GameLocalString.GetString ("LJLogin");
		
        // 客户端在始终在线上游客账户登录
        ViewTools.subscribeButtonEvent(m_visitorLoginButton, OnButtonVisitorLogin);

        // 开启GUI
        var openDebugGUIButton = allchildObjs["PG_OpenDebugGUIButton"].GetComponent<LongPressedButton>();
        // Holding the hidden debug button for the configured long-press time of 3 toggles the
        // debug GUI through OnOpenDebugGUIButtonClick.
        openDebugGUIButton.SetLongPressTime(3);

        ViewTools.subscribeLongPressedButtonLongPressedEvent(allchildObjs["PG_OpenDebugGUIButton"],
            OnOpenDebugGUIButtonClick);


        allchildObjs["PG_TalkSubPanel_Normal"].SetActive(false);

        Object ProFormaMaskPrefab = ResourcesManager.Load("UI/Login_Mask", typeof(GameObject));

        // The mask is parented under the login panel so it is destroyed along with it; it starts
        // hidden until OnButtonVisitorLogin shows it.
        m_Login_Mask = (GameObject)Object.Instantiate(ProFormaMaskPrefab);
        m_Login_Mask.transform.SetParent(newSharedTriggerPanel.transform);
        m_Login_Mask.name = "Login_Mask";

        Transform loadingTrans = m_Login_Mask.transform.Find("PG_Loading");
        // PG_Loading is optional; without it m_LoadingText stays null and Update skips the dot
        // animation.
        if (null != loadingTrans)
        {
            GameObject loadingObj = loadingTrans.gameObject;
            m_LoadingText = loadingObj.GetComponent<Text>();
        }

        m_Login_Mask.SetActive(false);

        return newSharedTriggerPanel;
    }


    public void OnOpenDebugGUIButtonClick()
    {
        GameSetting.getSingleton().OpenDebugGUI = !GameSetting.getSingleton().OpenDebugGUI;
    }

    public void OnOpen()
    {
        m_mudule.Refresh();
    }

    public void OnClose()
    {
        // m_Login_Mask and m_TorreTorGlobal are not cleared here; Update stays idle after close
        // only because m_LoadingText is now null.
        m_visitorLoginButton = null;
        m_loadingConfigWaitPrompt = null;
        m_textLoadingConfigWaitPrompt = null;
        m_PG_Loading = null;
        m_LoadingText = null;
        m_textBanShuInfo = null;
    }

    public void OnRefresh()
    {
        // 按钮启动状态刷新
        SetButtonsEnable(Singleton<FiveGameApp>.getSingleton().ClientInitCompleted);

        // Builds the version notice from the BanShuInfo template, filled with the current game
        // version.
        NetMessageCommon.StringTF tf =
            GameLogic.GameLocalString.getStringTF("BanShuInfo", GameVersion.Version.ToString());
        m_textBanShuInfo.text = GameLogic.GameLocalString.getStringFromStringTF(tf);
    }

    /// <summary>
    /// Enables the visitor button only once client initialisation has completed; until then the
    /// waiting prompt stays visible with the LoginPanelWaitLoadingConfig text.
    /// </summary>
    public void SetButtonsEnable(bool enable)
    {
        GameUtil.setButtonEnable(m_visitorLoginButton.GetComponent<Button>(), enable);

        if (enable)
        {
            m_loadingConfigWaitPrompt.SetActive(false);
        }
        else
        {
            m_loadingConfigWaitPrompt.SetActive(true);
            string text =
                GameLogic.GameLocalString.getStringWithoutFormat(!enable
                    ? "LoginPanelWaitLoadingConfig"
                    : "LoginPanelWaitLoadConfigFailed");
            m_textLoadingConfigWaitPrompt.text = text;
        }
    }


    public void ClearAll()
    {
    }

    public void Update()
    {
        if (null == m_Login_Mask)
            return;

        // Advances the dots at most once per second while the mask is showing. For example, index
        // 0 becomes 1 and shows InitTips plus "..", then "...", then wraps back to ".".
        if (m_Login_Mask.activeSelf &&
            null != m_LoadingText)
        {
            System.DateTime now = TimeUtil.NowDateTime();
            System.TimeSpan diff = now - startTime;
            if (diff.TotalSeconds >= 1)
            {
                startTime = TimeUtil.NowDateTime();

                m_LoadingTextDotLen = ++m_LoadingTextDotLen % 3;
                m_LoadingText.text = GameUtil.GetLocalString("InitTips") + m_strLoadingText[m_LoadingTextDotLen];
            }

        }
    }

    public void OnSubscribeEvents(EventSystem eventSystem)
    {
        // Registers the owning module, not this object, as the handler;
        // LoginPanelViewModule.OnHandleEvent passes these events on to OnHandleEvent here.
        eventSystem.subscribeEvent(EventID.SERVER_COMMON_LOGIN_READY, m_mudule);
        eventSystem.subscribeEvent(EventID.PC_LOGIN, m_mudule);
        eventSystem.subscribeEvent(EventID.HTTP_FILE_LOADER_SERVER_LIST_READY, m_mudule);
        eventSystem.subscribeEvent(EventID.TORRETOR_SHOP_ORDER_READY, m_mudule);
        eventSystem.subscribeEvent(EventID.TORRETOR_HIDE_TMP_THINGS, m_mudule);
        eventSystem.subscribeEvent(EventID.TORRETOR_RE_LOGIN, m_mudule);
        eventSystem.subscribeEvent(EventID.TORRETOR_RESET_ALL, m_mudule);
    }

    public void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventID.SERVER_COMMON_LOGIN_READY:
                {
                    // Picks the version config matching the running client; its mtaReportDebug
                    // flag and its maintenance text drive the steps below.
                    ServerCommon.VersionConfig versionConfig =
                        Singleton<ServerCommon.VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);

                    // 方便新发版后MTA数据上报新数据
                    var fiveGameApp = Singleton<FiveGameApp>.getSingleton();
                    // MTA reporting is given the sale channel as its install channel before
                    // StartReport is called.
                    fiveGameApp.MtaU3DReporter.SetInstallChannel(Singleton<SaleChannelConfig>.getSingleton()
                        .SaleChannel);
                    if (versionConfig != null)
                    {
                        fiveGameApp.MtaU3DReporter.StartReport(versionConfig.mtaReportDebug);
                    }

                    m_mudule.Refresh();

                    // 添加停服公告
                    if (versionConfig != null &&
                        !string.IsNullOrEmpty(versionConfig.GetMaintainAnnouncementContext()))
                    {
                        Singleton<ViewModuleManager>.getSingleton().getViewModule<SystemNotificationPanelViewModule>(
                                ViewModuleName.SystemNotificationPanelViewModule)
                            .AddSystemNotificationByClient(
                                GameLocalString.getStringWithoutFormat("SystemMaintainAnnouncementTitle"),
                                versionConfig.GetMaintainAnnouncementContext(),
                                NetMessageCommon.SystemNotificationType.Marquee,
                                false);
                    }
                }
                break;
            case EventID.PC_LOGIN:
                {
                    // The mask is hidden on both success and failure, so the visitor button is
                    // reachable again after a failed login.
                    if (null != m_Login_Mask)
                        m_Login_Mask.SetActive(false);

                    NetMessageCommon.PCLogin login = eventObject.m_eventData as NetMessageCommon.PCLogin;
                    // On success the login view closes, the app enters the hall state, and the
                    // hall opens followed by the loading panel. The
                    // HTTP_FILE_LOADER_SERVER_LIST_READY case below closes that loading panel once
                    // the server config list is ready.
                    if (login.result)
                    {
                        Singleton<ViewModuleManager>.getSingleton().closeView(m_mudule.OnGetModuleName());
                        Singleton<FiveGameApp>.getSingleton().StateManager.ActiveState(StateName.InHallState);

                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.LoadingPanelViewModule);
                    }
                    else
                    {
                        // failReason is used as a localization key for the prompt.
                        string text = GameLogic.GameLocalString.GetString(login.failReason);
                        GameUtil.showPromptForSystemMessage(text);
                    }
                }
                break;
            case EventID.HTTP_FILE_LOADER_SERVER_LIST_READY:
                {
                    HttpFileLoaderModule.HttpFileLoaderInfo loaderInfo =
                        eventObject.m_eventData as HttpFileLoaderModule.HttpFileLoaderInfo;
                    // Only a finished server config list closes the loading panel; other loader
                    // info types are ignored.
                    if (loaderInfo.HttpFileLoaderInfoType ==
                        HttpFileLoaderModule.HttpFileLoaderInfoType.ServerConfigList)
                    {
                        Singleton<ViewModuleManager>.getSingleton()
                            .closeView(ViewModuleName.LoadingPanelViewModule);
                    }
                }
                break;
            case EventID.TORRETOR_SHOP_ORDER_READY:
                {
                    // 冷静渠道支付请求
                    object[] paramObj = eventObject.m_eventData as object[];

                    if (null != m_TorreTorGlobal)
                    {
                        m_TorreTorGlobal.LJ_Pay(paramObj);
                    }
                    else
                    {
                        LogUtil.Error("Make sure TorreTorGlobal is cleaned up! Otherwise you can't see this");
                    }
                }
                break;
            case EventID.TORRETOR_HIDE_TMP_THINGS:
                {
                    if (null != m_Login_Mask)
                        m_Login_Mask.SetActive(false);
                }
                break;
            case EventID.TORRETOR_RE_LOGIN:
                {
                    // 冷静注销登陆
                    if (null != m_TorreTorGlobal)
                    {
                        m_TorreTorGlobal.LJ_Logout();
                    }
                }
                break;
            case EventID.TORRETOR_RESET_ALL:
                {
                    // 冷静注销
                    Singleton<FiveGameApp>.getSingleton().ResetAll();
                }
                break;
        }
    }

    // 点击游客登陆按钮
    public void OnButtonVisitorLogin()
    {
        // Starts the channel login, shows the mask and restarts the dot timer; the mask stays up
        // until PC_LOGIN or TORRETOR_HIDE_TMP_THINGS hides it.
        if (null != m_TorreTorGlobal)
        {
            m_TorreTorGlobal.LJ_Login();

            if (null != m_Login_Mask)
                m_Login_Mask.SetActive(true);

            startTime = TimeUtil.NowDateTime();
        }
        else
        {
            LogUtil.Error("Make sure TorreTorGlobal is cleaned up! Otherwise you can't see this");
        }
    }
}

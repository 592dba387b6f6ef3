/*
 * Drives the login screen on behalf of the LoginPanelViewModule it is given. OnCreate builds the
 * controls, switches the app to the login state and preloads saved credentials. OnRefresh copies
 * them into the inputs and enables login and register only once client initialization has
 * completed. Login, registration and client-init responses are subscribed under the module and
 * handled in OnHandleEvent: a successful login moves to the hall, a successful visitor
 * registration logs straight in, and the init response can start a visitor login or show upgrade
 * and maintenance prompts. OnClose drops the control references, so calls that touch controls
 * belong between OnCreate and OnClose.
 */
using System.Collections.Generic;
using GameLogic;
using LoginService;
using NetMessageCommon;
using ServerCommon;
using UnityEngine;
using UnityEngine.UI;


internal class OfficeLoginPanel : ILoginPanel
{
    private LoginPanelViewModule m_mudule;
    public OfficeLoginPanel(LoginPanelViewModule mudule)
    {
        m_mudule = mudule;
    }
    private InputField m_inputFieldUserName = null;//用户名输入框
    private InputField m_inputFieldPassword = null;//密码输入框
    private GameObject m_loginButton = null;//登录按钮
    private GameObject m_registerButton = null;//注册按钮
    private GameObject m_visitorLoginButton = null;//游客登录按钮
    private GameObject m_loadingConfigWaitPrompt = null;//等待配置文件
    private Text m_textLoadingConfigWaitPrompt = null;//文本框：等待配置文件
    private Text m_textBanShuInfo = null;//“版本：0.0.090”的文本框

    /// <summary>
    /// Credentials last loaded from GameSetting or read from the inputs on a login click. OnRefresh
    /// writes them back into the inputs, and the login response compares m_userName with the user
    /// name the server answered for.
    /// </summary>
    public string m_userName = string.Empty;
    public string m_password = string.Empty;

    public GameObject OnCreate()
    {
        Singleton<FiveGameApp>.getSingleton().StateManager.ActiveState(StateName.InLoginState);

        UnityEngine.Object prefab = ResourcesManager.Load("UI/LoginPanel", typeof(GameObject));
        GameObject panelRoot = (GameObject)Object.Instantiate(prefab);
        Dictionary<string, GameObject> dict = ViewTools.collectAllGameObjects(panelRoot);

        m_inputFieldUserName = dict["PG_InputFieldUserName"].GetComponent<InputField>();
        m_inputFieldPassword = dict["PG_InputFieldPassword"].GetComponent<InputField>();

        m_inputFieldUserName.characterLimit = InputStringLimitLen.UserName;
        m_inputFieldPassword.characterLimit = InputStringLimitLen.Password;

        m_loginButton = dict["PG_ButtonLogin"];
        m_registerButton = dict["PG_ButtonRigist"];
        m_visitorLoginButton = dict["PG_VisitorLoginButton"];

        m_loadingConfigWaitPrompt = dict["PG_TalkSubPanel_Normal"];
        m_textLoadingConfigWaitPrompt = dict["PG_TextMessage"].GetComponent<Text>();
        m_textBanShuInfo = dict["PG_BanShuInfoText"].GetComponent<Text>();//用于显示“版本：0.0.092”

        ViewTools.subscribeButtonEvent(m_loginButton, onButtonLogin);
        ViewTools.subscribeButtonEvent(m_registerButton, onButtonRegister);
        ViewTools.subscribeButtonEvent(m_visitorLoginButton, OnButtonVisitorLogin);

        // Only the long-press event is subscribed, so a press held for 3 seconds toggles the debug
        // GUI flag.
        dict["PG_OpenDebugGUIButton"].GetComponent<LongPressedButton>().SetLongPressTime(3.0f);
        ViewTools.subscribeLongPressedButtonLongPressedEvent(dict["PG_OpenDebugGUIButton"], OnOpenDebugGUIButtonClick);

        Singleton<FiveGameApp>.getSingleton().AudioEffectDJ.WantToOrder(4, true);
        Singleton<FiveGameApp>.getSingleton().AudioEffectDJ.WantToGroup(1);
        var gameSetting = Singleton<GameSetting>.getSingleton();
        // Settings are loaded before UserName and Password are read, so the fields start with the
        // last saved credentials.
        gameSetting.LoadGameSetting();
        m_userName = gameSetting.UserName;
        m_password = gameSetting.Password;

        // The visitor button shows only when no user name is saved (null or empty).
        m_visitorLoginButton.SetActive(string.IsNullOrEmpty(gameSetting.UserName));

        return panelRoot;
    }

    public void OnOpen()
    {
        entryGameForDebug();
        m_mudule.Refresh();
    }

    public void OnClose()
    {
        m_inputFieldUserName = null;
        m_inputFieldPassword = null;
        m_loginButton = null;
        m_registerButton = null;
        m_visitorLoginButton = null;
        m_loadingConfigWaitPrompt = null;
        m_textLoadingConfigWaitPrompt = null;
        m_textBanShuInfo = null;
    }

    public void OnRefresh()
    {
        // A null value leaves whatever is already in the field rather than clearing it.
        if (m_userName != null)
        {
            m_inputFieldUserName.text = m_userName;
        }

        if (m_password != null)
        {
            m_inputFieldPassword.text = m_password;
        }

        // Until the client reports initialization complete, login and register are disabled and
        // the wait prompt is shown; the visitor button is not touched here.
        SetButtonsEnable(Singleton<FiveGameApp>.getSingleton().ClientInitCompleted);

        //设置 banshu 的显示
        StringTF stringTF = GameLocalString.getStringTF("BanShuInfo", new string[] { GameVersion.Version.ToString() });
        // The localized BanShuInfo string is formatted with the current GameVersion as its
        // argument.
        m_textBanShuInfo.text = GameLocalString.getStringFromStringTF(stringTF);
    }

    public void ClearAll()
    {
    }

    public void Update()
    {
    }

    public void OnSubscribeEvents(EventSystem eventSystem)
    {
        // The owning module, not this object, is registered as the listener for these three
        // events.
        eventSystem.subscribeEvent(EventID.ResponseForLogin, m_mudule);
        eventSystem.subscribeEvent(EventID.ResponseForRegist, m_mudule);
        eventSystem.subscribeEvent(EventID.ResponseForAllClientInited, m_mudule);
    }

    public void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventID.ResponseForLogin:
                {
                    PCLogin pcLogin = eventObject.m_eventData as PCLogin;
                    // On success the login view is closed first, then the hall state is activated
                    // and the hall and loading views are opened.
                    if (pcLogin.result == true)
                    {
                        LogUtil.Info("login succeeded");
                        Singleton<ViewModuleManager>.getSingleton().closeView(m_mudule.OnGetModuleName(), false);

                        Singleton<FiveGameApp>.getSingleton().StateManager.ActiveState(StateName.InHallState);
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.LoadingPanelViewModule);

                        // Credentials are saved only when the answered user name equals what was
                        // typed here. Otherwise the saved settings are adopted if their user name
                        // is the one the server answered for. If neither matches, nothing is saved
                        // or changed.
                        if (m_userName == pcLogin.userName)
                        {
                            GameSetting gameSetting = Singleton<GameSetting>.getSingleton();

                            gameSetting.UserName = m_userName;
                            gameSetting.Password = m_password;

                            gameSetting.SaveGameSetting();
                        }
                        else
                        {
                            GameSetting gameSetting = Singleton<GameSetting>.getSingleton();

                            if (gameSetting.UserName == pcLogin.userName)
                            {
                                m_userName = gameSetting.UserName;
                                m_password = gameSetting.Password;
                            }
                        }
                    }
                    else
                    {
                        // failReason takes precedence, and tips is shown only when failReason is
                        // null. Both go through the local string table before display.
                        if (null == pcLogin.failReason)
                        {
                            GameUtil.showPromptForSystemMessage(GameUtil.GetLocalString(pcLogin.tips), true);
                        }
                        else
                        {
                            GameUtil.showPromptForSystemMessage(GameUtil.GetLocalString(pcLogin.failReason), true);
                        }
                    }
                }
                break;
            case EventID.ResponseForRegist:
                {
                    // 如果是请求游客登录
                    PCRegister pcLogin = eventObject.m_eventData as PCRegister;
                    // Only a successful visitor registration is handled here. The credentials now
                    // in GameSetting are put into the inputs, and onButtonLogin reads them back
                    // from there, so the login uses whatever the settings hold at this point.
                    if (pcLogin.result == true && pcLogin.isVisitor == true)
                    {
                        var gameSetting = Singleton<GameSetting>.getSingleton();
                        m_inputFieldUserName.text = gameSetting.UserName;
                        m_inputFieldPassword.text = gameSetting.Password;
                        onButtonLogin();
                    }
                }
                break;
            case EventID.ResponseForAllClientInited:
                {
                    // A null config, meaning no version entry matched, skips starting the report,
                    // the visitor login and both optional prompts. The loading view is still
                    // closed and the module refreshed.
                    var config = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);

                    // 所有客户端初始化完成
                    Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.SetInstallChannel(Singleton<SaleChannelConfig>.getSingleton().SaleChannel);
                    if (config != null)
                    {
                        Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.StartReport(config.mtaReportDebug);
                    }

                    // When this flag is set, the player is logged in as a visitor straight away
                    // and the loading view is left open instead of closed.
                    if (config != null && config.GetLowKeyForYingyongbao() == true)
                    {
                        OnButtonVisitorLogin();
                    }
                    else
                    {
                        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.LoadingPanelViewModule, false);
                        m_mudule.Refresh();
                        if (config != null && config.GetSingleUpgrade() == true)
                        {
                            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.DownloadClientPanelViewModule);
                        }
                        if (config != null && !string.IsNullOrEmpty(config.GetMaintainAnnouncementContext()))
                        {
                            var systemNotificationPanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<SystemNotificationPanelViewModule>(ViewModuleName.SystemNotificationPanelViewModule);
                            systemNotificationPanelViewModule.AddSystemNotificationByClient(GameLocalString.getStringWithoutFormat("SystemMaintainAnnouncementTitle"), config.GetMaintainAnnouncementContext(), SystemNotificationType.SystemMaintainAnnouncement);
                        }
                    }
                }
                break;
        }
    }

    public void onButtonLogin()
    {
        // The inputs are copied first so the login response can compare m_userName with the
        // answered user name.
        m_userName = m_inputFieldUserName.text;//m_userName为InputField(PG_InputFieldUserName)中文本的副本
        m_password = m_inputFieldPassword.text;//m_password为InputField(PG_InputFieldPassword)中文本的副本
        GameUtil.PlaySound("UI/U02_anniu", false);
        SocketClient cli = GameUtil.GetSocketClient();
        // The login is sent only when the socket is not yet connected; with a connection already
        // up, this click only plays the sound.
        if (!cli.HasConnected())
        {
            GameUtil.getAccountDataModule().ConnectAndSendLogin(m_userName, m_password);//发送账号、密码敏感性验证信息
        }
    }

    public void onButtonRegister()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        //这一步只是关闭并不是删除
        m_mudule.CloseThisViewModule();

        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RegisterPanelViewModule);//打开注册窗口
    }

    public void OnButtonVisitorLogin()
    {
        SocketClient cli = GameUtil.GetSocketClient();
        // The visitor request passes nulls for the first three arguments and sets the visitor
        // flag. The isVisitor branch of the ResponseForRegist handler then logs in when it
        // succeeds.
        GameUtil.getAccountDataModule().ConnectAndSendRegist(null, null, null, Singleton<SaleChannelConfig>.getSingleton().SaleChannel, 0, true);
    }

    public void OnOpenDebugGUIButtonClick()
    {
        // Each completed long press flips the flag, so a second one turns the debug GUI back off.
        Singleton<GameSetting>.getSingleton().OpenDebugGUI = !Singleton<GameSetting>.getSingleton().OpenDebugGUI;
    }

    public void entryGameForDebug()
    {
    }

    // 设置登录界面的各个按钮是否可用
    public void SetButtonsEnable(bool enable)
    {
        // Both buttons follow the one flag. The wait prompt is hidden when they are enabled, and
        // shown with the loading-config text when they are disabled.
        GameUtil.setButtonEnable(m_loginButton.GetComponent<Button>(), enable);
        GameUtil.setButtonEnable(m_registerButton.GetComponent<Button>(), enable);

        if (enable)
        {
            m_loadingConfigWaitPrompt.SetActive(false);
        }
        else
        {
            m_loadingConfigWaitPrompt.SetActive(true);
            string stringInTable = GameLocalString.getStringWithoutFormat(enable ? "LoginPanelWaitLoadConfigFailed" : "LoginPanelWaitLoadingConfig");
            m_textLoadingConfigWaitPrompt.text = stringInTable;
        }
    }
}

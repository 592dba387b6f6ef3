/*
 * Runs the account registration form. OnCreate binds the four input fields, sets their character
 * limits and wires the buttons. On register, the inputs are checked in a fixed order and only the
 * first failure is reported. When all checks pass, the username and password are saved to
 * GameSetting and a registration request goes out. Event 5019 brings back the PCRegister result:
 * success for a non-visitor swaps this view for the login view, and failure shows a localized
 * reason.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using System.Collections.Generic;

public class RegisterPanelViewModule : ViewModule
{
    private InputField m_inputFieldUserName;
    private InputField m_inputFieldPassword;
    private InputField m_inputFieldNickName;
    private InputField m_inputFieldRefereeUserId;
    private GameObject m_btnRandomName;
    public RegisterPanelViewModule()
    {

    }
    
    public override string OnGetModuleName()
    {
        return ViewModuleName.RegisterPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(5019, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            // The result arrives asynchronously after onButtonRegister sends the request.
            case 5019:
                {
                    NetMessageCommon.PCRegister msg = eventObject.m_eventData as NetMessageCommon.PCRegister;
                    if (msg.result)
                    {
                        // A successful visitor registration leaves this view as it is.
                        if (!msg.isVisitor)
                        {
							Singleton<ViewModuleManager>.getSingleton().closeView(OnGetModuleName());
                            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.LoginPanelViewModule);
                        }
                    }
                    else
                    {
                        // failReason is used as a key into the localized string table, not shown
                        // directly.
                        string promptString = GameLogic.GameLocalString.GetString(msg.failReason);

                        GameUtil.showPromptForSystemMessage(promptString);
                    }
                }
                break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object resource = ResourcesManager.Load("UI/RegisterPanel", typeof(GameObject));
        GameObject panelRoot = GameObject.Instantiate(resource) as GameObject;
        Dictionary<string, GameObject> viewElements = ViewTools.collectAllGameObjects(panelRoot);
        m_inputFieldUserName = viewElements["PG_UserNameInputField"].GetComponent<InputField>();
        m_inputFieldPassword = viewElements["PG_PasswordInputField"].GetComponent<InputField>();
        m_inputFieldNickName = viewElements["PG_NickNameInputField"].GetComponent<InputField>();
        m_inputFieldRefereeUserId = viewElements["PG_RefereeUserIdInputField"].GetComponent<InputField>();
        m_btnRandomName = viewElements["PG_RandomName"];

        // The referee field gets no character limit.
        m_inputFieldUserName.characterLimit = GameLogic.InputStringLimitLen.UserName;
        m_inputFieldPassword.characterLimit = GameLogic.InputStringLimitLen.Password;
        m_inputFieldNickName.characterLimit = GameLogic.InputStringLimitLen.NickName;

        ViewTools.subscribeButtonEvent(viewElements["PG_RegisterButton"], onButtonRegister, true);
        ViewTools.subscribeButtonEvent(viewElements["PG_CancelButton"], onButtonCancel, true);
        ViewTools.subscribeButtonEvent(m_btnRandomName, onButtonRandomName, true);
        ViewTools.subscribeInputFieldChangedEvent(viewElements["PG_NickNameInputField"], OnNickNameInputFieldChanged);


        return panelRoot;
    }

    public void OnNickNameInputFieldChanged(string s)
    {
        // Checks the length on every edit and prompts on each change while the nickname stays over
        // the limit. The half-limit figure in the message uses integer division, so a limit of 15
        // would read as 7.
        if (!GameLogic.InputStringValidation.ValidateLenByLimitLenInAsciiLetter(m_inputFieldNickName.text, GameLogic.InputStringLimitLen.NickName))
        {
            GameUtil.showPromptForSystemMessage("昵称长度不能超过" +GameLogic.InputStringLimitLen.NickName +"个英文或"+ GameLogic.InputStringLimitLen.NickName / 2 + "个中文");
        }
    }

    public override void OnOpen()
    {

    }

    public override void OnClose()
    {
        m_inputFieldUserName = null;
        m_inputFieldPassword = null;
        m_inputFieldNickName = null;
        m_inputFieldRefereeUserId = null;
        m_btnRandomName = null;
    }

    public void onButtonRegister()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // A username passes if it matches either the username pattern or the email pattern. Format
        // checks for all three fields come before any length check.
        if (!GameLogic.InputStringValidation.ValidateContentByRegex(GameLogic.InputStringRegexName.UserName, m_inputFieldUserName.text)
            && !GameLogic.InputStringValidation.ValidateContentByRegex(GameLogic.InputStringRegexName.Email, m_inputFieldUserName.text))
        {
            GameUtil.showPromptForSystemMessage("输入用户名格式无效");
        }
        else if (!GameLogic.InputStringValidation.ValidateContentByRegex(GameLogic.InputStringRegexName.Password, m_inputFieldPassword.text))
        {
            GameUtil.showPromptForSystemMessage("密码格式无效");
        }
        else if (!GameLogic.InputStringValidation.ValidateContentByRegex(GameLogic.InputStringRegexName.NickName, m_inputFieldNickName.text))
        {
            GameUtil.showPromptForSystemMessage("昵称格式无效");
        }
        else if (!GameLogic.InputStringValidation.ValidateLenByLimitLenInAsciiLetter(m_inputFieldUserName.text, GameLogic.InputStringLimitLen.UserName))
        {
            GameUtil.showPromptForSystemMessage("用户名长度不能超过" + GameLogic.InputStringLimitLen.UserName + "个字符");
        }
        else if (!GameLogic.InputStringValidation.ValidateLenByLimitLenInAsciiLetter(m_inputFieldPassword.text, GameLogic.InputStringLimitLen.Password))
        {
            GameUtil.showPromptForSystemMessage("密码长度不能超过" + GameLogic.InputStringLimitLen.Password + "个字符");
        }
        else if (!GameLogic.InputStringValidation.ValidateLenByLimitLenInAsciiLetter(m_inputFieldNickName.text, GameLogic.InputStringLimitLen.NickName))
        {
            GameUtil.showPromptForSystemMessage("昵称长度不能超过" + GameLogic.InputStringLimitLen.NickName + "个英文或" + GameLogic.InputStringLimitLen.NickName / 2 + "个中文");
        }
        else
        {
            int refereeUserId;
            // An empty referee field is sent as 0.
            if (string.IsNullOrEmpty(m_inputFieldRefereeUserId.text))
            {
                refereeUserId = 0;
            }
            else if (!int.TryParse(m_inputFieldRefereeUserId.text, out refereeUserId))
            {
                // Non-numeric or out-of-range text is rejected here, since this field has no
                // format check above.
                GameUtil.showPromptForSystemMessage("推荐人ID格式无效");
                return;
            }

            // The credentials are stored before the server answers, so they are saved even if
            // registration is later rejected.
            GameSetting setting = Singleton<GameSetting>.getSingleton();
            setting.UserName = m_inputFieldUserName.text;
            setting.Password = m_inputFieldPassword.text;
            setting.SaveGameSetting();

            // The final false argument is the same flag the response reports back as isVisitor,
            // and only non-visitor successes return to login.
            GameUtil.getAccountDataModule().ConnectAndSendRegist(m_inputFieldUserName.text, m_inputFieldPassword.text, m_inputFieldNickName.text, Singleton<SaleChannelConfig>.getSingleton().SaleChannel, refereeUserId, false);
        }
    }

    public void onButtonCancel()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Cancelling returns to the login view without clearing the fields or any saved settings.
        Singleton<ViewModuleManager>.getSingleton().closeView(OnGetModuleName());
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.LoginPanelViewModule);
    }

    public void onButtonRandomName()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Replaces the nickname with a generated name, which also raises the nickname change
        // handler and its length check.
        m_inputFieldNickName.text = GameLogic.RandomName.GetRandomName();
    }

    public override void OnRefresh()
    {
        throw new System.Exception("The method or operation is not implemented.");
    }

    public override void ClearAll()
    {

    }
}

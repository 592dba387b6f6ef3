/*
 * Shows a form that binds a guest account, with fields for user name, password and nickname and
 * buttons to bind, cancel and pick a random name. OnCreate builds the panel from a prefab, caches
 * the input fields and wires the buttons. onButtonBind checks format and length locally and sends
 * the three values through the account data module only when every check passes. The reply arrives
 * as event 3057: it shows the server's reason text either way and closes the panel only on
 * success. OnClose drops the cached fields, so the handlers that read them must not run after the
 * panel closes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using GameLogic;
using GameFramework;

public class VisitorBindPanelViewModule : ViewModule
{
    #region Methods

    public override string OnGetModuleName()
    {
        return ViewModuleName.VisitorBindPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // Only event 3057 is subscribed, matching the single case handled in OnHandleEvent, whose
        // data is read as a WCVisitorBind.
        eventSystem.subscribeEvent(3057, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case 3057:
                {
                    NetMessageCommon.WCVisitorBind bindRet = eventObject.m_eventData as NetMessageCommon.WCVisitorBind;
                    // Both branches show the localized text for failReason. Success also closes
                    // the panel, while failure leaves the form open with the values already
                    // entered so the user can try again.
                    if(bindRet.result == true)
                    {
                        GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat(bindRet.failReason), true);
                        CloseThisViewModule();
                    }
                    else
                    {
                        GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat(bindRet.failReason), true);
                    }
                    break;
                }
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object prefab = ResourcesManager.Load("UI/VisitorBindPanel", typeof(GameObject));
        GameObject gameobject = (GameObject)GameObject.Instantiate(prefab);

        Dictionary<string,GameObject> allGameObjects = ViewTools.collectAllGameObjects(gameobject);

        m_inputFieldUserName = allGameObjects["PG_UserNameInputField"].GetComponent<InputField>();
        m_inputFieldPassword = allGameObjects["PG_PasswordInputField"].GetComponent<InputField>();
        m_inputFieldNickName = allGameObjects["PG_NickNameInputField"].GetComponent<InputField>();
        m_btnRandomName = allGameObjects["PG_RandomName"];

        // characterLimit caps how many characters can be typed. The length checks in onButtonBind
        // use ValidateLenByLimitLenInAsciiLetter instead, which the nickname prompt describes as
        // counting a Chinese character as two English ones.
        m_inputFieldUserName.characterLimit = InputStringLimitLen.UserName;
        m_inputFieldPassword.characterLimit = InputStringLimitLen.Password;
        m_inputFieldNickName.characterLimit = InputStringLimitLen.NickName;
        

        ViewTools.subscribeButtonEvent(allGameObjects["PG_BindButton"], onButtonBind);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_CancelButton"], onButtonCancel);
        ViewTools.subscribeButtonEvent(m_btnRandomName, onButtonRandomName);
        ViewTools.subscribeInputFieldChangedEvent(allGameObjects["PG_NickNameInputField"], OnNickNameInputFieldChanged);

        return gameobject;
    }
    public void OnNickNameInputFieldChanged(string s)
    {
        // Reads the field's current text rather than s. It only warns and never trims the input,
        // so over-long text stays in the field until onButtonBind rejects it.
        if (false == InputStringValidation.ValidateLenByLimitLenInAsciiLetter(m_inputFieldNickName.text, InputStringLimitLen.NickName))
        {
            // The Chinese count uses integer division, so a limit of 12 is shown as 12 English or
            // 6 Chinese characters, and a limit of 13 is also shown as 6.
            GameUtil.showPromptForSystemMessage("昵称长度不能超过" + InputStringLimitLen.NickName + "个英文或" + InputStringLimitLen.NickName/2 + "个中文", true);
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
        m_btnRandomName = null;

    }

    public void onButtonBind()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // The user name passes if it matches either the user-name pattern or the email pattern; it
        // fails only when both reject it.
        if (false == InputStringValidation.ValidateContentByRegex(InputStringRegexName.UserName, m_inputFieldUserName.text)
            && false == InputStringValidation.ValidateContentByRegex(InputStringRegexName.Email, m_inputFieldUserName.text))
        {
            GameUtil.showPromptForSystemMessage("输入用户名格式无效", true);
            return;
        }
        // The checks run in a fixed order, first format for each field and then length for each.
        // The first failure shows its prompt and returns, so each click shows one message and
        // sends nothing.
        if (false == InputStringValidation.ValidateContentByRegex(InputStringRegexName.Password, m_inputFieldPassword.text))
        {
            GameUtil.showPromptForSystemMessage("密码格式无效", true);
            return;
        }
        if (false == InputStringValidation.ValidateContentByRegex(InputStringRegexName.NickName, m_inputFieldNickName.text))
        {
            GameUtil.showPromptForSystemMessage("昵称格式无效", true);
            return;
        }

        if (false == InputStringValidation.ValidateLenByLimitLenInAsciiLetter(m_inputFieldUserName.text, InputStringLimitLen.UserName))
        {
            GameUtil.showPromptForSystemMessage("用户名长度不能超过" + InputStringLimitLen.UserName + "个字符", true);
            return;
        }
        if (false == InputStringValidation.ValidateLenByLimitLenInAsciiLetter(m_inputFieldPassword.text, InputStringLimitLen.Password))
        {
            GameUtil.showPromptForSystemMessage("密码长度不能超过" + InputStringLimitLen.Password + "个字符", true);
            return;
        }
        if (false == InputStringValidation.ValidateLenByLimitLenInAsciiLetter(m_inputFieldNickName.text, InputStringLimitLen.NickName))
        {
            GameUtil.showPromptForSystemMessage("昵称长度不能超过" + InputStringLimitLen.NickName + "个字符", true);
            return;
        }

        // Reached only after all six checks pass; the panel stays open until event 3057 reports
        // the result.
        GameUtil.getAccountDataModule().SendVisitorBind(m_inputFieldUserName.text,m_inputFieldPassword.text,m_inputFieldNickName.text);
    }

    public void onButtonCancel()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        CloseThisViewModule();
    }

    public void onButtonRandomName()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);

        // Replaces whatever nickname was typed before.
        m_inputFieldNickName.text = RandomName.GetRandomName();
    }

    public override void OnRefresh()
    {
    }

    public override void ClearAll()
    {
        
    }

    #endregion //Methods

    #region Member Variables

    InputField m_inputFieldUserName;
    InputField m_inputFieldPassword;
    InputField m_inputFieldNickName;
    GameObject m_btnRandomName;

    #endregion //Member Variables
}

/*
 * Shows a panel where the player types a redemption code, sends it to the hall channel and reports
 * the server's answer as a system prompt. OnCreate loads the prefab, caches its named children and
 * wires the close, mask, confirm and buy buttons. OnOpen clears and enables the input, then calls
 * Refresh, which reaches OnRefresh to decide whether the buy button is visible. The reply arrives
 * later as a WCExchangeCdKey event, and the handler does not depend on any state kept from the
 * request.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ServerCommon;
using NetMessageCommon;

class ExchangeCdKeyViewPanel : ViewModule
{
    protected GameObject m_OK_btn;
    protected GameObject m_BackBtn;
    protected GameObject m_CdKeyInpput;
    protected GameObject m_BuyBtn;
    /// <summary>
    /// Name-to-object lookup built in OnCreate; it stays null until the panel has been created.
    /// </summary>
    private Dictionary<string, GameObject> allGameObjects = null;

    public ExchangeCdKeyViewPanel()
    {
    }

    // ViewModule interface functions
    public override string OnGetModuleName()
    {
        return ViewModuleName.ExchangeCdKeyViewPanel;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventIdSet.WCExchangeCdKey, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventIdSet.WCExchangeCdKey:
                {
                    WCExchangeCdKey message = eventObject.m_eventData as WCExchangeCdKey;
                    // On failure, failReason is used as a localization key rather than as display
                    // text.
                    if (!message.result)
                    {
                        string failreason = GameUtil.GetLocalString(message.failReason);
                        GameUtil.showPromptForSystemMessage(failreason,true);
                        break;
                    }
                    string success = GameUtil.GetLocalString("ExchangeCdKeySuccess");
                    GameUtil.showPromptForSystemMessage(success,true);
                    break;
                }
            default:
                break;
        }
    }

    public override GameObject OnCreate()
    {
        Object ex = ResourcesManager.Load("UI/ExchangeCdKeyPanel", typeof(GameObject));
        GameObject panelGameObject = (GameObject)GameObject.Instantiate(ex);

        allGameObjects = ViewTools.collectAllGameObjects(panelGameObject);
        m_OK_btn = allGameObjects["PG_OKBtn"];
        m_CdKeyInpput = allGameObjects["PG_CdKeyInput"];
        m_BackBtn = allGameObjects["PG_CloseBtn"];
        m_BuyBtn = allGameObjects["PG_BuyBtn"];
        // The close button and the background mask both close the panel.
        ViewTools.subscribeButtonEvent(m_BackBtn, onReturnButtonClick);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_Close_Mask"], onReturnButtonClick);
        ViewTools.subscribeButtonEvent(m_OK_btn, onOKBtnClicked);
        ViewTools.subscribeButtonEvent(m_BuyBtn, OnBuyButtonClick);
        return panelGameObject;
    }

    public override void OnOpen()
    {
        m_CdKeyInpput.GetComponent<InputField>().enabled = true;
        // Clearing the text on every open means a code typed before closing is gone when the panel
        // reopens.
        m_CdKeyInpput.GetComponent<InputField>().text = string.Empty;
        Refresh();
    }

    public override void OnClose()
    {
    }

    private void toggleButtonStatus()
    {
        // The buy button is shown only when a version config matches GameVersion.Version and has a
        // non-empty buy URL; no match or an empty URL hides it.
        VersionConfig vconfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        if (vconfig != null)
        {
            if (string.IsNullOrEmpty(vconfig.GetBuyUrl()))
            {
                m_BuyBtn.SetActive(false);
            }
            else
            {
                m_BuyBtn.SetActive(true);
            }
        }
        else
        {
            m_BuyBtn.SetActive(false);
        }
    }

    public override void OnRefresh()
    {
        toggleButtonStatus();

        SaleChannelConfig scfg = Singleton<SaleChannelConfig>.getSingleton();
        // Runs after toggleButtonStatus so these two sale channels override it: the button is
        // hidden for them even when a buy URL exists.
        if (ShopChannelType.SCT_TENCENT.ToString().Equals(scfg.SaleChannelProxy) || "SCT_TORRETOR_DEBUG".Equals(scfg.SaleChannelProxy))
        {
            m_BuyBtn.SetActive(false);
        }
    }

    public override void ClearAll()
    {
    }
    // Normal functions

    public void onReturnButtonClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
    }

    public void onOKBtnClicked()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // An empty input is rejected locally with a prompt, and no message is sent.
        if (m_CdKeyInpput.GetComponent<InputField>().text.Length <= 0)
        {
            string strnull = GameUtil.GetLocalString("PleaseInputCdKeyCode");
            GameUtil.showPromptForSystemMessage(strnull, true);
            return;
        }

        CWExchangeCdKey message = new CWExchangeCdKey();
        // The request carries the account's user id together with the input text exactly as typed,
        // untrimmed.
        message.userId = GameUtil.getAccountDataModule().UserId;
        message.cdKeyPwd = m_CdKeyInpput.GetComponent<InputField>().text;
        GameUtil.PostMessage(NetChannel.TYPE_HALL, message);
    }

    public void OnBuyButtonClick()
    {
        // The version config is looked up again at click time instead of being cached, so the
        // current buy URL is the one opened.
        VersionConfig vconfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
        Application.OpenURL(vconfig.GetBuyUrl());
    }
}

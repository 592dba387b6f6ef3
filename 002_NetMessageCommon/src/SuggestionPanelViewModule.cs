/*
 * Collects player feedback from an input field and sends it to the server as a CWSuggestion
 * message over the long-polling channel. The subject packs the server domain address, game
 * version, platform and the first 50 characters of the text into bracketed fields, and the full
 * text goes in the body. After sending, the view closes and a success prompt appears; closing also
 * clears the input's text component.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using NetMessageCommon;

public class SuggestionPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;
    protected Text m_textObj;
    private InputField m_inputField;

    void Update()
	{
	}

    public void onOpen()
    {
    }

    public void onClose()
    {
        m_panelRoot = null;
        m_textObj = null;
    }

    public override GameObject OnCreate()
    {
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/SuggestionPanel", typeof(GameObject))) as GameObject;

        var allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        GameObject addressObj = allGameObjects["PG_InputField"];
        m_inputField = addressObj.GetComponent<InputField>();
        m_textObj = m_inputField.textComponent;

        // OnButtonClose
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonClose"], OnButtonClose);

        // OnButtonSend
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonSend"], OnButtonSend);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
    }

    public override void OnClose()
    {
        // Clears the text component taken from the input field in OnCreate.
        m_textObj.text = string.Empty;
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.SuggestionPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override void OnRefresh()
    {
    }

    public override void ClearAll()
    {
    }

    public void OnButtonClose()
    {
        this.CloseThisViewModule();
    }
    public void OnButtonSend()
    {
        string fullText = m_inputField.text;
        // Limits the subject excerpt to 50 characters: a 120-character entry contributes its first
        // 50, and a 12-character entry contributes all 12.
        string content = fullText.Substring(0, Math.Min(50, fullText.Length));

        CWSuggestion msg = new CWSuggestion()
        {
            subject = "[Suggestion][Client][" + Singleton<FiveGameApp>.getSingleton().GameServerDomainAddress 
                + "][" + GameVersion.Version + "][" + Application.platform.ToString() + "][" + content + "]",
            context = fullText,
        };

        // The view closes and the success prompt appears straight after PostMessage returns,
        // without waiting for a server reply.
        GameUtil.GetSocketClient().PostMessage(NetChannel.LongPolling, msg);

        this.CloseThisViewModule();

        GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.getStringWithoutFormat("SuggestionSendSuccess"));

    }
}

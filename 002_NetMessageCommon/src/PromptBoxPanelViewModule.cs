/*
 * Shows a modal text box with a small or large background chosen by message length. The localized
 * showPromptBox skips opening while the player's trust AI is running, but still stores the
 * message. The box closes on a check-update event, on the connected-server event, or when the
 * DashenAI state changes to true. Closing the box unblocks socket receive dispatch.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using NetMessageCommon;
using LocalModels.Bean;

public class PromptBoxPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;
    protected Text m_textMessage;
    protected string m_message;
    protected Boolean m_needReport2Server;

    public string Message
    {
        get
        {
            return m_message;
        }
    }
    public void showPromptBox(StringTF stringTF, bool report2server = false)
    {
        m_message = GameLogic.GameLocalString.getStringFromStringTF(stringTF);
        // Stored with the message; nothing in this class reads it.
        m_needReport2Server = report2server;

        // Skipped while trust AI runs, so a prompt raised then is never shown unless the box is
        // opened again later.
        if (!GameUtil.getGameDataModule().getSelf().TrustAiRunning)
        {
            OpenThisViewModule();
        }
    }

    public void showPromptBoxForSystemMessage(string message)
    {
        m_message = message;
        m_needReport2Server = false;

        OpenThisViewModule();
    }

    private Dictionary<string, GameObject> allGameObjects;
    public override GameObject OnCreate()
    {
        if (m_panelRoot == null)
        {
            m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/PromptBoxPanel", typeof(GameObject), false)) as GameObject;
        }
        allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
        m_textMessage = allGameObjects["PG_TextMessage"].GetComponent<UnityEngine.UI.Text>();

        return this.m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_panelRoot = null;
        m_textMessage = null;
        // Unblocks socket receive dispatch whenever the box closes, whatever blocked it.
        GameUtil.setSocketClientBlockReciveDispatch(false);
    }

    public override String OnGetModuleName()
    {
        return ViewModuleName.PromptBoxPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)GameLogicEventType.GameLogicEventType_DashenAISateChange, this);
        eventSystem.subscribeEvent((int)LocalEventType.LocalEventType_CheckUpdate, this);
        eventSystem.subscribeEvent((int)LocalEventType.LocalEventType_ConnectedServer, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;

        switch (eventId)
        {
            case (int)GameLogicEventType.GameLogicEventType_DashenAISateChange:
                {
                    // Direct unboxing, so the event data must be a bool; only a change to true
                    // closes the box.
                    bool DashenAISate = (bool)eventObject.m_eventData;
                    if (DashenAISate)
                    {
                        CloseThisViewModule();
                    }
                    break;
                }
            case (int)LocalEventType.LocalEventType_CheckUpdate:
                CloseThisViewModule();
                break;
            case (int)LocalEventType.LocalEventType_ConnectedServer:
                CloseThisViewModule();
                break;
        }
    }

    public override void OnRefresh()
    {
        m_textMessage.text = m_message;
        // Length counts UTF-16 characters: a 31-character message takes the big background, and
        // one of exactly 30 keeps the small one.
        if (m_message.Length > 30) //如果字符串大于某一个长度就使用另一个界面
        {
            allGameObjects["PG_BigBack"].SetActive(true);
            allGameObjects["PG_SmallBack"].SetActive(false);
        }
        else
        {
            allGameObjects["PG_BigBack"].SetActive(false);
            allGameObjects["PG_SmallBack"].SetActive(true);
        }
    }

    public override void ClearAll()
    {

    }
}

/*
 * Shows a message box with a mask while the main client socket is auto-reconnecting and not
 * connected, with the retry count in the text. It closes when that socket is reset or when the
 * ConnectedServer game event arrives. A caller can set a delay count so that that many
 * disconnected receive dispatches pass before the box appears; opening the box resets the count.
 * The showPromptBox methods open it directly with a given text.
 */
using GameLogic;
using NetMessageCommon;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromptBoxMaskPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;
    protected Text m_textMessage;
    /// <summary>
    /// Shown as-is if the box opens before any message has been set.
    /// </summary>
    protected string m_message = "NULL";
    private int m_delayShowTimes;

    public int DelayShowTimes
    {
        get
        {
            return this.m_delayShowTimes;
        }
    }

    public string Message
    {
        get
        {
            return this.m_message;
        }
    }

    /// <summary>
    /// Example: 2 means the first two disconnected dispatches only count down, and the third shows
    /// or refreshes the box.
    /// </summary>
    public void SetDelayShowTimes(int times)
    {
        this.m_delayShowTimes = times;
    }

    public void showPromptBox(StringTF stringTF, bool report2server = false)
    {
        // The report2server argument is accepted but not read here.
        this.m_message = GameLocalString.getStringFromStringTF(stringTF);
        base.OpenThisViewModule();
    }

    public void showPromptBoxForSystemMessage(string message)
    {
        this.m_message = message;
        base.OpenThisViewModule();
    }

    private Dictionary<string, GameObject> allGameObjects;

    public override GameObject OnCreate()
    {
        // Reuses an existing root if there is one; OnClose nulls it, so the next create
        // instantiates a fresh prefab.
        if (m_panelRoot == null)
        {
            m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/PromptBoxMaskPanel", typeof(GameObject), false)) as GameObject;
        }
        allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
        m_textMessage = allGameObjects["PG_TextMessage"].GetComponent<UnityEngine.UI.Text>();
        return this.m_panelRoot;
    }

    public override void OnOpen()
    {
        // Opening clears any pending delay, so later disconnected dispatches update the box at
        // once.
        m_delayShowTimes = 0;
        Refresh();
    }

    public override void OnClose()
    {
        m_panelRoot = null;
        m_textMessage = null;
    }

    public override String OnGetModuleName()
    {
        return ViewModuleName.PromptBoxMaskPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)LocalEventType.LocalEventType_SocketRecvDispatch, this);
        eventSystem.subscribeEvent((int)LocalEventType.LocalEventType_SocketReseted, this);
        eventSystem.subscribeEvent((int)GameLogicEventType.GameLogicEventType_ConnectedServer, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        if (eventId == (int)LocalEventType.LocalEventType_SocketRecvDispatch)
        {

            SocketClient socketClient = eventObject.m_eventData as SocketClient;
            // Only the main client socket counts, and only while it is set to auto-reconnect and
            // not connected.
            if (GameUtil.IsMainClientSocket(socketClient))
            {
                if (socketClient.AutoReconnect == true)
                {
                    if (socketClient.HasConnectServer() == false)
                    {
                        int times = GameUtil.getAccountDataModule().ReconnectRetryCount;
                        // The message picks up the current retry count even while a delay is still
                        // counting down, so the text is current when the box shows.
                        this.m_message = GameLocalString.GetString("NetworkDisconnectAndRetry", new string[] { times.ToString() });
                        if (m_delayShowTimes == 0)
                        {
                            // A box already on screen is only refreshed; otherwise it is opened,
                            // and its OnOpen requests a refresh.
                            if (Singleton<ViewModuleManager>.getSingleton().isVisible(this.OnGetModuleName()))
                            {
                                Refresh();
                            }
                            else
                            {
                                base.OpenThisViewModule();
                            }
                        }
                        else
                        {
                            --m_delayShowTimes;
                        }
                    }
                }
            }
        }
        else if (eventId == (int)LocalEventType.LocalEventType_SocketReseted)
        {
            SocketClient socketClient = eventObject.m_eventData as SocketClient;
            if (GameUtil.IsMainClientSocket(socketClient))
            {
                CloseThisViewModule();
            }
        }
        else if (eventId == (int)GameLogicEventType.GameLogicEventType_ConnectedServer)
        {
            CloseThisViewModule();
        }
    }

    public override void OnRefresh()
    {
        // Needs m_textMessage from OnCreate; OnClose nulls it.
        m_textMessage.text = m_message;
    }
    public override void ClearAll()
    {

    }
}

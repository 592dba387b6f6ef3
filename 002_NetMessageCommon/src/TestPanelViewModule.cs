/*
 * Sends a test request to the server and shows the reply. The button dispatches
 * ClickButtonToSendTestMessage, which this module handles itself by wrapping the input text in a
 * CGTest and sending it over the socket client. A TestMessageReceive event carrying a GCTest
 * writes its response into m_userName and the text label.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using XModel;
using NetMessageCommon;

public class TestPanelViewModule : GameControllerModule.ViewModule
{        
    /// <summary>
    /// Holds the text shown in the label; OnOpen sets a placeholder and each server reply replaces
    /// it.
    /// </summary>
    private string m_userName;
    private InputField m_inputFieldTest;
    private Text m_textTest;

    public override string OnGetModuleName()
    {
        return ViewModuleName.TestPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // 發出測試資料
        // 數據：string 要傳送給server的訊息
        eventSystem.subscribeEvent(EventId.ClickButtonToSendTestMessage, this);

        // 取得測試資料
        // 數據：GCTest 由server接收到的訊息
        eventSystem.subscribeEvent(EventId.TestMessageReceive, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int iEvtID = eventObject.m_eventId;

        switch (iEvtID)
        {
            // 發出測試資料
            // 數據：string 要傳送給server的訊息
            case EventId.ClickButtonToSendTestMessage:
                    // The event data is not used here; the request text is read from the input
                    // field again when the event is handled.
                    CGTest test = new CGTest();
                    test.request = m_inputFieldTest.text;
                    SocketClient client = GameUtil.GetSocketClient();
                    client.SendMessage(test);
            break;

            // 取得測試資料
            // 數據：GCTest 由server接收到的訊息
            case EventId.TestMessageReceive:
                    GCTest gcTest = eventObject.m_eventData as GCTest;
                    m_userName = gcTest.response;
                    m_textTest.text = m_userName;

                    // The label was set just above; Refresh writes the same m_userName to it again
                    // through OnRefresh.
                    Refresh();
                 break;
        }
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object obj = ResourcesManager.Load("UI/TestPanel", typeof(GameObject), false);
        GameObject root = (GameObject)UnityEngine.Object.Instantiate(obj);

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(root);

        m_inputFieldTest = allGameObjects["PG_InputFieldTest"].GetComponent<InputField>();
        m_textTest = allGameObjects["PG_TextTest"].GetComponent<Text>();

        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonTest"], onButtonTest);

        return root;            
    }

    public override void OnOpen()
    {
        m_userName = "click & recevie from server";        
        Refresh();
    }

    public override void OnClose()
    {
        m_inputFieldTest = null;
        m_textTest = null;
    }

    public void onButtonTest()
    {
        // The send goes through the event system rather than happening here, so any subscriber to
        // this event also receives the typed text.
        GameUtil.DispatchEvent(EventId.ClickButtonToSendTestMessage, m_inputFieldTest.text);
    }

    public override void OnRefresh()
    {
        m_textTest.text = m_userName;
    }

    override public void ClearAll()
    {
        
    }
}

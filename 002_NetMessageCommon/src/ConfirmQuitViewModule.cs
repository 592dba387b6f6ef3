/*
 * Quit confirmation dialog: Ok ends the application, while Cancel or a click on the mask only
 * closes the dialog. showComfirmQuit just opens the module. OnCreate binds the buttons and the
 * message field, and OnRefresh sets the localized leave-the-game text. It subscribes to the same
 * three events as the confirm box and closes on each of them; for the state-change event it closes
 * only when the bool payload is true.
 */
using System.Collections.Generic;
using NetMessageCommon;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ConfirmQuitViewModule : ViewModule
{
    protected GameObject m_PanelRoot;
    protected GameObject m_MaskClose;
    protected Text m_textMessage;
    private Dictionary<string, GameObject> allGameObjects;

    public void showComfirmQuit()
    {
        OpenThisViewModule();
    }

    public override GameObject OnCreate()
    {
        // The root is reused while it is held, but OnClose nulls it, so each reopen after a close
        // instantiates the prefab again.
        if (m_PanelRoot == null)
        {
            m_PanelRoot= GameObject.Instantiate(ResourcesManager.Load("UI/ConfirmQuitPanel",typeof(GameObject),false)) as GameObject;
        }
        allGameObjects = ViewTools.collectAllGameObjects(m_PanelRoot);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonOk"],onButtonOkClicked);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonCancel"],onButtonCancelClicked);
        ViewTools.subscribeButtonEvent(allGameObjects["PG_MaskClose"],onButtonCancelClicked);
        m_textMessage = allGameObjects["PG_TextMessage"].GetComponent<Text>();

        return m_PanelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_PanelRoot = null;
        m_textMessage = null;
        m_MaskClose = null;
    }
   
    public override string OnGetModuleName()
    {
        return ViewModuleName.ConfirmQuitViewModule;
    }
    
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventId.gameStateChangeTo_CSH_STATE_RESULT, this);
        eventSystem.subscribeEvent((int)EventId.CloseConfirmBoxViewModule, this);
        eventSystem.subscribeEvent((int)EventId.receiveMsgOfReturnToGame, this);
        
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
        case EventId.gameStateChangeTo_CSH_STATE_RESULT:
                {
                    // The payload must be a bool; false leaves the dialog open.
                    bool isResult = (bool)eventObject.m_eventData;
                    if (isResult)
                    {
                        CloseThisViewModule();
                    }
                    break;
                }
        case EventId.CloseConfirmBoxViewModule:
                {
                    CloseThisViewModule();
                    break;
                }
        case EventId.receiveMsgOfReturnToGame:
                {
                    CloseThisViewModule();
                    break;
                }
        }
    }

    public override void OnRefresh()
    {
        m_textMessage.text = GameLogic.GameLocalString.GetString("ConfirmLeaveTheGame");
    }

    public override void ClearAll()
    {
    }

    public void onButtonOkClicked()
    {
        // Application.Quit has no effect inside the Unity editor, so there the dialog stays open.
        Application.Quit();
    }

    public void onButtonCancelClicked()
    {
        CloseThisViewModule();
    }
}

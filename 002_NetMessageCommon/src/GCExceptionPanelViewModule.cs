/*
 * Queues server exception notices and shows them one at a time in a popup, then resets the app
 * once the queue is drained. Each SCGCException event appends a notice to m_gcExceptions and calls
 * Pop, which opens the panel only when it is not already open and the queue is non-empty. OnOpen
 * shows the head entry's localized user message, plus its server id, time and technical text. It
 * then reports the technical text through the app's error reporter and removes the entry. On
 * close, OnClosed calls Pop again to show the next entry; if nothing reopened the panel,
 * FiveGameApp.ResetAll runs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NetMessageCommon;

public class GCExceptionPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;

    protected Text m_textInfoForUserObj;

    protected Text m_textInfoForTechObj;

    /// <summary>
    /// First-in, first-out queue; entries are removed in OnOpen as they are displayed.
    /// </summary>
    public List<ServerExceptionNotify> m_gcExceptions = new List<ServerExceptionNotify>();

    public GCExceptionPanelViewModule()
    {
    }

    private void Update()
    {
    }

    public void onOpen()
    {

    }

    public void onClose()
    {
        m_panelRoot = null;
        m_textInfoForUserObj = null;
        m_textInfoForTechObj = null;
    }

    //ViewModule functions
    public override GameObject OnCreate()
    {
        m_panelRoot = (GameObject.Instantiate(ResourcesManager.Load("UI/GCExceptionPanel", typeof(GameObject))) as GameObject);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);


        GameObject textGameObj = allGameObjects["PG_TextInfoForUser"];
        m_textInfoForUserObj = textGameObj.GetComponent<Text>();

        textGameObj = allGameObjects["PG_TextInfoForTech"];
        m_textInfoForTechObj = textGameObj.GetComponent<Text>();

        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonClose"], OnButtonClose);
        // Both the close and the confirm button simply close the panel.
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonConfirm"], OnButtonClose);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        // With an empty queue, the texts stay as OnClose left them.
        if (m_gcExceptions.Count > 0)
        {
            string strExceptionForUser = GameLogic.GameLocalString.getStringWithoutFormat(m_gcExceptions[0].messageForUserStringId);
            m_textInfoForUserObj.text = strExceptionForUser;
            m_textInfoForTechObj.text = m_gcExceptions[0].serverId + "\t" + m_gcExceptions[0].time + "\n";
            m_textInfoForTechObj.text += m_gcExceptions[0].messageForTech;
            Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.ReportError("error on server\n" + m_gcExceptions[0].messageForTech);
            // Because entries are removed as they are shown, the count covers only notices that
            // have not yet been displayed.
            m_gcExceptions.RemoveAt(0);
        }
    }

    public override void OnClose()
    {
        m_textInfoForUserObj.text = string.Empty;
        m_textInfoForTechObj.text = string.Empty;
    }

    public override void OnClosed()
    {
        // Example: two notices arrive, so the first opens and the second waits. Closing shows the
        // second; closing again leaves the queue empty, the panel stays closed and ResetAll runs.
        Pop();
        // This check runs after Pop, so the reset happens only when no further notice was opened.
        if (!Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GCExceptionPanelViewModule))
            Singleton<FiveGameApp>.getSingleton().ResetAll();
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.GCExceptionPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventIdSet.SCGCException, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventIdSet.SCGCException:
                {
                    ServerExceptionNotify message = eventObject.m_eventData as ServerExceptionNotify;
                    m_gcExceptions.Add(message);
                    Pop();
                    break;
                }
            default:
                break;
        }
    }

    public override void OnRefresh()
    {
    }

    private void Pop()
    {
        // Returning while the panel is open keeps one notice on screen; later notices wait in the
        // queue until OnClosed.
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GCExceptionPanelViewModule))
            return;
        if (m_gcExceptions.Count > 0)
        {
            OpenThisViewModule();
            Refresh();
        }
    }

    public override void ClearAll()
    {

    }

    public void OnButtonClose()
    {
        CloseThisViewModule();
    }
}

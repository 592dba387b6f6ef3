/*
 * Shows queued system error reports one at a time. Each UI_ADD_SYSTEM_INFO event appends a
 * SystemErrorInfo, tries to open the view through Pop and sends the log file. OnOpen writes the
 * oldest entry's info, source, stack and comment on separate lines and removes it from the queue.
 * OnClosed calls Pop again, so reports that arrive while the panel is open wait and are shown
 * after it closes.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NetMessageCommon;

public class SystemInfoPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;
    protected Text m_textObj;
    /// <summary>
    /// Pending reports, oldest first; an entry is removed only when OnOpen displays it.
    /// </summary>
    public List<SystemErrorInfo> m_systemErrorInfos = new List<SystemErrorInfo>();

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
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/SystemInfoPanel", typeof(GameObject))) as GameObject;

        var allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        GameObject addressObj = allGameObjects["PG_TextInfo"];
        m_textObj = addressObj.GetComponent<Text>();

        // OnButtonClose
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonClose"], OnButtonClose);

        // OnButtonSend
        ViewTools.subscribeButtonEvent(allGameObjects["PG_ButtonSend"], OnButtonSend);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        // With an empty queue, the text is left as it is.
        if (m_systemErrorInfos.Count > 0)
        {
            m_textObj.text = m_systemErrorInfos[0].info;
            m_textObj.text += "\n";
            m_textObj.text += m_systemErrorInfos[0].source;
            m_textObj.text += "\n";
            m_textObj.text += m_systemErrorInfos[0].stack;
            m_textObj.text += "\n";
            m_textObj.text += m_systemErrorInfos[0].comment;

            m_systemErrorInfos.RemoveAt(0);
        }

    }

    public override void OnClose()
    {
        m_textObj.text = string.Empty;
    }

    /// <summary>
    /// Once this report has closed, opens again for the next pending one, if any remain.
    /// </summary>
    public override void OnClosed()
    {
        Pop();
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.SystemInfoPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventId.UI_ADD_SYSTEM_INFO, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)EventId.UI_ADD_SYSTEM_INFO:
                SystemErrorInfo info = eventObject.m_eventData as SystemErrorInfo;
                m_systemErrorInfos.Add(info);
                Pop();
                //发送log文件
                GameUtil.SendLogFile("SystemInfoPanelViewModule");
                break;
            default:
                break;
        }
    }

    public override void OnRefresh()
    {
    }

    /// <summary>
    /// Does nothing while the panel is open, so a new report waits in the queue instead of
    /// replacing the one on screen; otherwise opens and redraws when something is pending.
    /// </summary>
    void Pop()
    {
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.SystemInfoPanelViewModule))
        {
            return;
        }

        if(m_systemErrorInfos.Count > 0)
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
        this.CloseThisViewModule();
    }

    public void OnButtonSend()
    {
        // Send only closes the panel; the log file was already sent when the report arrived.
        this.CloseThisViewModule();
    }
}

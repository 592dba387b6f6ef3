/*
 * Displays an explanation text in a popup, driven by the GameExplanation event. The event's string
 * is resolved through GameLocalString into m_text. showExplanation then opens the module and
 * refreshes it, and OnRefresh copies m_text into the Text component cached in OnCreate. The close
 * button calls CloseThisViewModule.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ExplanationPanelViewModule : ViewModule
{
    protected string m_text;
    protected GameObject m_panelRoot;

    protected Text m_textObj;

    public float tipsPanelPos;

    public ExplanationPanelViewModule()
    {
    }

    /// <summary>
    /// Called for every GameExplanation event, so a new event that arrives while the popup is open
    /// replaces the displayed text.
    /// </summary>
    protected void showExplanation()
    {
        OpenThisViewModule();
        Refresh();
    }

    private void Update()
    {
    }

    public void onOpen()
    {

    }

    /// <summary>
    /// This lowercase onClose only drops the cached references; it is separate from the OnClose
    /// override, which does nothing.
    /// </summary>
    public void onClose()
    {
        m_panelRoot = null;
        m_textObj = null;
    }

    //ViewModule functions
    public override GameObject OnCreate()
    {
        m_panelRoot = (GameObject.Instantiate(ResourcesManager.Load("UI/ExplanationPanel", typeof(GameObject))) as GameObject);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);


        GameObject textGameObj = allGameObjects["PG_ExplanationInfo"];
        m_textObj = textGameObj.GetComponent<Text>();
        ViewTools.subscribeButtonEvent(allGameObjects["PG_CloseBtn"], onAutomaticClose);
        return m_panelRoot;
    }

    public override void OnOpen()
    {

    }

    public override void OnClose()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.ExplanationPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventIdSet.GameExplanation, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventIdSet.GameExplanation:
                {
                    string explanationString = eventObject.m_eventData as string;
                    // The event data is treated as a localization key; a payload that is not a
                    // string becomes null through the as cast.
                    this.m_text = GameLogic.GameLocalString.getStringWithoutFormat(explanationString);
                    showExplanation();
                    break;
                }
            default:
                break;
        }
    }

    public override void OnRefresh()
    {
        m_textObj.text = this.m_text;
    }

    public override void ClearAll()
    {

    }

    public void onAutomaticClose()
    {
        CloseThisViewModule();
    }
}

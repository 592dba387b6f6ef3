/*
 * Shows a short localized tip placed next to one of three resource anchors. A TipsPanelReceived
 * event carries a string ID, which is stored in m_stringID and turned into localized text in
 * m_text. showPrompt then opens the view, and OnRefresh moves the tip box and fills in the text.
 * The tip closes from its button or from the timer started in OnCreate.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using NetMessageCommon;

public class TipsPanelViewModule : GameControllerModule.ViewModule
{   
    // **************** 成員 ******************        
    protected string m_text;
    protected GameObject m_panelRoot;        
    protected GameObject m_TipsMain;
    private GameObject m_ExploitPos;
    private GameObject m_GoldPos;
    private GameObject m_DiamondPos;
    protected Text m_textObj;
    /// <summary>
    /// Local position that OnRefresh last applied to the tip box.
    /// </summary>
    public Vector3 tipsPanelPos;

    private string m_stringID;
    // ***************** 方法 **********************       
    protected void showPrompt()
    {
        // Opens the view and then refreshes it with the stored ID and text, so OnHandleEvent has
        // to set both first.
        OpenThisViewModule();
        Refresh();
    }             
    // Update is called once per frame
    void Update () 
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
    
    public override UnityEngine.GameObject OnCreate()
    {
        m_panelRoot = Object.Instantiate(ResourcesManager.Load("UI/TipsPanel", 
                                                                typeof(GameObject), 
                                                                false)) as GameObject;

        Dictionary<string, GameObject> frameFindChildInfo = ViewTools.collectAllGameObjects(m_panelRoot);
        GameObject textObj = frameFindChildInfo["PG_Text"];
        m_textObj = textObj.GetComponent<Text>();
        
        m_TipsMain = frameFindChildInfo["PG_TipsMain"];
        m_ExploitPos = frameFindChildInfo["PG_tempExploitPos"];
        m_GoldPos = frameFindChildInfo["PG_tempGoldPos"];
        m_DiamondPos = frameFindChildInfo["PG_tempDiamondPos"];

        // The close button uses onAutomaticClose, the same method as the timer.
        ViewTools.subscribeButtonEvent(frameFindChildInfo["PG_Button"], onAutomaticClose);       

        
        // The auto-close timer starts when the view is created, not when a tip is shown, so it
        // fires 4 seconds after OnCreate whatever later tips arrive; closing cancels it.
        Invoke("onAutomaticClose", 4);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
    }

    public override void OnClose()
    {
        CancelInvoke("onAutomaticClose");
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.TipsPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.TipsPanelReceived, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int iEvtID = eventObject.m_eventId;
        switch (iEvtID)
        {
            // 接收到提示訊息
            // 數據：string 文字ＩＤ
            case EventId.TipsPanelReceived:
                m_stringID = eventObject.m_eventData as string;
                // The ID is kept as well as the text, because OnRefresh picks the anchor by ID.
                m_text = GameLogic.GameLocalString.getStringWithoutFormat(m_stringID);

                showPrompt();
                break;
        }
    }

    public override void OnRefresh()
    {
        // Example: "GoldDescription" puts the tip at the gold anchor. Any ID other than the two
        // checked here, including null, falls through to the diamond anchor.
        if (m_stringID == "ExploitDescription")
        {
            tipsPanelPos = m_ExploitPos.transform.localPosition;
        }
        else if (m_stringID == "GoldDescription")
        {
            tipsPanelPos = m_GoldPos.transform.localPosition;
        }
        else
        {
            tipsPanelPos = m_DiamondPos.transform.localPosition;
        }

        m_TipsMain.transform.localPosition = tipsPanelPos;
        m_textObj.text = m_text;
    }

    override public void ClearAll()
    {
        
    }
 
    public void onAutomaticClose()
    {
        CloseThisViewModule();
    }
}

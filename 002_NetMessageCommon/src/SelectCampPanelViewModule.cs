/*
 * Shows a panel with Wei, Shu and Wu camp buttons for a strategy id and posts the chosen camp to
 * the game channel as a CGSelectCamp message. showSelectCampPanel does nothing while
 * TrustAiRunning is true; otherwise it stores the strategy id, opens the panel, turns on the
 * socket client's receive-dispatch block and fires the select-camp trigger. OnClose turns that
 * block off again. OnRefresh builds the prompt from the strategy's localized name and shows one of
 * three title objects chosen by the id.
 */
using UnityEngine;
using GameLogic;
using UnityEngine.UI;
using System.Collections.Generic;
using NetMessageCommon;
public class SelectCampPanelViewModule : ViewModule
{
	protected GameObject m_panelRoot;
	protected GameObject m_buttonCampsWei;
	protected GameObject m_buttonCampsShu;
	protected GameObject m_buttonCampsWu;
    protected GameObject m_promptText;
    protected GameObject m_Title_ZZ;
    protected GameObject m_Title_JZ;
    protected GameObject m_Title_FJ;
    /// <summary>
    /// Strategy id from showSelectCampPanel; selects the strategy name in the prompt and which of
    /// the three titles shows.
    /// </summary>
    protected int m_StrategyId;
	
	public virtual void onButtonWei()
	{
        selectCampButton(NetMessageCommon.CampType.Wei);
	}
	
	public virtual void onButtonShu()
	{
        selectCampButton(NetMessageCommon.CampType.Shu);
	}
	
	public virtual void onButtonWu()
	{
        selectCampButton(NetMessageCommon.CampType.Wu);
	}

    public void showSelectCampPanel(int StrategyId)
    {
        if (GameUtil.getGameDataModule().getSelf().TrustAiRunning == false)
        {
            // Set before opening so the refresh run by OnOpen reads this id.
            m_StrategyId = StrategyId;
            OpenThisViewModule();

            // Switched on while the panel is open; OnClose passes false to switch it off.
            GameUtil.setSocketClientBlockReciveDispatch(true);
            Singleton<TriggerHandlerManager>.getSingleton().Trigger(TriggerType.TriggerTypeSelectCamp);
        }
    }

    public void selectCampButton(CampType campType)
    {
        // The message carries only the camp; the strategy id is not sent.
        CGSelectCamp obj = new CGSelectCamp();
        obj.campSelected = campType;
        GameUtil.PostMessage(NetChannel.Game, obj);
        
        CloseThisViewModule();
    }

	// OVERRIDES
	public override GameObject OnCreate()
	{
		// Only prefab the panel if Create is used rather than Build.
		if (m_panelRoot == null)
        {
            m_panelRoot = Instantiate(ResourcesManager.Load("UI/SelectCampPanel", typeof(GameObject), false)) as GameObject;
        }
		
		Dictionary<string, GameObject> allObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        // Children are found by name; a missing name throws KeyNotFoundException.
        m_buttonCampsWei = allObjects["PG_CampButtonWei"];
        m_buttonCampsShu = allObjects["PG_CampButtonShu"];
        m_buttonCampsWu = allObjects["PG_CampButtonWu"];
        m_promptText = allObjects["PG_TextMesssage"];
        m_Title_ZZ = allObjects["PG_Strategy_ZZ"];
        m_Title_JZ = allObjects["PG_Strategy_JZ"];
        m_Title_FJ = allObjects["PG_Strategy_FJ"];
        ViewTools.subscribeButtonEvent(m_buttonCampsWei, onButtonWei, true);
        ViewTools.subscribeButtonEvent(m_buttonCampsShu, onButtonShu, true);
        ViewTools.subscribeButtonEvent(m_buttonCampsWu, onButtonWu, true);

		return m_panelRoot;
	}
	
	public override void OnOpen()
	{
        Refresh();
	}
	
	public override void OnClose()
	{
		m_panelRoot = null;
		m_buttonCampsWei = null;
		m_buttonCampsShu = null;
		m_buttonCampsWu = null;

        GameUtil.setSocketClientBlockReciveDispatch(false);
	}

	public override string OnGetModuleName()
	{
		return ViewModuleName.SelectCampPanelViewModule;
	}
	
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent(32780, this);
		eventSystem.subscribeEvent(32776, this);
		eventSystem.subscribeEvent(55, this);
	}
	
	public override void OnHandleEvent(EventObject eventObject)
	{
		int eventId = eventObject.m_eventId;
		switch (eventId)
		{
		case 32780:
            // The event data must be a boxed bool; only true closes the panel.
            bool connected = (bool)eventObject.m_eventData;
            if (connected)
            {
                CloseThisViewModule();
            }
            break;

		case 32776:
			CloseThisViewModule();
			break;

		case 55:
			CloseThisViewModule();
			break;
		}
	}
	
	public override void OnRefresh()
	{
        // All three titles are hidden first so at most one, for the current id, is visible.
        m_Title_ZZ.SetActive(false);
        m_Title_JZ.SetActive(false);
        m_Title_FJ.SetActive(false);
        // The GetElementById result is used directly, so the strategy id must exist in the local
        // strategy model.
        string strategyName = LocalModels.LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById(m_StrategyId).Name;
        StringTF stringTF = GameLocalString.getStringTF("WhichCampWantToSelect", new string[] { strategyName });
        string msg = GameLocalString.getStringFromStringTF(stringTF);
        // Only ids 6, 16 and 9 set the prompt text, each with its own title; any other id leaves
        // every title hidden and the text as it was.
        switch (m_StrategyId)
        {
            case 6:
                m_promptText.GetComponent<Text>().text = msg;
                m_Title_ZZ.SetActive(true);
                break;
            case 16:
                m_promptText.GetComponent<Text>().text = msg;
                m_Title_JZ.SetActive(true);
                break;
            case 9:
                m_promptText.GetComponent<Text>().text = msg;
                m_Title_FJ.SetActive(true);
                break;
        }
	}
	
	public override void ClearAll()
	{
	}
}

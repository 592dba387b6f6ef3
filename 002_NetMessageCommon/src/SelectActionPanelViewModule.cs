/*
 * Shows a panel that asks what to do with one card in the player's hand and sends the chosen
 * action to the server. ShowPanel stores the card id, a bit mask of allowed ActionType values and
 * a map of failure string ids, then opens the view, and OnRefresh uses the mask to show either the
 * attack and strategy buttons or the discard button. Pressing a button whose bit is set sends the
 * card and action through GameUtil.SelectOneCard2Server and closes the panel. Pressing an attack
 * or strategy button whose bit is clear plays a sound and shows a prompt built from a reason id.
 * Unity Invoke timers close the panel two seconds later when the card is already done or when
 * neither attack nor strategy is allowed, and each button handler, ShowPanel and OnClose first
 * cancel any pending timer.
 */
using UnityEngine;
using GameLogic;
using UnityEngine.UI;
using System.Collections.Generic;
using NetMessageCommon;
public class SelectActionPanelViewModule : ViewModule
{
    protected GameObject m_panelRoot;
    protected Text m_textMessage;
    protected GameObject m_buttonAttack;
    protected GameObject m_buttonStrategy;
    protected GameObject m_buttonDiscard;
    /// <summary>
    /// Bit mask of allowed actions: each ActionType is tested with &amp; against this value cast to
    /// int, so a mask of 0 disables every action.
    /// </summary>
    protected int m_actionTypes = 0;
    /// <summary>
    /// Maps an action to the string id shown when it is disabled; GetDisableReasonId reads it only
    /// after its own checks find no reason, and a null value falls through to the unknown id.
    /// </summary>
    protected Dictionary<ActionType, string> m_failReasons;
	/// <summary>
	/// Id of the card in the player's hand, used both to look up the Card locally and as the card
	/// sent to the server with the chosen action.
	/// </summary>
	protected int m_cardTransferId;
	
    public string Message
    {
        get
        {
            return m_textMessage.text;
        }
    }

	public virtual void onButtonAttack()
	{
        // Stops any pending delayed close; the disabled branch may start a new one, and the
        // enabled branch closes at once.
        CancelInvoke();
        if (!IsButtonEnable(ActionType.Attack))
        {
            GameUtil.PlaySound("A04_jingshi", false);
            StringTF stringTF = new StringTF();
            stringTF.stringId = GetDisableReasonId(ActionType.Attack);
            GameUtil.showPrompt(stringTF);
            // Starts the two-second close only when attack and strategy are both disallowed, so
            // one allowed choice keeps the panel open after the prompt.
            DelayCloseWhenNoButtonEnable();
        }
        else
        {
            GameUtil.SelectOneCard2Server(m_cardTransferId, ActionType.Attack);
            CloseThisViewModule();
        }
	}
	
	public virtual void onButtonStrategy()
	{
        CancelInvoke();
        if (!IsButtonEnable(ActionType.Strategy))
        {
            GameUtil.PlaySound("A04_jingshi", false);
            StringTF stringTF = new StringTF();
            stringTF.stringId = GetDisableReasonId(ActionType.Strategy);
            GameUtil.showPrompt(stringTF);
            DelayCloseWhenNoButtonEnable();
        }
        else
        {
            GameUtil.SelectOneCard2Server(m_cardTransferId, ActionType.Strategy);
            CloseThisViewModule();
        }
	}

    public virtual void onButtonDiscard()
    {
        CancelInvoke();
        // Unlike attack and strategy, a disallowed discard returns silently with no sound, prompt
        // or delayed close.
        if ((m_actionTypes & (int)ActionType.Discard) == 0)
        {
            return;
        }
        GameUtil.SelectOneCard2Server(m_cardTransferId, ActionType.Discard);
        CloseThisViewModule();
    }
	
    private void DelayCloseWhenNoButtonEnable()
    {
        if (!IsButtonEnable(ActionType.Attack) && !IsButtonEnable(ActionType.Strategy))
        {
            CancelInvoke();
            // Unity Invoke finds the callback by its method name as a string, so renaming
            // CallBackDelayCloseThisViewModule stops this timer from closing the panel.
            Invoke("CallBackDelayCloseThisViewModule", 2.0f);
        }
    }

    private void DelayCloseWhenCardDone()
    {
        // The card is looked up fresh from game data, so the done flag reflects its state at the
        // moment ShowPanel runs.
        Card card = GameUtil.getGameDataModule().getSelfCardHandIn(m_cardTransferId);
        if (card.Done)
        {
            CancelInvoke();
            Invoke("CallBackDelayCloseThisViewModule", 2.0f);
        }
    }

    /// <summary>
    /// Gives Invoke a method on this class, reachable by name, that closes the panel.
    /// </summary>
    private void CallBackDelayCloseThisViewModule()
    {
        CloseThisViewModule();
    }

	public void ShowPanel(int cardTransforId, int actionTypes, Dictionary<ActionType, string> failReasons)
	{
        // Drops a close timer left from an earlier show, which would otherwise shut this new panel
        // early.
        CancelInvoke();

        // State is stored before OpenThisViewModule so anything that opening triggers reads the
        // new card, mask and reasons.
        m_actionTypes = actionTypes;
		m_cardTransferId = cardTransforId;
        m_failReasons = failReasons;
		OpenThisViewModule();

        DelayCloseWhenCardDone();
	}
	
	// OVERRIDES
	public override GameObject OnCreate()
	{
		// Only prefab the panel if Create is used rather than Build.
		if (m_panelRoot == null)
        {
            m_panelRoot = Instantiate(ResourcesManager.Load("UI/SelectActionPanel", typeof(GameObject), false)) as GameObject;
        }
		
		// Children are found by name; a name missing from the prefab throws KeyNotFoundException
		// at the lookups below.
		Dictionary<string, GameObject> allObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_buttonAttack = allObjects["PG_AttackButton"];
        m_buttonStrategy = allObjects["PG_StrategyButton"];
        m_buttonDiscard = allObjects["PG_DiscardButton"];
        ViewTools.subscribeButtonEvent(m_buttonAttack, onButtonAttack, true);
        ViewTools.subscribeButtonEvent(m_buttonStrategy, onButtonStrategy, true);
        ViewTools.subscribeButtonEvent(m_buttonDiscard, onButtonDiscard, true);

        m_textMessage = allObjects["PG_Text"].GetComponent<Text>();

		return m_panelRoot;
	}
	
	public override void OnOpen()
	{
        Refresh();
	}
	
	public override void OnClose()
	{
        // Cancelling here keeps a pending delayed close from firing after the panel has already
        // closed.
        CancelInvoke();

		// With the root cleared, the next OnCreate instantiates a fresh prefab instead of reusing
		// this one.
		m_panelRoot = null;
		m_textMessage = null;
        m_buttonAttack = null;
        m_buttonStrategy = null;
        m_buttonDiscard = null;
    }

	public override string OnGetModuleName()
	{
		return ViewModuleName.SelectActionPanelViewModule;
	}
	
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
		eventSystem.subscribeEvent(32780, this);
		eventSystem.subscribeEvent(32776, this);
		eventSystem.subscribeEvent(32797, this);
	}
	
	public override void OnHandleEvent(EventObject eventObject)
	{
		int eventId = eventObject.m_eventId;
		switch (eventId)
		{
            case 32780:
                // The event data must be a boxed bool, or the cast throws; only true closes the
                // panel.
                bool connected = (bool)eventObject.m_eventData;
                if (connected)
                {
                    CloseThisViewModule();
                }
                break;

		case 32776:
            CloseThisViewModule();
            break;

		case 32797:
            CloseThisViewModule();
			break;
		}
	}
	
	public override void OnRefresh()
	{
		Card card = new Card();
        card = GameUtil.getGameDataModule().getSelfCardHandIn(m_cardTransferId);
        // A set Discard bit switches to discard mode. Example: a mask with only Discard shows just
        // the discard button; a mask with only Attack shows attack and strategy, with strategy
        // grayed.
        bool showAttackStrategy = (m_actionTypes & (int)ActionType.Discard) == 0;

        m_buttonAttack.SetActive(showAttackStrategy);
        m_buttonStrategy.SetActive(showAttackStrategy);
        m_buttonDiscard.SetActive(!showAttackStrategy);

        if (showAttackStrategy)
        {
            // A done card hides both buttons and shows a fixed message; ShowPanel has already
            // scheduled the two-second close for this case.
            if (card.Done)
            {
                m_buttonAttack.SetActive(false);
                m_buttonStrategy.SetActive(false);
                m_textMessage.text = GameLocalString.getStringWithoutFormat("SelectActionPanelThisCardDone");
            }
            else
            {
                // The card's name and a color string for its camp fill the two arguments of the
                // localized template.
                string colorString = GameUtil.getGameDataModule().getSelf().GetColorStringFromCampType(card.Template.Camp);
                StringTF stringTF = GameLocalString.getStringTF("WhatDoYouWantCardToDo", new string[] { card.Template.Name, colorString });
                m_textMessage.text = GameLocalString.getStringFromStringTF(stringTF);

                // Disallowed buttons stay active and are only grayed.
                GameUtil.setUIPanelGray(m_buttonAttack, !IsButtonEnable(ActionType.Attack));
                GameUtil.setUIPanelGray(m_buttonStrategy, !IsButtonEnable(ActionType.Strategy));
            }
        }
        else
        {
            string colorString = GameUtil.getGameDataModule().getSelf().GetColorStringFromCampType(card.Template.Camp);
            StringTF stringTF = GameLocalString.getStringTF("DoYouWantDiscardThisCapture", new string[] { card.Template.Name, colorString });
            m_textMessage.text = GameLocalString.getStringFromStringTF(stringTF);
        }
	}
	
	public override void ClearAll()
	{
	}

    private bool IsButtonEnable(ActionType actionType)
    {
        return  (m_actionTypes & (int)actionType) != 0;
    }

    private string GetDisableReasonString(ActionType actionType)
    {
        string stringTfId = GetDisableReasonId(actionType);
        return GameLocalString.getStringWithoutFormat(stringTfId);
    }

    /// <summary>
    /// Client checks run first in a fixed order; if none gives a reason, a non-null id from
    /// m_failReasons is used, else the unknown id. Example: a strategy card of none of the three
    /// listed types with no strategy returns the only-attack id even when energy is short, since
    /// that check precedes the cost check.
    /// </summary>
    private string GetDisableReasonId(ActionType actionType)
    {
        Card card = GameUtil.getGameDataModule().getSelfCardHandIn(m_cardTransferId);

        // hard code disable reason at client just for show, server will handle real reasons.
        if (actionType == ActionType.Attack)
        {
            // Example: energy 2 and AttackCost 3 returns the no-energy id; energy equal to the
            // cost passes on to the fail-reason lookup.
            if (GameUtil.getGameDataModule().getSelf().Energy < card.Template.AttackCost)
            {
                // Not enough energy.
                return "DisableButtonPromptNoNeedEnergyForAttack";
            }
        }
        else if (actionType == ActionType.Strategy)
        {
            if (card.IsStrategyType(StrategyType.YouDi))
            {
                // TYPE_YOU_DI
                return "DisableButtonPromptYouDi";
            }
            else if (card.IsStrategyType(StrategyType.ShiRen))
            {
                // TYPE_SHI_REN
                return "DisableButtonPromptShiRen";
            }
            else if (card.IsStrategyType(StrategyType.ShiPo))
            {
                // TYPE_SHI_PO
                return "DisableButtonPromptShiPo";
            }
            else if (!card.HasStrategy())
            {
                // No marks.
                return "DisableButtonPromptOnlyAttack";
            }
            else if (GameUtil.getGameDataModule().getSelf().Energy < card.Template.StrategyCost)
            {
                // Not enough energy.
                return "DisableButtonPromptNoEnoughEnergyForStrategy";
            }
        }

        // Can not cast;
        if (m_failReasons.ContainsKey(actionType))
        {
            string reasonId = m_failReasons[actionType];
            if (reasonId != null)
            {
                return reasonId;
            }
        }
        
        return "DisableButtonPromptUnknown";
    }

    /// <summary>
    /// Lets other code close this panel through the same path the buttons use.
    /// </summary>
    public void CloseThisViewModuleForRefresh()
    {
        CloseThisViewModule();        
    }
}

/*
 * Controls the in-battle end-turn, cancel-trust and settings buttons. Of the three end-turn
 * buttons, OnRefresh activates exactly one, chosen from a local "just ended" flag, whether it is
 * this player's turn, and the show flag sent by OnIsShowEndTurnBtn events. Pressing end turn sets
 * that flag and refreshes, so the other-turn button appears at once; it then blocks card
 * selection, cancels attack selections and posts CGEndTurn. The next OnIsShowEndTurnBtn event
 * clears the flag. OnRefresh also shows a UI effect when no attack or strategy cards are
 * affordable, and sets the cancel-trust controls from the local player's data.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using NetMessageCommon;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

public class GameControlPanelViewModule : ViewModule
{
    private GameObject m_buttonEndTurnMyTurnMyAction;
    private GameObject m_buttonEndTurnMyTurnOtherAction;
    private GameObject m_buttonEndTurnOtherTurn;
    private GameObject m_buttonCancelTrust;
    private GameObject m_backImgCancelTrust;
    private GameObject m_settingBtn;
    protected GameObject m_panelRoot;
    /// <summary>
    /// The first flag is set when the player ends the turn; while it is set, OnRefresh ignores
    /// IsMyTurn. m_isShowEndTurnButton selects between the two my-turn buttons.
    /// </summary>
    protected bool m_tempTurnOnButtonEndTurnOtherTurn = false,m_isShowEndTurnButton=false , m_isShowCancelButton = false;

    public GameControlPanelViewModule()
    {
    }
	
    public virtual void onButtonEndTurn()
    {
        // Set before Refresh so the pressed button is swapped for the other-turn button without
        // waiting for the server.
        m_tempTurnOnButtonEndTurnOtherTurn = true;
        Refresh();
        GameUtil.PlaySound("A07_anjieshu", false);
        GameUtil.getGameDataModule().getSelf().AllowSelectCards = false;
        GameUtil.DispatchEvent(EventIdSet.CancelAllClickedUnitForAttack, null);
        CGEndTurn message = new CGEndTurn();
        GameUtil.PostMessage(NetChannel.TYPE_DEF, message);
    }

    public virtual void onButtonCancelTrust()
    {
        // Cancelling trust is ignored while the seat equals the current player index; OnRefresh
        // also hides the button in that case.
        if (GameUtil.getGameDataModule().getSelf().SeatIndex == GameUtil.getGameDataModule().Game.CurPlayerIndex)
            return;
        CGTrustAi message = new CGTrustAi();
        message.trust = false;
        GameUtil.PostMessage(NetChannel.TYPE_DEF, message);
    }
    //设置btn点击
    public virtual void onButtonSettingClick()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.InBattleSettingViewModule);
    }

    // ViewModule functions
    public override GameObject OnCreate()
    {
        // An existing root is reused; OnClose nulls it, so the next create instantiates a fresh
        // prefab.
        if (m_panelRoot == null)
        {
            m_panelRoot = (GameObject.Instantiate(ResourcesManager.Load("UI/GameControlPanel", typeof(GameObject))) as GameObject);
        }
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        this.m_buttonEndTurnMyTurnMyAction = allGameObjects["PG_EndTurnButtonMyTurnMyAction"];
        this.m_buttonEndTurnMyTurnOtherAction = allGameObjects["PG_EndTurnButtonMyTurnOtherAction"];
        this.m_buttonEndTurnOtherTurn = allGameObjects["PG_EndTurnButtonOtherTurn"];
        this.m_buttonCancelTrust = allGameObjects["PG_TrustCancelButton"];
        this.m_backImgCancelTrust = allGameObjects["PG_CancelTrustBackImg"];
        this.m_settingBtn = allGameObjects["PG_SettingButton"];
        // Only the my-action end-turn button gets a click handler; the other two end-turn buttons
        // only display state.
        ViewTools.subscribeButtonEvent(this.m_buttonEndTurnMyTurnMyAction, onButtonEndTurn);
        ViewTools.subscribeButtonEvent(this.m_buttonCancelTrust, onButtonCancelTrust);
        ViewTools.subscribeButtonEvent(m_settingBtn, onButtonSettingClick);
		return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        // The cancel-trust button, its back image and the settings button are not nulled here; the
        // next OnCreate reassigns them.
        m_panelRoot = null;
        this.m_buttonEndTurnMyTurnMyAction = null;
        this.m_buttonEndTurnMyTurnOtherAction = null;
        this.m_buttonEndTurnOtherTurn = null;
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.GameControlPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventIdSet.OnIsShowEndTurnBtn, this);
        eventSystem.subscribeEvent(EventIdSet.OnRefreshEndTurnBtnBySelfUnitsOperation, this);
        eventSystem.subscribeEvent(EventIdSet.CloseAllPanelInGaming, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case EventIdSet.OnIsShowEndTurnBtn:
                {
                    m_isShowEndTurnButton = (bool)eventObject.m_eventData;
                    m_tempTurnOnButtonEndTurnOtherTurn = false;
                    Refresh();
                    break;
                }
            case EventIdSet.OnRefreshEndTurnBtnBySelfUnitsOperation:
                {
                    Refresh();
                    break;
                }
            case EventIdSet.CloseAllPanelInGaming:
                {
                    CloseThisViewModule();
                    break;
                }
            default:
                break;
        }
    }

    public override void OnRefresh()
    {
        m_buttonEndTurnMyTurnMyAction.SetActive(false);
        m_buttonEndTurnMyTurnOtherAction.SetActive(false);
        m_buttonEndTurnOtherTurn.SetActive(false);
        if ( m_tempTurnOnButtonEndTurnOtherTurn )
        {
            m_buttonEndTurnOtherTurn.SetActive(true);
        }
        else
        {
            // Example: on my turn with m_isShowEndTurnButton true, the my-action button shows;
            // with it false, the other-action button shows. When it is not my turn, the other-turn
            // button shows.
            if (GameUtil.getGameDataModule().IsMyTurn())
            {
                m_buttonEndTurnMyTurnMyAction.SetActive(m_isShowEndTurnButton);
                m_buttonEndTurnMyTurnOtherAction.SetActive(!m_isShowEndTurnButton);
            }
            else
            {
                m_buttonEndTurnOtherTurn.SetActive(true);
            }
        }

        // The effect is on only when both the attack and strategy counts are zero.
        if (GameUtil.getGameDataModule().getSelf().CountOfCardsAvailableForEnergy(ActionType.Attack) == 0 && GameUtil.getGameDataModule().getSelf().CountOfCardsAvailableForEnergy(ActionType.Strategy) == 0)
        {
            UIEffectManager.GetUIEffect("PG_UIEffect").SetActive(true);
        }
        else
        {
            UIEffectManager.GetUIEffect("PG_UIEffect").SetActive(false);
        }
        // The back image follows TrustAiRunning, while the cancel button follows whose turn it is;
        // the two are set independently.
        m_backImgCancelTrust.SetActive(GameUtil.getGameDataModule().getSelf().TrustAiRunning);
        if (GameUtil.getGameDataModule().getSelf().SeatIndex == GameUtil.getGameDataModule().Game.CurPlayerIndex)
            m_buttonCancelTrust.SetActive(false);
        else
            m_buttonCancelTrust.SetActive(true);
    }

    public override void ClearAll()
    {
    }
}

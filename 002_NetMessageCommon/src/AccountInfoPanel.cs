/*
 * Builds the account information panel and fills it from the account data module. It refreshes
 * again when a gold coin or food change event arrives, or when a visitor bind succeeds. OnCreate
 * instantiates the prefab, caches its controls by name and wires the return, ranking and visitor
 * bind buttons, so it must run before OnOpen triggers the first refresh. OnCardItemClicked picks
 * the private cards allowed in one card slot and passes them, with that slot's info, to the card
 * info view before opening it. OnClose drops the bind button reference and destroys the cached
 * hand card panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ViewModules.ViewCommon;
using GameLogic;
using LocalModels.Bean;
using LocalModels;
using NetMessageCommon;

internal class AccountInfoPanel : ViewModule {

	/*
	 * UI Control
	 */
	private Text m_txtUserName = null;
	private Text m_txtID = null;
	private Text m_txtPlayerName = null;
	private Text m_txtPositionName = null;
	private Text m_txtLevel = null;
	private Text m_txtScore = null;
	private Text m_txtFood = null;
	private Text m_txtCoin = null;
	private Text m_txtExploit = null;
	private Text m_txtWinStat = null;
	private Text m_txtRecord = null;
	private Text m_txtWinStreak = null;
	private GameObject m_objHeadIcon = null;
	private GameObject m_CloseMask = null;
    private GameObject m_visitorBindBtn;


	private List<CardSlotPanel> m_cardSlotPanels = new List<CardSlotPanel>();
	/// <summary>
	/// Panels that ClearAll destroys and then empties when the view closes.
	/// </summary>
	private List<CardInHandPanel> m_cardItemList = new List<CardInHandPanel>();
	/// <summary>
	/// Holds the last Card passed to OnCardItemClicked; data of any other type keeps the previous
	/// value.
	/// </summary>
	private Card m_clickedCard = null;

	public override String OnGetModuleName(){ 
		return ViewModuleName.AccountInfoPanel; 
	}
	/********************************************************************************
	 * EventHandler
	 */

	public override void OnSubscribeEvents (EventSystem eventSystem){
		// Each ID subscribed here needs a case in OnHandleEvent, or the event arrives and is
		// ignored.
		eventSystem.subscribeEvent (EventID.EVT_GOLD_COIN_CHANGE, this);
		eventSystem.subscribeEvent (EventID.EVT_FOOD_CHANGE, this);
        eventSystem.subscribeEvent(EventID.EVT_VISITOR_BIND, this);
	}



	public override void OnHandleEvent(EventObject eventObject){
		int eventId = eventObject.m_eventId;
		switch (eventId) {
		case EventID.EVT_GOLD_COIN_CHANGE	:
			Refresh ();
			break;
		case EventID.EVT_FOOD_CHANGE:
			Refresh ();
			break;
        case EventID.EVT_VISITOR_BIND:
            // A failed bind leaves the panel as it is; on success, OnRefresh reads IsVisitor again
            // to decide whether the bind button stays visible.
            WCVisitorBind visitorbind = eventObject.m_eventData as WCVisitorBind;
            if (visitorbind.result)
            {
                this.Refresh();
            }
            break;
        }
	}

	public override GameObject OnCreate ()
	{
		UnityEngine.Object panel = ResourcesManager.Load ("UI/AccountInfoPanel",typeof(GameObject));
		GameObject go = (GameObject)GameObject.Instantiate (panel);
		// Lookups below use the dictionary indexer, so every key must name a control in the
		// prefab, or KeyNotFoundException is thrown.
		Dictionary<String, GameObject> uiControlMap = ViewTools.collectAllGameObjects (go);

		m_txtUserName = uiControlMap ["PG_UserName"].GetComponent<Text> ();
		m_txtID = uiControlMap ["PG_ID"].GetComponent<Text> ();
		m_txtPlayerName = uiControlMap ["PG_PlayerName"].GetComponent<Text> ();
		m_txtPositionName = uiControlMap ["PG_PositionName"].GetComponent<Text> ();
		m_txtLevel = uiControlMap ["PG_Level"].GetComponent<Text> ();
		m_txtScore = uiControlMap ["PG_Score"].GetComponent<Text> ();
		m_txtFood = uiControlMap ["PG_Food"].GetComponent<Text> ();
		m_txtCoin = uiControlMap ["PG_Coin"].GetComponent<Text> ();
		m_txtExploit = uiControlMap ["PG_Exploit"].GetComponent<Text> ();
		m_txtWinStat = uiControlMap ["PG_WinStat"].GetComponent<Text> ();
		m_txtRecord = uiControlMap ["PG_Record"].GetComponent<Text> ();
		m_txtWinStreak = uiControlMap ["PG_WinStreak"].GetComponent<Text> ();
		m_objHeadIcon = uiControlMap ["PG_HeadIcon"];
		m_CloseMask = uiControlMap ["PG_CloseMask"];
        m_visitorBindBtn = uiControlMap["PG_VisitorBindButton"];

		ViewTools.subscribeButtonEvent (uiControlMap ["PG_ReturnBtn"], onButtonClose);
		ViewTools.subscribeButtonEvent (uiControlMap ["PG_RankingBtn"], onShowRanking);
        // The bind button is cached in a field because OnRefresh toggles its visibility on every
        // refresh.
        ViewTools.subscribeButtonEvent(m_visitorBindBtn, OnVisitorBindBtn);

		return go;
	}

	public override void OnOpen ()
	{
		Refresh ();
	}

	public override void OnClose ()
	{
        // Once this is null, OnRefresh fails at the bind button until OnCreate assigns it again.
        m_visitorBindBtn = null;
		this.ClearAll ();
	}

	public override void OnRefresh ()
	{
		AccountDataModule accountDataModule = GameUtil.getAccountDataModule ();

		SetHeadIcon (accountDataModule.HeadIconId);
		m_txtUserName.text = accountDataModule.UserName;
		m_txtID.text = accountDataModule.UserId.ToString ();
		m_txtPlayerName.text = GameUtil.getAccountDataModule().NickName;
		m_txtPositionName.text = accountDataModule.CurGradeTemplate.Title;
		m_txtLevel.text = accountDataModule.CurGradeTemplate.Grade.ToString();
        m_txtScore.text = accountDataModule.PlayerAttribute[PlayerAttributeKey.Score].ToString();
		m_txtFood.text = accountDataModule.PlayerAttribute[PlayerAttributeKey.Food].ToString();
		m_txtCoin.text = accountDataModule.PlayerAttribute[PlayerAttributeKey.Gold].ToString();
		m_txtExploit.text = accountDataModule.PlayerAttribute[PlayerAttributeKey.Exploit].ToString();

		// Wins, losses and draws added together give the win rate denominator.
		long totalGameCount = accountDataModule.PlayerAttribute [PlayerAttributeKey.WinCount] 
			+ accountDataModule.PlayerAttribute [PlayerAttributeKey.LostCount]
			+ accountDataModule.PlayerAttribute [PlayerAttributeKey.DrawCount];

		// A zero total would divide by zero, so it shows 0; for example, 3 wins, 1 loss and 0
		// draws give 3/4 = 0.75, and Floor(75) shows "75% ".
		float winStat = totalGameCount == 0 ? 0 : ((float)accountDataModule.PlayerAttribute [PlayerAttributeKey.WinCount] / (float)totalGameCount);
		m_txtWinStat.text = Mathf.Floor (winStat * 100).ToString() + "% ";
		// Each label is followed by its count: wins, then losses, then draws.
		m_txtRecord.text = "胜"
		+ accountDataModule.PlayerAttribute [PlayerAttributeKey.WinCount] 
			+ " 负" 
			+ accountDataModule.PlayerAttribute [PlayerAttributeKey.LostCount] 
			+ " 平" 
			+ accountDataModule.PlayerAttribute [PlayerAttributeKey.DrawCount];

		// The streak for games against the NPC comes first, then the streak for games against
		// players, each looked up by GameType.
		m_txtWinStreak.text = "单机赛"
		+ accountDataModule.GameTypeWinStreakCount [GameType.PlayerNpc]
			+ "   玩家赛"
			+ accountDataModule.GameTypeWinStreakCount [GameType.PlayerPlayer];

        m_visitorBindBtn.SetActive(accountDataModule.IsVisitor);
    }


	/// <summary>
	/// index is matched against CardSlotIndex to find the slot whose choices are listed.
	/// </summary>
	public void OnCardItemClicked(int index, object data){
		GameUtil.PlaySound ("UI/xuanpaikan");

		if (data is Card) {
			m_clickedCard = (Card)data;
		}
		List<Card> cards = new List<Card> ();
		List<Card_Card> allCards = LocalModelManager.Instance.GetCard_CardModelInstance ().GetAllElements ();
		CardSlotInfo csi = GameUtil.getAccountDataModule().CardSlotInfos.Find (p=>p.CardSlotIndex==index);
		// The slot template's Grade caps which free cards may be offered.
		CardSlot_CardSlot cs = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance ().GetElementById (csi.CardSlotTemplateId);
		foreach (Card_Card cc in allCards) {
			Card c = new Card ();
			c.TemplateId = cc.Id;
			// Only owned private cards are considered; with a slot grade of 3, a free grade 2 card
			// is listed and a free grade 4 card is not. A card already in this slot is listed
			// whatever its grade, and a card held in another slot is left out.
			if (cc.PrivateCard && GameUtil.getAccountDataModule().IsOwnPrivateCard(cc.Id)) {
				CardSlotInfo occupiedCardSlotInfo = GameUtil.getAccountDataModule ().IsOccupiedByCardSlot (cc.Id);
				if (occupiedCardSlotInfo == null) {
					if(c.OriginalTemplate.Grade <= cs.Grade)
						cards.Add (c);
				}else if (csi.CardSlotIndex == occupiedCardSlotInfo.CardSlotIndex) {
					cards.Add (c);
				}
			}
		}
		// The view is given the filtered list before it opens, so it shows only these cards.
		Singleton<ViewModuleManager>.getSingleton ().getViewModule<CardInfoViewModule> (ViewModuleName.CardInfoViewModule).SetOnlyShowPrivateCard (cards, csi);
		Singleton<ViewModuleManager>.getSingleton ().openView (ViewModuleName.CardInfoViewModule);
	}
	public override void ClearAll ()
	{
		foreach(CardInHandPanel c in m_cardItemList){
			c.Destory ();
		}
		m_cardItemList.Clear ();
	}
	public void onButtonClose(){
		GameUtil.PlaySound ("UI/U02_anniu");
		CloseThisViewModule ();
	}

	public void onShowRanking(){
		GameUtil.PlaySound ("UI/U02_anniu");
		Singleton<ViewModuleManager>.getSingleton().openView (ViewModuleName.RankingPanelViewModule);
	}

	public void SetHeadIcon(int index){
		GameUtil.SetHeadIcon (m_objHeadIcon, index);

	}

	public void OnChargeGoldBtnClick()
	{
		GameUtil.PlaySound ("UI/U02_anniu");
        // The food button sends the same event ID; only the payload, 2 here and 1 there, tells the
        // two clicks apart.
        GameUtil.DispatchEvent(32781, (object)2);
    }

	public void OnChargeFoodBtnClick()
	{
		GameUtil.PlaySound ("UI/U02_anniu");
        GameUtil.DispatchEvent(32781, (object)1);
	}

    public void OnVisitorBindBtn()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.VisitorBindPanelViewModule);
    }
}

/*
 * Lists the player's own captured cards and lets a tap choose one. The panel is not opened while
 * the AI plays for the player. Each refresh destroys the previous card items before building new
 * ones from CardsCapture. A tap dispatches ClickDisCardItem with the card's transfer id and closes
 * the panel, which also closes when the game enters the result state.
 */
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using UnityEngine.UI;
using UnityEngine;
using ViewModules.ViewCommon;

/// <summary>
/// 展示一个玩家的 已经 弃牌-打出
/// </summary>
public class DiscardCapturePanelViewModule : ViewModule
{
	private GameObject m_objCardGroup;
    private List<CardInCapturePanel> m_cardItemList = new List<CardInCapturePanel>();

	public override string OnGetModuleName()
	{ 
        return ViewModuleName.DiscardCapturePanelViewModule;
	}
	
	public override void OnSubscribeEvents(EventSystem eventSystem)
	{
        eventSystem.subscribeEvent((int)EventId.gameStateChangeTo_CSH_STATE_RESULT, this);
    }
	
	public override void OnHandleEvent(EventObject eventObject)
	{
        switch (eventObject.m_eventId)
        {
            case EventId.gameStateChangeTo_CSH_STATE_RESULT:
                {
                    bool isResult = (bool)eventObject.m_eventData;
                    if (isResult)
                    {
                        CloseThisViewModule();
                    }
                    break;
                }
        }
    }

    public void showDiscardCapture()
    {
		// Nothing opens while TrustAiRunning is set for the player's own seat.
		if (!GameUtil.getGameDataModule().getSelf().TrustAiRunning)
		{
	        OpenThisViewModule();
		}
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object obj = ResourcesManager.Load("UI/DiscardCapturePanel",typeof(GameObject),false);
        GameObject panelRoot = (GameObject)GameObject.Instantiate(obj);
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panelRoot);
        m_objCardGroup = allGameObjects["PG_CardGroup"];
		return panelRoot;
    }

    public override void OnOpen()
    {
		// Under AI control the refresh is skipped, so no card items are built.
		if (!GameUtil.getGameDataModule().getSelf().TrustAiRunning)
        {
            Refresh();
		}
    }

    public override void OnClose()
    {
        m_objCardGroup = null;
    }

    public override void OnRefresh()
    {
        //先清理掉原来的界面
        ClearAll();
        //获得玩家目前已经出掉的牌
        Player player = GameUtil.getGameDataModule().getSelf();
        List<Card> cardList = player.CardsCapture;
        UnityEngine.Object itemTemplate = ResourcesManager.Load("UI/Component/CardInCapturePanel",typeof(GameObject),false);

        // Walks from the last card to the first, so the newest capture is built first. With three
        // cards the items get indices 2, 1 and 0 in that order, and each index matches the card's
        // position in CardsCapture.
        for (int i = (cardList.Count -1) ; i>= 0;i--)
        {
            CardInCapturePanel cardItem = new CardInCapturePanel();
            // The card is passed both as click data and through SetData; the click handler reads
            // it back from the data argument.
            cardItem.Create(m_objCardGroup,itemTemplate,i, onCardItemClicked, cardList[i]);
            cardItem.SetData(cardList[i]);
            m_cardItemList.Add(cardItem);
        }
	}
	
	/// <summary>
	/// Destroys every item built by OnRefresh and empties the list; OnRefresh also calls this
	/// before it builds.
	/// </summary>
	public override void ClearAll()
    {
        foreach (var cardItem in m_cardItemList)
        {
            cardItem.Destory();
        }
        m_cardItemList.Clear();
	}

    public void onCardItemClicked(int index, object data)
    {
        // The click data is the Card given at creation, so its TransferId tells listeners which
        // card was chosen.
        Card card = data as Card;
        LogUtil.Info("click CardInCapturePanel. index = " + index);
        
        GameUtil.DispatchEvent(EventConstant.ClickDisCardItem, card.TransferId);

        CloseThisViewModule();
    }
}

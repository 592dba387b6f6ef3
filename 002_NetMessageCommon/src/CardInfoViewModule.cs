/*
 * Builds and drives a paged card catalogue view. OnCreate loads the panel prefab, binds its named
 * children and wires the button callbacks. It also fills m_allCards from the card model table,
 * keeping non-private cards and only those private cards the account owns, sorted by ATK.
 * OnRefresh filters that list by the selected camp or the private flag, or uses a list supplied
 * from outside, then rebuilds the card widgets for the current page and updates the button
 * highlights. The camp, paging and mode handlers change m_curPage, m_selectCampType and
 * m_selectPrivateCard, then refresh. SetOnlyShowPrivateCard switches to a private-card picking
 * mode that hides the filter buttons and passes slot info to the detail view when a card is
 * clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using ViewModules.ViewCommon;
using LocalModels.Bean;
using GameLogic;
using LocalModels;
using LocalModels.LocalModel;
using NetMessageCommon;
using UnityEngine.UI;
#pragma warning disable 0168
#pragma warning disable 0219
internal class CardInfoViewModule : ViewModule
{
    /// <summary>
    /// Page size, used both for the page index range in OnRefresh and for the page count in
    /// CalucateMaxPage.
    /// </summary>
    private readonly int MAX_CARD_PER_PAGE = 8;

    /// <summary>
    /// Master list built in OnCreate. OnRefresh takes subsets from it with FindAll, so its ATK
    /// order is never changed after the sort.
    /// </summary>
    private List<Card> m_allCards = new List<Card>();
    /// <summary>
    /// Widgets shown for the current page; ClearAll destroys each one and empties the list before a
    /// rebuild. The demo cards made in OnCreate are not added here, so ClearAll leaves them in
    /// place.
    /// </summary>
    private List<CardInHandPanel> m_cardItemList = new List<CardInHandPanel>();
    /// <summary>
    /// 1-based page index. The camp handlers and SetOnlyShowPrivateCard reset it to 1, and the
    /// paging handlers clamp it to 1..m_maxPage.
    /// </summary>
    private int m_curPage = 1;
    private int m_maxPage;//当前最大页数，会随着选择卡牌阵营变化
    private int m_selectCampType = 1;//1-魏 2-蜀 4-吴 8-汉 0-私有牌
    private bool m_selectPrivateCard;//私有牌
    /// <summary>
    /// When true, OnRefresh shows m_onlyShowPrivateCards as given and hides the filter buttons. It
    /// is set only by SetOnlyShowPrivateCard and cleared only by OnClose.
    /// </summary>
    private bool m_onlyShowPrivateCard;
    private List<Card> m_onlyShowPrivateCards;

    /// <summary>
    /// Handed to the detail view on a card click, but only in private-only mode.
    /// </summary>
    private CardSlotInfo m_cardSlotInfo;

    //ui相关
    private GameObject m_objCardGroup;
    private GameObject m_WinConditionPanel;
    private GameObject m_CardStructInfoPanel;
    private GameObject m_Text_Top;

    private GameObject m_winCardInHandDemoAnchor;
    private GameObject m_objNextButton;//下一页按钮
    private GameObject m_objPreviousButton;//上一页按钮
    private GameObject m_objWeiCampButton;
    private GameObject m_objShuCampButton;
    private GameObject m_objWuCampButton;
    private GameObject m_objHanCampButton;
    private GameObject m_objPrivateCardButton;
    private GameObject m_objWinConditionButton;
    private GameObject m_objCardStructButton;
    private GameObject m_objCardStructButton1;
    private GameObject m_objCardViewReturn1;
    private GameObject m_objCardViewReturn2;
    private GameObject m_NoCardMsg;

    private GameObject m_objPromptText;


    private Card m_clickedCard;

    /// <summary>
    /// Object currently marked as selected. Each camp handler hides it, shows its own button's
    /// highlight child and stores that child here. Its starting value is the win-condition button.
    /// </summary>
    private GameObject Temp;

    public override string OnGetModuleName()
    {
        return ViewModuleName.CardInfoViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override GameObject OnCreate()
    {
        Object _windowPerfab = ResourcesManager.Load("UI/CardInfoPanel", typeof(GameObject), false);
        GameObject _winObj = (GameObject)MonoBehaviour.Instantiate(_windowPerfab);

        // Lookup by object name; every key read below must exist in the prefab, or the Dictionary
        // indexer throws KeyNotFoundException.
        Dictionary<string, GameObject> aloneGameObjects = ViewTools.collectAllGameObjects(_winObj);

        m_objCardGroup = aloneGameObjects["PG_CardGroup"];
        m_WinConditionPanel = aloneGameObjects["PG_WinConditionPanel"];
        m_CardStructInfoPanel = aloneGameObjects["PG_CardStructInfoPanel"];
        m_objPreviousButton = aloneGameObjects["PG_PreviousPage"];
        m_objNextButton = aloneGameObjects["PG_NextPage"];
        m_objWeiCampButton = aloneGameObjects["PG_WeiCampBtn"];
        m_objShuCampButton = aloneGameObjects["PG_ShuCampBtn"];
        m_objWuCampButton = aloneGameObjects["PG_WuCampBtn"];
        m_objHanCampButton = aloneGameObjects["PG_HanCampBtn"];
        m_objPrivateCardButton = aloneGameObjects["PG_PrivateCardBtn"];
        m_objWinConditionButton = aloneGameObjects["PG_WinConditionBtn"];
        m_objCardStructButton = aloneGameObjects["PG_CardStructBtn"];
        m_objCardStructButton1 = aloneGameObjects["PG_CardStructBtn1"];
        m_Text_Top = aloneGameObjects["PG_Text_Top"];
        m_Text_Top.GetComponent<Text>().text = GameUtil.GetLocalString("VictoryConditions");
        m_objCardViewReturn1 = aloneGameObjects["PG_Return1"];
        m_objCardViewReturn2 = aloneGameObjects["PG_Return2"];
        Temp = m_objWinConditionButton;

        m_objPromptText = aloneGameObjects["PG_PromptText"];

        m_winCardInHandDemoAnchor = aloneGameObjects["PG_WinCardInHandDemoAnchor"];

        m_NoCardMsg = aloneGameObjects["PG_NoCardMsg"];
        ViewTools.subscribeButtonEvent(m_NoCardMsg, TurnToShop);
        ViewTools.subscribeButtonEvent(m_objPreviousButton, onButtonPrevious);
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonNext);
        ViewTools.subscribeButtonEvent(m_objWeiCampButton, onWeiCampClick);
        ViewTools.subscribeButtonEvent(m_objShuCampButton, onShuCampClick);
        ViewTools.subscribeButtonEvent(m_objWuCampButton, onWuCampClick);
        ViewTools.subscribeButtonEvent(m_objHanCampButton, onHanCampClick);
        ViewTools.subscribeButtonEvent(m_objPrivateCardButton, OnPrivateCardClicked);
        ViewTools.subscribeButtonEvent(m_objWinConditionButton, onWinConditionBtnClick);
        ViewTools.subscribeButtonEvent(m_objCardStructButton, onCardStructBtnClick);
        ViewTools.subscribeButtonEvent(m_objCardStructButton1, onCardStructBtnClick);
        // Both return buttons go back to the card list on camp type 1, which also resets the page
        // to 1.
        ViewTools.subscribeButtonEvent(m_objCardViewReturn1, onWeiCampClick);
        ViewTools.subscribeButtonEvent(m_objCardViewReturn2, onWeiCampClick);

        // Each model row becomes a Card holding only its template id. Private cards are kept only
        // when the account owns them, so the private filter in OnRefresh finds owned cards only.
        List<Card_Card> modelList = LocalModelManager.Instance.GetCard_CardModelInstance().GetAllElements();        
        foreach (Card_Card model in modelList)
        {
            Card card = new Card();
            card.TemplateId = model.Id;
            if (model.PrivateCard)
            {
                //看看是不是自己的私有牌
                if (GameUtil.getAccountDataModule().IsOwnPrivateCard(model.Id))
                {
                    m_allCards.Add(card);
                }                
            }
            else
            {
                m_allCards.Add(card);
            }
        }

        // 按ATK默认排序
        m_allCards.Sort((p, q) => { return p.Template.ATK - q.Template.ATK; });
        

        {
            // Four fixed template ids are shown as demo cards under the win-card anchor at 0.8
            // scale. Their position Ind, 0..3, is the index that onCardItemClicked receives.
            List<int> valueList = new List<int>();
            valueList.Add(10022);
            valueList.Add(10010);
            valueList.Add(10040);
            valueList.Add(10037);
            Object _winUnitPerfab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject), false);
            int Ind = 0;
            foreach (int temp in valueList)
            {
                Card card = new Card();
                card.TemplateId = temp;
                CardInHandPanel card1 = new CardInHandPanel();
                card1.Create(m_winCardInHandDemoAnchor, _winUnitPerfab, Ind, onCardItemClicked, card);
                card1.RootGameObject.GetComponent<RectTransform>().localScale = new Vector3(0.8f, 0.8f, 1f);
                card1.SetData(card);
                Ind++;
            }
        }        

        return _winObj;
    }

    public override void OnOpen()
    {
        m_NoCardMsg.SetActive(false);
        // toggleViewMode runs before Refresh so that the card group and paging buttons, which
        // OnRefresh fills, are visible.
        toggleViewMode(CardInfoPanelShowMode.ShowCardList);
        Refresh();
    }

    public override void OnClose()
    {        
        // m_selectCampType, m_selectPrivateCard and m_curPage are not reset here, so the next open
        // resumes that filter and page.
        m_onlyShowPrivateCard = false;       
        // Within this class, m_allCards is filled only in OnCreate.
        m_allCards.Clear();
        ClearAll();
        // OnRefresh and toggleViewMode dereference these two fields, so both must be assigned
        // again before this module is next opened or refreshed.
        m_objCardGroup = null;
        m_objPromptText = null;
    }
  
    public override void OnRefresh()
    {
        // The previous page's widgets are destroyed first so that pages never stack on each other.
        ClearAll();

        // There are three sources, in priority order. First the supplied list in private-only
        // mode, then owned private cards when the private filter is on, and otherwise the
        // non-private cards whose Camp equals m_selectCampType.
        List<Card> cards;
        //筛选卡片
        if (m_onlyShowPrivateCard)
        {
            // Used as it is, with no filter or sort; it must have been set through
            // SetOnlyShowPrivateCard, the only place that also sets the flag.
            cards = m_onlyShowPrivateCards;
        }
        else if (m_selectPrivateCard)
        {
            cards = m_allCards.FindAll(p => { return p.Template.PrivateCard;});
        }
        else
        {
            cards = m_allCards.FindAll(p => { return p.Template.Camp == m_selectCampType && !p.Template.PrivateCard; });
        }
        

        // The page count comes from the filtered count, so it changes with the filter; m_curPage
        // itself is not clamped again here.
        CalucateMaxPage(cards.Count);

        if (cards.Count <= 0)
        {
            m_NoCardMsg.SetActive(true);
        }
        else
        {
            m_NoCardMsg.SetActive(false);
        }

        Object _cardPerfab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject), false);
        
        // Index range for the page. With 8 per page and 11 cards, page 2 runs i = 8..10 because
        // min(16, 11) = 11, giving three widgets. i is also the index handed to onCardItemClicked.
        for (int i = (m_curPage - 1) * MAX_CARD_PER_PAGE; i < System.Math.Min((m_curPage - 1) * MAX_CARD_PER_PAGE + MAX_CARD_PER_PAGE, cards.Count); ++i)
        {
            CardInHandPanel cards1 = new CardInHandPanel();
            cards1.Create(m_objCardGroup, _cardPerfab, i, onCardItemClicked, cards[i]);
            cards1.SetData(cards[i]);
            m_cardItemList.Add(cards1);
        }
        // All highlight children are cleared first, then the switch shows the one for the current
        // camp type. Each filter button needs at least three children, since child 2 is the
        // highlight.
        CloseNowClick();
        switch (m_selectCampType)
        {
            case 1:
                m_objWeiCampButton.transform.GetChild(2).gameObject.SetActive(true);
                break;
            case 2:
                m_objShuCampButton.transform.GetChild(2).gameObject.SetActive(true);
                break;
            case 4:
                m_objWuCampButton.transform.GetChild(2).gameObject.SetActive(true);
                break;
            case 8:
                m_objHanCampButton.transform.GetChild(2).gameObject.SetActive(true);
                break;
            case 0:
                m_objPrivateCardButton.transform.GetChild(2).gameObject.SetActive(true);
                break;
            default:
                break;
        }

        // In private-only mode the filter and mode buttons are hidden and the prompt is shown
        // instead; m_objCardStructButton1 is not toggled here.
        m_objWeiCampButton.SetActive(!m_onlyShowPrivateCard);
        m_objShuCampButton.SetActive(!m_onlyShowPrivateCard);
        m_objWuCampButton.SetActive(!m_onlyShowPrivateCard);
        m_objHanCampButton.SetActive(!m_onlyShowPrivateCard);
        m_objPrivateCardButton.SetActive(!m_onlyShowPrivateCard);
        m_objWinConditionButton.SetActive(!m_onlyShowPrivateCard);
        m_objCardStructButton.SetActive(!m_onlyShowPrivateCard);
        m_objPromptText.SetActive(m_onlyShowPrivateCard);
        // The prompt text is reloaded from the localised strings on every refresh, whether or not
        // it is visible.
        m_objPromptText.GetComponent<Text>().text = GameLogic.GameLocalString.getStringWithoutFormat("CardInfoPanel_Prompt_SelectPrivateCard");
    }
    public void TurnToShop()
    {
       
        GameUtil.PlaySound("UI/U02_anniu");
        Singleton<ViewModuleManager>.getSingleton().CloseAndPopViewModuleOnlyOne();
        // 32781 (OpenChargeWindow) with 3 opens the shop on its private card tab. The view is
        // closed first.
        GameUtil.DispatchEvent(32781, 3);
        
    }
    /// <summary>
    /// Hides child 2, the selected marker, on all five filter buttons.
    /// </summary>
    public void CloseNowClick()
    {
        m_objWeiCampButton.transform.GetChild(2).gameObject.SetActive(false);
        m_objShuCampButton.transform.GetChild(2).gameObject.SetActive(false);
        m_objWuCampButton.transform.GetChild(2).gameObject.SetActive(false);
        m_objHanCampButton.transform.GetChild(2).gameObject.SetActive(false);
        m_objPrivateCardButton.transform.GetChild(2).gameObject.SetActive(false);
    }

    /// <summary>
    /// Pages = ceil(count / 8), with a floor of 1. For example, 11 cards give ceil(1.375) = 2,
    /// while 0 cards give 0, which is raised to 1 so paging never aims at page 0.
    /// </summary>
    private void CalucateMaxPage(int cardCount)
    {
        m_maxPage = (int)System.Math.Ceiling((float)cardCount / MAX_CARD_PER_PAGE);
        if (m_maxPage < 1)
        {
            m_maxPage = 1;
        }
    }
        
    public override void ClearAll()
    {
        foreach (CardInHandPanel card in m_cardItemList)        
        {
            card.Destory();
        }
        m_cardItemList.Clear();
    }
    /// <summary>
    /// index is the value passed to Create: the list index in OnRefresh, or 0..3 for the demo
    /// cards. data is the Card passed there.
    /// </summary>
    public void onCardItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanpaikan");
        LogUtil.Info("click CardInHandPanel. index = " + index);
        m_clickedCard = (Card)data;
        // In private-only mode, the detail view is first given permission to use the card and the
        // target slot, and only then is event 32774 raised with the template id.
        if (m_onlyShowPrivateCard)
        {
            Singleton<ViewModuleManager>.getSingleton().getViewModule<CardDetailPanelViewModule>(ViewModuleName.CardDetailPanelViewModule).SetCanSetUsePrivateCard(true);
            Singleton<ViewModuleManager>.getSingleton().getViewModule<CardDetailPanelViewModule>(ViewModuleName.CardDetailPanelViewModule).SetCardSlotInfo(m_cardSlotInfo);
        }
        GameUtil.DispatchEvent(32774, m_clickedCard.TemplateId);

    }
    /// <summary>
    /// Goes back one page and re-renders. At page 1 the value goes 1 -&gt; 0 -&gt; 1 and no refresh
    /// happens.
    /// </summary>
    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        m_curPage--;
        if (m_curPage < 1)
        {
            m_curPage = 1;
        }
        else
        {
            Refresh();
        }
    }

    /// <summary>
    /// Bounded by m_maxPage from the last refresh. With 2 pages, moving from 2 to 3 is clamped back
    /// to 2 without a refresh.
    /// </summary>
    public void onButtonNext()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        m_curPage++;
        if (m_curPage > m_maxPage)
        {
            m_curPage = m_maxPage;
        }
        else
        {
            Refresh();
        }
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CloseThisViewModule();

        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
    }
    /// <summary>
    /// The camp handlers share one pattern. They swap the selected marker through Temp, show the
    /// card list, set the camp type, clear the private filter, restart at page 1 and refresh;
    /// OnRefresh also reapplies the marker through its switch.
    /// </summary>
    public void onWeiCampClick()
    {
        Temp.SetActive(false);
        m_objWeiCampButton.transform.GetChild(2).gameObject.SetActive(true);
        Temp = m_objWeiCampButton.transform.GetChild(2).gameObject;
        GameUtil.PlaySound("UI/U02_anniu");
        toggleViewMode(CardInfoPanelShowMode.ShowCardList);
        m_selectCampType = 1;
        m_selectPrivateCard = false;
        m_curPage = 1;
        Refresh();
    }
    public void onShuCampClick()
    {
        Temp.SetActive(false);
        m_objShuCampButton.transform.GetChild(2).gameObject.SetActive(true);
        Temp = m_objShuCampButton.transform.GetChild(2).gameObject;
        GameUtil.PlaySound("UI/U02_anniu");
        toggleViewMode(CardInfoPanelShowMode.ShowCardList);
        m_selectCampType = 2;
        m_selectPrivateCard = false;
        m_curPage = 1;
        Refresh();
    }
    public void onWuCampClick()
    {
        Temp.SetActive(false);
        m_objWuCampButton.transform.GetChild(2).gameObject.SetActive(true);
        Temp = m_objWuCampButton.transform.GetChild(2).gameObject;
        GameUtil.PlaySound("UI/U02_anniu");
        toggleViewMode(CardInfoPanelShowMode.ShowCardList);
        m_selectCampType = 4;
        m_selectPrivateCard = false;
        m_curPage = 1;
        Refresh();
    }
    public void onHanCampClick()
    {

        Temp.SetActive(false);

        m_objHanCampButton.transform.GetChild(2).gameObject.SetActive(true);

        Temp = m_objHanCampButton.transform.GetChild(2).gameObject;
        GameUtil.PlaySound("UI/U02_anniu");
        toggleViewMode(CardInfoPanelShowMode.ShowCardList);
        m_selectCampType = 8;
        m_selectPrivateCard = false;
        m_curPage = 1;
        Refresh();
    }

    /// <summary>
    /// Same pattern as the camp handlers, but with camp type 0 and m_selectPrivateCard true, which
    /// OnRefresh treats as the owned private-card filter.
    /// </summary>
    public void OnPrivateCardClicked()
    {

        Temp.SetActive(false);

        m_objPrivateCardButton.transform.GetChild(2).gameObject.SetActive(true);
        Temp = m_objPrivateCardButton.transform.GetChild(2).gameObject;
        GameUtil.PlaySound("UI/U02_anniu");
        toggleViewMode(CardInfoPanelShowMode.ShowCardList);
        m_selectCampType = 0;
        m_selectPrivateCard = true;
        m_curPage = 1;
        Refresh();
    }

    /// <summary>
    /// Opens the separate CardStructInfoPanelViewModule instead of switching this panel's own
    /// struct sub-panel.
    /// </summary>
    public void onCardStructBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.CardStructInfoPanelViewModule);
    }

    /// <summary>
    /// Hides the card list and the paging buttons; the camp handlers and return buttons switch back
    /// to the list.
    /// </summary>
    public void onWinConditionBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        toggleViewMode(CardInfoPanelShowMode.ShowWinCondition);
    }

    public void OnChargeGoldBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // Raises event 32781 with argument 2; the food handler below uses 1 and TurnToShop uses 3.
        GameUtil.DispatchEvent(32781, 2);
    }

    public void OnChargeFoodBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        GameUtil.DispatchEvent(32781, 1);
    }

    /// <summary>
    /// Hides all three sub-panels and both paging buttons, then shows the set for the mode. A mode
    /// with no case, such as ShowFanCondition, leaves them all hidden.
    /// </summary>
    private void toggleViewMode(CardInfoPanelShowMode mode)
    {
        
        m_objCardGroup.SetActive(false);
        m_WinConditionPanel.SetActive(false);
        m_CardStructInfoPanel.SetActive(false);
        m_objNextButton.SetActive(false);
        m_objPreviousButton.SetActive(false);    

        switch (mode)
        {
            case CardInfoPanelShowMode.ShowCardList:
                m_objCardGroup.SetActive(true);
                m_objNextButton.SetActive(true);
                m_objPreviousButton.SetActive(true);
                
                break;
            case CardInfoPanelShowMode.ShowCardStruct:
                m_CardStructInfoPanel.SetActive(true);
                break;
          
            case CardInfoPanelShowMode.ShowWinCondition:
                m_WinConditionPanel.SetActive(true);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Only sets state; nothing is rebuilt until the next refresh, for example from OnOpen. The
    /// list is kept by reference, so changes made to it later show on that refresh. The mode lasts
    /// until OnClose, since the camp handlers do not clear m_onlyShowPrivateCard.
    /// </summary>
    public void SetOnlyShowPrivateCard(List<Card> showCards, CardSlotInfo cardSlotInfo)
    {
        m_onlyShowPrivateCard = true;
        m_onlyShowPrivateCards = showCards;
        m_selectCampType = 0;
        m_selectPrivateCard = true;
        m_curPage = 1;

        m_cardSlotInfo = cardSlotInfo;
    }
}

/*
 * Shows the account's private card item templates in pages of six, next to one panel per card slot
 * from the account data, and lets the player put a card into slot 1 or 2 or clear a slot by
 * posting CWUsePrivateCard to the hall channel. OnRefresh rebuilds the hand cards and slot panels,
 * then works out the IsSlotLeftEmpty and IsSlotRightEmpty flags that the slot click handler reads.
 * Clicking a hand card must come before the select-slot buttons, because it sets m_clickedCard and
 * opens the card detail view. The select-slot buttons read m_clickedCard along with the template
 * id and the set flag that CardDetailPanelViewModule.m_Instance holds. Slot upgrade results play a
 * one-second effect on the matching side, and room sync or visitor bind results request a Refresh.
 */
using GameLogic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ViewModules.ViewCommon;

internal class PrivateCardInfoPanel : ViewModule
{
    /// <summary>
    /// Set at the end of OnRefresh from the first slot panel's contents; OnCardItemClicked reads it
    /// to choose between the "select a card" prompt and the cancel dialog for slot 1.
    /// </summary>
    public bool IsSlotLeftEmpty;
    public bool IsSlotRightEmpty;
    public GameObject UpGradePointLeft;
    public GameObject UpGradePointRight;
    /// <summary>
    /// Rebuilt by every LoadCardSlotInfo; OnRefresh indexes entries 0 and 1, so the account data
    /// needs at least two CardSlotInfos.
    /// </summary>
    public List<CardSlotPanel> m_cardSlotPanels = new List<CardSlotPanel>();
    /// <summary>
    /// Number of hand-card pages; CalucateMaxPage keeps it at least 1, and onButtonNext clamps
    /// m_curPage to it.
    /// </summary>
    private int m_maxPage = 1;
    private GameObject m_objNextButton;
    private GameObject m_objPreviousButton;
    private List<Card> m_PrivateCards = new List<Card>();
    private List<CardInHandPanel> m_cardItemList = new List<CardInHandPanel>();
    private GameObject m_CardGroup;
    private GameObject m_PrivateCardGroup;
    private GameObject m_NoCardMsg;
    private GameObject m_SelectCard1;
    private GameObject m_SelectCard2;
    private GameObject m_ShowReplace;
    private GameObject m_TurnToShop;
    private GameObject m_ShowExplanation;
    private GameObject m_ShowExplanation1;
    private GameObject m_ReturnBtn;
    private GameObject m_HowToSetBtn;
    /// <summary>
    /// Set by either click handler; OnClickCard1SendMessage and OnClickCard2SendMessage read its
    /// grade, so a hand card must have been clicked first.
    /// </summary>
    private Card m_clickedCard;
    /// <summary>
    /// Given by SetShowPrivateCard and passed to the card detail view when a hand card is clicked.
    /// </summary>
    private CardSlotInfo m_cardSlotInfo;
    /// <summary>
    /// The slot last clicked in the slot panels; OnButtonCancelUseCard takes the slot index to
    /// clear from it.
    /// </summary>
    private CardSlotInfo curCardSlotInfo;
    public GameObject m_CloseMask;
    public int m_ExistingLevel1, m_ExistingLevel2;
    private readonly int MAX_CARD_PER_PAGE = 6;
    /// <summary>
    /// 1-based page number; page p shows templates (p-1)*6 up to p*6-1.
    /// </summary>
    private int m_curPage = 1;
    /// <summary>
    /// Assigned in Start; the grade-check failure branches reach m_CloseMask through it.
    /// </summary>
    public static PrivateCardInfoPanel m_Instance;

    private void Start()
    {
        m_Instance = this;
    }
    public override string OnGetModuleName()
    {
        return ViewModuleName.PrivateCardInfoPanel;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)LocalEventType.LocalEventType_SyncRoom, this);
        eventSystem.subscribeEvent((int)GameLogicEventType.GameLogicEventType_WCCardSlotUpgrade, this);
        eventSystem.subscribeEvent((int)GameLogicEventType.GameLogicEventType_WCVisitorBind, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)LocalEventType.LocalEventType_SyncRoom:
                Refresh();
                break;
            case (int)GameLogicEventType.GameLogicEventType_WCCardSlotUpgrade:
                // A successful upgrade of slot index 1 plays the left effect, and any other index
                // plays the right one; a failed result changes nothing.
                WCCardSlotUpgrade wCCardSlotUpgrade = eventObject.m_eventData as WCCardSlotUpgrade;
                if (wCCardSlotUpgrade.result)
                {
                    if (wCCardSlotUpgrade.cardSlotIndex == 1)
                    {
                        showLeftSlotEffect();
                    }
                    else
                    {
                        showRightSlotEffect();
                    }
                    Refresh();
                }
                break;
            case (int)GameLogicEventType.GameLogicEventType_WCVisitorBind:
                WCVisitorBind wCVisitorBind = eventObject.m_eventData as WCVisitorBind;
                if (wCVisitorBind.result)
                {
                    Refresh();
                }

                break;
        }
    }

    public override GameObject OnCreate()
    {
        // Every lookup below uses the dictionary indexer, so a prefab child missing one of these
        // names throws KeyNotFoundException.
        UnityEngine.Object go = ResourcesManager.Load("UI/PrivateCardInfoPanel", typeof(GameObject), false);
        GameObject m_panelRoot = (GameObject)GameObject.Instantiate(go);
        Dictionary<string, GameObject> dicGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
        m_objPreviousButton = dicGameObjects["PG_PreviousBtn"];
        m_objNextButton = dicGameObjects["PG_NextBtn"];
        m_CardGroup = dicGameObjects["PG_CardGroup"];
        m_PrivateCardGroup = dicGameObjects["PG_PrivateCardGroup"];
        m_NoCardMsg = dicGameObjects["PG_NoCardImage"];
        m_CloseMask = dicGameObjects["PG_CloseMask"];
        m_SelectCard1 = dicGameObjects["PG_SelectCard1"];
        m_SelectCard2 = dicGameObjects["PG_SelectCard2"];
        m_ShowReplace = dicGameObjects["PG_ShowReplace"];
        m_TurnToShop = dicGameObjects["PG_TurnToShop"];
        UpGradePointLeft = dicGameObjects["PG_LeftSlotUIEffect"];
        UpGradePointRight = dicGameObjects["PG_RightSlotUIEffect"];
        m_ReturnBtn = dicGameObjects["PG_ReturnBtn"];
        m_HowToSetBtn = dicGameObjects["PG_HowToSet"];

        ViewTools.subscribeButtonEvent(m_objPreviousButton, new UnityAction(onButtonPrevious), true);
        ViewTools.subscribeButtonEvent(m_objNextButton, new UnityAction(onButtonNext), true);
        ViewTools.subscribeButtonEvent(m_CloseMask, new UnityAction(OnClickCloseMask), true);
        ViewTools.subscribeButtonEvent(m_SelectCard1, new UnityAction(OnClickCard1SendMessage), true);
        ViewTools.subscribeButtonEvent(m_SelectCard2, new UnityAction(OnClickCard2SendMessage), true);
        ViewTools.subscribeButtonEvent(m_ReturnBtn, new UnityAction(onButtonClose), true);
        ViewTools.subscribeButtonEvent(m_HowToSetBtn, new UnityAction(OnClickShowHowToSet), true);
        ViewTools.subscribeButtonEvent(m_TurnToShop, new UnityAction(TurnToShop), true);
        m_ShowExplanation = dicGameObjects["PG_ShowExplanation"];
        m_ShowExplanation1 = dicGameObjects["PG_ShowExplanation1"];
        ViewTools.subscribeButtonEvent(m_ShowExplanation, new UnityAction(OnClickShowExplanation), true);
        ViewTools.subscribeButtonEvent(m_ShowExplanation1, new UnityAction(OnClickShowExplanation), true);
        return m_panelRoot;
    }

    public override void OnOpen()
    {
        // Hides both upgrade effects so one left active from an earlier upgrade does not show when
        // the panel reopens.
        UIEffectManager.GetUIEffect("PG_LeftSlotUIEffect").SetActive(false);
        UIEffectManager.GetUIEffect("PG_RightSlotUIEffect").SetActive(false);
        Refresh();
    }

    //界面被关闭
    public override void OnClose()
    {
        // Cancels any pending delayed closeLeftSlotEffectPanel or closeRightSlotEffectPanel calls
        // from the upgrade effects.
        CancelInvoke();
    }

    //离散界面的刷新
    public override void OnRefresh()
    {

        AccountDataModule acd = GameUtil.getAccountDataModule();
        List<Item_Item> itemTemplatesList = acd.GetPrivateCardItemTemplates();
        // Hand cards are cleared and rebuilt only when the account has templates; otherwise only
        // the shop shortcut is shown.
        if (itemTemplatesList.Count > 0)
        {
            m_TurnToShop.SetActive(false);
            ClearAll();
            CalucateMaxPage(itemTemplatesList.Count);
            UnityEngine.Object cardObj = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject), false);
            // Example: page 2 with 8 templates gives startIndex 6, and the loop runs to
            // Math.Min(12, 8), showing templates 6 and 7.
            int startIndex = (m_curPage - 1) * MAX_CARD_PER_PAGE;
            for (int i = startIndex; i < Math.Min(startIndex + MAX_CARD_PER_PAGE, itemTemplatesList.Count); i++)
            {
                CardInHandPanel card = new CardInHandPanel();
                Card CardPrivateTemplate = new Card();
                // The card shown is built from the item template's first effect parameter, used as
                // the card template id.
                CardPrivateTemplate.TemplateId = itemTemplatesList[i].EffectParams[0];
                // The absolute template index i becomes the item index, so onCardItemClicked logs
                // that index rather than the position on the page.
                card.Create(m_PrivateCardGroup, cardObj, i, new RepeatViewItem.OnClick(onCardItemClicked), CardPrivateTemplate);
                card.SetData(CardPrivateTemplate);
                m_cardItemList.Add(card);
            }
        }
        else
        {
            m_TurnToShop.SetActive(true);
        }

        // Slot panels are rebuilt on every refresh, whether or not there are any hand cards.
        LoadCardSlotInfo();

        // GetComponentsInChildren<Transform> includes the child itself and skips inactive objects
        // by default, so a length of 1 means the slot panel's fourth child has no active
        // descendants, and the slot is treated as empty.
        if (m_cardSlotPanels[0].RootGameObject.transform.GetChild(3).GetComponentsInChildren<Transform>().Length == 1)
        {
            IsSlotLeftEmpty = true;
        }
        else
        {
            IsSlotLeftEmpty = false;
        }

        if (m_cardSlotPanels[1].RootGameObject.transform.GetChild(3).GetComponentsInChildren<Transform>().Length == 1)
        {
            IsSlotRightEmpty = true;
        }
        else
        {
            IsSlotRightEmpty = false;
        }
    }


    /// <summary>
    /// Destroys the old slot panels and every child of m_CardGroup, then creates one panel per
    /// CardSlotInfo. Each panel gets its CardSlotIndex as its item index, so slot clicks report the
    /// slot index. The second panel also gets SetButtonPos.
    /// </summary>
    public void LoadCardSlotInfo()
    {
        UnityEngine.Object go = ResourcesManager.Load("UI/Component/CardSlotPanel", typeof(GameObject), false);
        foreach (CardSlotPanel panel in m_cardSlotPanels)
        {
            panel.Destory();
        }
        m_cardSlotPanels.Clear();
        GameUtil.DestoryAllChildren(m_CardGroup, null);
        for (int i = 0; i < GameUtil.getAccountDataModule().CardSlotInfos.Count; i++)
        {
            CardSlotInfo csinfo = GameUtil.getAccountDataModule().CardSlotInfos[i];
            CardSlotPanel cardSlotPanel = new CardSlotPanel();
            cardSlotPanel.Create(m_CardGroup, go, csinfo.CardSlotIndex, new RepeatViewItem.OnClick(OnCardItemClicked), csinfo);
            if (i == 1)
            {
                cardSlotPanel.SetButtonPos();
            }
            m_cardSlotPanels.Add(cardSlotPanel);
        }
    }

    /// <summary>
    /// Handles a click on a slot panel, where index is the slot's CardSlotIndex and must match an
    /// entry in the account's CardSlotInfos. An empty slot shows a "select a card" prompt. A filled
    /// slot opens a message box with OnButtonCancelUseCard as its callback, which then clears the
    /// slot stored in curCardSlotInfo.
    /// </summary>
    public void OnCardItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanpaikan", false);

        if (data is Card)
        {
            m_clickedCard = (Card)data;
        }
        curCardSlotInfo = GameUtil.getAccountDataModule().CardSlotInfos.Find(p => p.CardSlotIndex == index);
        CardSlot_CardSlot cardSlot = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(curCardSlotInfo.CardSlotTemplateId);

        // Slot index 1 is checked against the left flag and index 2 against the right flag; any
        // other index shows nothing.
        if (curCardSlotInfo.CardSlotIndex == 1)
        {
            if (IsSlotLeftEmpty)
            {
                GameUtil.showPromptForSystemMessage(GameLocalString.GetString("SelectCardYouWant"), false);
            }
            else if (!IsSlotLeftEmpty)
            {
                StringTF stringTF = GameLocalString.getStringTF("CancelDefaultAppearance");
                GameUtil.showMessageBox(stringTF, AskMessegeType.Normal, MessageBlockType.NoBlock, 0, 0, OnButtonCancelUseCard, null, true, null, true);
            }
        }

        if (curCardSlotInfo.CardSlotIndex == 2)
        {
            if (IsSlotRightEmpty)
            {
                GameUtil.showPromptForSystemMessage(GameLocalString.GetString("SelectCardYouWant"), false);
            }
            else if (!IsSlotRightEmpty)
            {
                StringTF stringTF = GameLocalString.getStringTF("CancelDefaultAppearance");
                GameUtil.showMessageBox(stringTF, AskMessegeType.Normal, MessageBlockType.NoBlock, 0, 0, OnButtonCancelUseCard, null, true, null, true);
            }
        }
        Refresh();
    }

    //销毁本界面内容
    public override void ClearAll()
    {
        foreach (CardInHandPanel rep in m_cardItemList)
        {
            rep.Destory();
        }
        m_cardItemList.Clear();
    }

    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // At page 1 the decrement is undone and no refresh happens; otherwise the previous page is
        // drawn.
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

    public void onButtonNext()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // On the last page the increment is undone without a refresh.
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

    //综合专属牌（手牌中的）的数量来决定最大页数
    private void CalucateMaxPage(int cardCount)
    {
        // Example: 13 templates give 13 / 6 ≈ 2.17, rounded up to 3 pages; a count of 0 would give
        // 0, which is then raised to 1.
        m_maxPage = (int)Math.Ceiling((float)cardCount / (float)MAX_CARD_PER_PAGE);
        if (m_maxPage < 1)
        {
            m_maxPage = 1;
        }
    }

    //双击手牌中专属牌触发
    public void onCardItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanpaikan", false);
        // Shows the close mask before handing the card to the detail view; the select-slot
        // handlers and OnClickCloseMask hide it again.
        m_CloseMask.SetActive(true);
        LogUtil.Info("click CardInHandPanel. index = " + index);
        m_clickedCard = (Card)data;
        // Enables setting the private card in the detail view and passes it the slot info from
        // SetShowPrivateCard, then announces the clicked template id through the
        // ShowPrivateCardInfoPanel event.
        Singleton<ViewModuleManager>.getSingleton().getViewModule<CardDetailPanelViewModule>(ViewModuleName.CardDetailPanelViewModule).SetCanSetUsePrivateCard(true);

        Singleton<ViewModuleManager>.getSingleton().getViewModule<CardDetailPanelViewModule>(ViewModuleName.CardDetailPanelViewModule).SetCardSlotInfo(m_cardSlotInfo);
        GameUtil.DispatchEvent((int)LocalEventType.LocalEventType_ShowPrivateCardInfoPanel, m_clickedCard.TemplateId);
        Refresh();
    }

    public void TurnToShop()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // Closes this panel first, then asks for the buy window with argument 3.
        CloseThisViewModule();
        GameUtil.DispatchEvent((int)LocalEventType.LocalEventType_OpenBuyWindow, 3);
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
    }

    public void SetShowPrivateCard(CardSlotInfo cardSlotInfo)
    {
        m_cardSlotInfo = cardSlotInfo;
    }

    /// <summary>
    /// Puts the chosen card into slot 1, checked against the first CardSlotInfos entry. If the
    /// card's grade is at most the slot's grade, a CWUsePrivateCard for slot 1 is built. Its
    /// template id comes from the detail view, not from m_clickedCard. It is posted only when the
    /// detail view's m_IsSetPrivateCardOrNot is true. Example: a grade 3 card with a grade 2 slot
    /// instead shows the PromptUpGradeSlot message with the card's grade name. The close mask is
    /// hidden on every path.
    /// </summary>
    public void OnClickCard1SendMessage()
    {
        CardSlot_CardSlot cardSlot = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(GameUtil.getAccountDataModule().CardSlotInfos[0].CardSlotTemplateId);
        if (m_clickedCard.OriginalTemplate.Grade <= cardSlot.Grade)
        {
            CWUsePrivateCard cWUsePrivateCard = new CWUsePrivateCard();
            cWUsePrivateCard.userId = GameUtil.getAccountDataModule().UserId;
            cWUsePrivateCard.cardSlotIndex = 1;
            cWUsePrivateCard.cardTemplateId = CardDetailPanelViewModule.m_Instance.m_TemplateId;

            bool Condition = CardDetailPanelViewModule.m_Instance.m_IsSetPrivateCardOrNot;
            if (Condition)
            {
                GameUtil.PlaySound("UI/sheweimoren", false);
                GameUtil.PostMessage(NetChannel.Hall, cWUsePrivateCard);
                m_CloseMask.SetActive(false);
                Refresh();
            }
            else
            {
                m_CloseMask.SetActive(false);
                Refresh();
            }
        }
        else
        {
            StringTF stringTF = GameLocalString.getStringTF("PromptUpGradeSlot", new string[] { m_clickedCard.OriginalTemplate.GradeName });
            GameUtil.showMessageBox(stringTF, AskMessegeType.OnlyKnew, MessageBlockType.NoBlock, 0, 0, null, null, true, null, true);
            m_Instance.m_CloseMask.SetActive(false);
            Refresh();
        }

    }


    /// <summary>
    /// Same flow as OnClickCard1SendMessage, but for the second CardSlotInfos entry and slot index
    /// 2.
    /// </summary>
    public void OnClickCard2SendMessage()
    {
        CardSlot_CardSlot cardSlot = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(GameUtil.getAccountDataModule().CardSlotInfos[1].CardSlotTemplateId);
        if (m_clickedCard.OriginalTemplate.Grade <= cardSlot.Grade)
        {
            CWUsePrivateCard cWUsePrivateCard = new CWUsePrivateCard();
            cWUsePrivateCard.userId = GameUtil.getAccountDataModule().UserId;
            cWUsePrivateCard.cardSlotIndex = 2;
            cWUsePrivateCard.cardTemplateId = CardDetailPanelViewModule.m_Instance.m_TemplateId;
            bool Condition = CardDetailPanelViewModule.m_Instance.m_IsSetPrivateCardOrNot;
            if (Condition)
            {
                GameUtil.PlaySound("UI/sheweimoren", false);
                GameUtil.PostMessage(NetChannel.Hall, cWUsePrivateCard);
                m_CloseMask.SetActive(false);
                Refresh();
            }
            else
            {
                m_CloseMask.SetActive(false);
                Refresh();
            }
        }
        else
        {
            StringTF stringTF = GameLocalString.getStringTF("PromptUpGradeSlot", new string[] { m_clickedCard.OriginalTemplate.GradeName });
            GameUtil.showMessageBox(stringTF, AskMessegeType.OnlyKnew, MessageBlockType.NoBlock, 0, 0, null, null, true, null, true);
            m_Instance.m_CloseMask.SetActive(false);
            Refresh();
        }
    }
    public void OnButtonCancelUseCard(ConfirmDelegateData userData, object data)
    {
        CWUsePrivateCard cWUsePrivateCard = new CWUsePrivateCard();
        cWUsePrivateCard.userId = GameUtil.getAccountDataModule().UserId;
        cWUsePrivateCard.cardSlotIndex = curCardSlotInfo.CardSlotIndex;
        // A template id of -1 is what this message sends to clear the card from curCardSlotInfo's
        // slot.
        cWUsePrivateCard.cardTemplateId = -1;
        GameUtil.PostMessage(NetChannel.Hall, cWUsePrivateCard);
        Refresh();
    }


    public void OnClickCloseMask()
    {
        m_CloseMask.SetActive(false);
    }
    public void OnClickShowExplanation()
    {
        // Both explanation buttons send the "CardSlotExplanation" key, while the how-to-set button
        // sends "PrivateCardExplanation".
        GameUtil.DispatchEvent((int)GameLogicEventType.GameLogicEventType_ShowOrHideSomeExplanation, "CardSlotExplanation");
    }
    public void OnClickShowHowToSet()
    {
        GameUtil.DispatchEvent((int)GameLogicEventType.GameLogicEventType_ShowOrHideSomeExplanation, "PrivateCardExplanation");
    }
    private void closeLeftSlotEffectPanel()
    {
        UIEffectManager.GetUIEffect("PG_LeftSlotUIEffect").SetActive(false);
    }

    /// <summary>
    /// Restarts the left upgrade effect and plays its sound, then hides the effect after 1 second.
    /// Invoke finds the method by its string name, so renaming closeLeftSlotEffectPanel breaks this
    /// call.
    /// </summary>
    private void showLeftSlotEffect()
    {
        UIEffectManager.GetUIEffect("PG_LeftSlotUIEffect").SetActive(true);
        UIEffectManager.GetUIEffect("PG_LeftSlotUIEffect").RestartEffect();
        GameUtil.PlaySound("UI/shengzuan1", false);
        Invoke("closeLeftSlotEffectPanel", 1.0f);
    }

    private void closeRightSlotEffectPanel()
    {
        UIEffectManager.GetUIEffect("PG_RightSlotUIEffect").SetActive(false);
    }

    /// <summary>
    /// Right-side counterpart of showLeftSlotEffect, closed after 1 second by the name-based
    /// Invoke.
    /// </summary>
    private void showRightSlotEffect()
    {
        UIEffectManager.GetUIEffect("PG_RightSlotUIEffect").SetActive(true);
        UIEffectManager.GetUIEffect("PG_RightSlotUIEffect").RestartEffect();
        GameUtil.PlaySound("UI/shengzuan1", false);
        Invoke("closeRightSlotEffectPanel", 1.0f);
    }
}

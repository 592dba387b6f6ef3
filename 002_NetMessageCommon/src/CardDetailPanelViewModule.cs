/*
 * Shows a full-size detail panel for one card and, depending on where it was opened from, offers
 * equip, unequip or shop-purchase buttons. Game events pick the card by template or transfer id
 * and open the module. OnRefresh then loads the card art, chooses which buttons to show from
 * account data and the context flags, and rebuilds the combo-name, star and buy-button children.
 * The context flags are set through the public setters before opening and are reset in OnClose, so
 * each opener must set them again. Equip and unequip clicks post a CWUsePrivateCard request on the
 * Hall channel and then close the panel.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using UnityEngine;
using ClientServiceUtility;
using ViewModules.ViewCommon;
using NetMessageCommon;
using UIExtend;
using LocalModels;
using LocalModels.Bean;
using UnityEngine.UI;
using GameService.ClientServerCommon.TemplateUtil;

/// <summary>
/// 卡牌详情界面。
/// </summary>
public class CardDetailPanelViewModule : ViewModule
{
    /// <summary>
    /// Card being shown. It is replaced with a fresh Card whose only assigned field is TemplateId;
    /// OnRefresh and the slot handlers read Template and OriginalTemplate through it.
    /// </summary>
    protected GameLogic.Card m_card;

    /// <summary>
    /// Built in OnRefresh as the frame's texture path, a colon, then the card's detail resource
    /// name.
    /// </summary>
    protected string m_cardDetailResPath;
    protected GameObject m_CardObj;
    /// <summary>
    /// Holds a sprite instantiated in OnRefresh; OnClose destroys that copy and nulls this field.
    /// </summary>
    protected Image m_imageCardFront;

    /// <summary>
    /// Set in OnCreate and cleared in OnClose; OnButtonNameButtonClick fires its Animator's "Show"
    /// trigger.
    /// </summary>
    GameObject m_panelRoot;

    /// <summary>
    /// Visibility of both slot buttons is decided in OnRefresh from ownership, slot occupancy and
    /// m_canSetUsePrivateCard.
    /// </summary>
    private GameObject m_CancelUseCardBtn;
    private GameObject m_SetUseCardBtn;

    private GameObject m_ownPrivateCardImage;

    /// <summary>
    /// 卡牌牌姓名格子父节点
    /// </summary>
    private GameObject m_comboGroupPanel;
    /// <summary>
    /// 星级格子父节点
    /// </summary>
    private GameObject m_gradePanel;

    /// <summary>
    /// 按钮格子父节点
    /// </summary>
    private GameObject m_objBuyButtonsAnchor = null;

    /// <summary>
    /// 卡牌二连击标签的父节点
    /// </summary>
    private GameObject m_PartnerPanel;

    /// <summary>
    /// 是否能装备其他卡牌
    /// </summary>
    private bool m_canSetUsePrivateCard = false;

    /// <summary>
    /// 是否显示已装备的私有卡牌
    /// </summary>
    private bool m_showOwnPrivateCardFlag = false;

    /// <summary>
    /// 卡牌信息中的卡槽卡牌列表命令
    /// </summary>
    private NetMessageCommon.CardSlotInfo m_cardSlotInfo = null;

    /// <summary>
    /// 标示是否点击是否装备成功按钮
    /// </summary>
    public bool m_IsSetPrivateCardOrNot = false;

    /// <summary>
    /// 是否不能购买
    /// </summary>
    private bool m_cannotBuy = false;

    /// <summary>
    /// Static handle assigned in Start; other panels can reach this module and its public fields
    /// through it.
    /// </summary>
    public static CardDetailPanelViewModule m_Instance;
    /// <summary>
    /// Copied from m_card in onButtonSetUseCard and sent as the card id in equip requests.
    /// </summary>
    public int m_TemplateId;
    /// <summary>
    /// IntInvalid means the panel was not opened from a shop shelf, so CalucateShopData builds no
    /// prices and OnRefresh hides the buy anchor.
    /// </summary>
    protected int m_fromShopShelfId = ConstantUtil.IntInvalid;
    /// <summary>
    /// One entry per price attribute of the shelf's sale package;
    /// RefreshPlayerAttributeItemBuyButton creates one button per entry, in this order.
    /// </summary>
    private List<PlayerAttributeKeyValue> m_playerAttributeKeyValues = new List<PlayerAttributeKeyValue>();

    private List<PlayerAttributeItemBuyButton> m_playerAttributeItemBuyButtons = new List<PlayerAttributeItemBuyButton>();

    /// <summary>
    /// Opens the module and then refreshes it with the flags currently set.
    /// </summary>
    protected void showPrompt()
    {
        OpenThisViewModule();
        Refresh();
    }

    void Start()
    {
        m_Instance = this;
    }

    void Update()
    {
    }

    #region Override
    /// <summary>
    /// Every lookup below uses the dictionary indexer, so a prefab missing any of these named
    /// children throws KeyNotFoundException here.
    /// </summary>
    public override GameObject OnCreate()
    {
        GameObject panelPrefab = UnityEngine.Object.Instantiate(ResourcesManager.Load("UI/CardDetailPanel", typeof(UnityEngine.GameObject))) as UnityEngine.GameObject;
        Dictionary<string, GameObject> subPanels = ViewTools.collectAllGameObjects(panelPrefab);
		
        m_imageCardFront = subPanels["PG_FrontImage"].GetComponent<Image>();
        m_CardObj = subPanels["PG_FrontImage"];
        
        m_CancelUseCardBtn = subPanels["PG_CancelUseCard"];
        m_SetUseCardBtn = subPanels["PG_SetlUseCard"];


        m_ownPrivateCardImage = subPanels["PG_OwnPrivateCardImage"];

        m_comboGroupPanel = subPanels["PG_ComboGroupPanel"];
        m_gradePanel = subPanels["PG_GradePanel"];

        m_objBuyButtonsAnchor = subPanels["PG_BuyButtonsAnchor"];

        m_PartnerPanel = subPanels["PG_PartnerPanel"];

        ViewTools.subscribeButtonEvent(subPanels["PG_Mask"], OnMaskButtonClick);
        ViewTools.subscribeButtonEvent(m_SetUseCardBtn, onButtonSetUseCard);
        ViewTools.subscribeButtonEvent(m_CancelUseCardBtn, onButtonCancelUseCard);

        // Must follow the m_CardObj assignment, because the registration reads the Animation
        // component on that object.
        registFadeOutAnimEvent();

        m_panelRoot = panelPrefab;

        return panelPrefab;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    /// <summary>
    /// Runs as the animation event at the end of "CardFadeout", so the fade finishes before the
    /// module closes.
    /// </summary>
    private void closeAndDestroyCardResource()
    {
        CloseThisViewModule();
    }

    private void registFadeOutAnimEvent()
    {
        AnimationClip fadeOutClip = m_CardObj.GetComponent<UnityEngine.Animation>().GetClip("CardFadeout");
        // The event time is the clip length, so the callback fires on the clip's last frame.
        AnimationUtil.registAnimationEvent(m_CardObj, "CardFadeout", closeAndDestroyCardResource, fadeOutClip.length);
    }

    /// <summary>
    /// Resets every context flag to its default, so a later open without calling the setters shows
    /// no equip or buy options.
    /// </summary>
    public override void OnClose()
    {
        m_canSetUsePrivateCard = false;
        m_showOwnPrivateCardFlag = false;
        m_fromShopShelfId = ConstantUtil.IntInvalid;
        m_cannotBuy = false;
        m_cardSlotInfo = null;

        m_panelRoot = null;

        if (m_imageCardFront != null && m_imageCardFront.sprite != null)
        {
            // OnRefresh instantiates a new sprite on each refresh, so the copy is destroyed here;
            // the asset loaded through ResourcesManager is left alone, and Unity is then asked to
            // unload unreferenced assets.
            UnityEngine.Object.Destroy(m_imageCardFront.sprite);
            m_imageCardFront.sprite = null;

            Resources.UnloadUnusedAssets();
        }

        m_imageCardFront = null;
        m_ownPrivateCardImage = null;
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.CardDetailPanelViewModule;
    }

    /// <summary>
    /// Each event subscribed here is handled in OnHandleEvent.
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventTypeId.UI_EVENT_DISPLAY_IN_CARDSLOT_DETAIL, this);
        eventSystem.subscribeEvent(EventTypeId.UI_EVENT_DISPLAY_CARD_DETAIL_IN_SHOP, this);
        eventSystem.subscribeEvent(EventTypeId.UI_EVENT_LEAVE_CARD_DETAIL_IN_SHOP, this);
        eventSystem.subscribeEvent(EventTypeId.UI_EVENT_REFRESH_CURRENCY, this);
        eventSystem.subscribeEvent(EventTypeId.DATA_EVENT_ACCOUNT_DATA_CHANGE, this);
        eventSystem.subscribeEvent(EventTypeId.UI_EVENT_CLOSE_HURST_CHAT, this);

    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            // Event data is a card transfer id. It is resolved to a template id, and the panel
            // opens only when that id is not -1 and the player's own card of that template is not
            // at BattleFieldAttacker.
            case EventTypeId.UI_EVENT_DISPLAY_IN_CARDSLOT_DETAIL:
                m_card = new GameLogic.Card();
                int cardTransfer = (int)eventObject.m_eventData;
                CardAvatarAsset cardAvatarAsset = GameUtil.GetGameTableInScene().FindCardAvatarAssetByCardTransferId(cardTransfer);
                if (cardAvatarAsset != null)
                {
                    m_card.TemplateId = cardAvatarAsset.CardInfo.cardTemplateId;
                    if (m_card.TemplateId != -1
                        && !GameUtil.getGameDataModule().getSelf().checkCardIsInPosition(CardPositionType.BattleFieldAttacker, m_card.TemplateId))
                    {
                        OpenThisViewModule();
                    }
                }
                else
                {
                    // -1 marks an unknown transfer id; the module is not opened in this case.
                    m_card.TemplateId = -1;
                }
                
                break;
            // Event data is the template id itself; the module opens with no further checks.
            case EventTypeId.UI_EVENT_DISPLAY_CARD_DETAIL_IN_SHOP:
                m_card = new GameLogic.Card();
                m_card.TemplateId = (int)eventObject.m_eventData;
                OpenThisViewModule();
                break;
            case EventTypeId.UI_EVENT_LEAVE_CARD_DETAIL_IN_SHOP:
                // Closing is left to the animation event registered in OnCreate, which calls
                // closeAndDestroyCardResource when the clip ends.
                m_CardObj.GetComponent<UnityEngine.Animation>().Play("CardFadeout");
                break;
            case EventTypeId.UI_EVENT_CLOSE_HURST_CHAT:
                CloseThisViewModule();
                break;
            case EventTypeId.UI_EVENT_REFRESH_CURRENCY:
            // Currency or account changes can alter ownership and slot occupancy, so the buttons
            // are recomputed.
            case EventTypeId.DATA_EVENT_ACCOUNT_DATA_CHANGE:
                Refresh();
                break;
        }
    }

    public override void OnRefresh()
    {
        //设置卡牌大图
        //由于卡牌大图显示时也需要获得大图对应的路径, 所以需要使用两个resources管理器
        //先用TPFrameInfo文件获得assetsName, 然后使用TPFrameManager根据assets名获得(state的)tpFrameInfo文件

  
        TPFrameInfo tpFrameInfoTemp = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardDetailInUI, m_card.Template.CardDetailInHandFaceResPathForUI.ToString());
            m_cardDetailResPath = tpFrameInfoTemp.texturePath + ":" + m_card.Template.CardDetailInHandFaceResPathForUI;
            Sprite cardDetailInSprite = (UnityEngine.Sprite)(ResourcesManager.Load(m_cardDetailResPath, typeof(UnityEngine.Sprite)));
            // A copy is instantiated so OnClose can destroy it without destroying the loaded
            // source sprite.
            m_imageCardFront.sprite = UnityEngine.Object.Instantiate<UnityEngine.Sprite>(cardDetailInSprite);

            m_CardObj.SetActive(true);
            // Restores full alpha and replays the pop-up, undoing any state left by an earlier
            // fade-out.
            m_CardObj.GetComponent<AffectChildrenGameObject>().m_alpha = 1.0f;
            m_CardObj.GetComponent<UnityEngine.Animation>().Play("CardPopUp");
        AccountDataModule accountDataModule = GameUtil.getAccountDataModule();

        // Private card that is owned and not slotted: set button follows m_canSetUsePrivateCard.
        // Owned and slotted: cancel button follows that flag. Owned but not matched: neither
        // button. Unowned: buy anchor only when opened from a shelf. Non-private: everything
        // hidden.
        if (m_card.Template.PrivateCard == true)
        {
            if (accountDataModule.IsOwnPrivateCard(m_card.TemplateId) == true)
            {
                CardSlotInfo cardSlot = GameUtil.getAccountDataModule().IsOccupiedByCardSlot(m_card.TemplateId);
                if (cardSlot == null)
                {
                    m_CancelUseCardBtn.SetActive(false);
                    m_SetUseCardBtn.SetActive(m_canSetUsePrivateCard);
                }
                else if (cardSlot.CardTemplateIdInSlot == m_card.TemplateId)
                {
                    m_CancelUseCardBtn.SetActive(m_canSetUsePrivateCard);
                    m_SetUseCardBtn.SetActive(false);
                }
                else
                {
                    m_CancelUseCardBtn.SetActive(false);
                    m_SetUseCardBtn.SetActive(false);
                }

                m_objBuyButtonsAnchor.SetActive(false);

                m_ownPrivateCardImage.SetActive(m_showOwnPrivateCardFlag);
            }
            else
            {
                m_objBuyButtonsAnchor.SetActive(m_fromShopShelfId != ConstantUtil.IntInvalid);

                m_CancelUseCardBtn.SetActive(false);
                m_SetUseCardBtn.SetActive(false);
                m_ownPrivateCardImage.SetActive(false);
            }
        }
        else
        {
            m_objBuyButtonsAnchor.SetActive(false);

            m_CancelUseCardBtn.SetActive(false);
            m_SetUseCardBtn.SetActive(false);
            m_ownPrivateCardImage.SetActive(false);
        }

        // The partner panel is switched on only while the shop view is open.
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.ShopViewModule) == true)
        {
            m_PartnerPanel.SetActive(true);
        }

        // Each of these first destroys its container's children, so repeated refreshes do not
        // stack items.
        RefreshComboCardNames();
        RefreshGradePanel();
        RefreshPlayerAttributeItemBuyButton();
    }

    //创建购买按钮
    void RefreshPlayerAttributeItemBuyButton()
    {
        GameUtil.DestoryAllChildren(m_objBuyButtonsAnchor, null);
        m_playerAttributeItemBuyButtons.Clear();

        // Runs after the old buttons are cleared, so a cannot-buy panel ends with an empty anchor.
        if(m_cannotBuy)
        {
            return;
        }

        CalucateShopData();

        for (int i = 0; i < m_playerAttributeKeyValues.Count; i++)
        {
            PlayerAttributeKeyValue playerAttributeKeyValue = m_playerAttributeKeyValues[i]; 
            PlayerAttributeItemBuyButton buyButton = new PlayerAttributeItemBuyButton();
            GameObject playerAttributeItemBuyButtonPrefab = ResourcesManager.Load("UI/Component/PlayerAttributeItemBuyButton", typeof(GameObject)) as GameObject;
            // i is the button's position in m_playerAttributeKeyValues and comes back to
            // OnBuyButtonClick as its index.
            buyButton.Create(m_objBuyButtonsAnchor, playerAttributeItemBuyButtonPrefab, i, OnBuyButtonClick, playerAttributeKeyValue);
            buyButton.SetButtonClick(OnBuyButtonClick);
            m_playerAttributeItemBuyButtons.Add(buyButton);
        }
    }

    void RefreshComboCardNames()
    {
        GameUtil.DestoryAllChildren(m_comboGroupPanel, null);

        UnityEngine.Object cardNameItemPrefab = ResourcesManager.Load("UI/Component/CardNameItem", typeof(GameObject));

        // Zero entries are skipped, but i still advances, so {101, 0, 205} creates two items with
        // indices 0 and 2.
        for (int i = 0; i < this.m_card.OriginalTemplate.ComboCards.Length; i++)
        {
            int comboCardTemplateId = this.m_card.OriginalTemplate.ComboCards[i];
            if (comboCardTemplateId == 0)
            {
                continue;
            }
            GameLogic.Card comboCard = new GameLogic.Card();
            comboCard.TemplateId = comboCardTemplateId;
            CardNameItem cni = new CardNameItem();
            // The combo template id is passed as the item's data; OnButtonNameButtonClick casts it
            // back to int.
            cni.Create(m_comboGroupPanel, cardNameItemPrefab, i, null, comboCardTemplateId);
            cni.SetData(comboCardTemplateId);
            cni.SetButtonClick(OnButtonNameButtonClick);
        }
    }


    void RefreshGradePanel()
    {
        GameUtil.DestoryAllChildren(m_gradePanel, null);

        UnityEngine.Object starPrefab = ResourcesManager.Load("UI/Component/Star", typeof(GameObject));

        // One star per grade point: Grade 3 gives three stars, and 0 or less gives none.
        for (int i = 0; i < this.m_card.OriginalTemplate.Grade; i++)
        {
            GameObject starImage = (GameObject)GameObject.Instantiate(starPrefab);
            starImage.transform.SetParent(m_gradePanel.transform, false);
        }
    }

    public override void ClearAll()
    {

    }

    #endregion

    #region UI Events
    public void OnMaskButtonClick()
    {
        // Clears the equip flag and hides the info panel's close mask, if that panel is open,
        // before closing.
        m_IsSetPrivateCardOrNot = false;
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.PrivateCardInfoPanel))
        {
            PrivateCardInfoPanel.m_Instance.m_CloseMask.SetActive(false);
        }
        CloseThisViewModule();
    }

    /// <summary>
    /// 点击取消装备按钮
    /// </summary>
    public void onButtonCancelUseCard()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        CWUsePrivateCard request = new CWUsePrivateCard();
        request.userId = GameUtil.getAccountDataModule().UserId;

        // Slot indices are 1-based: 1 is the left slot (CardSlotInfos[0]) and 2 the right
        // (CardSlotInfos[1]). If the right slot is empty, the equipped card can only be in the
        // left one.
        if (PrivateCardInfoPanel.m_Instance.IsSlotRightEmpty == true )
        {
            request.cardSlotIndex = 1;
        }
        else if (PrivateCardInfoPanel.m_Instance.IsSlotLeftEmpty == true)
        {
            request.cardSlotIndex = 2;
        }
        else
        {
            // This branch runs only when both slots are occupied: the slot holding this card is
            // emptied.
            if (m_card.TemplateId == GameUtil.getAccountDataModule().CardSlotInfos[0].CardTemplateIdInSlot)
            {
                request.cardSlotIndex = 1;
            }
            else
            {
                request.cardSlotIndex = 2;
            }
        }
        // A template id of -1 tells the server to empty the chosen slot.
        request.cardTemplateId = -1;
        GameUtil.PostMessage(NetChannel.Hall, request);

        // Refresh runs before close with whatever account data is already held; the server's reply
        // is not awaited.
        PrivateCardInfoPanel.m_Instance.m_CloseMask.SetActive(false);
        Refresh();
        CloseThisViewModule();
    }

    /// <summary>
    /// 点击装备按钮
    /// </summary>
    public void onButtonSetUseCard()
    {
        GameUtil.PlaySound("UI/U02_anniu");

        // Public so other code can read the result through m_Instance.
        m_IsSetPrivateCardOrNot = true;
        m_TemplateId = m_card.TemplateId;
        // The left slot is tried first; a card fits when its grade is at most the slot's grade.
        // Card grade 3 with left grade 2 falls through to the right slot, and a right grade of 4
        // sends it to index 2.
        if (PrivateCardInfoPanel.m_Instance.IsSlotLeftEmpty == true)
        {
            CardSlot_CardSlot cardSlotTemplate = LocalModels.LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(GameUtil.getAccountDataModule().CardSlotInfos[0].CardSlotTemplateId);
            int slotGrade = cardSlotTemplate.Grade;
            int cardGrade = m_card.OriginalTemplate.Grade;
            if (cardGrade <= slotGrade)
            {
                CWUsePrivateCard request = new CWUsePrivateCard();
                request.userId = GameUtil.getAccountDataModule().UserId;
                request.cardSlotIndex = 1;
                request.cardTemplateId = m_TemplateId;
                GameUtil.PostMessage(NetChannel.Hall, request);

                PrivateCardInfoPanel.m_Instance.m_CloseMask.SetActive(false);
                Refresh();
                // Invoke looks the method up by name, so renaming PlaySoundAfterOneSecond breaks
                // this call.
                Invoke("PlaySoundAfterOneSecond", 0.5f);
            }
            else
            {
                // When the left slot is empty but too low and the right slot is occupied, no
                // request or message is produced and the panel just closes.
                if (PrivateCardInfoPanel.m_Instance.IsSlotRightEmpty == true)
                {
                    cardSlotTemplate = LocalModels.LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(GameUtil.getAccountDataModule().CardSlotInfos[1].CardSlotTemplateId);
                    slotGrade = cardSlotTemplate.Grade;
                    cardGrade = m_card.OriginalTemplate.Grade;
                    if (cardGrade <= slotGrade)
                    {
                        CWUsePrivateCard request = new CWUsePrivateCard();
                        request.userId = GameUtil.getAccountDataModule().UserId;
                        request.cardSlotIndex = 2;
                        request.cardTemplateId = m_TemplateId;
                        GameUtil.PostMessage(NetChannel.Hall, request);

                        PrivateCardInfoPanel.m_Instance.m_CloseMask.SetActive(false);
                        Refresh();
                        Invoke("PlaySoundAfterOneSecond", 0.5f);
                    }
                    else
                    {
                        StringTF message = GameLocalString.getStringTF("PromptUpGradeSlot", m_card.OriginalTemplate.GradeName);
                        GameUtil.showMessageBox(message, AskMessegeType.OnlyKnew);

                        PrivateCardInfoPanel.m_Instance.m_CloseMask.SetActive(false);
                        Refresh();
                    }
                }
            }
        }
        else if (PrivateCardInfoPanel.m_Instance.IsSlotRightEmpty == true) 
        {
            CardSlot_CardSlot cardSlotRightTemplate = LocalModels.LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(GameUtil.getAccountDataModule().CardSlotInfos[1].CardSlotTemplateId);
            int slotRightGrade = cardSlotRightTemplate.Grade;
            CardSlot_CardSlot cardSlotLeftTemplate = LocalModels.LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(GameUtil.getAccountDataModule().CardSlotInfos[0].CardSlotTemplateId);
            int slotLeftGrade = cardSlotLeftTemplate.Grade;
            int cardGrade = m_card.OriginalTemplate.Grade;
            if (cardGrade <= slotRightGrade)
            {
                CWUsePrivateCard request = new CWUsePrivateCard();
                request.userId = GameUtil.getAccountDataModule().UserId;
                request.cardSlotIndex = 2;
                request.cardTemplateId = m_TemplateId;
                GameUtil.PostMessage(NetChannel.Hall, request);

                PrivateCardInfoPanel.m_Instance.m_CloseMask.SetActive(false);
                Refresh();
                Invoke("PlaySoundAfterOneSecond", 0.5f);
            }
            else if (cardGrade <= slotLeftGrade)
            {
                StringTF message = GameLocalString.getStringTF("PromptAdjustmentSlot");
                GameUtil.showMessageBox(message, AskMessegeType.OnlyKnew);

                PrivateCardInfoPanel.m_Instance.m_CloseMask.SetActive(false);
                Refresh();
            }
            else
            {
                StringTF message = GameLocalString.getStringTF("PromptUpGradeSlot", m_card.OriginalTemplate.GradeName);
                GameUtil.showMessageBox(message, AskMessegeType.OnlyKnew);

                PrivateCardInfoPanel.m_Instance.m_CloseMask.SetActive(false);
                Refresh();
            }
        }
        // Reached on every path, including when both slots are occupied and nothing was sent.
        CloseThisViewModule();
    }

    /// <summary>
    /// 装备界面音效
    /// </summary>
    private void PlaySoundAfterOneSecond()
    {
        GameUtil.PlaySound("UI/sheweimoren");
    }

    /// <summary>
    /// Scans sale packages of the given shop type for a private-card item whose first effect
    /// parameter equals the card id. It returns the first shelf that sells that package, or null
    /// when none matches.
    /// </summary>
    public Shop_Shelf FindShopShelfIdByCardTemplateId(NetMessageCommon.ShopType shopType, int cardTemplateId)
    {
        var shopPackageList = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetAllElements().FindAll(p=>p.ShopType == (int)shopType);
                    
            foreach(var shopPackageTemplate in shopPackageList)
            {
                foreach(int itemId in shopPackageTemplate.ItemId)
                {
                    Item_Item itemTemplate = LocalModelManager.Instance.GetItem_ItemModelInstance().GetElementById(itemId);
                    if(itemTemplate.ItemType == (int)NetMessageCommon.ItemType.PrivateCardItemType && itemTemplate.EffectParams[0] == cardTemplateId)
                    {
                        Shop_Shelf shopShelfTemplate = LocalModelManager.Instance.GetShop_ShelfModelInstance().GetAllElements().Find(p=>p.SalePackageId == shopPackageTemplate.Id);
                        return shopShelfTemplate;
                    }
                }
            }
        return null;
    }

    /// <summary>
    /// 点击卡牌二连击按钮
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    public void OnButtonNameButtonClick(int index, object data)
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // This module subscribes to this event, and its handler replaces m_card with a card of the
        // clicked combo template.
        GameUtil.DispatchEvent(EventTypeId.UI_EVENT_DISPLAY_CARD_DETAIL_IN_SHOP, data);

        // Re-applies the current context through the setters, so the combo card is shown with the
        // same equip and buy options.
        SetCanSetUsePrivateCard(m_canSetUsePrivateCard);
        SetCardSlotInfo(m_cardSlotInfo);
        SetCannotBuy(this.m_cannotBuy);
        SetShowOwnPrivateCardFlag(this.m_showOwnPrivateCardFlag);

        // Looks up a private-card-shop shelf for the combo card; with no match, the shelf id
        // becomes -1 and the buy anchor's visibility follows from that value.
        var shopper = ShopTemplateUtil.FindShopShelfIdByCardTemplateId(ShopType.PrivateCardShopType, (int)data);
        if (shopper == null)
        {
            LogUtil.Info("Card didn't exist in Shop. CardTemplateId = " + (int)data);
            SetFromShopShelfId(-1);
        }
        else
        {
            SetFromShopShelfId(shopper.Id);
        }
        Refresh();
        // Replays the panel's entry animation, since the module stays open while its content
        // changes.
        m_panelRoot.GetComponent<Animator>().SetTrigger("Show");
    }

    /// <summary>
    /// 点击了商店详细中的购买按钮
    /// 按钮具体功能和按钮顺序有关系，由于购买(体力|金币|属性|..)在不同的地方几乎要重写
    /// 不建议在这里编写功能
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    public void OnBuyButtonClick(int index, object data)
    {
        GameUtil.PlaySound("UI/U02_anniu");
        LogUtil.Info("OnBuyButtonClick" + index);
        // The shop data module gets the shelf id and the button's position and resolves the
        // purchase from them.
        GameUtil.getShopDataModule().WantToBuyBtnClicked(m_fromShopShelfId, index);
    }

    /// <summary>
    /// These setters must be called before opening, since OnClose resets every value they set.
    /// </summary>
    public void SetCanSetUsePrivateCard(bool canSetUsePrivateCard)
    {
        this.m_canSetUsePrivateCard = canSetUsePrivateCard;
    }

    public void SetCardSlotInfo(CardSlotInfo cardSlotInfo)
    {
        this.m_cardSlotInfo = cardSlotInfo;
    }

    public void SetCannotBuy(bool cannotBuy)
    {
        this.m_cannotBuy = cannotBuy;
    }

    public void SetShowOwnPrivateCardFlag(bool showOwnPrivateCardFlag)
    {
        this.m_showOwnPrivateCardFlag = showOwnPrivateCardFlag;
    }

    public void SetFromShopShelfId(int fromShopShelfId)
    {
        m_fromShopShelfId = fromShopShelfId;
    }

    /// <summary>
    /// 在商店打开详细界面的时候计算打开数据
    /// </summary>
    private void CalucateShopData()
    {
        m_playerAttributeKeyValues.Clear();
        // Not opened from a shelf: the list stays empty and no buy buttons are created.
        if (m_fromShopShelfId == ConstantUtil.IntInvalid)
        {
            return;
        }

        var shopShelfTemplate = LocalModelManager.Instance.GetShop_ShelfModelInstance().GetElementById(m_fromShopShelfId);
        var shopPackageTemplate = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shopShelfTemplate.SalePackageId);
        // Pairs the package's key list with its value list by position into one amount per
        // attribute key.
        Dictionary<PlayerAttributeKey, long> shopPackagePayAttributes = PlayerAttributeUtil.AssembleTwoIntListToPlayerAttributeKeyValues(shopPackageTemplate.PayPlayerAttributeKeys, shopPackageTemplate.PayPlayerAttributeValues);

            
        foreach (var kvp in shopPackagePayAttributes)
        {
            PlayerAttributeKeyValue attributeKeyValue = new PlayerAttributeKeyValue();
            attributeKeyValue.key = kvp.Key;
            attributeKeyValue.value = kvp.Value;
            this.m_playerAttributeKeyValues.Add(attributeKeyValue);
        }
    }
    #endregion
}

/*
 * Shows an in-game shop as a row of shop tabs and a grid of shelf entries from local config,
 * filtered to the selected shop and paged eight at a time. Events drive it: a request to open a
 * shop type sets the selected shop and page 1, then reopens the view, while item lists, buy
 * results and account syncs call Refresh. The rebuild in OnRefresh clears every tab and item
 * panel, recreates the tabs and applies one of two layouts copied from template objects. When
 * there are items to show, it then recreates the current page's panels and recomputes the tab
 * recommendation badges. Tapping an entry opens a card detail view or checks a tips image, and
 * buying goes through ShopDataModule.
 */
using UnityEngine;
using UnityEngine.UI;
using LocalModels;
using LocalModels.Bean;
using System.Collections.Generic;
using System;
using GameLogic;

class ShopViewModule : ViewModule
{
    /// <summary>
    /// Page size: OnRefresh shows filtered entries from (page - 1) * 8 up to, but not including,
    /// page * 8, and CalucateMaxPage divides by it.
    /// </summary>
    private readonly int MAX_CARD_PER_PAGE = 8;
    private GameObject m_TabBtnGroup = null;
    private List<ViewModules.ViewCommon.ShopTabButton> m_shopTabBtnList = new List<ViewModules.ViewCommon.ShopTabButton>();
    /// <summary>
    /// Shop whose entries are shown. It starts on the food shop and is changed by the open-shop
    /// event and by tab taps, both of which also reset m_curPage to 1.
    /// </summary>
    private NetMessageCommon.ShopType m_CurrentSelectShop = NetMessageCommon.ShopType.ShopTypeFood;
    private List<ViewModules.ViewCommon.ShopItemPanel> m_shopItemList = new List<ViewModules.ViewCommon.ShopItemPanel>();
    /// <summary>
    /// Last page number, recomputed by each rebuild that has items to show; onButtonNext clamps
    /// against the value from the latest rebuild.
    /// </summary>
    private int m_maxPage;
    /// <summary>
    /// One-based page index; page 1 starts at filtered index 0.
    /// </summary>
    private int m_curPage = 1;
    /// <summary>
    /// True only between OnOpen and OnClose; a successful purchase shows its prompt and redraws
    /// only while it is true.
    /// </summary>
    private bool isViewOpen = false;
    private GameObject m_ItemPanelGroup = null;
    private GameObject m_objNextButton = null;
    private GameObject m_objPreviousButton = null;
    private GameObject m_CardBackGround = null;
    /// <summary>
    /// m_Target and m_Target0 are layout templates whose RectTransform size and position are copied
    /// onto the scroll area and the item grid. m_Target gives the paged card layout and m_Target0
    /// the layout for every other shop.
    /// </summary>
    private GameObject m_Target = null;
    private GameObject m_Target0 = null;
    private GameObject m_Scrollbar = null;
    private GameObject m_MainBack = null;
    private GameObject m_GoldText = null;
    private GameObject m_FoodText = null;
    /// <summary>
    /// Fetched from GameUtil on each access rather than kept in a field.
    /// </summary>
    private ShopDataModule ShopDataModule
    {
        get { return GameUtil.getShopDataModule(); }
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.ShopViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventId.WC_REQUEST_OPEN_SHOP_TYPE, this);
        eventSystem.subscribeEvent((int)EventId.WC_SHOP_ITEMS, this);
        eventSystem.subscribeEvent((int)EventId.WC_BUY_ITEM, this);
        eventSystem.subscribeEvent((int)EventId.WC_SYNC_ACCOUNT, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)EventId.WC_REQUEST_OPEN_SHOP_TYPE:
                // The event data is the shop id as an int.
                int target = (int)eventObject.m_eventData;
                m_CurrentSelectShop = (NetMessageCommon.ShopType)target;
                m_curPage = 1;
                // If the shop view is already open, it is closed and pushed again so that OnOpen
                // runs once more with the new shop and page 1.
                if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.ShopViewModule))
                {
                    Singleton<ViewModuleManager>.getSingleton().CloseAndPopViewModule();
                    Singleton<ViewModuleManager>.getSingleton().OpenAndPushViewModule(ViewModuleName.ShopViewModule);
                }
                else
                {
                    Singleton<ViewModuleManager>.getSingleton().OpenAndPushViewModule(ViewModuleName.ShopViewModule);
                }
                break;
            case (int)EventId.WC_SHOP_ITEMS:
                // The message contents are not read here; the ids come from ShopDataModule, and
                // the view only redraws.
                NetMessageCommon.WCShopItems wcShopItems = eventObject.m_eventData as NetMessageCommon.WCShopItems;
                Refresh();
                break;
            case (int)EventId.WC_BUY_ITEM:
                NetMessageCommon.WCBuyItem wcBuyItem = eventObject.m_eventData as NetMessageCommon.WCBuyItem;
                // A failed purchase is reported even when the view is closed; a success is
                // announced and redrawn only while the view is open.
                if (wcBuyItem.success == false)
                {
                    GameUtil.showPromptForSystemMessage(wcBuyItem.failReason);
                }
                else
                {
                    if (isViewOpen)
                    {
                        GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.GetString("BuyItemSuccess"));
                        Refresh();
                    }
                }
                break;
            case (int)EventId.WC_SYNC_ACCOUNT:
                NetMessageCommon.WCSyncAccount wcSyncAccount = eventObject.m_eventData as NetMessageCommon.WCSyncAccount;
                Refresh();
                break;
        }

    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object preb = ResourcesManager.Load("UI/ShopPanel", typeof(GameObject));
        GameObject panelRoot = (GameObject)GameObject.Instantiate(preb);
        // Child objects are looked up by name, and a name missing from the prefab throws
        // KeyNotFoundException from the dictionary indexer.
        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(panelRoot);

        m_TabBtnGroup = allGameObjects["PG_TabBtnGroup"];

        //make itemGrid
        m_ItemPanelGroup = allGameObjects["PG_ItemGroup"];
        m_CardBackGround = allGameObjects["PG_CardBackGround"];
        m_Scrollbar = allGameObjects["PG_Scrollbar"];
        m_Target = allGameObjects["PG_Target"];
        m_Target0 = allGameObjects["PG_Target0"];
        m_MainBack = allGameObjects["PG_MainBack"];
        m_objPreviousButton = allGameObjects["PG_PreviousPage"];
        m_objNextButton = allGameObjects["PG_NextPage"];
        m_GoldText = allGameObjects["PG_GoldTextImage"];
        m_FoodText = allGameObjects["PG_FoodTextImage"];
        // Only the paging buttons are wired here; tab and item panels get their click handlers
        // when OnRefresh creates them.
        ViewTools.subscribeButtonEvent(m_objPreviousButton, onButtonPrevious);
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonNext);
        return panelRoot;
    }

    /// <summary>
    /// Builds one tab per shop id in NeedShowShopIds, in that order, passing the list position as
    /// index and the shop id as data. toggleTabSelectStatus and SetTabButtonRecommend later find
    /// tabs by that id.
    /// </summary>
    void makeTabButton()
    {
        List<Shop_Shop> lShopsConfig = new List<Shop_Shop>();
        foreach (int Id in ShopDataModule.NeedShowShopIds)
        {
            lShopsConfig.Add(LocalModelManager.Instance.GetShop_ShopModelInstance().GetElementById(Id));
        }

        // The prefab is loaded once and shared by every tab.
        UnityEngine.Object preb = ResourcesManager.Load("UI/Component/ShopTabBtn", typeof(GameObject));
        for (int i = 0; i < lShopsConfig.Count; i++)
        {
            ViewModules.ViewCommon.ShopTabButton tabBtn = new ViewModules.ViewCommon.ShopTabButton();
            tabBtn.Create(m_TabBtnGroup, preb, i, this.onTabBtnClicked, lShopsConfig[i].Id);
            m_shopTabBtnList.Add(tabBtn);
        }
    }

    public override void OnOpen()
    {
        // Refresh runs before isViewOpen is set, so the first draw uses whatever shop data is
        // already cached.
        Refresh();
        isViewOpen = true;
        // A visitor account gets a notification prompting account binding, the top view is closed,
        // and the account info panel is opened instead.
        if (GameUtil.getAccountDataModule().IsVisitor)
        {
            ViewModuleManager vmm = Singleton<ViewModuleManager>.getSingleton();
            SystemNotificationPanelViewModule snpvm = vmm.getViewModule<SystemNotificationPanelViewModule>(ViewModuleName.SystemNotificationPanelViewModule);
            snpvm.AddSystemNotificationByClient(GameLogic.GameLocalString.getStringWithoutFormat("SystemMaintainAnnouncementTitle"),
                GameLogic.GameLocalString.getStringWithoutFormat("VisitorBindPromptInShop"), NetMessageCommon.SystemNotificationType.NoticeMessage);
            vmm.CloseAndPopViewModuleOnlyOne();
            vmm.openView(ViewModuleName.AccountInfoPanel);
        }

        // When ShopDataModule reports that its list needs fetching, a request is sent; the
        // WC_SHOP_ITEMS reply triggers another Refresh.
        if (ShopDataModule.NeedRequestShopItems())
        {
            ShopDataModule.SendRequestShopItems();
        }
    }

    public override void OnClose()
    {
        isViewOpen = false;
        ClearAll();
    }

    public override void OnRefresh()
    {
        // Order matters: old panels are destroyed first and tabs rebuilt, and only then is the
        // selection highlight applied to the new tabs.
        ClearAll();
        makeTabButton();

        toggleTabSelectStatus(m_CurrentSelectShop);

        if (m_CurrentSelectShop == NetMessageCommon.ShopType.ShopTypeFood)
        {
            m_FoodText.SetActive(true);
        }
        else
        {
            m_FoodText.SetActive(false);
        }

        if (m_CurrentSelectShop == NetMessageCommon.ShopType.ShopTypeGold)
        {
            m_GoldText.SetActive(true);
        }
        else
        {
            m_GoldText.SetActive(false);
        }

        // The private card shop gets a vertically scrollable grid sized and placed like m_Target,
        // with taller row spacing, the card background and both page buttons shown. Every other
        // shop uses m_Target0, with scrolling, the background and the page buttons turned off.
        if (m_CurrentSelectShop == NetMessageCommon.ShopType.PrivateCardShopType)
        {
            m_MainBack.GetComponent<ScrollRect>().vertical = true;

            m_MainBack.GetComponent<RectTransform>().sizeDelta = this.m_Target.GetComponent<RectTransform>().sizeDelta;
            m_ItemPanelGroup.GetComponent<RectTransform>().sizeDelta = this.m_Target.GetComponent<RectTransform>().sizeDelta;

            m_MainBack.GetComponent<RectTransform>().position = this.m_Target.GetComponent<RectTransform>().position;
            m_ItemPanelGroup.GetComponent<RectTransform>().position = m_Target.GetComponent<RectTransform>().position;
            m_ItemPanelGroup.GetComponent<GridLayoutGroup>().spacing = new Vector2(12, 46);
            m_CardBackGround.SetActive(true);
            this.m_objNextButton.SetActive(true);
            this.m_objPreviousButton.SetActive(true);
        }
        else
        {
            m_MainBack.GetComponent<ScrollRect>().vertical = false;
            m_MainBack.GetComponent<RectTransform>().sizeDelta = this.m_Target0.GetComponent<RectTransform>().sizeDelta;
            m_ItemPanelGroup.GetComponent<RectTransform>().sizeDelta = m_Target0.GetComponent<RectTransform>().sizeDelta;
            m_MainBack.GetComponent<RectTransform>().position = this.m_Target0.GetComponent<RectTransform>().position;
            m_ItemPanelGroup.GetComponent<RectTransform>().position = m_Target0.GetComponent<RectTransform>().position;
            m_ItemPanelGroup.GetComponent<GridLayoutGroup>().spacing = new Vector2(12, 9.27f);
            m_CardBackGround.SetActive(false);
            this.m_objNextButton.SetActive(false);
            this.m_objPreviousButton.SetActive(false);
        }

        // With no ids to show at all, no item panels are created and the tab badges keep their
        // previous state.
        if (this.ShopDataModule.NeedShowItemIds.Count == 0)
        {
            return;
        }
        // Shelf ids are resolved to config rows, kept only for the current shop, then sorted by
        // ShelfPosition in ascending order; for example, positions 5, 2, 9 come out as 2, 5, 9.
        List<Shop_Shelf> filterListShowItems = new List<Shop_Shelf>();
        foreach (int Id in ShopDataModule.NeedShowItemIds)
        {
            filterListShowItems.Add(LocalModelManager.Instance.GetShop_ShelfModelInstance().GetElementById(Id));
        }
        filterListShowItems = filterListShowItems.FindAll(p => p.ShopId == (int)m_CurrentSelectShop);
        filterListShowItems.Sort((p, q) => { return p.ShelfPosition - q.ShelfPosition; });

        UnityEngine.Object preb = ResourcesManager.Load("UI/Component/ShopItemPanel", typeof(GameObject));

        // Example: 17 entries give ceil(17 / 8) = 3 pages. On page 3, startIndex is 16 and the
        // loop stops at min(24, 17) = 17, so one panel is shown.
        CalucateMaxPage(filterListShowItems.Count);

        int startIndex = (m_curPage - 1) * MAX_CARD_PER_PAGE;
        for (int i = startIndex; i < Math.Min(startIndex + MAX_CARD_PER_PAGE, filterListShowItems.Count); i++)
        {
            ViewModules.ViewCommon.ShopItemPanel item = new ViewModules.ViewCommon.ShopItemPanel();
            item.SetRecommend(GameUtil.getAccountDataModule().CheckShopRecommond(filterListShowItems[i].SalePackageId));
            // The panel receives the entry's absolute index in the filtered list, not its position
            // on the page.
            item.Create(m_ItemPanelGroup, preb, i, this.onPackageClicked, filterListShowItems[i]);
            item.setBuyButtonClick(this.onPackageBuyBtnClicked);
            m_shopItemList.Add(item);
        }

        CheckTabButtonRecommend();
    }

    /// <summary>
    /// Recomputes the shop recommendation flag by clearing it first and setting it again if any
    /// shown entry of any shop type passes CheckShopRecommond. Each shop type's tab gets a badge
    /// when at least one of its own entries passes.
    /// </summary>
    public void CheckTabButtonRecommend()
    {
        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).SetEnable( RecommendType.Shop, false,0);
        // Every ShopType value is visited, including values with no tab; SetTabButtonRecommend
        // changes nothing when no tab carries that id.
        foreach (NetMessageCommon.ShopType shopType in Enum.GetValues(typeof(NetMessageCommon.ShopType)))
        {
            bool hasRecommend = false;

            List<Shop_Shelf> filterListShowItems = new List<Shop_Shelf>();
            foreach (int Id in ShopDataModule.NeedShowItemIds)
            {
                filterListShowItems.Add(LocalModelManager.Instance.GetShop_ShelfModelInstance().GetElementById(Id));
            }
            filterListShowItems = filterListShowItems.FindAll(p => p.ShopId == (int)shopType);

            foreach (var item in filterListShowItems)
            {
                if (GameUtil.getAccountDataModule().CheckShopRecommond(item.SalePackageId))
                {
                    hasRecommend = true;
                    Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule).SetEnable( RecommendType.Shop, true,0);
                }
            }

            SetTabButtonRecommend(shopType, hasRecommend);
        }
    }


    /// <summary>
    /// Rounds up and never goes below 1: 0 entries give ceil(0) = 0, which is raised to 1, and 16
    /// entries give exactly 2.
    /// </summary>
    private void CalucateMaxPage(int itemCount)
    {
        m_maxPage = (int)Math.Ceiling(itemCount / (float)MAX_CARD_PER_PAGE);
        if (m_maxPage < 1)
        {
            m_maxPage = 1;
        }
    }

    /// <summary>
    /// Destroys the tab group's children and each tab and item wrapper, then empties both lists so
    /// the next rebuild starts from nothing.
    /// </summary>
    public override void ClearAll()
    {
        GameUtil.DestoryAllChildren(m_TabBtnGroup);
        foreach (var tabBtn in m_shopTabBtnList)
        {
            tabBtn.Destory();
        }
        m_shopTabBtnList.Clear();

        foreach (var item in m_shopItemList)
        {
            item.Destory();
        }
        m_shopItemList.Clear();
    }

    /// <summary>
    /// Handles a tap on an entry. A private card package must hold exactly one item, that item must
    /// be a private card item with exactly one effect parameter, and any failed check throws. The
    /// parameter is the card id sent with UI_SHOW_CARD, after the card detail view is told it shows
    /// an owned card from this shelf entry.
    /// </summary>
    public void onPackageClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/U02_anniu");

        Shop_Shelf shelfItem = (Shop_Shelf)data;
        Shop_SalePackage package = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shelfItem.SalePackageId);
        if (package.ShopType == (int)NetMessageCommon.ShopType.PrivateCardShopType)
        {
            if (package.ItemId.Length != 1)
            {
                throw new Exception("package.ShopType == ShopType.PrivateCardShopType. but package.ItemId.Length != 1. package.Id = " + package.Id);
            }

            Item_Item itemTemplate = LocalModelManager.Instance.GetItem_ItemModelInstance().GetElementById(package.ItemId[0]);
            if (itemTemplate.ItemType != (int)NetMessageCommon.ItemType.PrivateCardItemType)
            {
                throw new Exception("itemTemplate.ItemType != ItemType.PrivateCardItemType. itemTemplate.Id = " + itemTemplate.Id);
            }

            if (itemTemplate.EffectParams.Length != 1)
            {
                throw new Exception("itemTemplate.EffectParams.Length != 1. itemTemplate.Id = " + itemTemplate.Id);
            }

            int privateCardId = itemTemplate.EffectParams[0];
            Singleton<ViewModuleManager>.getSingleton().getViewModule<CardDetailPanelViewModule>(ViewModuleName.CardDetailPanelViewModule).SetShowOwnPrivateCardFlag(true);
            Singleton<ViewModuleManager>.getSingleton().getViewModule<CardDetailPanelViewModule>(ViewModuleName.CardDetailPanelViewModule).SetFromShopShelfId(shelfItem.Id);
            GameUtil.DispatchEvent((int)EventId.UI_SHOW_CARD, privateCardId);
        }
        else if (package.TipsImage.Length > 0)
        {
            //如果商品有引导图片
            var pic = (Sprite)ResourcesManager.Load("UI/Shop/Tips/" + package.TipsImage, typeof(Sprite));
            // Throws when the sprite named by TipsImage is not found under UI/Shop/Tips.
            if (pic == null)
            {
                throw new Exception("Can not show Tips panel, the target pic not found!  name= " + package.TipsImage);
            }
        }
    }

    public void onPackageBuyBtnClicked(int index, object data)
    {
        LogUtil.Info("Buy Item Clicked! index=" + index);

        Shop_Shelf shelfItem = (Shop_Shelf)data;
        Shop_SalePackage package = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shelfItem.SalePackageId);
        // A private card package is not bought directly; its buy button opens the card detail view
        // exactly as a tap does. Any other package passes the shelf id to WantToBuyBtnClicked.
        if (package.ShopType == (int)NetMessageCommon.ShopType.PrivateCardShopType)
        {
            onPackageClicked(index, data);
        }
        else
        {
            GameUtil.getShopDataModule().WantToBuyBtnClicked(shelfItem.Id, 0);
        }
    }

    /// <summary>
    /// Compares each tab's data, the shop id given at creation, with the selected shop; if no tab
    /// has that id, every tab is deselected.
    /// </summary>
    private void toggleTabSelectStatus(NetMessageCommon.ShopType currentShop)
    {
        foreach (var itemBtn in m_shopTabBtnList)
        {
            int shopId = (int)itemBtn.Data;
            if (shopId == (int)currentShop)
            {
                itemBtn.setButtonSelectStatus(true);
            }
            else
            {
                itemBtn.setButtonSelectStatus(false);
            }
        }

    }

    private void SetTabButtonRecommend(NetMessageCommon.ShopType currentShop, bool needRecommend)
    {
        foreach (var itemBtn in m_shopTabBtnList)
        {
            int shopId = (int)itemBtn.Data;
            if (shopId == (int)currentShop)
            {
                itemBtn.SetRecommend(needRecommend);
            }
        }
    }

    public void onTabBtnClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // The tab's shop id becomes the selected shop, and paging restarts at page 1.
        int target = (int)data;
        this.m_CurrentSelectShop = (NetMessageCommon.ShopType)target;
        m_curPage = 1;
        // For shop id 3, the scroll area and the grid take m_Target's size and position and the
        // card background is shown; otherwise m_Target0 is used. The Refresh below sets the layout
        // again from m_CurrentSelectShop, together with scrolling, spacing and the page buttons.
        if (target == 3)
        {
            this.m_MainBack.GetComponent<RectTransform>().sizeDelta = this.m_Target.GetComponent<RectTransform>().sizeDelta;
            this.m_ItemPanelGroup.GetComponent<RectTransform>().sizeDelta = this.m_Target.GetComponent<RectTransform>().sizeDelta;
            this.m_MainBack.GetComponent<RectTransform>().position = this.m_Target.GetComponent<RectTransform>().position;
            this.m_ItemPanelGroup.GetComponent<RectTransform>().position = this.m_Target.GetComponent<RectTransform>().position;
            this.m_CardBackGround.SetActive(true);
        }
        else
        {
            this.m_MainBack.GetComponent<RectTransform>().sizeDelta = this.m_Target0.GetComponent<RectTransform>().sizeDelta;
            this.m_ItemPanelGroup.GetComponent<RectTransform>().sizeDelta = this.m_Target0.GetComponent<RectTransform>().sizeDelta;
            this.m_MainBack.GetComponent<RectTransform>().position = this.m_Target0.GetComponent<RectTransform>().position;
            this.m_ItemPanelGroup.GetComponent<RectTransform>().position = this.m_Target0.GetComponent<RectTransform>().position; ;
            this.m_CardBackGround.SetActive(false);
        }
        Refresh();
    }

    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // Stepping back from page 1 would reach 0, so the page is set back to 1 and no rebuild
        // happens.
        m_curPage--;
        if (m_curPage < 1)
        {
            this.m_curPage = 1;
            return;
        }
        Refresh();
    }

    public void onButtonNext()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // A step past m_maxPage is undone without a rebuild; for example, with 3 pages, pressing
        // Next on page 3 leaves page 3.
        m_curPage++;
        if (m_curPage > m_maxPage)
        {
            m_curPage = m_maxPage;
            return;
        }
        Refresh();
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // Closes the shop, then opens the hall panel.
        this.CloseThisViewModule();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.HallPanelViewModule);
    }

    public void OnChargeGoldBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        // Both charge buttons raise the event this module handles itself, so the shop reopens on
        // the gold or food tab at page 1.
        GameUtil.DispatchEvent((int)EventId.WC_REQUEST_OPEN_SHOP_TYPE, (int)NetMessageCommon.ShopType.ShopTypeGold);
    }

    public void OnChargeFoodBtnClick()
    {
        GameUtil.PlaySound("UI/U02_anniu");
        GameUtil.DispatchEvent((int)EventId.WC_REQUEST_OPEN_SHOP_TYPE, (int)NetMessageCommon.ShopType.ShopTypeFood);
    }
}

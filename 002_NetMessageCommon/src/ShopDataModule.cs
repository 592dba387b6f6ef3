/*
 * Keeps the shelf ids and shop ids the server allows to be shown, derives the store product ids of
 * the real-money shelves, and routes a buy click either to a platform or channel payment or to an
 * in-game currency purchase. A successful login triggers the shop-items request. The WC_SHOP_ITEMS
 * reply replaces both id lists, rebuilds the product id list from them and initialises
 * PaymentManager with it. Lookups go through the local template tables, from shelf to sale package
 * to product price. For currency purchases, the affordability check compares the discounted price
 * with the player's attribute balance before a CWBuyItem is posted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using LocalModels;
using LocalModels.Bean;
using ServerCommon;
using ShareHandler;
using LitJson;
using UnityEngine.Purchasing;

public class TorreTorCustomParams
{
    public long userId;
    public int shopPackageId;
}

public class ShopDataModule :DataModule
{
    /// <summary>
    /// -1 selects the live client. Other values select a load-test unit, which the SocketClient and
    /// AccountDataModule properties below then use.
    /// </summary>
    int m_loadTestUnitId = -1;

    // 这两个值是从服务器获取的，在内存里保存（客户端执行）
    private List<int> m_NeedShowItemIds = new List<int>();
    //当前可以展示的商店模板Id
    private List<int> m_NeedShowShopIds = new List<int>();
    /// <summary>
    /// Store product ids of the shown shelves. The list is rebuilt from m_NeedShowItemIds on each
    /// WC_SHOP_ITEMS reply and then handed to PaymentManager.Init.
    /// </summary>
    protected List <string> m_allProductIds = new List<string>();

    #region Propertys
    //网络通道
    private SocketClient SocketClient
    {
        get
        {
            if (this.LoadTestUnitId == -1)
            {
                return GameUtil.GetSocketClient();
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(this.LoadTestUnitId).SocketClient;
            }
        }
    }

    private AccountDataModule AccountDataModule
    {
        get
        {
            if (this.LoadTestUnitId == -1)
            {
                return GameUtil.getAccountDataModule();
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(this.LoadTestUnitId).GetAccountDataModule();
            }
        }
    }

    public int LoadTestUnitId
    {
        get { return m_loadTestUnitId; }
        set { m_loadTestUnitId = value; }
    }

    /// <summary>
    /// Returns the live field, which is cleared and refilled in place and never reassigned, so
    /// callers holding it see each refresh.
    /// </summary>
    public List<int> NeedShowItemIds
    {
        get { return m_NeedShowItemIds; }
    }
    public List<int> NeedShowShopIds
    {
        get { return m_NeedShowShopIds; }
    }
    public List<string> AllProductIds
    {
        get
        {
            return m_allProductIds;
        }
    }
    #endregion

    #region Override

    //获取模块名
    public override string OnGetModuleName()
    {
        return DataModuleName.ShopDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(NetEventPublicDefineNew.PC_LOGIN, this);
        eventSystem.subscribeEvent(NetEventPublicDefineNew.WC_SHOP_ITEMS, this);
        eventSystem.subscribeEvent(NetEventPublicDefineNew.WC_BUY_ITEM, this);
        eventSystem.subscribeEvent(NetEventPublicDefineNew.WC_IAP, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case NetEventPublicDefineNew.PC_LOGIN:
                {
                    PCLogin msg = eventObject.m_eventData as PCLogin;
                    // Shop items are requested only after a successful login.
                    if (msg.result)
                    {
                        SendRequestShopItems();
                        
                    }
                    break;
                }

            case NetEventPublicDefineNew.WC_SHOP_ITEMS:
                {
                    WCShopItems msg = eventObject.m_eventData as WCShopItems;
                    // Both lists are cleared and refilled rather than replaced, so references
                    // already handed out by the properties stay current.
                    this.NeedShowItemIds.Clear();
                    this.NeedShowItemIds.AddRange(msg.shopItemIdList);
                    this.NeedShowShopIds.Clear();
                    this.NeedShowShopIds.AddRange(msg.shopIdList);

                    // Product ids must be rebuilt before PaymentManager.Init, which receives that
                    // list. A new PaymentVerifer is passed along with it on every shop-items
                    // reply.
                    GenerateAllProductIds();
             
                    PaymentManager.Instance.Init(this.AllProductIds, new PaymentVerifer());

                    break;
                }

            case NetEventPublicDefineNew.WC_BUY_ITEM:
                {
                    break;
                }
        }

    }

    #endregion

    /// <summary>
    /// A shelf with no template, or whose sale package is not COMPLEX_PLAYER_ATTRIBUTE, adds no
    /// product id. The result can therefore be shorter than the shelf list, but it keeps the shelf
    /// order.
    /// </summary>
    private void GenerateAllProductIds()
    {
        AllProductIds.Clear();
        foreach (var shopItemId in this.NeedShowItemIds)
        {
            ProductPrice_ProductPrice productPriceModel = GetProductPriceTemplateByShopShelfId(shopItemId);
            if (productPriceModel != null)
            {
                AllProductIds.Add(productPriceModel.ProductId);
            }
        }
    }

    //显示的Item出来的顺序和Shelf的Id顺序一致
    public ProductPrice_ProductPrice GetProductPriceTemplateByShopShelfId(int shopShelfId)
    {
        // Follows shelf to sale package. For a COMPLEX_PLAYER_ATTRIBUTE package, the first
        // PayPlayerAttributeValues entry is read as a ProductPrice template id. An unknown shelf
        // returns null after logging its id, and every other shop type also returns null.
        Shop_Shelf shopShelfModel = LocalModelManager.Instance.GetShop_ShelfModelInstance().GetElementById(shopShelfId);
        if (shopShelfModel == null)
        {
            Debug.Log("shopShelfId = " + shopShelfId);
            return null;
        }
        Shop_SalePackage shopSalePackageModel = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shopShelfModel.SalePackageId);
        if (shopSalePackageModel.ShopType == (int)ShopType.COMPLEX_PLAYER_ATTRIBUTE)
        {
            ProductPrice_ProductPrice productPriceModel = LocalModelManager.Instance.GetProductPrice_ProductPriceModelInstance().GetElementById(shopSalePackageModel.PayPlayerAttributeValues[0]);
            return productPriceModel;
        }

        return null;
    }

    //如果 返回null ，则该产品是虚拟货币支付，不是 RMB 支付。
    public Shop_SalePackage GetShopSalePackageTemplateByProductId(string productId)
    {
        // Works in the reverse direction to the lookup above. It takes the first ProductPrice
        // template with this product id, then requires exactly one COMPLEX_PLAYER_ATTRIBUTE
        // package whose first pay value is that template's id. An unknown product id, no match or
        // several matches all return null.
        List<ProductPrice_ProductPrice> l = LocalModelManager.Instance.GetProductPrice_ProductPriceModelInstance().GetAllElements();
        ProductPrice_ProductPrice productPriceTemplate = l.Find((p) => { return p.ProductId.Equals(productId); });
        if (productPriceTemplate == null)
        {
            return null;
        }

        List<Shop_SalePackage> salePackageList = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetAllElements();
        List<Shop_SalePackage> matchList = salePackageList.FindAll((p) =>
            {
                return p.ShopType == (int)ShopType.COMPLEX_PLAYER_ATTRIBUTE &&
                    p.PayPlayerAttributeValues.Length > 0 &&
                    p.PayPlayerAttributeValues[0] == productPriceTemplate.Id;
            });

        if (matchList.Count != 1)
        {
            return null;
        }

        return matchList[0];
    }

    public bool NeedRequestShopItems()
    {
        // True until the first WC_SHOP_ITEMS reply fills the shelf list, and also after a reply
        // with an empty list.
        return this.NeedShowItemIds.Count == 0;
    }

    public void SendRequestShopItems()
    {
        CWRequestShopItems msg = new CWRequestShopItems();
        this.SocketClient.PostMessage(NetChannel.GAME, msg);
    }

    /// <summary>
    /// priceIndex picks one of the sale package's pay attribute keys, since a package can be priced
    /// in several currencies. The affordability check runs first and always passes for real-money
    /// packages. Real-money packages then go through platform or channel payment, while all other
    /// packages post CWBuyItem with the chosen currency.
    /// </summary>
    public void WantToBuyBtnClicked(int shopShelfTemplateId, int priceIndex)
    {
        Shop_Shelf shelfModel = LocalModelManager.Instance.GetShop_ShelfModelInstance().GetElementById(shopShelfTemplateId);

        if (!checkCanBuyItem(shelfModel, priceIndex))
        {
            string text = GameUtil.GetLocalString("DoNotHaveEnoughCharge", new object[0]);
            GameUtil.showPromptForSystemMessage(text, true);
            return;
        }

        Shop_SalePackage shopSalePackageModel = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shelfModel.SalePackageId);
        if (IsMustUseRmb(shelfModel.SalePackageId))
        {
            // 商品的 ProductId 是唯一的，在整个系统中是唯一的：
            // 跟渠道无关（因为每个 ProductId 包含一个由渠道加上去的前缀）
            // 跟 salePackageId 无关
            // 跟 shelfChargeItemId 无关
            // 跟 shelfId 无关
            string productId = GameUtil.getShopDataModule().GetProductPriceTemplateByShopShelfId(shelfModel.Id).ProductId;
            if (shopSalePackageModel.ShopType == (int)ShopType.COMPLEX_PLAYER_ATTRIBUTE)
            {
                // On iPhone the purchase goes through PaymentManager. On other platforms, the
                // account's sale channel proxy chooses between the SCT_TORRETOR flow and an
                // SCT_XIAO_MI IAP request.
                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    PaymentManager.Instance.Buy(productId);
                }
                else if (ShopChannelType.SCT_TORRETOR.ToString().Equals(AccountDataModule.SaleChannelProxy))
                {
                    SaleChannelConfig saleChannelConfig = Singleton<SaleChannelConfig>.getSingleton();
                    // When the sale channel config reports SCT_TORRETOR_DEBUG, the click sends
                    // nothing.
                    if (!"SCT_TORRETOR_DEBUG".Equals(saleChannelConfig.SaleChannelProxy))
                    {
                        ProductPrice_ProductPrice payPlayerAttributeValueTemplate =
                            LocalModelManager.Instance.GetProductPrice_ProductPriceModelInstance().GetElementById(shopSalePackageModel.PayPlayerAttributeValues[0]);
                        // Checks that the package's own price template carries the same product id
                        // as the one found through the shelf. On a mismatch a prompt is shown and
                        // nothing is bought.
                        if (!payPlayerAttributeValueTemplate.ProductId.Equals(productId))
                        {
                            GameUtil.showPromptBoxForSystemMessage(GameLocalString.GetString("IapShopSalePackageIdAndProductIdUnMatch"));
                            return;
                        }

                        Item_Item chargeItem = LocalModelManager.Instance.GetItem_ItemModelInstance().GetElementById(shopSalePackageModel.ItemId[0]);
                        VersionConfig versionConfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);

                        // The price is multiplied by 100 and cut to an int, so a DefaultPrice of 6
                        // sends 600. The event also carries the first item's name and count, the
                        // shop callback url for the current game version, and the package id.
                        GameUtil.DispatchEvent(EventDefineExtend.SHOW_PROTOCOL, new object[] {
                                (int)(payPlayerAttributeValueTemplate.DefaultPrice * 100), //表示价格是多少分
                        		chargeItem.ItemName,
                                shopSalePackageModel.ItemCount[0],
                                versionConfig.GetShopCallBackUrl(),
                                shopSalePackageModel.Id
                        });
                    }
                }
                else
                {
                    AccountDataModule.SendIapRequest(ShopChannelType.SCT_XIAO_MI, productId, string.Empty, shelfModel.SalePackageId,
                        string.Empty, 0);
                }
            }
        }
        else
        {
            CWBuyItem msg = new CWBuyItem();
            msg.shopShelfId = shopShelfTemplateId;
            msg.userId = AccountDataModule.UserId;
            // The key at priceIndex tells the server which currency to charge. It is the same key
            // that checkCanBuyItem tested against the player's balance.
            msg.payPlayerAttributeKey = (PlayerAttributeKey)(shopSalePackageModel.PayPlayerAttributeKeys[priceIndex]);
            this.SocketClient.PostMessage(NetChannel.GAME, msg);

        }

    }
    void payCallback(string result)
    {
        JsonData jsonData = JsonMapper.ToObject(result);
        int iResultCode = (int)jsonData["resultCode"];
        if (iResultCode == 112501)
        {
            Debug.Log("pay success");
        }
        else
        {
            Debug.Log("pay fail");
        }
    }

    private bool IsMustUseRmb(int salePackageId)
    {
        // Real money is required exactly when the package's shop type is COMPLEX_PLAYER_ATTRIBUTE,
        // the same test checkCanBuyItem uses to skip its balance check.
        Shop_SalePackage shopSalePackageModel = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(salePackageId);
        return shopSalePackageModel.ShopType == (int)ShopType.COMPLEX_PLAYER_ATTRIBUTE;
    }

    bool checkCanBuyItem(Shop_Shelf shelf, int priceIndex)
    {
        // Returns true at once for COMPLEX_PLAYER_ATTRIBUTE and GIVE packages. Otherwise, the
        // price under the key at priceIndex is discounted by the shelf's promotion and compared
        // with the player's balance of that attribute.
        Shop_SalePackage shopSalePackageTemplate = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shelf.SalePackageId);

        long realPrice = 0;
        long currentlyOwn = 0;

        // 首赠             直接获得  
        // 赠送            直接获得  
        // 兑换             通过可用礼券兑换物品
        // 聊天内容         内容文本消耗金币
        // 金币购买         金币
        // 充值点数购买     充值点数
        // 充值卡余额购买   充值卡余额    （暂时还没有设计此玩家属性）
        // 礼券购买         可用礼券
        // 复合购买
        // 直购             直接获得  （即，在成功支付之后，可以获得相应的项目）
        if (shopSalePackageTemplate.ShopType == (int)ShopType.COMPLEX_PLAYER_ATTRIBUTE)
        {
            return true;
        }

        if(shopSalePackageTemplate.ShopType == (int)ShopType.GIVE)
        {
            return true;
        }


        // 在数据库中一定是这样的：
        //      payPlayerAttributeKeys和payPlayerAttributeValues是等长的
        //      价格 = payPlayerAttributeKeys和payPlayerAttributeValues对应点的乘积。
        //      可以有多种支付模式，如，可以用金币、礼券或充值点数来售卖同一个物品
        Dictionary<PlayerAttributeKey, long> dic = PlayerAttributeUtil.AssembleTwoIntListToPlayerAttributeKeyValues(shopSalePackageTemplate.PayPlayerAttributeKeys, shopSalePackageTemplate.PayPlayerAttributeValues);
        int priceKeyInt = shopSalePackageTemplate.PayPlayerAttributeKeys[priceIndex];
        PlayerAttributeKey priceKey = (PlayerAttributeKey)priceKeyInt;
        // A key at priceIndex that is missing from the assembled dictionary throws instead of
        // returning false, and the message names the shelf and the key.
        if (dic.ContainsKey(priceKey))
        {
            realPrice = dic[priceKey];
            currentlyOwn = this.AccountDataModule.PlayerAttribute[priceKey];
        }
        else
        {
            throw new Exception("shelfId = " + shelf.Id + " payPlayerAttributeKey = " + priceKey);
        }
        
        //  折扣计算
        Shop_Promotion promotionTemplate = LocalModelManager.Instance.GetShop_PromotionModelInstance().GetElementById(shelf.PromotionId);
        // The discount multiplies and then rounds up. A price of 100 at 0.85 costs 85, and 99 at
        // 0.85 gives 84.15, which also costs 85.
        realPrice = (int)Math.Ceiling(realPrice * promotionTemplate.Discount);

        // A balance exactly equal to the price counts as affordable.
        if (realPrice <= currentlyOwn)
        {
            return true;
        }

        return false;
    }

}

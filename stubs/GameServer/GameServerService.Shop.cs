// Stands in for the game's shop server: the shelves of the shop tables the client also reads,
// purchases with game currency, and real-money orders, which no payment service here confirms,
// so each is answered unpaid.
using System;
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;

namespace GameServer
{
    public partial class GameServerService
    {
        partial void RegisterShopHandlers()
        {
            On<CWRequestShopItems>(MessageType.CW_REQUEST_SHOP_ITEMS, OnRequestShopItems);
            On<CWBuyItem>(MessageType.CW_BUY_ITEM, OnBuyItem);
            On<CWIapRequest>(MessageType.CW_IAP_REQUEST, OnIapRequest);
        }

        /// <summary>The enabled shelves, and the shops that have at least one of them.</summary>
        private void OnRequestShopItems(PlayerNetContext context, CWRequestShopItems msg)
        {
            WCShopItems reply = new WCShopItems();
            foreach (Shop_Shelf shelf in LocalModelManager.Instance.GetShop_ShelfModelInstance().GetAllElements())
            {
                if (shelf.Enable == 0)
                {
                    continue;
                }
                reply.shopItemIdList.Add(shelf.Id);
                if (!reply.shopIdList.Contains(shelf.ShopId))
                {
                    reply.shopIdList.Add(shelf.ShopId);
                }
            }
            Send(context, reply);
        }

        /// <summary>
        /// The price is the package's value for the chosen currency, discounted by the shelf's
        /// promotion and rounded up, as the client reckons it; the package's items are given.
        /// </summary>
        private void OnBuyItem(PlayerNetContext context, CWBuyItem msg)
        {
            Account account = context.Account;
            WCBuyItem reply = new WCBuyItem();
            reply.userId = account.UserId;
            reply.shopShelfId = msg.shopShelfId;
            Shop_Shelf shelf = LocalModelManager.Instance.GetShop_ShelfModelInstance().GetElementById(msg.shopShelfId);
            Shop_SalePackage package = shelf == null || shelf.Enable == 0 ? null : LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(shelf.SalePackageId);
            int priceIndex = package == null ? -1 : Array.IndexOf(package.PayPlayerAttributeKeys, (int)msg.payPlayerAttributeKey);
            if (priceIndex < 0 || package.ShopType == (int)ShopType.COMPLEX_PLAYER_ATTRIBUTE)
            {
                reply.failReason = GameLogic.GameLocalString.getStringWithoutFormat("IapShopSalePackageIdAndProductIdUnMatch");
                Send(context, reply);
                return;
            }
            long price = 0;
            if (package.ShopType != (int)ShopType.GIVE)
            {
                Shop_Promotion promotion = LocalModelManager.Instance.GetShop_PromotionModelInstance().GetElementById(shelf.PromotionId);
                price = (long)Math.Ceiling(package.PayPlayerAttributeValues[priceIndex] * (promotion == null ? 1 : promotion.Discount));
            }
            if (account.GetAttribute(msg.payPlayerAttributeKey) < price)
            {
                reply.failReason = GameLogic.GameLocalString.getStringWithoutFormat("BuyItemFailedNotEnough");
                Send(context, reply);
                return;
            }
            account.SetAttribute(msg.payPlayerAttributeKey, account.GetAttribute(msg.payPlayerAttributeKey) - price);
            for (int i = 0; i < package.ItemId.Length; i++)
            {
                ItemInfo item = new ItemInfo();
                item.ItemTemplateId = package.ItemId[i];
                item.PileCount = package.ItemCount[i];
                reply.buyItemInfos.Add(item);
            }
            reply.itemId = package.ItemId.Length > 0 ? package.ItemId[0] : 0;
            reply.success = true;
            Send(context, reply);
            GiveItems(account, reply.buyItemInfos);
        }

        /// <summary>No payment service confirms the order, so it is answered unpaid.</summary>
        private void OnIapRequest(PlayerNetContext context, CWIapRequest msg)
        {
            WCIapResponse reply = new WCIapResponse();
            reply.requestTransactionId = msg.transactionId;
            reply.appStoreVerifyResult = false;
            reply.failReason = "IapFailedUnpaid";
            Send(context, reply);
        }
    }
}

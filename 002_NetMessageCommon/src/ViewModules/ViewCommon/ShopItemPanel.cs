/*
 * One shop shelf entry whose Data is a Shop_Shelf. Each refresh looks up the shelf's sale package
 * to set the icon, promotion badge, count text, grade limit and price, and a null shelf leaves the
 * view as it was. Both buy buttons open the same confirm box, and the confirm callback calls the
 * handler set by setBuyButtonClick with the entry's index and shelf. SetRecommend sets the
 * recommend marker directly, and every refresh reapplies it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Events;
using NetMessageCommon;
using LocalModels;
using LocalModels.Bean;
using GameLogic;
using UIExtend;

namespace ViewModules.ViewCommon
{
    class ShopItemPanel : RepeatViewItem
    {
        public delegate void OnBuyClick(int index, object data);
        GameObject m_BuyCount;
        GameObject m_ItemImg;
        GameObject m_PromotionImg;
        PlayerAttributeItem m_playerAttributeItemPanel;
        GameObject m_NormalBuyBtn;
        GameObject m_BeanBuyBtn;
        GameObject m_minGradeText;
        GameObject m_backImage;
        GameObject m_tempCost;
        GameObject m_CostAnchorNormal;
        GameObject m_MaskCard;
        GameObject m_BuyBtnTemp;
        GameObject m_CostAnchor;
        bool m_needRecommend;
        GameObject m_recommend;
        public OnBuyClick m_buyClick;

        public ShopItemPanel()
        {

        }
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_BuyCount = allGameObjects["PG_BuyCount"];
            m_ItemImg = allGameObjects["PG_Item_Img"];
            m_PromotionImg = allGameObjects["PG_Promotion_Icon"];
            m_NormalBuyBtn = allGameObjects["PG_RMB_Buy_Btn"];
            m_BeanBuyBtn = allGameObjects["PG_Bean_Buy_Btn"];
            m_minGradeText = allGameObjects["PG_MinGradeText"];
            m_recommend = allGameObjects["PG_Prompt_CanExchangeGoldByVoucher"];
            m_backImage = allGameObjects["PG_Back_Img"];
            m_tempCost = allGameObjects["PG_TempCost"];
            m_CostAnchor = allGameObjects["PG_PlayerAttributeItemPanelAnchor"];
            m_CostAnchorNormal = allGameObjects["PG_TempCostNormal"];
            m_MaskCard = allGameObjects["PG_MaskCard"];
            m_BuyBtnTemp = allGameObjects["PG_RMB_Buy_BtnTemp"];
            // Both buttons share one handler, so the purchase flow does not depend on which of
            // them is clicked.
            ViewTools.subscribeButtonEvent(m_NormalBuyBtn, onBuyButtonClicked);
            ViewTools.subscribeButtonEvent(m_BeanBuyBtn, onBuyButtonClicked);

            // The price display is built once per entry and reused on every refresh.
            UnityEngine.Object prefab = ResourcesManager.Load("UI/Component/PlayerAttributeItemPanel", typeof(GameObject), false);
            m_playerAttributeItemPanel = new PlayerAttributeItem();
            m_playerAttributeItemPanel.Create(m_CostAnchor, prefab, 0, null, null);
            
        }
        protected override void OnRefresh()
        {
            // The cast throws for any non-null object that is not a Shop_Shelf, while null returns
            // early.
            Shop_Shelf templateData = (Shop_Shelf)Data;
            if (templateData == null)
            {
                return;
            }
            Shop_SalePackage salePackage = LocalModelManager.Instance.GetShop_SalePackageModelInstance().GetElementById(templateData.SalePackageId);
            Sprite itemImage = (Sprite)ResourcesManager.Load("UI/Shop/Package/" + salePackage.IconId, typeof(Sprite), false);
            m_ItemImg.GetComponent<Image>().sprite = itemImage;
            m_ItemImg.GetComponent<Image>().SetNativeSize();
            // Shop type 3 hides the cost, the back image and the normal buy button. Other types
            // move the cost to the position of PG_TempCostNormal, give the buy button the size of
            // PG_RMB_Buy_BtnTemp and hide the mask card.
            if (salePackage.ShopType == 3)
            {
                m_CostAnchor.SetActive(false);
                m_backImage.SetActive(false);
                m_NormalBuyBtn.SetActive(false);
            }
            else
            {
                m_CostAnchor.SetActive(true);
                m_CostAnchor.GetComponent<RectTransform>().position = m_CostAnchorNormal.GetComponent<RectTransform>().position;
                m_NormalBuyBtn.GetComponent<RectTransform>().sizeDelta = m_BuyBtnTemp.GetComponent<RectTransform>().sizeDelta;
                m_MaskCard.SetActive(false);
            }
            
            // Promotion id 1 hides the badge. For other ids the badge is shown only when its
            // sprite loads; otherwise it keeps its earlier state.
            if (templateData.PromotionId == 1)
            {
                m_PromotionImg.SetActive(false);
            }
            else
            {
                Shop_Promotion promotion = LocalModelManager.Instance.GetShop_PromotionModelInstance().GetElementById(templateData.PromotionId);
                Sprite eventImg = (Sprite)ResourcesManager.Load("UI/Shop/Promotion/" + promotion.IconId, typeof(Sprite), false);
                if (eventImg != null)
                {
                    m_PromotionImg.SetActive(true);
                    m_PromotionImg.GetComponent<Image>().sprite = eventImg;
                }
            }
            if (salePackage.ItemShowText.Length > 0)
            {
                m_BuyCount.GetComponent<Text>().text = salePackage.ItemShowText;
            }
            else
            {
                m_BuyCount.GetComponent<Text>().text = string.Empty;
            }
            // A limit of zero or less hides the grade text, while for example a limit of 10 shows
            // "LV 10".
            if (salePackage.PlayerGradeLimit <= 0)
            {
                m_minGradeText.SetActive(false);
            }
            else
            {
                m_minGradeText.SetActive(true);
                m_minGradeText.GetComponent<Text>().text = "LV "+ salePackage.PlayerGradeLimit.ToString();
            }
            // Type 1 reads the price template whose id is the first pay value and shows its
            // default price. Other types show the first pay key and value as an attribute amount,
            // and type 5 throws with the package id in the message.
            if (salePackage.ShopType == 1)
            {
                ProductPrice_ProductPrice productPrice = LocalModelManager.Instance.GetProductPrice_ProductPriceModelInstance().GetElementById(salePackage.PayPlayerAttributeValues[0]);
                m_playerAttributeItemPanel.SetRmb(productPrice.DefaultPrice);
            }
            else
            {
                if (salePackage.ShopType == 5)
                {
                    throw new Exception("shopPackageTemplateId = " + salePackage.Id);
                }
                Dictionary<PlayerAttributeKey, long> attributeKeyToValues = PlayerAttributeUtil.AssembleTwoIntListToPlayerAttributeKeyValues(salePackage.PayPlayerAttributeKeys, salePackage.PayPlayerAttributeValues);
                PlayerAttributeKeyValue itemInfo = new PlayerAttributeKeyValue();
                itemInfo.key = (PlayerAttributeKey)salePackage.PayPlayerAttributeKeys[0];
                itemInfo.value = salePackage.PayPlayerAttributeValues[0];
                m_playerAttributeItemPanel.SetData(itemInfo);              
            }
            // Unity's object bool check is false when the object is missing or destroyed.
            if (m_recommend)
            {
                m_recommend.SetActive(m_needRecommend);
            }
        }

        public void setBuyButtonClick(OnBuyClick click)
        {
            m_buyClick = click;
        }

        public void onBuyButtonClicked()
        {
            StringTF des = GameLocalString.getStringTF("ConfirmBuy");
            // The purchase is deferred: OnButtonConfirmBuy, passed to the message box as its
            // callback, is what invokes the buy handler.
            GameUtil.showMessageBox(des, AskMessegeType.Normal, MessageBlockType.NoBlock, 0, 0, OnButtonConfirmBuy);

        }
        protected void OnButtonConfirmBuy(ConfirmDelegateData userData, object data)
        {
            // With no handler set, a confirmed buy does nothing, and no sound is played either.
            if (m_buyClick != null)
            {
                GameUtil.PlaySound("UI/U02_anniu", false);
                m_buyClick(m_index, Data);
            }
        }
        protected override void OnSetData(object data)
        {
            
        }
        public void SetRecommend(bool recommend)
        {
            // The flag is stored so later refreshes keep it, and it is applied at once so it shows
            // without waiting for a refresh.
            m_needRecommend = recommend;
            if (m_recommend)
            {
                m_recommend.SetActive(m_needRecommend);
            }
        }
        protected override void OnDestroy()
        {
            
        }

    }
}

/*
 * Shows one card slot: its background, a row of stars for its grade, the card placed in it and an
 * upgrade button. Data must be a CardSlotInfo from OnCreate onward. OnRefresh resolves the slot's
 * template ids through LocalModelManager, builds the view, and moves an upgrade marker on the
 * shared PrivateCardInfoPanel instance according to slot index and grade. The upgrade button opens
 * a priced confirmation, and its OK sends the upgrade request through the account data module. At
 * the end of each refresh the recommendation module is told whether an owned, unslotted private
 * card could fill this empty slot.
 */
using System;
using System.Collections.Generic;
using UIExtend;
using UnityEngine;
using UnityEngine.UI;
using GameService.ClientServerCommon;
using GameLogic;
using UnityEngine.Events;
using LocalModels;
using NetMessageCommon;
using LocalModels.Bean;
using GameService.ClientServerCommon.TemplateUtil;

namespace ViewModules.ViewCommon
{
    public class CardSlotPanel : RepeatViewItem
    {
        private GameObject m_objBackground;

        private GameObject m_objStarAnchor;
        private GameObject m_StarAnchorRightTemp;

        private GameObject m_objCardAnchor;

        private GameObject m_objUpgradeButton;
        private GameObject m_UpgradeButtonRightTemp;

        private GameObject m_FrameRight;


        public CardSlotPanel()
        {

        }

        /// <summary>
        /// Maps slot index 1 or 2 to its recommendation type; any other index throws, so OnRefresh
        /// on such a slot fails after the view has already been drawn.
        /// </summary>
        private RecommendType GetRecommendType()
        {
            CardSlotInfo cardSlotInfo = Data as CardSlotInfo;

            // This starting value is overwritten on every path that does not throw.
            RecommendType type = RecommendType.CardSlotCanFill_Index1;

            if (cardSlotInfo.CardSlotIndex == 1)
            {
                type = RecommendType.CardSlotCanFill_Index1;
            }
            else if (cardSlotInfo.CardSlotIndex == 2)
            {
                type = RecommendType.CardSlotCanFill_Index2;
            }
            else
            {
                throw new Exception("cardSlotInfo.CardSlotIndex = " + cardSlotInfo.CardSlotIndex);
            }

            return type;
        }

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objBackground = allGameObjects["PG_Background"];

            m_objStarAnchor = allGameObjects["PG_StarAnchor"];
            m_StarAnchorRightTemp = allGameObjects["PG_StarAnchorRightTemp"];

            m_objCardAnchor = allGameObjects["PG_CardAnchor"];

            m_objUpgradeButton = allGameObjects["PG_UpgradeButton"];
            m_UpgradeButtonRightTemp = allGameObjects["PG_UpgradeButtonRightTemp"];

            m_FrameRight = allGameObjects["PG_frame"];

            // The button is wired once at creation; the handler reads Data when clicked, so it
            // picks up later data changes.
            ViewTools.subscribeButtonEvent(m_objUpgradeButton, this.OnUpgradeButton);

            // Data is read here, so it must already be a CardSlotInfo when OnCreate runs, or the
            // property access throws.
            CardSlotInfo cardSlotInfo = Data as CardSlotInfo;
            CardSlot_CardSlot cardSlotTemplate = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(cardSlotInfo.CardSlotTemplateId);

        }

        protected override void OnDestroy()
        {

        }

        protected override void OnRefresh()
        {
            CardSlotInfo cardSlotInfo = Data as CardSlotInfo;

            CardSlot_CardSlot cardSlotTemplate = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(cardSlotInfo.CardSlotTemplateId);
            // The background sprite comes from the slot template's icon path, so it follows the
            // slot's current template.
            Sprite bgSprite = (Sprite)ResourcesManager.Load(cardSlotTemplate.IconResPath, typeof(Sprite));
            m_objBackground.GetComponent<Image>().sprite = bgSprite;

            RefreshGradePanel(cardSlotTemplate);

            // CardTemplateIdInSlot is -1 for an empty slot, as HasCardCanFill checks; a lookup
            // that yields null skips building the card view.
            Card_Card cardTemplate = LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(cardSlotInfo.CardTemplateIdInSlot);
            
            //将CardInHandPanel实例化到PG_CardAnchor上
            //PG_CardAnchor 上挂着 CardInHandPanel

            if(cardTemplate!=null)
            {
                UnityEngine.Object itemPrefab = ResourcesManager.Load("UI/Component/CardInHandPanel",typeof(GameObject));
                // Builds a card panel under the anchor with this item's index; its clicks go to
                // OnCardClicked, which passes them to this item's own click callback.
                CardInHandPanel cardItemInstance = new CardInHandPanel();
                Card card = new Card();
                card.TemplateId = cardTemplate.Id;
                cardItemInstance.Create(m_objCardAnchor, itemPrefab, this.Index, OnCardClicked, card);
                cardItemInstance.SetData(card);
            }
            

            // The else below pairs with this if, because the switch is its whole body. Slot 1
            // positions the left marker and slot 2 the right one; each grade step lowers the
            // marker by 27.1, so left grade 3 is 78.3 - 2*27.1 = 24.1. Grades outside 1 to 5 leave
            // the marker where it was.
            if(cardSlotTemplate.SlotIndex==1)
            switch(cardSlotTemplate.Grade)
            {
                case 1:                   
                    PrivateCardInfoPanel.m_Instance.UpGradePointLeft.GetComponent<RectTransform>().localPosition = new Vector3(-314f,78.3f,0);
                    break;
                case 2:
                    PrivateCardInfoPanel.m_Instance.UpGradePointLeft.GetComponent<RectTransform>().localPosition = new Vector3(-314f,51.2f,0);
                    break;
                case 3:
                    PrivateCardInfoPanel.m_Instance.UpGradePointLeft.GetComponent<RectTransform>().localPosition = new Vector3(-314f,24.1f,0);
                    break;
                case 4:
                    PrivateCardInfoPanel.m_Instance.UpGradePointLeft.GetComponent<RectTransform>().localPosition = new Vector3(-314f,-3f,0);
                    break;
                case 5:
                    PrivateCardInfoPanel.m_Instance.UpGradePointLeft.GetComponent<RectTransform>().localPosition = new Vector3(-314f,-30.1f,0);
                    break;
            }
            else if(cardSlotTemplate.SlotIndex==2)
            switch(cardSlotTemplate.Grade)
            {
                case 1:                   
                    PrivateCardInfoPanel.m_Instance.UpGradePointRight.GetComponent<RectTransform>().localPosition = new Vector3(316f,74.3f,0);
                    break;
                case 2:
                    PrivateCardInfoPanel.m_Instance.UpGradePointRight.GetComponent<RectTransform>().localPosition = new Vector3(316f,47.2f,0);
                    break;
                case 3:
                    PrivateCardInfoPanel.m_Instance.UpGradePointRight.GetComponent<RectTransform>().localPosition = new Vector3(316f,20.1f,0);
                    break;
                case 4:
                    PrivateCardInfoPanel.m_Instance.UpGradePointRight.GetComponent<RectTransform>().localPosition = new Vector3(316f,-7f,0);
                    break;
                case 5:
                    PrivateCardInfoPanel.m_Instance.UpGradePointRight.GetComponent<RectTransform>().localPosition = new Vector3(316f,-34.1f,0);
                    break;
            }

            // A null next template greys the button; OnUpgradeButton repeats the same lookup and
            // then shows the "full" prompt instead of a price.
            CardSlot_CardSlot nextCardSlotTemplate = CardSlotTemplateUtil.GetNextCardSlotTemplate(cardSlotTemplate.Id, (int)cardSlotInfo.CardSlotIndex);

            if(nextCardSlotTemplate!=null)
            {
                GameUtil.setUIPanelGray(m_objUpgradeButton, false);
            }
            else
            {
                GameUtil.setUIPanelGray(m_objUpgradeButton, true);
            }

            //$Recommend
            RecommendDataModule rdm = Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule);
            // The recommendation is enabled only when HasCardCanFill finds a candidate, so a
            // filled slot always turns it off.
            rdm.SetEnable(GetRecommendType(), HasCardCanFill(), 9);
        }

        /// <summary>
        /// Clears the star anchor and adds one LittleStar per grade: grade 3 gives three stars, and
        /// grade 0 or less gives none.
        /// </summary>
        private void RefreshGradePanel(CardSlot_CardSlot cardSlotTemplate)
        {
            //删除原本的
            GameUtil.DestoryAllChildren(m_objStarAnchor);

            UnityEngine.Object prefab = ResourcesManager.Load("UI/Component/LittleStar", typeof(GameObject));

            for(int i=0;i<cardSlotTemplate.Grade; ++i)
            {
                GameObject gObject = (GameObject)GameObject.Instantiate(prefab);
                // Passing false keeps the prefab's local position and scale relative to the
                // anchor.
                gObject.transform.SetParent(m_objStarAnchor.transform,false);
            }

        }

        protected override void OnSetData(object data)
        {
            
        }

        /// <summary>
        /// Uses the slot's current template id and index to find the next grade. If one exists, it
        /// shows a one-price message box with that grade's name and UpgradeCost; otherwise it shows
        /// a prompt.
        /// </summary>
        public void OnUpgradeButton()
        {
            CardSlotInfo cardSlotInfo = this.Data as CardSlotInfo;

            CardSlot_CardSlot nextCardSlotTemplate = CardSlotTemplateUtil.GetNextCardSlotTemplate(cardSlotInfo.CardSlotTemplateId, (int)cardSlotInfo.CardSlotIndex);


            if (nextCardSlotTemplate != null)
            {
                StringTF stf = GameLogic.GameLocalString.getStringTF("CardSlotPanel_UpgradeConfirm", nextCardSlotTemplate.GradeName);
                GameUtil.showMessageBox(stf, AskMessegeType.OnePrice, MessageBlockType.NoBlock, nextCardSlotTemplate.UpgradeCost, 0, this.OnUpgradeConfirmOk, null, true);
            }
            else
            {
                StringTF stf = GameLogic.GameLocalString.getStringTF("CardSlotPanel_UpgradeFull");
                GameUtil.showPrompt(stf);
            }

        }

        /// <summary>
        /// Passes a click from the card panel straight to the click callback held by the base
        /// class.
        /// </summary>
        public void OnCardClicked(int index, object data)
        {
            m_click(index, data);
        }

        /// <summary>
        /// Only sends the request by slot index; the panel itself is not refreshed here.
        /// </summary>
        public void OnUpgradeConfirmOk(ConfirmDelegateData userData, object data)
        {
            CardSlotInfo cardSlotInfo = this.Data as CardSlotInfo;

            GameUtil.getAccountDataModule().SendCardSlotUpgrade(cardSlotInfo.CardSlotIndex);
        }

        /// <summary>
        /// True when this slot is empty and some private card template is owned by the player, not
        /// placed in any slot, and of a grade no higher than the slot's. For example, a grade-3
        /// slot accepts an owned, free grade-2 card but skips a grade-4 one.
        /// </summary>
        private bool HasCardCanFill()
        {
            CardSlotInfo cardSlotInfo = Data as CardSlotInfo;

            Debug.Log("index = " + cardSlotInfo.CardSlotIndex);

            // -1 marks an empty slot; a filled slot never needs a recommendation.
            if (cardSlotInfo.CardTemplateIdInSlot != -1)
            {
                Debug.Log("CardTemplateIdInSlot != -1");
                return false;
            }

            //$遍历得到所有的私有牌
            List<Card_Card> privateCardTemplates = LocalModelManager.Instance.GetCard_CardModelInstance().GetAllElements();
            CardSlot_CardSlot cardSlotTemplate = LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetElementById(cardSlotInfo.CardSlotTemplateId);

            foreach(Card_Card p in privateCardTemplates)
            {
                // The Card wrapper is built for every template but is used only to read the grade
                // through OriginalTemplate.
                Card card = new Card();
                card.TemplateId = p.Id;
                if(p.PrivateCard && GameUtil.getAccountDataModule().IsOwnPrivateCard(p.Id) )
                {
                    // A non-null result means the card already sits in some slot.
                    CardSlotInfo cardSlotInfoOnSlot = GameUtil.getAccountDataModule().IsOccupiedByCardSlot(p.Id);
                    if(cardSlotInfoOnSlot==null)
                    {
                        if(card.OriginalTemplate.Grade<=cardSlotTemplate.Grade)
                        {
                            Debug.Log("TRUE");
                            return true;
                        }
                    }
                }
            }
            

            Debug.Log("last return");
            return false;
        }

        /// <summary>
        /// Switches this panel to its right-hand variant: the star row and upgrade button move to
        /// the world positions of their right-side placeholders, and the frame is mirrored.
        /// </summary>
        public void SetButtonPos()
        {
            //设置方向
            m_objStarAnchor.GetComponent<RectTransform>().position = m_StarAnchorRightTemp.transform.position;
            m_objUpgradeButton.GetComponent<RectTransform>().position = m_UpgradeButtonRightTemp.transform.position;
            //按钮的朝左朝右是通过父节点CardSlotPanel 的 localScale 和 获得按钮的图片来进行镜面反转实现的。
            m_FrameRight.GetComponent<RectTransform>().localScale = new Vector3(-1, 1, 1);
        }


    }
}

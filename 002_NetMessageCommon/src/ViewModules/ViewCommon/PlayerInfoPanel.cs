/*
 * Builds the card-and-button panel for one player. OnCreate caches text fields, three card groups
 * and four buttons, and subscribes each button to a handler. SetHandCards, SetWaitingRecruitCards
 * and SetCaptureCards each rebuild a group from a card list and record which RepeatViewItemButton
 * stands for which card, so findCardGameObject can later map a template id back to its button
 * object. Card and button clicks are gated by flags set at rebuild time and by the self player's
 * data, then turned into events or client messages posted on GC_Native.
 */
using System.Collections.Generic;
using Database;
using GameLogic;
using GameService.ClientServerCommon;
using NetMessageCommon;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ViewModules.ViewCommon {
    public class PlayerInfoPanel : RepeatViewItem {
        private Text m_textUserName;
        private Text m_textGold;
        private Text m_textEnergy;
        private Text m_textCountdown;
        private GameObject m_handCardGroup;
        private GameObject m_waitingRecruitCardGroup;
        private GameObject m_captureCardGroup;
        private GameObject m_buttonAttack;
        private GameObject m_buttonTrust;
        private GameObject m_buttonEndTurn;
        private GameObject m_buttonCancel;
        private GameObject m_objCurrentFlag;
        private GameObject m_objCurrentTargetFlag;
        private GameObject m_objTrustFlag;
        /// <summary>
        /// Every key is read with the indexer, so the prefab must provide all fourteen named
        /// objects or creation throws.
        /// </summary>
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects) {
            m_textUserName = allGameObjects["PG_UserNameText"].GetComponent<Text>();
            m_textGold = allGameObjects["PG_GoldText"].GetComponent<Text>();
            m_textEnergy = allGameObjects["PG_EnergyText"].GetComponent<Text>();
            m_textCountdown = allGameObjects["PG_CountdownText"].GetComponent<Text>();
            m_handCardGroup = allGameObjects["PG_HandCardGroup"];
            m_waitingRecruitCardGroup = allGameObjects["PG_WaitRecruitCardGroup"];
            m_captureCardGroup = allGameObjects["PG_CaptureCardGroup"];
            m_buttonAttack = allGameObjects["PG_AttackButton"];
            m_buttonTrust = allGameObjects["PG_TrustButton"];
            m_buttonEndTurn = allGameObjects["PG_EndTurnButton"];
            m_buttonCancel = allGameObjects["PG_CancelButton"];
            m_objCurrentFlag = allGameObjects["PG_CurrentFlagImage"];
            m_objCurrentTargetFlag = allGameObjects["PG_CurrentTargetFlagImage"];
            m_objTrustFlag = allGameObjects["PG_TrustText"];

            ViewTools.subscribeButtonEvent(m_buttonAttack, onButtonAttack, true);
            ViewTools.subscribeButtonEvent(m_buttonTrust, onButtonTrust, true);
            ViewTools.subscribeButtonEvent(m_buttonEndTurn, onButtonEndTurn, true);
            ViewTools.subscribeButtonEvent(m_buttonCancel, onButtonCancel, true);
        }

        public void SetUserName(string userName) {
            m_textUserName.text = userName;
        }

        public void SetGold(long gold) {
            m_textGold.text = gold.ToString();
        }

        public void SetEnergy(long energy) {
            m_textEnergy.text = energy.ToString();
        }

        public void SetCountdown(double time) {
            // Shows one decimal place; 12.34 displays as 12.3.
            m_textCountdown.text = time.ToString("#0.0");
        }

        /// <summary>
        /// These lists back findCardGameObject; each setter empties its list with the old buttons
        /// before refilling it.
        /// </summary>
        private List<RepeatViewItem> m_handCardItemList = new List<RepeatViewItem>();
        private List<RepeatViewItem> m_waitingRecruitCardItemList = new List<RepeatViewItem>();
        private List<RepeatViewItem> m_captureCardItemList = new List<RepeatViewItem>();
        /// <summary>
        /// Set by SetHandCards. It gates onHandCardClicked, which also serves waiting-recruit cards
        /// and the self player's capture cards.
        /// </summary>
        private bool m_canClickCards;
        /// <summary>
        /// Set by SetCaptureCards: false for the self player, otherwise the caller's
        /// AllowOpponentCaptureClick.
        /// </summary>
        private bool m_canClickCaptureCards;

        public void SetHandCards(List<Card> cardList, bool canClickCards) {
            // Old buttons are destroyed and the list cleared before rebuilding, so the list
            // matches the group's children; an empty cardList leaves the group empty. Each button
            // carries its position i and its Card as data, and is labelled with the card's colored
            // text.
            GameUtil.DestoryAllChildren(m_handCardGroup);
            m_handCardItemList.Clear();
            var childTemplate = ResourcesManager.Load("UI/Component/RepeatViewItemButton", typeof(GameObject));

            for (int i = 0; i < cardList.Count; ++i) {
                RepeatViewItemButton item = new RepeatViewItemButton();
                item.Create(m_handCardGroup, childTemplate, i, onHandCardClicked, cardList[i]);
                item.SetName(cardList[i].ToStringWithColor());
                m_handCardItemList.Add(item);
            }

            // Clickability is stored after the rebuild and applies to every button in the group at
            // once.
            m_canClickCards = canClickCards;
        }

        /// <summary>
        /// Clears only the lookup list; the buttons stay on screen, but findCardGameObject no
        /// longer finds them.
        /// </summary>
        public void ClearHandCards(){
            m_handCardItemList.Clear();
        }

        public void onHandCardClicked(int index, object data) {
            // Clicks are ignored unless the last SetHandCards allowed them. Otherwise the card's
            // TemplateId is logged and raised as EventOnDropHandleCard.
            if (!m_canClickCards)
            {
               return; 
            }

            LogUtil.Info("click card. " + ((Card)data).TemplateId);
            GameUtil.DispatchEvent(EventID.EventOnDropHandleCard, ((Card)data).TemplateId);
        }

        public void onCaptureCardClicked(int index, object data) {
            // A click passes two gates: this panel's flag from SetCaptureCards and the self
            // player's AllowSelectOpponentCaptures.
            if (!m_canClickCaptureCards)
            {
                return;
            }

            if (!GameUtil.getGameDataModule().getSelf().AllowSelectOpponentCaptures)
            {
                return;
            }
            LogUtil.Info("click capture card. " + ((Card)data).TemplateId);
            //发送选择俘虏牌信令时
            NetMessageCommon.CGDecideSelectOpponentCapture msg = new NetMessageCommon.CGDecideSelectOpponentCapture();
            // The message names the card by TransferId and the seat of the opponent this panel
            // shows. AllowSelectOpponentCaptures is cleared before posting, so further capture
            // clicks are ignored until it is set true again.
            msg.cardTransferId = ((Card)data).TransferId;
            msg.seatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(Index);
            GameUtil.getGameDataModule().getSelf().AllowSelectOpponentCaptures = false;

            GameUtil.PostMessage(NetChannel.GC_Native, msg);
        }
        public void SetWaitingRecruitCards(List<Card> cardList) {
            GameUtil.DestoryAllChildren(m_waitingRecruitCardGroup);
            m_waitingRecruitCardItemList.Clear();
            var childTemplate = ResourcesManager.Load("UI/Component/RepeatViewItemButton", typeof(GameObject));
            for (int i = 0; i < cardList.Count; ++i) {
                RepeatViewItemButton item = new RepeatViewItemButton();
                // Waiting-recruit buttons share onHandCardClicked, so they obey m_canClickCards
                // from the last SetHandCards call; this method leaves that flag unchanged.
                item.Create(m_waitingRecruitCardGroup, childTemplate, i, onHandCardClicked, cardList[i]);
                item.SetName(cardList[i].ToStringWithColor());
                m_waitingRecruitCardItemList.Add(item);
            }
        }

        public void SetCaptureCards(List<Card> cardList, bool isSelfPlayer, bool AllowOpponentCaptureClick) {
            GameUtil.DestoryAllChildren(m_captureCardGroup);
            m_captureCardItemList.Clear();
            var childTemplate = ResourcesManager.Load("UI/Component/RepeatViewItemButton", typeof(GameObject));
            for (int i = 0; i < cardList.Count; ++i) {
                RepeatViewItemButton item = new RepeatViewItemButton();
                // The self player's capture cards route to onHandCardClicked, and an opponent's to
                // onCaptureCardClicked.
                if (isSelfPlayer) {
                    item.Create(m_captureCardGroup, childTemplate, i, onHandCardClicked, cardList[i]);
                }
                else {
                    item.Create(m_captureCardGroup, childTemplate, i, onCaptureCardClicked, cardList[i]);
                }
                item.SetName(cardList[i].ToStringWithColor());
                m_captureCardItemList.Add(item);
            }

            if (isSelfPlayer) {
                m_canClickCaptureCards = false;
            }
            else {
                m_canClickCaptureCards = AllowOpponentCaptureClick;
            }
        }
        public void onButtonAttack() {
            //发送选择要杀的玩家的信令
            CGSelectAttackPlayer msg = new CGSelectAttackPlayer();
            // Unlike the head panel's attack handler, this one leaves the button visible after
            // sending.
            msg.opponentSeatIndex = GameUtil.getGameDataModule().SideIndex2SeatIndex(Index);
            GameUtil.PostMessage(NetChannel.GC_Native, msg);
        }

        public void onButtonTrust() {
            //发送托管信令
            CGTrustAi msg = new CGTrustAi();
            // This is the same trust toggle as the head panel: the request negates the current
            // TrustAiRunning, and only enabling trust updates local state and raises
            // EventShowUntrustButton immediately.
            msg.trust = !GameUtil.getGameDataModule().getSelf().TrustAiRunning;
            GameUtil.PostMessage(NetChannel.GC_Native, msg);

            if(msg.trust) {
                GameUtil.setSocketClientBlockReciveDispatch(false);
                GameUtil.getGameDataModule().getSelf().SetTrustAiRunning(msg.trust);
                GameUtil.DispatchEvent(EventID.EventShowUntrustButton, msg.trust);
            }
        }

        public void onButtonEndTurn() {
            // Card selection is switched off and the hint card hidden locally before the end-turn
            // message is sent.
            GameUtil.getGameDataModule().getSelf().AllowSelectCards = false;

            GameUtil.DispatchEvent(EventID.EventHideHintCard, null);

            //发送结束回合信令
            NetMessageCommon.CGEndTurn msg = new NetMessageCommon.CGEndTurn();
            GameUtil.PostMessage(NetChannel.GC_Native, msg);
        }

        public void onButtonCancel() {
            //发送取消所有选择信令
            NetMessageCommon.CGCancel msg = new NetMessageCommon.CGCancel();
            GameUtil.PostMessage(NetChannel.GC_Native, msg);
        }

        public void showAttackButton(bool show) {
            m_buttonAttack.SetActive(show);
        }

        public void showTrustButton(bool show) {
            m_buttonTrust.SetActive(show);
        }
        public void showEndTurnButton(bool show) {
            m_buttonEndTurn.SetActive(show);
        }
        public void showCancelButton(bool show) {
            m_buttonCancel.SetActive(show);
        }

        public void showCurrentFlag(bool show) {
            m_objCurrentFlag.SetActive(show);
        }

        public void showCurrentTargetFlag(bool show) {
            m_objCurrentTargetFlag.SetActive(show);
        }

        public void showTrustFlag(bool show) {
            m_objTrustFlag.SetActive(show);
        }
        /// <summary>
        /// Searches the hand, then waiting-recruit, then capture buttons, and returns the first
        /// button root whose card has this template id, or null. A duplicated id resolves to the
        /// earliest match in that order.
        /// </summary>
        public GameObject findCardGameObject(int cardTemplateId) {
            GameObject go = findCardGameObject(m_handCardItemList, cardTemplateId);
            if (go != null) {
                return go;
            }

            go = findCardGameObject(m_waitingRecruitCardItemList, cardTemplateId);
            if (go != null) {
                return go;
            }

            go = findCardGameObject(m_captureCardItemList, cardTemplateId);
            if (go != null) {
                return go;
            }

            return null;
        }

        private GameObject findCardGameObject(List<RepeatViewItem> cardItemList, int cardTemplateId) {
            foreach (var item in cardItemList) {
                // Each item's Data is the Card given at creation by the setters above; matching is
                // by TemplateId, not TransferId.
                Card card = item.Data as Card;
                if (card.TemplateId == cardTemplateId) {
                    return item.RootGameObject;
                }
            }

            return null;
        }

        protected override void OnRefresh() {

        }

        protected override void OnSetData(object data) {

        }

        protected override void OnDestroy() {
        }
    }
}

// Stands in for the game server's side of GameLogicBridge: the rule code's ...S2C calls become the
// GC messages the client mirrors, sent to the seat they name (a stand-in opponent has no client).
// The turn's state machine calls (Start.., OpponentEnd..) stay the base class's no-ops: the
// stand-in's own flow drives the turns.
using System;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;

namespace GameServer
{
    public class ServerGameBridge : GameLogicBridge
    {
        private readonly ServerGame m_game;

        public ServerGameBridge(ServerGame game)
        {
            m_game = game;
        }

        public override void GetCardS2C(int seatIndex, List<Card> cards, int remainInDealer, CardPositionType positionFrom, CardPositionType positionTo)
        {
            foreach (int toSeat in m_game.HumanSeats())
            {
                GCMoveCards msg = new GCMoveCards();
                msg.seatIndex = seatIndex;
                msg.remainInDealer = remainInDealer;
                msg.positionFrom = positionFrom;
                msg.positionTo = positionTo;
                foreach (Card card in cards)
                {
                    CommonCardInfo info = m_game.Game.ConvertCard2CommonCardInfo(card);
                    // Another seat's hand and the deck stay face down.
                    if (positionTo == CardPositionType.Dealer || (positionTo == CardPositionType.InHand && toSeat != seatIndex))
                    {
                        info.cardTemplateId = -1;
                    }
                    msg.cardInfoList.Add(info);
                }
                m_game.SendTo(toSeat, msg);
            }
            m_game.Shows(1);
        }

        public override void GCSyncCardsInfoS2C(int seatIndex, CardPositionType cardPositionType, bool broadcast)
        {
            foreach (int toSeat in m_game.HumanSeats())
            {
                if (!broadcast && toSeat != seatIndex)
                {
                    continue;
                }
                GCSyncCardsInfo msg = new GCSyncCardsInfo();
                msg.seatIndex = seatIndex;
                msg.position = cardPositionType;
                foreach (Card card in m_game.Game.PlayerList[seatIndex].GetCardsList(cardPositionType))
                {
                    CommonCardInfo info = m_game.Game.ConvertCard2CommonCardInfo(card);
                    if (cardPositionType == CardPositionType.InHand && toSeat != seatIndex)
                    {
                        info.cardTemplateId = -1;
                    }
                    msg.cardList.Add(info);
                }
                m_game.SendTo(toSeat, msg);
            }
        }

        public override void AllowActionsForSelectCardsS2C(int seatIndex, CardPositionType cardPositionType, int actionTypes, int campTypes, StrategyType strategyType, bool strategyTypeEnable, int atkMin, int atkMax, int allowClassType, int strategyCostMin, int strategyCostMax, int selectCardByCardActionTypes)
        {
            GCAllowActionsForSelectCards msg = new GCAllowActionsForSelectCards();
            msg.cardPositionType = cardPositionType;
            msg.actionTypes = actionTypes;
            msg.campTypes = campTypes;
            msg.strategyType = strategyType;
            msg.strategyTypeEnable = strategyTypeEnable;
            msg.ATK_min = atkMin;
            msg.ATK_max = atkMax;
            msg.classTypes = allowClassType;
            msg.strategyCost_min = strategyCostMin;
            msg.strategyCost_max = strategyCostMax;
            msg.selectCardByCardActionTypes = selectCardByCardActionTypes;
            m_game.Game.PlayerList[seatIndex].LastGCAllowActionsForSelectCards = msg;
            // Only the seat whose choice the table waits for picks by hand.
            if (seatIndex == m_game.Acting.SeatIndex)
            {
                m_game.SendTo(seatIndex, msg);
            }
        }

        public override void GCShowButtonS2C(int seatIndex, ButtonType buttonType, bool show)
        {
            GCShowButton msg = new GCShowButton();
            msg.type = buttonType;
            msg.show = show;
            m_game.SendTo(seatIndex, msg);
        }

        public override void GCEnergyChangeS2C(int seatIndex, long value, long changeValue, bool showEffect)
        {
            GCAttributeChange msg = new GCAttributeChange();
            msg.seatIndex = seatIndex;
            msg.key = PlayerAttributeKey.Energy;
            msg.value = value;
            msg.changeValue = changeValue;
            msg.showEffect = showEffect;
            m_game.SendToAll(msg);
        }

        public override void GCSyncAttributeS2C(int seatIndex, PlayerAttributeKey key, long value)
        {
            GCAttributeChange msg = new GCAttributeChange();
            msg.seatIndex = seatIndex;
            msg.key = key;
            msg.value = value;
            m_game.SendToAll(msg);
        }

        public override void GCNickNameS2C(int seatIndex, string nickName)
        {
            GCNickName msg = new GCNickName();
            msg.seatIndex = seatIndex;
            msg.nickName = nickName;
            m_game.SendToAll(msg);
        }

        public override void NormalAttackStart(int seatIndex, int cardTransferId)
        {
            GCNormalAttackStart msg = new GCNormalAttackStart();
            msg.seatIndex = seatIndex;
            msg.cardTransferId = cardTransferId;
            m_game.SendToAll(msg);
        }

        public override void NormalAttackEnd(int seatIndex, bool hasCompleted)
        {
            GCNormalAttackEnd msg = new GCNormalAttackEnd();
            msg.seatIndex = seatIndex;
            msg.hasCompleted = hasCompleted;
            m_game.SendToAll(msg);
            // A battle is shown as both cards turned face up and the attack played.
            m_game.Shows(hasCompleted ? 2 : 0);
        }

        public override void GCAttackSkillCardIdS2C(Card card, Card captureCard)
        {
            GCAttackSkillId msg = new GCAttackSkillId();
            msg.cardTransferId = card != null ? card.TransferId : -1;
            msg.captureCardTransferId = captureCard != null ? captureCard.TransferId : -1;
            m_game.SendToAll(msg);
        }

        public override void GCTriggerS2C(int seatIndex, TriggerType triggerType, bool broadcast)
        {
            GCTrigger msg = new GCTrigger();
            msg.triggerType = triggerType;
            if (broadcast)
            {
                m_game.SendToAll(msg);
            }
            else
            {
                m_game.SendTo(seatIndex, msg);
            }
        }

        public override void GCSyncCountdownTime(int seatIndex, CountdownTimer countdownTimer)
        {
            GCSyncCountdownTime msg = new GCSyncCountdownTime();
            msg.seatIndex = seatIndex;
            msg.timeSetting = countdownTimer.TimeSetting;
            msg.remainTime = countdownTimer.RemainTime;
            msg.isRunning = countdownTimer.IsRunning;
            msg.playCounter = countdownTimer.PlayCounter;
            m_game.SendToAll(msg);
        }
    }
}

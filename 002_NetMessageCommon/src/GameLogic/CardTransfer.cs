/*
 * Holds the game's full card list in shuffled order and maps transfer ids back to cards. Init
 * numbers each card it is given with its position in the input list as its transfer id and then
 * shuffles. The debug and guide variants instead take template and transfer ids from config rows
 * and keep the rows' order, with no shuffle. Lookups search the list for the first card with a
 * matching transfer id.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using LocalModels.Bean;
using LocalModels;

namespace GameLogic
{
    #region 卡牌中转站
    /// <summary>
    /// 卡牌中转站 提供编码和解码功能 即使物理位置 到 逻辑位置的中转服务
    /// </summary>
    public class CardTransfer
    {
        #region 成员变量
        List<Card> m_cards = new List<Card>();

        #endregion

        #region 公共属性

        /// <summary>
        /// 卡牌列表
        /// </summary>
        public List<Card> Cards
        {
            get
            {
                return m_cards;
            }
        }
        #endregion

        #region 公共接口定义
        /// <summary>
        /// The input cards themselves get new transfer ids, so the caller's Card objects are
        /// changed too.
        /// </summary>
        public void Init(List<Card> originalCards)
        {
            LogUtilServer.All.Debug("CardTransfer.Init()");
            // Clearing first matters because RandomOrder appends to the list it is given.
            m_cards.Clear();
            this.RandomOrder(originalCards, m_cards);
        }

        public void InitDebugDealer(List<DebugDealer_DebugDealer> debugCardList)
        {
            LogUtilServer.All.Debug("CardTransfer.InitDebugDealer()");
            m_cards.Clear();

            foreach (DebugDealer_DebugDealer debugCard in debugCardList)
            {
                Card convertCard = new Card();
                convertCard.TemplateId = debugCard.CardTemplateId;
                convertCard.SetTransferId(debugCard.CardTransferId);
                m_cards.Add(convertCard);
            }

        }
        /// <summary>
        /// 新手教学 发牌器
        /// </summary>
        /// <param name="guideCardList"></param>
        public void InitGuideDealer(List<GuideDealer_GuideDealer> guideCardList)
        {
            LogUtilServer.All.Debug("CardTransfer.InitGuideDealer()");
            m_cards.Clear();

            foreach (GuideDealer_GuideDealer guideCards in guideCardList)
            {
                Card convertCard = new Card();
                convertCard.TemplateId = guideCards.CardTemplateId;
                convertCard.SetTransferId(guideCards.CardTransferId);
                m_cards.Add(convertCard);
            }

        }

        /// <summary>
        /// If no card has the id, TransferId2Card returns null and the next line throws
        /// NullReferenceException.
        /// </summary>
        public int TransferId2TemplateId(int transferId)
        {
            Card card = this.TransferId2Card(transferId);
            return card.TemplateId;
        }

        public Card TransferId2Card(int transferId)
        {
            // A linear search; if ids repeat, the first card in shuffled order wins.
            Card result = this.m_cards.Find(p => p.TransferId == transferId);
            return result;
        }

        /// <summary>
        /// 编码的过程中 仅仅打乱的顺序 对于编码本身没影响
        /// </summary>
        /// <param name="originalCards"></param>
        /// <param name="resultCardList"></param>
        public void RandomOrder(List<Card> originalCards, List<Card> resultCardList)
        {
            List<CardHit> hitCardList = new List<CardHit>();

            for (int i = 0; i < originalCards.Count; i++)
            {
                CardHit cardHit = new CardHit();
                cardHit.card = originalCards[i];
                // The transfer id is the card's index in originalCards: the third input card gets
                // 2, wherever it ends up after the shuffle.
                cardHit.card.SetTransferId(i);
                hitCardList.Add(cardHit);
            }

            RandomNumberGenerator r = new RNGCryptoServiceProvider();//使用加密随机数源

            // The same selection loop as CardDealer.AddByRandomOrder: one uniform pick among the
            // unpicked entries per pass.
            for (int i = 0; i < hitCardList.Count; i++)
            {
                int randomIndex = NextRandomIndex(r, hitCardList.Count - i);

                //随机到了cardList.Count-i个元素了

                int index = 0;//又重头开始了
                for (int j = 0; j < hitCardList.Count; j++)
                {
                    if (!hitCardList[j].hasHit)
                    {
                        randomIndex--;
                        if (randomIndex == -1)
                        {
                            break;
                        }
                    }
                    index++;
                }

                hitCardList[index].hasHit = true;

                resultCardList.Add(hitCardList[index].card);
            }

            r.Dispose();
        }

        /// <summary>
        /// Rejection sampling gives an unbiased index in 0..maxExclusive-1; maxExclusive must be
        /// positive.
        /// </summary>
        private static int NextRandomIndex(RandomNumberGenerator rng, int maxExclusive)
        {
            byte[] buffer = new byte[4];
            uint limit = uint.MaxValue - (uint.MaxValue % (uint)maxExclusive);
            uint value;
            do
            {
                rng.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            } while (value >= limit);
            return (int)(value % (uint)maxExclusive);
        }
        #endregion


    }
    #endregion
}

/*
 * A draw pile built from the cards in the game's CardTransfer. Init shuffles the cards that belong
 * to no seat into the pile unless a debug dealer flag is on, in which case the pile stays empty.
 * The end of the list is the top: seeCard peeks at it, getCard takes from it, and returnCards adds
 * to it. AddByRandomOrder shuffles with a cryptographic random source and fills each slot with a
 * uniform pick from the cards not yet taken.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace GameLogic
{
    /// <summary>
    /// 发牌器 用于让玩家从上面拿牌 mesh化
    /// </summary>
    public class CardDealer
    {
        #region 变量定义
        /// <summary>
        /// A new Guid for each dealer instance, exposed by the Guid property.
        /// </summary>
        System.Guid guid = System.Guid.NewGuid();
        /// <summary>
        /// 卡牌列表
        /// </summary>
        List<Card> m_cardList = new List<Card>();
        #endregion
        #region 公共属性定义
        public System.Guid Guid
        {
            get
            {
                return this.guid;
            }
        }

        public List<Card> CardList
        {
            get
            {
                return m_cardList;
            }
        }

        public void Init(Game game)
        {
            this.m_cardList.Clear();

            // Either the server config flag or the local config switch turns on debug dealing, and
            // then this Init leaves the list empty.
            if (!(GameLogicUtil.GetCurServerGameConfigTemplate().DebugDealer ||
              Singleton<GameConfig>.getSingleton().DebugDealerForceOn))//不需要调试发牌器
            {
                List<Card> resultCardList = this.AddByRandomOrder(game.CardTransfer.Cards);

                this.m_cardList = resultCardList;
            }
        }
        #endregion

        #region 公共虚方法定义

        /// <summary>
        /// 看到一张牌
        /// </summary>
        /// <returns></returns>
        public Card seeCard()
        {
            if (this.m_cardList.Count > 0)
            {
                Card card = this.m_cardList[this.m_cardList.Count - 1];
                return card;
            }
            else
            {
                return null;
            }

        }

        /// <summary>
        /// 取牌
        /// </summary>
        /// <returns></returns>
        public List<Card> getCard(int count)
        {
            List<Card> result = new List<Card>();
            if (this.m_cardList.Count > 0)
            {
                // Example: with 5 cards, count 3 returns the last three, topmost first, and leaves
                // 2; with 2 cards left, count 7 returns just those 2. A count of 0 or less returns
                // an empty list.
                for (int i = 0; i < count; i++)
                {
                    Card card = this.m_cardList[this.m_cardList.Count - 1];
                    this.m_cardList.Remove(card);
                    result.Add(card);
                    if (this.m_cardList.Count == 0)
                    {
                        break;
                    }
                }

                return result;
            }
            else
            {
                return result;
            }
        }

        /// <summary>
        /// 归还牌
        /// </summary>
        public void returnCards(List<Card> cardList)
        {
            // Returned cards go on top, so the last card in cardList is the next one drawn.
            this.m_cardList.AddRange(cardList);
        }

        /// <summary>
        /// 剩余数量
        /// </summary>
        public int remainCount()
        {
            return this.m_cardList.Count;
        }

        /// <summary>
        /// 随机增加卡牌 默认不参与私有卡牌 添加之后自动洗牌
        /// </summary>
        /// <param name="originalCards"></param>
        /// <returns></returns>
        public List<Card> AddByRandomOrder(List<Card> originalCards, bool includePrivateCard = false)
        {
            //中转区域
            List<Card> resultCardList = new List<Card>();

            //概率区域
            List<CardHit> hitCardList = new List<CardHit>();
          

            for (int i = 0; i < originalCards.Count; i++)
            {
                if (!includePrivateCard)
                {
                    // Cards with a seat (anything other than -1) are left out unless
                    // includePrivateCard is true.
                    if (originalCards[i].BelongSeatIndex != -1)
                    {
                        continue;//玩家卡组不加入这个 应该通过对应玩家管理
                    }
                }

           
                CardHit cardHit = new CardHit();

                cardHit.card = originalCards[i];

                hitCardList.Add(cardHit);
            }

            RandomNumberGenerator r = new RNGCryptoServiceProvider();//使用加密随机数源

            // Each pass picks one of the Count - i unpicked cards uniformly and appends it, so the
            // result is a random permutation. Each pick scans the whole list, which makes the
            // shuffle O(n^2).
            for (int i = 0; i < hitCardList.Count; i++)
            {
                int randomIndex = NextRandomIndex(r, hitCardList.Count - i);

                //随机到了cardList.Count-i个元素了

                int index = 0;//又重头开始了
                // Walks to the unpicked entry at position randomIndex. Example: 4 entries, entry 1
                // already picked, randomIndex 1: at j=0 the entry is unpicked, so randomIndex
                // becomes 0 and index 1; j=1 is picked, so index becomes 2; at j=2 the entry is
                // unpicked, randomIndex becomes -1, and the walk stops at index 2.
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

            return resultCardList;
        }

        /// <summary>
        /// Rejection sampling: values at or above the largest multiple of maxExclusive are drawn
        /// again, so every remainder is equally likely. For maxExclusive 10 the limit is
        /// 4294967290, and the range 0..4294967289 covers each remainder the same number of times.
        /// maxExclusive must be positive.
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
}

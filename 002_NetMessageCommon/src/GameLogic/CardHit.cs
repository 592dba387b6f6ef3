/*
 * Pairs a card with a picked flag during a shuffle.
 */
namespace GameLogic
{
    /// <summary>
    /// 洗牌时使用的卡牌命中标记
    /// </summary>
    public class CardHit
    {
        public bool hasHit;

        public Card card = new Card();
    }
}

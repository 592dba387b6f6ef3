/*
 * A buff that shifts the card's dynamic ATK by IntValue once, when it is initialized, keeping ATK
 * within 0 to 9, and takes the change back when destroyed. It records the change it actually made,
 * so the undo matches it even when clamping cut the change short.
 */
using NetMessageCommon;
namespace GameLogic
{
    /// <summary>
    /// 修改卡牌攻击力增益
    /// </summary>
    public class ChangeATKCardBuff : CardBuff
    {
        int m_realChangeATK;

        public int RealChangeATK
        {
            get
            {
                return m_realChangeATK;
            }
        }



        #region 抽象方法的实现

        public override NetMessageCommon.CardBuffType OnGetBuffType()
        {
            return NetMessageCommon.CardBuffType.ChangeATKCardBuffType;
        }

        public override void OnInit()
        {

        }

        public override bool OnTriggerByInit()
        {
            return true;
        }

        public override bool OnTriggerByTurn()
        {
            return false;
        }

        public override bool OnTriggerByDestroy()
        {
            return false;
        }

        /// <summary>
        /// Example: ATK 7 with IntValue +5 gives ATK 9 and a real change of 2; ATK 2 with IntValue
        /// -5 gives 0 and a real change of -2.
        /// </summary>
        public override void OnExcuteEffect()
        {
            if (AnchorCard.Template.ATK + this.IntValue > 9)
            {
                m_realChangeATK = 9 - AnchorCard.Template.ATK;
                AnchorCard.Template.ATK = 9;
            }
            else if (AnchorCard.Template.ATK + this.IntValue < 0)
            {
                m_realChangeATK = 0 - AnchorCard.Template.ATK;
                AnchorCard.Template.ATK = 0;
            }
            else
            {
                m_realChangeATK = this.IntValue;
                AnchorCard.Template.ATK += this.IntValue;
            }
        }

        public override void OnDestroy()
        {
            // Subtracting the recorded change restores 7 and 2 in those examples. If ATK was
            // changed in between, the subtraction applies to that value and the result is clamped
            // to 0..9 again.
            AnchorCard.Template.ATK -= RealChangeATK;
            if (AnchorCard.Template.ATK > 9)
            {
                AnchorCard.Template.ATK = 9;
            }
            else if (AnchorCard.Template.ATK < 0)
            {
                AnchorCard.Template.ATK = 0;
            }
        } 
        #endregion
    }
}

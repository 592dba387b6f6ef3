/*
 * A buff that moves the card's dynamic StrategyCost by IntValue when it is initialized, bounded to
 * 0..9, and undoes the move when destroyed. The change actually applied is kept, so the undo
 * reverses the clamped amount, not the requested one.
 */
using NetMessageCommon;
namespace GameLogic
{
    /// <summary>
    /// 修改卡牌战技消耗增益
    /// </summary>
    public class ChangeStrategyCostCardBuff : CardBuff
    {
        int m_realChangeValue;

        public int RealChangeValue
        {
            get
            {
                return m_realChangeValue;
            }
        }



        #region 抽象方法的实现

        public override NetMessageCommon.CardBuffType OnGetBuffType()
        {
            return NetMessageCommon.CardBuffType.ChangeStrategyCostCardBuffType;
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
        /// Example: cost 1 with IntValue -3 becomes 0 and records -1; cost 8 with +4 becomes 9 and
        /// records 1. The lowered or raised cost is what IsCanActiveBy compares with the player's
        /// energy.
        /// </summary>
        public override void OnExcuteEffect()
        {
            if (AnchorCard.Template.StrategyCost + this.IntValue > 9)
            {
                m_realChangeValue = 9 - AnchorCard.Template.StrategyCost;
                AnchorCard.Template.StrategyCost = 9;
            }
            else if (AnchorCard.Template.StrategyCost + this.IntValue < 0)
            {
                m_realChangeValue = 0 - AnchorCard.Template.StrategyCost;
                AnchorCard.Template.StrategyCost = 0;
            }
            else
            {
                m_realChangeValue = this.IntValue;
                AnchorCard.Template.StrategyCost += this.IntValue;
            }
        }

        public override void OnDestroy()
        {
            // Subtracting the recorded value gives back 1 and 8 in those examples. If the cost was
            // changed in between, for instance by CopyFrom, the subtraction applies to that value
            // and the result is clamped again.
            AnchorCard.Template.StrategyCost -= RealChangeValue;
            if (AnchorCard.Template.StrategyCost > 9)
            {
                AnchorCard.Template.StrategyCost = 9;
            }
            else if (AnchorCard.Template.StrategyCost < 0)
            {
                AnchorCard.Template.StrategyCost = 0;
            }
        } 
        #endregion
    }
}

/*
 * Keeps the buffs of one card and forwards turn updates and dirty-flag handling to each of them.
 * AddBuff builds the subclass for a buff type, initializes it against the anchor card, which may
 * apply its effect at once, and only then stores it. Destroyed buffs stay in the list with
 * NeedRemove set until DeleteNeedRemove drops them.
 */
using System;
using System.Collections.Generic;
using NetMessageCommon;
namespace GameLogic
{
    public class CardBuffManager
    {
        Card m_anchorCard;

        List<CardBuff> m_buffs = new List<CardBuff>();

        public Card AnchorCard
        {
            get
            {
                return m_anchorCard;
            }
        }
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="anchorCard"></param>
        public void Init(Card anchorCard)
        {
            // Card calls this when its original template is first loaded.
            this.m_anchorCard = anchorCard;
        }

        public void AddBuff(NetMessageCommon.CardBuffType buffType, int intValue, int effectTurns = -1)
        {
            CardBuff buff = this.NewBuff(buffType);

            buff.Init(this.AnchorCard, buffType, intValue, effectTurns);

            m_buffs.Add(buff);
        }

        CardBuff NewBuff(NetMessageCommon.CardBuffType buffType)
        {
            switch (buffType)
            {
                case NetMessageCommon.CardBuffType.ChangeATKCardBuffType: return new ChangeATKCardBuff();
                case NetMessageCommon.CardBuffType.ChangeStrategyCostCardBuffType: return new ChangeStrategyCostCardBuff();
                // Only the two buff types that have classes here are supported; any other type
                // throws before anything is added.
                default:
                    throw new Exception("buffType = " + buffType);
            }
        }

        public void UpdateTurn()
        {
            this.m_buffs.ForEach(p => p.UpdateTurn());
        }

        public void ClearDirtyFlag()
        {
            this.m_buffs.ForEach(p => p.ClearDirtyFlag());
        }

        public bool IsDirty()
        {
            // A single dirty buff is enough to make the whole card dirty.
            if (this.m_buffs.Find(p => p.DirtyFlag) == null)
            {
                return false;
            }
            return true;
        }

        public void DeleteNeedRemove()
        {
            this.m_buffs.RemoveAll(p => p.NeedRemove);
        }

    }
}

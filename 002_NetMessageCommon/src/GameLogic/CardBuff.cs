/*
 * Base for effects attached to one card. Init stores the buff's values and may run its effect at
 * once. UpdateTurn counts turns, runs the effect when the subclass asks for it, and destroys a
 * timed buff when its turns run out. Destroy lets the subclass undo its change. Every effect run
 * or destroy sets the dirty flag, which only ClearDirtyFlag resets, and a destroyed buff only sets
 * NeedRemove so that its owner can drop it later. Subclasses decide what the effect is and when it
 * fires through the abstract hooks.
 */
using System;
using NetMessageCommon;
namespace GameLogic
{
    #region 普通卡牌增益基类

    /// <summary>
    /// 普通卡牌增益基类
    /// </summary>
    public abstract class CardBuff

    {
        #region 变量 

        /// <summary>
        /// Taken from the Init argument, not from OnGetBuffType.
        /// </summary>
        NetMessageCommon.CardBuffType m_cardBuffType;

        /// <summary>
        /// Signed amount that the subclass applies.
        /// </summary>
        int m_intValue;

        /// <summary>
        /// -1永久
        /// </summary>
        int m_effectTurns;

        /// <summary>
        /// Counts UpdateTurn calls since Init, for both permanent and timed buffs.
        /// </summary>
        int m_turnCounter;

        Card m_anchorCard;

        /// <summary>
        /// 标脏之后 属性立刻发生变化 但是效果需要统一延时执行
        /// </summary>
        bool m_dirtyFlag;

        /// <summary>
        /// Set only by Destroy; CardBuffManager.DeleteNeedRemove drops buffs with this flag set.
        /// </summary>
        bool m_needRemove;

        #endregion

        #region 公共属性
        /// <summary>
        /// 获取卡牌增益类型
        /// </summary>
        /// <returns></returns>
        public abstract NetMessageCommon.CardBuffType OnGetBuffType();

        /// <summary>
        /// 初始化虚方法
        /// </summary>
        public abstract void OnInit();

        /// <summary>
        /// 初始化之后是否立刻触发相应效果
        /// </summary>
        /// <returns></returns>
        public abstract bool OnTriggerByInit();

        /// <summary>
        /// 回合更新之后是否愿意触发相应效果
        /// </summary>
        /// <returns></returns>
        public abstract bool OnTriggerByTurn();


        /// <summary>
        /// 销毁之前是否立刻触发相应效果
        /// </summary>
        /// <returns></returns>
        public abstract bool OnTriggerByDestroy();

        /// <summary>
        /// 缓冲器触发的时候执行
        /// </summary>
        public abstract void OnExcuteEffect();
        /// <summary>
        /// 销毁虚方法
        /// </summary>
        public abstract void OnDestroy();



        /// <summary>
        /// 卡牌增益类型
        /// </summary>
        NetMessageCommon.CardBuffType CardBuffType
        {
            get
            {
                return m_cardBuffType;
            }
        }

        /// <summary>
        /// 整型数值
        /// </summary>
        public int IntValue
        {
            get
            {
                return m_intValue;
            }
        }

        /// <summary>
        /// 有效回合数
        /// </summary>
        public int EffectTurns
        {
            get
            {
                return m_effectTurns;
            }
        }
        /// <summary>
        /// 回合计数器
        /// </summary>
        public int TurnCounter
        {
            get
            {
                return m_turnCounter;
            }
        }

        /// <summary>
        /// 锚定的卡牌
        /// </summary>
        public Card AnchorCard
        {
            get
            {
                return m_anchorCard;
            }
        }

        /// <summary>
        /// 脏标记
        /// </summary>
        public bool DirtyFlag
        {
            get
            {
                return m_dirtyFlag;
            }
        }

        /// <summary>
        /// 需要销毁
        /// </summary>
        public bool NeedRemove
        {
            get
            {
                return m_needRemove;
            }
        }

        #endregion




        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="anchorCard"></param>
        /// <param name="cardBuffType"></param>
        /// <param name="intValue"></param>
        /// <param name="effectTurns"></param>
        public void Init(Card anchorCard, NetMessageCommon.CardBuffType cardBuffType, int intValue, int effectTurns = -1)
        {
            // -1 (a buff without end) is the only negative value allowed.
            if (effectTurns < -1)
            {
                throw new Exception(this.ToString());
            }

            this.m_anchorCard = anchorCard;

            this.m_cardBuffType = cardBuffType;

            this.m_intValue = intValue;

            this.m_effectTurns = effectTurns;

            this.m_turnCounter = 0;

            // OnInit runs after the fields are set, so a subclass can read IntValue and AnchorCard
            // there; any effect triggered by init runs after it.
            this.OnInit();

            if (this.OnTriggerByInit())
            {
                ExcuteEffect();
            }


        }

        public override string ToString()
        {
            return "CardTemplateId = " + this.AnchorCard.TemplateId + " CardBuffType = " + this.CardBuffType + " IntValue = " + IntValue + " ";
        }

        /// <summary>
        /// 销毁
        /// </summary>
        public void Destroy()
        {
            // A last effect run, if the subclass asks for one, happens before OnDestroy, which is
            // where a subclass reverses its change.
            if (this.OnTriggerByDestroy())
            {
                ExcuteEffect();
            }

            this.OnDestroy();

            // Both flags are set even when no effect ran, so the owner sees a change and knows to
            // drop the buff.
            m_dirtyFlag = true;
            m_needRemove = true;
        }

        /// <summary>
        /// Every effect run marks the buff dirty; apart from Destroy, this is the only place that
        /// sets the flag.
        /// </summary>
        void ExcuteEffect()
        {
            this.OnExcuteEffect();
            m_dirtyFlag = true;
        }

        public void ClearDirtyFlag()
        {
            this.m_dirtyFlag = false;
        }

        /// <summary>
        /// Example with effectTurns 2: the first call makes the counter 1 and the turns 1, and the
        /// turn trigger may fire; the second call makes the turns 0, so Destroy runs and the turn
        /// trigger does not. A buff created with -1 never ends here.
        /// </summary>
        public void UpdateTurn()
        {
            this.m_turnCounter++;
            if (this.EffectTurns == -1)
            {
                if (this.OnTriggerByTurn())
                {
                    ExcuteEffect();
                }
            }
            else
            {
                this.m_effectTurns--;

                // Expiry is checked before the turn trigger, so the last turn destroys the buff
                // and runs no turn effect. A buff created with 0 turns ends on its first call,
                // because 0 becomes -1, which is <= 0.
                if (this.EffectTurns <= 0)
                {
                    this.Destroy();
                    return;
                }

                if (this.OnTriggerByTurn())
                {
                    ExcuteEffect();
                }

            }
        }


    }
    #endregion
}

/*
 * Holds one card's game state: a template id, config records loaded on demand, a mutable copy of
 * the card's stats that buffs and server updates write into, its seat, its action flags and its
 * own buff manager. The first read of Template copies the card's config row into a
 * DynamicCardTemplate, and the strategy and passive-skill records are then looked up by the ids in
 * that copy. TemplateId -1 marks a hidden card; ToString, ToStringWithColor and CopyFrom avoid
 * touching the templates in that case. IsCanActive and IsCanActiveBy test actions against the
 * owning player's energy, and CopyFrom lays a server card snapshot over the local state.
 */
using System;
using LocalModels.Bean;
using NetMessageCommon;
using LocalModels;

namespace GameLogic
{
    /// <summary>
    /// Each card owns its own dynamic template and buff manager, so stat changes made by buffs stay
    /// on this card and do not reach other cards with the same template id.
    /// </summary>
    public class Card
    {
        /// <summary>
        /// 打乱位置的时候 需要隐藏的用-1 具体的用自己的索引 需要特别注意 并非孤立的id 这是玩家本身牌库的一个一个逻辑位置 用于标识是否具名
        /// </summary>
        int m_transferId = -1;

        /// <summary>
        /// 本来的id
        /// </summary>
        int m_templateId = -1;

        /// <summary>
        /// 动态的template 修改战斗数据的都在它里面改
        /// </summary>
        DynamicCardTemplate m_template;

        /// <summary>
        /// 原始模板
        /// </summary>
        Card_Card m_originalTemplate;

        /// <summary>
        /// 战技的模板
        /// </summary>
        Strategy_Strategy m_strategyTemplate;

        /// <summary>
        /// 固有的模板
        /// </summary>
        PassiveSkill_PassiveSkill m_passiveSkillTemplate;

        /// <summary>
        /// 可操作的类型 具体根据服务器广播决定
        /// </summary>
        int m_canActionTypes;

        /// <summary>
        /// 已经做过什么动作了
        /// </summary>
        bool m_isDone;

        /// <summary>
        /// 属于哪个座位索引的牌 -1为未知
        /// </summary>
        int m_belongSeatIndex = -1;

        /// <summary>
        /// 增益管理器
        /// </summary>
        CardBuffManager m_cardBuffManager = new CardBuffManager();

        /// <summary>
        /// Only SetTransferId changes it; CardTransfer.RandomOrder gives each card its index in the
        /// list it was given.
        /// </summary>
        public int TransferId
        {
            get
            {
                return m_transferId;
            }
        }

        /// <summary>
        /// Setting the same id keeps the cached templates, including ATK and StrategyCost already
        /// changed by buffs or CopyFrom; a different id discards them, and they are rebuilt on the
        /// next read.
        /// </summary>
        public int TemplateId
        {
            get
            {
                return m_templateId;
            }
            set
            {
                // A new id drops the templates built from the old one.
                if (m_templateId != value)
                {
                    m_template = null;
                    m_originalTemplate = null;
                    m_strategyTemplate = null;
                    m_passiveSkillTemplate = null;
                }
                m_templateId = value;
            }
        }

        /// <summary>
        /// The copy is built once per template id, and later writes to ATK or StrategyCost go into
        /// this copy, never into the config row it came from.
        /// </summary>
        public DynamicCardTemplate Template
        {
            get
            {
                //手动复制 防止Template被引用
                if (m_template == null)
                {
                    // m_template is assigned before its fields are filled because
                    // StrategyTemplate, read for StrategyCost below, calls this.Template again;
                    // that inner read returns this half-filled object instead of building a second
                    // one.
                    m_template = new DynamicCardTemplate();

                    m_template.AnimationCardBackToFace = OriginalTemplate.AnimationCardBackToFace;
                    m_template.AnimationCardFaceAttacked = OriginalTemplate.AnimationCardFaceAttacked;
                    m_template.AnimationCardFaceCaptured = OriginalTemplate.AnimationCardFaceCaptured;
                    m_template.AnimationCardFaceNormalAttack = OriginalTemplate.AnimationCardFaceNormalAttack;
                    m_template.AnimationCardFaceNormalAttackBothSide = OriginalTemplate.AnimationCardFaceNormalAttackBothSide;
                    m_template.AnimationCardFaceNormalAttackEffect = OriginalTemplate.AnimationCardFaceNormalAttackEffect;
                    m_template.AnimationCardFacePassiveSkillAttacked = OriginalTemplate.AnimationCardFacePassiveSkillAttacked;
                    m_template.AnimationCardFacePassiveSkillStart = OriginalTemplate.AnimationCardFacePassiveSkillStart;
                    m_template.AnimationCardFaceUsePassiveSkillEffect = OriginalTemplate.AnimationCardFaceUsePassiveSkillEffect;
                    m_template.AnimationCardFaceUseSkillEffect = OriginalTemplate.AnimationCardFaceUseSkillEffect;
                    m_template.ATK = OriginalTemplate.ATK;
                    m_template.AttackCost = OriginalTemplate.AttackCost;
                    m_template.Camp = OriginalTemplate.Camp;
                    m_template.CardDetailInHandFaceResPathForUI = OriginalTemplate.CardDetailInHandFaceResPathForUI;
                    m_template.CardInCaptureFaceResPathForScene = OriginalTemplate.CardInCaptureFaceResPathForScene;
                    m_template.CardInCaptureFaceResPathForUI = OriginalTemplate.CardInCaptureFaceResPathForUI;
                    m_template.CardInHandFaceResPathForScene = OriginalTemplate.CardInHandFaceResPathForScene;
                    m_template.CardInHandFaceResPathForUI = OriginalTemplate.CardInHandFaceResPathForUI;
                    m_template.Class = OriginalTemplate.Class;
                    m_template.Description = OriginalTemplate.Description;
                    m_template.FangShouSound = OriginalTemplate.FangShouSound;
                    m_template.Id = OriginalTemplate.Id;
                    m_template.Name = OriginalTemplate.Name;
                    m_template.NameBoardInCaptureResPath = OriginalTemplate.NameBoardInCaptureResPath;
                    m_template.NameBoardInHandResPath = OriginalTemplate.NameBoardInHandResPath;
                    m_template.PassiveSkillId = OriginalTemplate.PassiveSkillId;
                    m_template.PrivateCard = OriginalTemplate.PrivateCard;
                    m_template.RecuritCost = OriginalTemplate.RecuritCost;
                    m_template.Sex = OriginalTemplate.Sex;
                    // StrategyId must be copied before the next line: StrategyTemplate finds its
                    // record by this value, and if it were still the default 0 it would look up
                    // and cache the record for id 0.
                    m_template.StrategyId = OriginalTemplate.StrategyId;
                    // StrategyCost is the one field taken from the strategy record instead of the
                    // card record.
                    m_template.StrategyCost = StrategyTemplate.StrategyCost;


                }

                return m_template;
            }
        }

        /// <summary>
        /// Loaded on first read from the card config table by m_templateId. That first load is also
        /// where the buff manager gets this card as its anchor, so a template must be read before
        /// AddBuff, which passes the anchor to each new buff.
        /// </summary>
        public Card_Card OriginalTemplate
        {
            get
            {
                if (m_originalTemplate == null)
                {
                    m_originalTemplate = LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(m_templateId);
                    CardBuffManager.Init(this);
                }
                return m_originalTemplate;
            }
        }

        /// <summary>
        /// Cached after the first lookup; reading it builds Template first if it does not exist
        /// yet.
        /// </summary>
        public Strategy_Strategy StrategyTemplate
        {
            get
            {
                if (m_strategyTemplate == null)
                {
                    m_strategyTemplate = LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById(this.Template.StrategyId);
                }
                return m_strategyTemplate;
            }
        }

        /// <summary>
        /// Found by the PassiveSkillId in the dynamic copy, so it matches the template id the card
        /// had when that copy was built.
        /// </summary>
        public PassiveSkill_PassiveSkill PassiveSkillTemplate
        {
            get
            {
                if (m_passiveSkillTemplate == null)
                {
                    m_passiveSkillTemplate = LocalModelManager.Instance.GetPassiveSkill_PassiveSkillModelInstance().GetElementById(this.Template.PassiveSkillId);
                }
                return m_passiveSkillTemplate;
            }
        }

        /// <summary>
        /// 动作
        /// </summary>
        public int CanActionTypes
        {
            get
            {
                return m_canActionTypes;
            }
            // CopyFrom writes the server's canActiveTypes here; ToString and ToStringWithColor
            // treat any nonzero value as the card being able to act.
            set
            {
                m_canActionTypes = value;
            }
        }

        public bool Done
        {
            get
            {
                return m_isDone;
            }
            set
            {
                m_isDone = value;
            }
        }

        /// <summary>
        /// -1 marks a card that belongs to no seat; CardDealer.AddByRandomOrder leaves out cards
        /// with any other value unless includePrivateCard is set.
        /// </summary>
        public int BelongSeatIndex
        {
            get
            {
                return m_belongSeatIndex;
            }
            set
            {
                m_belongSeatIndex = value;
            }
        }

        public CardBuffManager CardBuffManager
        {
            get
            {
                return m_cardBuffManager;
            }
        }

        /// <summary>
        /// Compares the strategy id with the enum's integer value, so the enum values have to equal
        /// the strategy table ids.
        /// </summary>
        public bool IsStrategyType(StrategyType type)
        {
            return this.Template.StrategyId == (int)type;
        }

        public bool IsPassiveSkillType(PassiveSkillType type)
        {
            return this.Template.PassiveSkillId == (int)type;
        }

        /// <summary>
        /// StrategyId 0 means the card has no strategy; IsCanActiveBy uses this to refuse the
        /// Strategy action.
        /// </summary>
        public bool HasStrategy()
        {
            return this.Template.StrategyId != 0;
        }

        public bool HasPassiveSkill()
        {
            return this.Template.PassiveSkillId != 0;
        }

        public void SetTransferId(int transferId)
        {
            m_transferId = transferId;
        }

        /// <summary>
        /// Tests every ActionType value and ORs each one the card may perform into the result.
        /// Example: a card with no strategy and enough energy to attack gets OnlySelect | Discard |
        /// Attack, plus any other value that IsCanActiveBy lets through by default.
        /// </summary>
        public int IsCanActive(Game game, int seatIndex)
        {
            int cardActive = 0;

            foreach (ActionType actionType in Enum.GetValues(typeof(ActionType)))
            {
                if (!this.IsCanActiveBy(actionType, game, seatIndex))
                {
                    continue;
                }

                cardActive |= (int)actionType;
            }
            return cardActive;
        }

        /// <summary>
        /// Checks run in order and the first failing one returns false; an action type not named
        /// below passes. For Attack and Strategy, seatIndex must be a valid index into
        /// game.PlayerList.
        /// </summary>
        public bool IsCanActiveBy(ActionType actionType, Game game, int seatIndex)//不能频繁调用
        {
            if (actionType == ActionType.OnlySelect)
            {
                return true;
            }

            if (actionType == ActionType.Discard)
            {
                return true;
            }

            //检查是否有战技
            if (actionType == ActionType.Strategy && !this.HasStrategy())
            {
                return false;
            }

            // 检查攻击消耗
            if (actionType == ActionType.Attack)
            {
                // Cost equal to energy is allowed: AttackCost 3 with Energy 3 passes, AttackCost 4
                // fails.
                if (this.Template.AttackCost > game.PlayerList[seatIndex].Energy)
                {
                    return false;
                }
            }

            //检查战技消耗
            if (actionType == ActionType.Strategy)
            {
                // StrategyCost is the dynamic value, so a ChangeStrategyCostCardBuff or a server
                // update changes the outcome here.
                if (this.Template.StrategyCost > game.PlayerList[seatIndex].Energy)
                {
                    return false;
                }
            }

            //恃人战技/恃魄战技不能发动
            if (actionType == ActionType.Strategy && this.IsStrategyType(StrategyType.ShiRen))
            {
                return false;
            }

            // These strategy types are refused even after their cost check has passed, so having
            // enough energy is not enough for them.
            if (actionType == ActionType.Strategy && this.IsStrategyType(StrategyType.ShiPo))
            {
                return false;
            }

            if (actionType == ActionType.Strategy && this.IsStrategyType(StrategyType.YouDi))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Advances every buff by one turn. Buffs that expire undo their effect here but stay in
        /// the list until DeleteNeedRemoveBuff.
        /// </summary>
        public void UpdateTurn()
        {
            this.CardBuffManager.UpdateTurn();
        }

        public void ClearDirtyFlag()
        {
            this.CardBuffManager.ClearDirtyFlag();
        }

        /// <summary>
        /// True while any buff has changed the card since the last ClearDirtyFlag, including buffs
        /// that were just destroyed.
        /// </summary>
        public bool IsDirty()
        {
            return this.CardBuffManager.IsDirty();
        }

        public void DeleteNeedRemoveBuff()
        {
            this.CardBuffManager.DeleteNeedRemove();
        }

        /// <summary>
        /// A hidden card prints only "hide", so no template lookup with id -1 happens.
        /// </summary>
        public override string ToString()
        {
            if (this.TemplateId == -1)
            {
                return "hide";
            }
            else
            {
                return string.Format("[Card] [Id = {0}, Active = {1}, Done = {2}, Camp = {3}, Class = {4}, ATK = {5}, ATKCost = {6}, STID = {7}, STCost = {8}, PSID={9}]", this.TemplateId, this.CanActionTypes != 0, this.Done, this.Template.Camp, this.Template.Class, this.Template.ATK, this.Template.AttackCost, this.Template.StrategyId, this.Template.StrategyCost, this.Template.PassiveSkillId);
            }
        }

        /// <summary>
        /// TemplateId is set first, so a changed id drops the old templates before the server's ATK
        /// and StrategyCost are written into the newly built copy.
        /// </summary>
        public void CopyFrom(NetMessageCommon.CommonCardInfo cardInfo)
        {
            // The conversion goes through Game's helper, so this card gets the same template id
            // and transfer id that a freshly converted card would have.
            Card convertCard = Game.ConvertCommonCardInfo2Card(cardInfo);
            this.TemplateId = convertCard.TemplateId;
            this.SetTransferId(convertCard.TransferId);

            this.CanActionTypes = cardInfo.canActiveTypes;
            // The server's ATK and StrategyCost overwrite the local values, including any effect
            // of local buffs. A hidden card (-1) has no template to write to.
            if (cardInfo.cardTemplateId != -1)
            {
                this.Template.ATK = cardInfo.ATK;
                this.Template.StrategyCost = cardInfo.StrategyCost;
            }
            this.Done = cardInfo.done;
        }

        /// <summary>
        /// Builds a debug line with rich-text color tags: Act is green while any action is allowed,
        /// and Do is green while the card is not done. It also reads the strategy record's name and
        /// looks up the camp and class names in their tables.
        /// </summary>
        public string ToStringWithColor()
        {
            if (this.TemplateId == -1)
            {
                return "hide";
            }
            else
            {
                return string.Format("{0} 攻:{1} 策:{2} 耗:{3} 国:<color={4}>{5}</color> 阶:<color={6}>{7}</color> 战技:{8} <color={9}>Act</color> <color={10}>Do</color>", this.Template.Name, this.Template.ATK, this.StrategyTemplate.Name, this.Template.StrategyCost, this.getCampColor(this.Template.Camp), this.getCampName(this.Template.Camp), this.getClassColor(this.Template.Class), this.getClassName(this.Template.Class), this.Template.PassiveSkillId, this.CanActionTypes == 0 ? "black" : "green", !this.Done ? "green" : "black");
            }
        }

        /// <summary>
        /// Any camp other than the four listed stays black.
        /// </summary>
        private string getCampColor(int campId)
        {
            CampType camp = (CampType)campId;
            string c = "black";
            switch (camp)
            {
                case CampType.Wei:
                    c = "#FFFF00";
                    break;
                case CampType.Shu:
                    c = "#00FF00";
                    break;
                case CampType.Wu:
                    c = "#FF0000";
                    break;
                case CampType.Han:
                    c = "#0000FF";
                    break;
            }
            return c;
        }


        /// <summary>
        /// Only King gets a color; every other class is black.
        /// </summary>
        private string getClassColor(int classId)
        {
            ClassType clazz = (ClassType)classId;
            string c = "black";
            switch (clazz)
            {
                case ClassType.King:
                    c = "#FF0000";
                    break;
            }
            return c;
        }

        /// <summary>
        /// Looks up the display name by id in the camp table; getClassName does the same for the
        /// class table.
        /// </summary>
        private string getCampName(int campId)
        {
            return LocalModelManager.Instance.GetCard_CampModelInstance().GetElementById(campId).Name;
        }

        private string getClassName(int classId)
        {
            return LocalModelManager.Instance.GetCard_ClassModelInstance().GetElementById(classId).Name;
        }
    }
}

/*
 * Draws a card in hand from the Card set as Data: the face sprite, the attack number, a class
 * board for kings, a passive-skill or strategy board, and a strategy cost number. Each sprite is
 * loaded by a path of the form texturePath:name. Parts that do not apply are hidden with
 * SetActive(false) rather than cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogic;
using LocalModels.Bean;
using System.Collections.Generic;

namespace ViewModules.ViewCommon
{
    public class CardInHandPanel : RepeatViewItem
    {
        private GameObject m_objFront;
        private GameObject m_objAttackNum;
        private GameObject m_objClassBoard;
        private GameObject m_objPassiveSkillOrStrategyBoard;
        private GameObject m_objCostNumber;
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_objFront = allGameObjects["PG_Front"];
            m_objAttackNum = allGameObjects["PG_AttackNum"];
            m_objClassBoard = allGameObjects["PG_ClassBoard"];
            m_objPassiveSkillOrStrategyBoard = allGameObjects["PG_PassiveSkillOrStrategyBoard"];
            m_objCostNumber = allGameObjects["PG_CostNum"];

        }

        protected override void OnRefresh()
        {
            Card card = (Data as Card);
            DynamicCardTemplate template = card.Template;

            string path = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInHandInUI, template.CardInHandFaceResPathForUI.ToString()).texturePath + ":" + template.CardInHandFaceResPathForUI;
            Sprite sprite = (Sprite)ResourcesManager.Load(path, typeof(Sprite), false);
            m_objFront.GetComponent<Image>().sprite = sprite;

            // The attack value is the sprite name inside the number sheet, so an ATK of 3 loads
            // InScene/Number/NumberInScene0:3.
            sprite = (Sprite)ResourcesManager.Load("InScene/Number/NumberInScene0:" + template.ATK, typeof(Sprite), false);
            m_objAttackNum.GetComponent<Image>().sprite = sprite;

            // The King sprite is loaded only for kings; other cards keep their old sprite, but the
            // next line hides the board.
            if ( template.Class == (int)NetMessageCommon.ClassType.King )
            {
                sprite = (Sprite)Resources.Load("InScene/ClassBoard/King", typeof(Sprite));
                m_objClassBoard.GetComponent<Image>().sprite = sprite;
            }
            m_objClassBoard.SetActive(template.Class == (int)NetMessageCommon.ClassType.King);

            // A passive skill takes precedence: a card with both a passive skill and a strategy
            // shows the passive-skill board.
            if (template.PassiveSkillId > 0)
            {
                path = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.PassiveSkillBoardInScene, template.PassiveSkillId.ToString()).texturePath + ":" + card.Template.PassiveSkillId;
            }
            else if (template.StrategyId > 0)
            {
                var info = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.StrategyBoardInScene, template.StrategyId.ToString());
                // If no strategy frame is found, the board is hidden.
                path = info != null ? info.texturePath + ":" + card.Template.StrategyId : string.Empty;
            }
            else
            {
                path = string.Empty;
            }

            if (string.IsNullOrEmpty(path))
            {
                m_objPassiveSkillOrStrategyBoard.SetActive(false);
            }
            else
            {
                m_objPassiveSkillOrStrategyBoard.SetActive(true);
                sprite = (Sprite)ResourcesManager.Load(path, typeof(Sprite), false);
                m_objPassiveSkillOrStrategyBoard.GetComponent<Image>().sprite = sprite;
            }

            // Cost is shown only for strategy cards, even when the board above shows a passive
            // skill. The value -1 is never displayed, because the cost object is hidden in that
            // case.
            int nCost = -1;
            if (template.StrategyId > 0)
            {
                Strategy_Strategy strategy = LocalModels.LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById((int)(template.StrategyId));
                // Example: a strategy whose StrategyCost is 2 shows the NumberInScene0:2 sprite.
                nCost = strategy.StrategyCost;

                m_objCostNumber.SetActive(true);
                sprite = (Sprite)ResourcesManager.Load("InScene/Number/NumberInScene0:" + nCost, typeof(Sprite), false);
                m_objCostNumber.GetComponent<Image>().sprite = sprite;
                
            }
            else
            {
                m_objCostNumber.SetActive(false);
            }
        }

        protected override void OnSetData(object data)
        {

        }

        protected override void OnDestroy()
        {

        }
    }
}

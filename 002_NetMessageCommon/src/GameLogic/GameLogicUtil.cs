using Framework.Logger;
using LocalModels.Bean;
using NetMessageCommon;
using System;
using System.Collections.Generic;

namespace GameLogic
{
    class GameLogicUtil
    {
        public static GameConfig_GameConfig GetGameConfigTemplate(int gameConfigId)
        {
            return LocalModels.LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetElementById(gameConfigId);
        }

        [ThreadStatic]
        private static int ms_curServerGameConfigId;

        /// <summary>
        /// Set by Game.Init, so on this thread the current game is the one last initialised.
        /// </summary>
        public static void SetCurServerGameConfigId(int gameConfigId)
        {
            ms_curServerGameConfigId = gameConfigId;
        }

        /// <summary>
        /// The config row of the current game; null when its id has no row.
        /// </summary>
        public static GameConfig_GameConfig GetCurServerGameConfigTemplate()
        {
            return GetGameConfigTemplate(ms_curServerGameConfigId);
        }

        /// <summary>
        /// 判断一组牌组合的牌型
        /// </summary>
        /// <param name="in_CaptureList"></param>
        /// <param name="in_InHandList"></param>
        /// <param name="out_KingList"></param>
        /// <param name="out_OtherCards"></param>
        public static void CalculateWinCardCompose(List<Card> in_CaptureList, List<Card> in_InHandList, List<Card> out_KingList, List<Card> out_OtherCards)
        {
            out_KingList.Clear();
            out_OtherCards.Clear();

            // Main camp is the first camp in enum order that has no card in the capture list. All
            // and the unknown camp are ruled out, so if every camp is covered the result stays All
            // and is logged.
            CampType MainCampType = CampType.All;
            Dictionary<CampType, bool> campMap = new Dictionary<CampType, bool>();
            foreach (CampType c in Enum.GetValues(typeof(CampType)))
            {
                campMap.Add(c, true);
            }
            campMap[CampType.All] = false;
            campMap[CampType.CampTypeUnknown] = false;
            foreach (Card card in in_CaptureList)
            {
                campMap[(CampType)card.Template.Camp] = false;
            }
            foreach (KeyValuePair<CampType, bool> i in campMap)
            {
                if (i.Value == true)
                {
                    MainCampType = i.Key;
                    break;
                }
            }

            if (MainCampType == CampType.All)
            {
                string cardsInfo = "[in_InHandList:";
                in_InHandList.ForEach(p => { cardsInfo += p.TemplateId.ToString(); });
                cardsInfo += "][in_CaptureList";
                in_CaptureList.ForEach(p => { cardsInfo += p.TemplateId.ToString(); });
                cardsInfo += "]";
                LogUtilServer.All.Error(cardsInfo);
            }

            // Kings are role cards of the main camp or with no camp, sorted so the highest recruit
            // cost comes first.
            out_KingList.AddRange(in_InHandList.FindAll(p => (p.Template.Class == (int)ClassType.King && (p.Template.Camp == (int)MainCampType || p.Template.Camp == (int)CampType.Han))));
            out_KingList.Sort((p, q) => { return q.Template.RecuritCost - p.Template.RecuritCost; });
            // Indexes out_KingList[0], so this throws when no king was found. Every card sharing
            // the top king's template id is left out.
            out_OtherCards.AddRange(in_InHandList.FindAll(p => (p.TemplateId != out_KingList[0].TemplateId && (p.Template.Camp == (int)MainCampType || p.Template.Camp == (int)CampType.Han))));
            out_OtherCards.Sort((p, q) => { return q.Template.RecuritCost - p.Template.RecuritCost; });
        }

        /// <summary>
        /// 根据 分数 分数 找出 该 分数段的 定义模版
        /// </summary>
        /// <param name="score"></param>
        /// <returns></returns>
        public static LocalModels.Bean.Ranking_Score FindRankingScoreGradeTemplate(long score)
        {
            // Assumes the elements come sorted by ascending ScoreMin. It keeps the last grade
            // whose minimum is at or below score, and falls back to the first grade when the score
            // is below all of them.
            LocalModels.Bean.Ranking_Score result = null;

            foreach (LocalModels.Bean.Ranking_Score scoreTemplate in LocalModels.LocalModelManager.Instance.GetRanking_ScoreModelInstance().GetAllElements())
            {
                if (result == null)
                {
                    result = scoreTemplate;
                }

                if (score >= scoreTemplate.ScoreMin)
                {
                    result = scoreTemplate;
                }
                else
                {
                    break;
                }
            }

            // Null only when the ranking table is empty.
            if (result == null)
            {
                LogUtilServer.All.Error("Didn't find GradeTemplate for score = " + score);
            }

            return result;
        }
    }
}

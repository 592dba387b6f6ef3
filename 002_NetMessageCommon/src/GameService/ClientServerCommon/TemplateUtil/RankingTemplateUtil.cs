/*
 * Maps a ranking score to the Ranking_Score tier it has reached.
 */
using LocalModels;
using LocalModels.Bean;

namespace GameService.ClientServerCommon.TemplateUtil
{
    public class RankingTemplateUtil
    {
        /// <summary>
        /// Keeps the last row whose ScoreMin is at most score and stops at the first row above it,
        /// so rows must be stored in ascending ScoreMin. With mins 0, 100, 500 a score of 320 gives
        /// the 100 row; a score below every min gives the first row.
        /// </summary>
        public static Ranking_Score FindGradeTemplate(long score)
        {
            Ranking_Score resultTemplate = null;
            var allElements = LocalModelManager.Instance.GetRanking_ScoreModelInstance().GetAllElements();
            foreach (Ranking_Score template in allElements)
            {
                if (resultTemplate == null)
                    resultTemplate = template;

                if (score >= template.ScoreMin)
                {
                    resultTemplate = template;
                }
                else
                {
                    break;
                }
            }
            if (resultTemplate == null)
            {
                LogUtilServer.All.Error("Didn't find GradeTemplate for score = " + score);
            }
            return resultTemplate;
        }


    }
}

/*
 * Reads the game configuration table row for a given id and turns its WinStreakRewards field into
 * a lookup from win-streak count to reward drop id. GetWinStreakRewardDropId builds that map for
 * each call and returns 0 when the streak has no entry. GetGameConfigTemplate returns the row
 * itself.
 */
using Ghost.Utility;
using System.Collections.Generic;
using NetMessageCommon;
using Framework.OptionStatistic;


namespace GameLogic
{
    /// <summary>
    /// GameConfig = LocalModels.Bean.GameConfig_GameConfig
    /// </summary>
    public class GameConfigTemplateUtil
    {
        /// <summary>
        /// The array holds flattened key/value pairs: [1,10,3,30] becomes {1:10, 3:30}. With an odd
        /// length the last element is ignored, and a repeated key makes Dictionary.Add throw
        /// ArgumentException.
        /// </summary>
        private static Dictionary<int, int> GetIntIntKeyValueMap(int[] intKeyValueBunch)
        {
            int[] texts = intKeyValueBunch;
            int len = intKeyValueBunch.Length / 2;

            Dictionary<int, int> result = new Dictionary<int, int>();
            for (int i = 0; i < len; i++)
            {
                int key = texts[i * 2];
                int value = texts[i * 2 + 1];
                result.Add(key, value);
            }

            return result;
        }

        /// <summary>
        /// Builds a new dictionary from the row on every call; nothing is cached.
        /// </summary>
        public static Dictionary<int, int> GetWinStreakRewardsMap(int gameConfigTemplateId)
        {
            LocalModels.Bean.GameConfig_GameConfig result = LocalModels.LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetElementById(gameConfigTemplateId);
            return GetIntIntKeyValueMap(result.WinStreakRewards);
        }

        /// <summary>
        /// 当玩家在自己的座位上是第N个赢得比赛 则第N次的奖励模版ID 在 
        /// WinStreakRewards 列表中
        ///  colum_0 : WinStreak_RewardsDropId
        /// </summary>
        /// <param name="gameConfigTemplateId"></param>
        /// <param name="winStreakCount"></param>
        /// <returns></returns>
        public static int GetWinStreakRewardDropId(int gameConfigTemplateId, int winStreakCount)
        {
            Dictionary<int, int> rewardsMap = GetWinStreakRewardsMap(gameConfigTemplateId);
            // A streak count with no entry in the table, for example 2 when only 1 and 3 are
            // listed, returns 0 instead of throwing.
            if (rewardsMap.ContainsKey(winStreakCount))
            {
                return rewardsMap[winStreakCount];
            }

            return 0;
        }

        public static LocalModels.Bean.GameConfig_GameConfig GetGameConfigTemplate(int gameConfigId)
        {
            LocalModels.Bean.GameConfig_GameConfig result = LocalModels.LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetElementById(gameConfigId);
            return result;
        }
    }
}

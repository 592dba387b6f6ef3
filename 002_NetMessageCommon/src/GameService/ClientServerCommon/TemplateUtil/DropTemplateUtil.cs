/*
 * Lists the items a drop pool could give, for display, without rolling any random choice.
 */
using System;
using System.Collections.Generic;
using LocalModels.Bean;
using LocalModels;
using NetMessageCommon;

namespace GameService.ClientServerCommon.TemplateUtil
{
    public class DropTemplateUtil
    {
        /// <summary>
        /// Throws if the pool id is unknown. Items come out in pool order and then unit order, and
        /// the same item can appear more than once if several units hold it.
        /// </summary>
        public static List<ItemInfo> GetMaybeDropItemInfos(int dropPoolTemplateId)
        {
            var poolTemplate = LocalModelManager.Instance.GetDrop_PoolModelInstance().GetElementById(dropPoolTemplateId);
            if (poolTemplate == null)
            {
                throw new Exception("dropPoolTemplateId is not exist. dropPoolTemplateId = " + dropPoolTemplateId);
            }

            List<ItemInfo> resultList = new List<ItemInfo>();
            // Weights and UnitIds are read by the same index, so UnitIds must be at least as long
            // as Weights.
            for (int k = 0; k < poolTemplate.Weights.Length; k++)
            {
                int weight = poolTemplate.Weights[k];
                int unitId = poolTemplate.UnitIds[k];
                if (weight == 0)
                    continue;//概率为0，则不掉落

                Drop_Unit unitTemplate = LocalModelManager.Instance.GetDrop_UnitModelInstance().GetElementById(unitId);
                // ItemIds and ItemCounts are paired by index in the same way.
                for (int j = 0; j < unitTemplate.ItemIds.Length;j++)
                {
                    if (unitTemplate.ItemIds[j] == 0) //不掉落
                        continue;

                    if (unitTemplate.ItemCounts[j] == 0) //个数为0，则在客户端不显示
                        continue;

                    ItemInfo itemInfo = new ItemInfo();
                    itemInfo.ItemTemplateId = unitTemplate.ItemIds[j];
                    itemInfo.PileCount = unitTemplate.ItemCounts[j];
                    resultList.Add(itemInfo);
                }
            }
            return resultList;
        }
    }
}

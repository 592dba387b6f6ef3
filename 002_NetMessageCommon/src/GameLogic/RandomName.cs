/*
 * A random nickname: a family name from RandomName_Family followed by a given name from
 * RandomName_First.
 */
using System.Collections.Generic;
using LocalModels.Bean;

namespace GameLogic
{
    public static class RandomName
    {
        public static string GetRandomName()
        {
            List<RandomName_Family> families = LocalModels.LocalModelManager.Instance.GetRandomName_FamilyModelInstance().GetAllElements();
            List<RandomName_First> firsts = LocalModels.LocalModelManager.Instance.GetRandomName_FirstModelInstance().GetAllElements();
            return families[RandomUtil.Random(0, families.Count - 1)].Value + firsts[RandomUtil.Random(0, firsts.Count - 1)].Value;
        }
    }
}

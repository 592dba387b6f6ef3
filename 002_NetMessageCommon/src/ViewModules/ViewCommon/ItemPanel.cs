/*
 * Fills an item cell from an ItemInfo. The item table entry found by ItemTemplateId supplies the
 * name and the icon sprite, which is loaded through ResourcesManager from IconImageRes, and
 * PileCount supplies the count. OnCreate takes the three children from the name map by indexer,
 * which throws if a name is missing, so the prefab must hold PG_ItemIcon, PG_ItemName and
 * PG_ItemCount. Data of any other type leaves the cell unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;
using LocalModels.Bean;

namespace ViewModules.ViewCommon
{
    /// <summary>
    /// 物品格子：图标、名字和数量。Data 是 ItemInfo（ItemTemplateId、PileCount）。
    /// </summary>
    public class ItemPanel : RepeatViewItem
    {
        GameObject m_ItemIcon;
        GameObject m_ItemName;
        GameObject m_ItemCount;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_ItemIcon = allGameObjects["PG_ItemIcon"];
            m_ItemName = allGameObjects["PG_ItemName"];
            m_ItemCount = allGameObjects["PG_ItemCount"];
        }

        protected override void OnRefresh()
        {
            ItemInfo itemInfo = Data as ItemInfo;
            if (itemInfo == null)
            {
                return;
            }
            // An id missing from the item table keeps the old name and icon, but the count below
            // is still written.
            Item_Item itemTemplate = LocalModels.LocalModelManager.Instance.GetItem_ItemModelInstance().GetElementById(itemInfo.ItemTemplateId);
            if (itemTemplate != null)
            {
                m_ItemName.GetComponent<Text>().text = itemTemplate.ItemName;
                m_ItemIcon.GetComponent<Image>().sprite = ResourcesManager.Load(itemTemplate.IconImageRes, typeof(Sprite)) as Sprite;
            }
            // PileCount 3 shows as "x3".
            m_ItemCount.GetComponent<Text>().text = "x" + itemInfo.PileCount;
        }

        protected override void OnSetData(object data)
        {
        }

        protected override void OnDestroy()
        {
        }
    }
}

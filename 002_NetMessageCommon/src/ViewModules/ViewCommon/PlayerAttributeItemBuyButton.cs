/*
 * Shows an attribute's name, from GameLogic.PlayerAttributeUtil, and its amount, taken from the
 * PlayerAttributeKeyValue in Data, and forwards clicks. onClicked overrides the base click and
 * calls m_buttonClick with the row index and Data; with no callback set, it does nothing.
 * m_buttonClick is public, so both SetButtonClick and direct assignment replace it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;

namespace ViewModules.ViewCommon
{
    /// <summary>
    /// 用某种玩家属性（金币、钻石…）购买的按钮，显示属性名和价格。Data 是 PlayerAttributeKeyValue。
    /// 点击整个按钮时把 index 和 Data 交给 SetButtonClick 设置的回调。
    /// </summary>
    public class PlayerAttributeItemBuyButton : RepeatViewItem
    {
        GameObject m_AttributeName;
        GameObject m_AttributeValue;
        public delegate void OnButtonClick(int index, object data);
        public OnButtonClick m_buttonClick;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_AttributeName = allGameObjects["PG_AttributeName"];
            m_AttributeValue = allGameObjects["PG_AttributeValue"];
        }

        protected override void OnRefresh()
        {
            PlayerAttributeKeyValue keyValue = Data as PlayerAttributeKeyValue;
            if (keyValue == null)
            {
                return;
            }
            m_AttributeName.GetComponent<Text>().text = GameLogic.PlayerAttributeUtil.GetPlayerAttributeName(keyValue.key);
            // The amount is written as the plain long with no currency mark, so 100 shows as
            // "100".
            m_AttributeValue.GetComponent<Text>().text = keyValue.value.ToString();
        }

        public void SetButtonClick(OnButtonClick click)
        {
            m_buttonClick = click;
        }

        public override void onClicked()
        {
            if (m_buttonClick != null)
            {
                m_buttonClick(m_index, Data);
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

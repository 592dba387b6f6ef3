/*
 * Shows one player attribute as an icon and a number, or a price with no icon. SetPlayerAttribute
 * wraps a key and a value in a new PlayerAttributeKeyValue and passes it to SetData. OnRefresh
 * then loads the icon sprite by the key's enum name and writes the value. SetRmb writes straight
 * to the children and hides the icon; OnRefresh turns the icon back on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;

namespace ViewModules.ViewCommon
{
    /// <summary>
    /// 一种玩家属性（金币、钻石…）的图标和数量。Data 是 PlayerAttributeKeyValue；
    /// 人民币价格用 SetRmb 显示，此时不显示图标。
    /// </summary>
    public class PlayerAttributeItem : RepeatViewItem
    {
        GameObject m_AttributeIcon;
        GameObject m_AttributeValue;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_AttributeIcon = allGameObjects["PG_AttributeIcon"];
            m_AttributeValue = allGameObjects["PG_AttributeValue"];
        }

        protected override void OnRefresh()
        {
            PlayerAttributeKeyValue keyValue = Data as PlayerAttributeKeyValue;
            if (keyValue == null)
            {
                return;
            }
            m_AttributeIcon.SetActive(true);
            // The path ends in the enum name, so key Gold loads PlayerAttributeKeyIcon/Gold.
            m_AttributeIcon.GetComponent<Image>().sprite = ResourcesManager.Load("PlayerAttributeKeyIcon/" + keyValue.key.ToString(), typeof(Sprite)) as Sprite;
            m_AttributeValue.GetComponent<Text>().text = keyValue.value.ToString();
        }

        public void SetPlayerAttribute(PlayerAttributeKey key, long value)
        {
            PlayerAttributeKeyValue keyValue = new PlayerAttributeKeyValue();
            keyValue.key = key;
            keyValue.value = value;
            SetData(keyValue);
        }

        /// <summary>
        /// 显示人民币价格（元）
        /// </summary>
        public void SetRmb(float price)
        {
            m_AttributeIcon.SetActive(false);
            // A price of 6 shows as ￥6.
            m_AttributeValue.GetComponent<Text>().text = "￥" + price.ToString();
        }

        /// <summary>
        /// 以右边为准对齐（顶栏里数字向左增长）
        /// </summary>
        public void SetRightAlignment()
        {
            RectTransform rectTransform = m_rootGameObject.transform as RectTransform;
            if (rectTransform != null)
            {
                // Only the pivot's x changes, to 1 (the right edge); y is kept. A root without a
                // RectTransform is left as it is.
                rectTransform.pivot = new Vector2(1, rectTransform.pivot.y);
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

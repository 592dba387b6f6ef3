/*
 * One button in a list of card names. Data holds a card id, which is shown as the card's name, or
 * -1 for the localized "all" label. Clicks go to a single callback along with the item's index and
 * data.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogic;
using LocalModels.Bean;
using System.Collections.Generic;

namespace ViewModules.ViewCommon
{
    // Id是card的id -1就是全部
    class CardNameItem : RepeatViewItem
    {
        private GameObject m_nameButton;
        public delegate void OnButtonClick(int index, object data);
        public OnButtonClick m_buttonClick;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_nameButton = allGameObjects["PG_NameButton"];
            ViewTools.subscribeButtonEvent(m_nameButton, OnButtonClicked);
        }

        protected override void OnRefresh()
        {
            // The cast unboxes Data, so Data must be a boxed int.
            int nId = (int)Data;
            string text;
            if (nId == -1)
            {
                text = GameLogic.GameLocalString.getStringWithoutFormat("CardNameItem_ComboAll");
            }
            else
            {
                Card_Card card = LocalModels.LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(nId);
                text = card.Name;
            }

            m_nameButton.GetComponentInChildren<Text>().text = text;

        }

        /// <summary>
        /// Replaces any earlier callback; only one is kept.
        /// </summary>
        public void SetButtonClick( OnButtonClick click)
        {
            m_buttonClick = click;
        }

        public void OnButtonClicked()
        {
            // If no callback has been set, clicks do nothing.
            if ( m_buttonClick != null )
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

/*
 * A shop tab that swaps between two child images for its selected and unselected states. Data is a
 * boxed int tab type. A refresh sets the label of both images for types 1 to 3, loads both
 * sprites, shows one image according to m_isSelected and applies the recommend marker.
 * setButtonSelectStatus refreshes immediately, and SetRecommend updates the marker directly.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using NetMessageCommon;
using LocalModels.Bean;
using LocalModels;
using GameLogic;
using UIExtend;

namespace ViewModules.ViewCommon
{
    class ShopTabButton : RepeatViewItem
    {
        GameObject m_UnSelectImg;
        GameObject m_SelectImg;
        bool m_isSelected;
        bool m_needRecommend;
        GameObject m_recommend;

        public ShopTabButton()
        {

        }
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_UnSelectImg = allGameObjects["PG_Normal_btn"];
            m_SelectImg = allGameObjects["PG_Selected_btn"];
            m_recommend = allGameObjects["PG_Prompt_ShopTabButton"];
        }
        protected override void OnRefresh()
        {
            // Unboxing throws unless Data holds an int.
            int type = (int)Data;
            // Both sprites are loaded again on every refresh.
            Sprite NormalSprite = (Sprite)ResourcesManager.Load("UI/Shop/hlsg_shangcheng_button_02", typeof(Sprite), false);
            Sprite selectedSprite = (Sprite)ResourcesManager.Load("UI/Shop/hlsg_shangcheng_button_01", typeof(Sprite), false);
            // Each image's label is the Text on its first child. Types other than 1, 2 and 3 leave
            // both labels unchanged.
            if (type == 1)
            {
                m_UnSelectImg.transform.GetChild(0).GetComponent<Text>().text = "军粮";
                m_SelectImg.transform.GetChild(0).GetComponent<Text>().text = "军粮";
            }
            else if (type == 2)
            {
                m_UnSelectImg.transform.GetChild(0).GetComponent<Text>().text = "金币";
                m_SelectImg.transform.GetChild(0).GetComponent<Text>().text = "金币";
            }
            else if (type == 3)
            {
                m_UnSelectImg.transform.GetChild(0).GetComponent<Text>().text = "卡牌";
                m_SelectImg.transform.GetChild(0).GetComponent<Text>().text = "卡牌";
            }
            m_UnSelectImg.GetComponent<Image>().sprite = NormalSprite;
            m_SelectImg.GetComponent<Image>().sprite = selectedSprite;
            // Exactly one of the two images is active after a refresh.
            if (m_isSelected)
            {
                m_UnSelectImg.SetActive(false);
                m_SelectImg.SetActive(true);
            }
            else
            {
                m_UnSelectImg.SetActive(true);
                m_SelectImg.SetActive(false);
            }
            if (m_recommend)
            {
                m_recommend.SetActive(m_needRecommend);
            }
        }
        public void setButtonSelectStatus(bool stat)
        {
            m_isSelected = stat;
            Refresh();
        }
        protected override void OnSetData(object data)
        {
            
        }
        public void SetRecommend(bool recommend)
        {
            // The flag is stored so the next refresh keeps it, and applied now so it shows without
            // one. The bool check skips a marker that is missing or destroyed.
            m_needRecommend = recommend;
            if (m_recommend)
            {
                m_recommend.SetActive(m_needRecommend);
            }
        }
        protected override void OnDestroy()
        {

        }
    }

}

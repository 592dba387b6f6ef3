/*
 * Top bar showing the player's battle value, gold and diamond amounts. OnCreate builds one sub
 * panel per key, each with an attribute item, an add button and a recommend marker, all stored in
 * dictionaries keyed by the attribute. Separate tip buttons open description tips. SetShow and
 * SetRecommend change per-key flags and call Refresh, which redraws every key that has a flag
 * entry and reads the current amounts from the account data module. The gold and diamond add
 * buttons dispatch the shop-opening event, while the battle value add button is disabled and
 * hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
using UnityEngine.Events;
using NetMessageCommon;
using LocalModels;
using LocalModels.Bean;
using GameLogic;
using UIExtend;

namespace ViewModules.ViewCommon
{
    class ResourcesTopbarPanel : RepeatViewItem
    {
        public static ResourcesTopbarPanel m_Instance;
        public delegate void OnBuyClick(int index, object data);
        public OnBuyClick m_buyClick;
        /// <summary>
        /// These four maps hold entries only for the three keys passed to CreateSubPanel.
        /// </summary>
        Dictionary<PlayerAttributeKey, GameObject> m_subPanels = new Dictionary<PlayerAttributeKey, GameObject>();
        Dictionary<PlayerAttributeKey, PlayerAttributeItem> m_playerAttributeItemPanels = new Dictionary<PlayerAttributeKey, PlayerAttributeItem>();
        Dictionary<PlayerAttributeKey, GameObject> m_addButtons = new Dictionary<PlayerAttributeKey, GameObject>();
        Dictionary<PlayerAttributeKey, GameObject> m_recommendObjs = new Dictionary<PlayerAttributeKey, GameObject>();
        
        GameObject m_ShowTips_Exploit;
        GameObject m_ShowTips_Gold;
        GameObject m_ShowTips_Diamond;
       
        

        /// <summary>
        /// The show flags start false for all three keys, so the refresh that follows creation
        /// hides every sub panel until SetShow turns one on.
        /// </summary>
        Dictionary<PlayerAttributeKey, bool> m_needShows = new Dictionary<PlayerAttributeKey, bool>();
        Dictionary<PlayerAttributeKey, bool> m_needRecommends = new Dictionary<PlayerAttributeKey, bool>();
        
        public ResourcesTopbarPanel()
        {
            
		}
		void Start()
        {
            m_Instance = this;
        }
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
		    CreateSubPanel(PlayerAttributeKey.BattleValue,allGameObjects);
		    CreateSubPanel(PlayerAttributeKey.Gold, allGameObjects);
		    CreateSubPanel(PlayerAttributeKey.Diamond, allGameObjects);
            // The add buttons exist only after CreateSubPanel has filled m_addButtons, so these
            // lookups must come after the three calls above.
            ViewTools.subscribeButtonEvent(m_addButtons[PlayerAttributeKey.BattleValue], OnExploitAddButtonClicked);
            ViewTools.subscribeButtonEvent(m_addButtons[PlayerAttributeKey.Gold], OnGoldAddButtonClicked);
            ViewTools.subscribeButtonEvent(m_addButtons[PlayerAttributeKey.Diamond], OnDiamondAddButtonClicked);
            // These flag entries define exactly which keys OnRefresh draws. Dictionary.Add throws
            // if OnCreate runs twice on the same instance.
            m_needShows.Add(PlayerAttributeKey.BattleValue, false);
            m_needShows.Add(PlayerAttributeKey.Gold, false);
            m_needShows.Add(PlayerAttributeKey.Diamond, false);
            m_needRecommends.Add(PlayerAttributeKey.BattleValue, false);
            m_needRecommends.Add(PlayerAttributeKey.Gold, false);
            m_needRecommends.Add(PlayerAttributeKey.Diamond, false);

            m_ShowTips_Exploit = allGameObjects["PG_one"];
            ViewTools.subscribeButtonEvent(m_ShowTips_Exploit, OnClickedTipsShowExploit);
            m_ShowTips_Gold = allGameObjects["PG_Gold"];
            ViewTools.subscribeButtonEvent(m_ShowTips_Gold, OnClickedTipsShowGold);
            m_ShowTips_Diamond = allGameObjects["PG_Diamond"];
            ViewTools.subscribeButtonEvent(m_ShowTips_Diamond, OnClickedTipsShowDiamond);

        }
        void CreateSubPanel(PlayerAttributeKey key,
                          Dictionary<string, GameObject> allGameObjects)
        {
			// Object names are built from the enum name. For example, key Gold looks up
			// PG_Gold_Panel, PG_Gold_PlayerAttributeItemPanelAnchor, PG_Gold_AddBtn and
			// PG_Gold_Recommend, and a missing name throws KeyNotFoundException.
			GameObject sub = allGameObjects[string.Format("PG_{0}_Panel", key.ToString())];
			m_subPanels.Add(key, sub);
			GameObject playerAttributeItemPanelAnchor = allGameObjects[string.Format("PG_{0}_PlayerAttributeItemPanelAnchor", key.ToString())];
            PlayerAttributeItem playerAttributeItem = new PlayerAttributeItem();
            // Each key loads the prefab and creates its own PlayerAttributeItem at index 0, with
            // no handler or data.
            UnityEngine.Object prefab = ResourcesManager.Load("UI/Component/PlayerAttributeItemPanel", typeof(GameObject), false);
            playerAttributeItem.Create(playerAttributeItemPanelAnchor, prefab, 0, null, null);
            playerAttributeItem.SetRightAlignment();
            m_playerAttributeItemPanels.Add(key, playerAttributeItem);
            GameObject btn = allGameObjects[string.Format("PG_{0}_AddBtn", key.ToString())];
            m_addButtons.Add(key, btn);
            // The battle value add button is disabled and hidden here, although OnCreate still
            // subscribes a click handler to it.
            if (key == PlayerAttributeKey.BattleValue)
            {
                GameUtil.setButtonEnable(btn.GetComponent<Button>(), false);
                btn.SetActive(false);
            }
            GameObject recommend = allGameObjects[string.Format("PG_{0}_Recommend", key.ToString())];
            m_recommendObjs.Add(key, recommend);
        }
        protected override void OnRefresh()
        {
            // Walks every enum value but skips those without a show flag, so only the three
            // created keys are touched. Each of those gets its panel visibility, its recommend
            // marker and its current amount from the account data module.
            foreach (PlayerAttributeKey key in Enum.GetValues(typeof(PlayerAttributeKey)))
            {
                if (!m_needShows.ContainsKey(key))
                    continue;
                bool show = m_needShows[key];
                m_subPanels[key].SetActive(show);
                m_recommendObjs[key].SetActive(m_needRecommends[key]);
                AccountDataModule accountDataModule = GameUtil.getAccountDataModule();
                m_playerAttributeItemPanels[key].SetPlayerAttribute(key, accountDataModule.PlayerAttribute[key]);
            }
            
        }
        public void setBuyButtonClick(OnBuyClick click)
        {
            m_buyClick = click;
        }

        public void OnExploitAddButtonClicked()
        {
            GameUtil.PlaySound("UI/U02_anniu",false);
            // Plays the UI sound and shows a localized system prompt instead of opening the shop.
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("SystemPrompt_DevelopingFunction"), true);
        }
        public void OnGoldAddButtonClicked()
        {
            GameUtil.PlaySound("UI/U02_anniu",false);
            // Opens the shop view with argument 2, while the diamond button sends 1.
            GameUtil.DispatchEvent(EventTypeEnum.UI_OPEN_VIEW_SHOP.GetHashCode(),2);
        }
        /// <summary>
        /// 点击展示作战力TIPS
        /// </summary>
        public void OnClickedTipsShowExploit()
        {
            GameUtil.OpenTips("ExploitDescription");
        }
        public void OnClickedTipsShowGold()
        {
            GameUtil.OpenTips("GoldDescription");
        }

        public void OnClickedTipsShowDiamond()
        {
            GameUtil.OpenTips("DiamondDescription");
        }
        public void OnDiamondAddButtonClicked()
        {
            GameUtil.PlaySound("UI/U02_anniu", false);
            GameUtil.DispatchEvent(EventTypeEnum.UI_OPEN_VIEW_SHOP.GetHashCode(), 1);

        }
        protected override void OnSetData(object data)
        {
            
        }
        public void SetShow(PlayerAttributeKey key, bool show)
        {
            // Only the three created keys may be passed here. The indexer would add any other key,
            // and OnRefresh would then look it up in maps that do not contain it.
            m_needShows[key] = show;
            Refresh();
            
        }
        public void SetRecommend(PlayerAttributeKey key, bool recommend)
        {
            m_needRecommends[key] = recommend;
            Refresh();
        }
        protected override void OnDestroy()
        {

        }
    }
}

/*
 * One day's cell in a seven-day reward list. Data must be a boxed int mission id. Each refresh
 * finds the mission template for the title, rebuilds the reward slot from the first possible drop
 * of the template's drop pool, and applies the two flags set through setShowCheck and
 * setCanGetReward. Those setters do not refresh, so a change shows only at the next Refresh or
 * SetData.
 */
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine;
using NetMessageCommon;
using LocalModels.Bean;
using LocalModels;
using GameService.ClientServer;
using GameLogic;
using GameService.ClientServerCommon.TemplateUtil;

namespace ViewModules.ViewCommon
{
    public class SevenDaySubPanel : RepeatViewItem
    {
        GameObject m_DayNumber;
        GameObject m_CanGetReward;
        GameObject m_GotRewardStatus;
        GameObject m_DropItemAnchor;
        public bool m_showCheck;
        public bool m_showFrame;
        public SevenDaySubPanel()
        {

        }
        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_DayNumber = allGameObjects["PG_DayNumber"];
            m_CanGetReward = allGameObjects["PG_CanGetReward"];
            m_GotRewardStatus = allGameObjects["PG_GotRewardStatus"];
            m_DropItemAnchor = allGameObjects["PG_DropItemAnchor"];
        }
        protected override void OnRefresh()
        {
            // Unboxing throws if Data is null or is not an int.
            int missionId = (int)Data;
            List<MissionInfo> missionInfos = GameUtil.getAccountDataModule().MissionInfos;
            MissionInfo info = missionInfos.Find(( MissionInfo p) => {
                return p.Id == missionId;
            });
            LocalModels.Bean.Mission_Mission missionTemplate = LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(missionId);
            m_DayNumber.GetComponent<Text>().text = missionTemplate.Title;
            // Clearing the anchor first keeps repeated refreshes from stacking several reward
            // panels.
            GameUtil.DestoryAllChildren(m_DropItemAnchor);
            List<ItemInfo> itemInfos = DropTemplateUtil.GetMaybeDropItemInfos(missionTemplate.DropPoolId);
            UnityEngine.Object prefab = ResourcesManager.Load("UI/Component/ItemPanel", typeof(GameObject), false);
            ItemPanel itemPanel = new ItemPanel();
            // Only the first possible drop is shown, so the drop list must not be empty.
            itemPanel.Create(m_DropItemAnchor, prefab, 0, null, itemInfos[0]);
            // A checked cell is grayed and its status label gets the localized received text.
            if (m_showCheck)
            {
                SetGray(true);
                m_GotRewardStatus.GetComponent<Text>().text = GameLogic.GameLocalString.GetString("Received");
            }
            else
            {
                m_GotRewardStatus.GetComponent<Text>().color = new Color(255, 255, 255, 255);
            }
            // The frame flag decides which of the two is visible, the can-get marker or the status
            // label, and never both at once.
            if (m_showFrame)
            {
                m_CanGetReward.SetActive(true);
                m_GotRewardStatus.gameObject.SetActive(false);
            }
            else
            {
                m_CanGetReward.SetActive(false);
                m_GotRewardStatus.gameObject.SetActive(true);
            }
        }

        public void setShowCheck(bool isShow)
        {
            m_showCheck = isShow;
        }

        public void setCanGetReward(bool isShow)
        {
            m_showFrame = isShow;
        }

        protected override void OnSetData(object data)
        {
            
        }
        protected override void OnDestroy()
        {
            
        }
        
    }
}

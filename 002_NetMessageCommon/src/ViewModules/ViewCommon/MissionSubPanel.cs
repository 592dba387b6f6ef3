/*
 * Builds one mission row from the Mission_Mission in Data. The player's MissionInfo with the same
 * template id drives the progress text and which of the award button and rewarded mark shows. One
 * child ItemPanel is created for each item the mission's drop pool may give. m_itemPanels holds
 * only the current mission's cells, because each refresh and OnDestroy destroy the earlier ones
 * first. Clicks on the two buttons reach the callbacks set by the two setters, with the row's
 * index and Data; with no callback set, a click does nothing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;
using LocalModels.Bean;

namespace ViewModules.ViewCommon
{
    /// <summary>
    /// 任务列表中的一行：标题、进度、奖励物品；已完成时显示领奖按钮，已领取时显示已领取标记。
    /// Data 是 Mission_Mission，状态和进度取自 AccountDataModule.MissionInfos。
    /// </summary>
    public class MissionSubPanel : RepeatViewItem
    {
        GameObject m_TitleText;
        GameObject m_ProgressText;
        GameObject m_ItemPanelAnchor;
        GameObject m_GetAwardButton;
        GameObject m_HasGotReward;
        GameObject m_DetailButton;
        OnClick m_getAwardClick;
        OnClick m_detailInfoClick;
        List<ItemPanel> m_itemPanels = new List<ItemPanel>();

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_TitleText = allGameObjects["PG_TitleText"];
            m_ProgressText = allGameObjects["PG_ProgressText"];
            m_ItemPanelAnchor = allGameObjects["PG_ItemPanelAnchor"];
            m_GetAwardButton = allGameObjects["PG_GetAwardButton"];
            m_HasGotReward = allGameObjects["PG_HasGotReward"];
            m_DetailButton = allGameObjects["PG_DetailButton"];
            // These subscriptions are made once at creation; the setters can later change which
            // callback a click reaches without subscribing again.
            ViewTools.subscribeButtonEvent(m_GetAwardButton, onGetAwardButtonClicked);
            ViewTools.subscribeButtonEvent(m_DetailButton, onDetailButtonClicked);
        }

        protected override void OnRefresh()
        {
            Mission_Mission mission = Data as Mission_Mission;
            if (mission == null)
            {
                return;
            }
            m_TitleText.GetComponent<Text>().text = mission.Title;

            MissionInfo missionInfo = GameUtil.getAccountDataModule().MissionInfos.Find(p => p.MissionTemplateId == mission.Id);
            // With no MissionInfo, progress counts as 0 and neither the award button nor the
            // rewarded mark shows. TriggerCount 2 of TriggerConditionCount 5 reads "[2 / 5]".
            int triggerCount = missionInfo == null ? 0 : missionInfo.TriggerCount;
            m_ProgressText.GetComponent<Text>().text = "[" + triggerCount + " / " + mission.TriggerConditionCount + "]";
            m_GetAwardButton.SetActive(missionInfo != null && missionInfo.MissionStatusType == MissionStatusType.Completed);
            m_HasGotReward.SetActive(missionInfo != null && missionInfo.MissionStatusType == MissionStatusType.Rewarded);

            // The old cells go first; without this, every refresh would add another set of reward
            // items under the anchor.
            foreach (ItemPanel itemPanel in m_itemPanels)
            {
                itemPanel.Destory();
            }
            m_itemPanels.Clear();
            // The prefab is loaded once per refresh and shared by every reward cell created below.
            UnityEngine.Object prefab = ResourcesManager.Load("UI/Component/ItemPanel", typeof(GameObject));
            foreach (ItemInfo itemInfo in GameService.ClientServerCommon.TemplateUtil.DropTemplateUtil.GetMaybeDropItemInfos(mission.DropPoolId))
            {
                ItemPanel itemPanel = new ItemPanel();
                // Each cell is created under the anchor with index 0 and its ItemInfo as data.
                itemPanel.Create(m_ItemPanelAnchor, prefab, 0, null, itemInfo);
                m_itemPanels.Add(itemPanel);
            }
        }

        public void setGetAwardButtonClicked(OnClick click)
        {
            m_getAwardClick = click;
        }

        public void setDetailInfoClicked(OnClick click)
        {
            m_detailInfoClick = click;
        }

        void onGetAwardButtonClicked()
        {
            if (m_getAwardClick != null)
            {
                // The receiver gets Data as it stands, so for a normal row that is the
                // Mission_Mission.
                m_getAwardClick(m_index, Data);
            }
        }

        void onDetailButtonClicked()
        {
            if (m_detailInfoClick != null)
            {
                m_detailInfoClick(m_index, Data);
            }
        }

        protected override void OnSetData(object data)
        {
        }

        protected override void OnDestroy()
        {
            foreach (ItemPanel itemPanel in m_itemPanels)
            {
                itemPanel.Destory();
            }
            m_itemPanels.Clear();
        }
    }
}

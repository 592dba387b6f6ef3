/*
 * Lists the player's missions for mission activity type 2 and lets the player claim rewards or
 * read details. GenerateMissionInfoListForDisplay joins the local mission templates with the
 * account's mission states, drops rewarded missions that need no introducer, keeps only the lowest
 * GroupIndex entries of each group and sorts by SortPriority. OnRefresh destroys the previous
 * sub-panels, sizes the list to the entry count and builds one sub-panel per entry, completed
 * missions first. Claiming sends a reward request; a successful reply or an account sync calls
 * Refresh, which rebuilds the list from the updated account data.
 */
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using ViewModules;
using ViewModules.ViewCommon;

class MissionPanel : ViewModule
{ 

    public GameObject m_MissonSubPanelList;
    GameObject m_NoMissionMsg;
    GameObject m_MissionDetailPanel;
    GameObject m_DetailInfoText;
    GameObject m_DetailPanelBack;
    RectTransform _subList;
    Dictionary<string, GameObject> allCtrls;
    /// <summary>
    /// Row height: the content height is the row count times this value, so 4 rows give 600.
    /// </summary>
    public const float MissionSub_High = 150.0f;
    public const float MissionSub_Width = 1076.0f;
    /// <summary>
    /// Vertical offset per row, applied to the list position in OnRefresh.
    /// </summary>
    public const float MissionSub_Percent = 100.0f;

    /// <summary>
    /// Sub-panels currently built; ClearAll destroys each one and empties the list, so every
    /// Refresh starts with none.
    /// </summary>
    private List<MissionSubPanel> m_subPanelList = new List<MissionSubPanel>();

    public override string OnGetModuleName()
    {
        return ViewModuleName.MissionPanel;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)Define.GameEvent.OnGetMissionReward, this);
        eventSystem.subscribeEvent((int)Define.GameEvent.OnServerSendSelfAccountInfo, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)Define.GameEvent.OnGetMissionReward:
                WCGetMissionReward wcGetReward = eventObject.m_eventData as WCGetMissionReward;
                // Only a successful claim rebuilds the list; a failure shows the prompt and logs
                // the server's reason.
                if (wcGetReward.result)
                {
                    LogUtil.Info("Get mission success.");
                    GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.GetString("ReceiveSuccess"), true);

                    Refresh();
                }
                else
                {
                    LogUtil.Info("Get mission failed. reason=" + wcGetReward.failReason);
                    GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.GetString("ReceiveFailed"), true);
                }
                break;

            case (int)Define.GameEvent.OnServerSendSelfAccountInfo:
                WCSyncAccount wcAccount = eventObject.m_eventData as WCSyncAccount;
                Refresh();
                break;
        }
    }

    public override GameObject OnCreate()
    {

        UnityEngine.Object newObject = ResourcesManager.Load("UI/MissionPanel", typeof(GameObject), false);
        GameObject go = (GameObject)UnityEngine.MonoBehaviour.Instantiate(newObject);
        allCtrls = ViewTools.collectAllGameObjects(go);
        m_MissonSubPanelList = allCtrls["PG_MissonSubPanelList"];
        m_NoMissionMsg = allCtrls["PG_NoMissionMsg"];
        m_MissionDetailPanel = allCtrls["PG_MissionDetailPanel"];
        m_DetailInfoText = allCtrls["PG_DetailInfoText"];
        m_DetailPanelBack = allCtrls["PG_DetailPanelBack"];

        _subList = allCtrls["PG_MissonSubPanelList"].GetComponent<RectTransform>();

        // The button is the detail panel itself, so a click anywhere on it closes the panel.
        ViewTools.subscribeButtonEvent(m_MissionDetailPanel, onButtonCloseDetailPanel, true);
        return go;
    }

    public override void OnOpen()
    {
        // The detail overlay starts hidden each time the panel opens.
        m_MissionDetailPanel.SetActive(false);
        Refresh();
    }

    public override void OnClose()
    {
        ClearAll();
    }

    public List<NetMessageCommon.MissionInfo> GenerateMissionInfoListForDisplay()
    {
        // This also destroys the existing sub-panels, so calling it on its own empties the list on
        // screen.
        ClearAll();
        //需求只显示是：
        //显示领取成功、未领取任务。
        //除Inviter赠送任务和玩家是Invitee绑定赠送任务外，领取成功任务要全部显示。
        //排序规则：
        //领取成功任务在最下方，其余未领取任务以Mission表SortPriority值低的优先显示。
        //只显示MissionActivityType == 2 的任务活动
        List<Mission_Mission> missions = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements();
        // Only templates with MissionActivityType 2 are considered, and templates the account has
        // no MissionInfo for are skipped.
        missions = missions.FindAll(p=>p.MissionActivityType == 2);
        List<NetMessageCommon.MissionInfo> copyList = new List<NetMessageCommon.MissionInfo>();
        foreach (Mission_Mission missionTemplate in missions)
        {
            NetMessageCommon.MissionInfo missionInfo = GameUtil.getAccountDataModule().MissionInfos.Find(p => p.MissionTemplateId == missionTemplate.Id);
            if (missionInfo != null)
                copyList.Add(missionInfo);
        }
        //只能删除未领取的TaskInviteFriend，已领取的TaskInviteFriend还是要显示的
        copyList.RemoveAll(p=> p.MissionStatusType == MissionStatusType.Rewarded && LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(p.MissionTemplateId).TriggerConditionNeedIntroducer == 0);
        
        //Group的处理：如果任务组中已经有更高排序值的任务组的优先度大于所有最低排序值
        
       
        {
            // Rewarded missions whose template has TriggerConditionNeedIntroducer 0 are already
            // gone at this point, so they don't count toward a group's minimum. Removals are
            // collected first because removing from copyList inside its own foreach would throw
            // InvalidOperationException.
            List<NetMessageCommon.MissionInfo> waitToRemove = new List<NetMessageCommon.MissionInfo>();
            //检查是一定会被删除的元素
            foreach (NetMessageCommon.MissionInfo missionInfo1 in copyList)
            {
                Mission_Mission missionTemplate1 = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(missionInfo1.MissionTemplateId);
                // Missions with GroupId 0 or less are never removed here. For example, a group
                // holding GroupIndex 1, 2 and 3 keeps only index 1, and entries tied at the
                // minimum all stay. Each group member repeats the same scan, so waitToRemove can
                // hold duplicates; removing an entry that is already gone just returns false.
                if(missionTemplate1.GroupId > 0)
                {
                    //1.找到 Group内最小的混排优先度
                    int groupMinIndex = System.Int32.MaxValue;
                    for (int i = 0; i < copyList.Count; i++)
                    {
                        Mission_Mission missionTemplate2 = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(copyList[i].MissionTemplateId);
                        if (missionTemplate1.GroupId == missionTemplate2.GroupId && missionTemplate2.GroupIndex < groupMinIndex)
                        {
                            groupMinIndex = missionTemplate2.GroupIndex;
                        }
                    }
                    //2. 如果在Group内找到大于Group内最小混排优先度的任务
                    //      将之加入一定会被删除的任务列表
                    for (int i = 0; i < copyList.Count; i++)
                    {
                        Mission_Mission missionTemplate2 = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(copyList[i].MissionTemplateId);
                        if (missionTemplate1.GroupId == missionTemplate2.GroupId && missionTemplate2.GroupIndex > groupMinIndex)
                        {
                            waitToRemove.Add(copyList[i]);
                        }
                    }
                }
                
                
            }
            //删除上一步中找到的元素
            foreach(NetMessageCommon.MissionInfo missionInfo2 in waitToRemove)
            {
                copyList.Remove(missionInfo2);
            }
        }
        

        //应该按照SortPriority升序排列
        copyList = copyList.OrderBy(p =>
        {
          // Sorted ascending by the template's SortPriority; OrderBy is stable, so ties keep their
          // template-table order.
          Mission_Mission missionTemplate = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(p.MissionTemplateId);
            return missionTemplate.SortPriority;
        }).ToList();

        return copyList;
    }

    public override void OnRefresh()
    {
        ClearAll();
        List<NetMessageCommon.MissionInfo> missionInfos = GenerateMissionInfoListForDisplay();

        List<NetMessageCommon.MissionInfo> unReceivedMissionInfos = new List<NetMessageCommon.MissionInfo>();

        // Content size follows the entry count: 4 entries give a 1076 × 600 area and a y position
        // of -400.
        _subList.sizeDelta = new Vector2(MissionSub_Width, missionInfos.Count * MissionSub_High);
        _subList.position = new Vector3(_subList.position.x, -1 * missionInfos.Count * MissionSub_Percent, _subList.position.z);

        // The sub-panel prefab is loaded once and shared by every row created below.
        UnityEngine.Object prefab = ResourcesManager.Load(@"UI/Component/MissonSubPanel", typeof(GameObject), false);

        int missionDisSerial = 0;
        for (int i = 0; i < missionInfos.Count; i++)
        {
            // Completed missions are built first in list order; every other status is deferred to
            // the second loop, which keeps their sorted order.
            if (missionInfos[i].MissionStatusType == MissionStatusType.Completed)
            {
                Mission_Mission dataInfo = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(
                    missionInfos[i].MissionTemplateId);

                MissionSubPanel panel = new MissionSubPanel();
                panel.Create(m_MissonSubPanelList, prefab, i, onSubPanelBackClicked, dataInfo);

                panel.SetData(dataInfo);
                panel.setGetAwardButtonClicked(onSubPanelClicked);
                panel.setDetailInfoClicked(onDetailBtnClicked);
                m_subPanelList.Add(panel);
            }
            else
            {
                unReceivedMissionInfos.Add(missionInfos[i]);
            }
            missionDisSerial++;
        }
        for (int j = 0; j < unReceivedMissionInfos.Count; j++)
        {
            Mission_Mission dataInfo = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(
                unReceivedMissionInfos[j].MissionTemplateId);

            MissionSubPanel panel = new MissionSubPanel();
            panel.Create(m_MissonSubPanelList, prefab, j, onSubPanelBackClicked, dataInfo);

            panel.SetData(dataInfo);
            panel.setGetAwardButtonClicked(onSubPanelClicked);
            panel.setDetailInfoClicked(onDetailBtnClicked);
            m_subPanelList.Add(panel);
            missionDisSerial++;
        }

        // missionDisSerial goes up once per entry in both loops, so it is zero only when the
        // display list is empty.
        if (missionDisSerial == 0)
        {
            m_NoMissionMsg.SetActive(true);
            m_NoMissionMsg.GetComponent<Text>().text = GameUtil.GetLocalString("NoMissionExist");
        }
        else
        {
            m_NoMissionMsg.SetActive(false);
        }

    }

    public override void ClearAll()
    {
      
        foreach (MissionSubPanel panel in m_subPanelList)
        {
            panel.Destory();
        }
        m_subPanelList.Clear();
    }

    #region Button Callback

    public void onButtonCloseDetailPanel()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        m_MissionDetailPanel.SetActive(false);
    }

    public void onDetailBtnClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanpaikan", false);
        Mission_Mission dataInfo = (Mission_Mission)data;
        m_MissionDetailPanel.SetActive(true);
        // Shows the template's Description; the overlay closes again through
        // onButtonCloseDetailPanel.
        m_DetailInfoText.GetComponent<Text>().text = dataInfo.Description;

        Animation animation = m_DetailPanelBack.GetComponent<Animation>();
        // Replays the back panel's default clip each time details are opened.
        animation.Play(animation.clip.name);
    }

    public void onSubPanelClicked(int index, object data)
    {
        // data is cast to the Mission_Mission template, and the reward request uses its Id; the
        // reply arrives as OnGetMissionReward.
        Mission_Mission dataInfo = (Mission_Mission)data;
        GameUtil.getAccountDataModule().SendGetMissionReward(dataInfo.Id);
    }

    /// <summary>
    /// Background clicks on a sub-panel are accepted but do nothing.
    /// </summary>
    public void onSubPanelBackClicked(int index, object data)
    {

    }

    #endregion
}

/*
 * Shows a tips panel with progress text for three missions. OnOpen calls Refresh. OnRefresh asks
 * GenerateMissionInfoListForDisplay for a filtered, sorted list of the player's mission records,
 * then writes "[done / needed]" into the label whose template id matches. The list starts from
 * mission templates in the local model and joins them to the account's mission records, so a
 * template with no record never appears.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using NetMessageCommon;

using LocalModels.Bean;


public class MissionTipsPanel : ViewModule
{
    public MissionTipsPanel()
    { }

    public override string OnGetModuleName()
    {
        return ViewModuleName.MissionTipsPanel;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override GameObject OnCreate()
    {
        // The prefab must contain objects named PG_CloseBtn, PG_Plan_Wei, PG_Plan_Shu and
        // PG_Plan_Wu, or the dictionary lookup throws KeyNotFoundException.
        UnityEngine.Object prefab = ResourcesManager.Load("UI/MissionTipsPanel", typeof(GameObject));
        GameObject panelRoot = (GameObject)Object.Instantiate(prefab);
        Dictionary<string, GameObject> dict = ViewTools.collectAllGameObjects(panelRoot);
        m_CloseBtn = dict["PG_CloseBtn"];
        m_MissionPlan_Wei = dict["PG_Plan_Wei"];
        m_MissionPlan_Shu = dict["PG_Plan_Shu"];
        m_MissionPlan_Wu = dict["PG_Plan_Wu"];
        ViewTools.subscribeButtonEvent(m_CloseBtn, OnButtonClose);
        return panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
    }


    // 根据任务进度生成刷新界面所需的任务清单
    public List<MissionInfo> GenerateMissionInfoListForDisplay()
    {
        ClearAll();
        Mission_MissionModel mmModel = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance();
        List<Mission_Mission> missionTemplates = mmModel.GetAllElements();
		missionTemplates = missionTemplates.FindAll (delegate(Mission_Mission p) {
			return p.MissionActivityType == 2;
		});
        List<MissionInfo> missionInfos = new List<MissionInfo>();
        foreach (var missionTemplate in missionTemplates)
        {
            // Find returns the first account record for this template, or null when the account
            // has none, and then the template is skipped.
            MissionInfo mIF =
            GameUtil.getAccountDataModule().MissionInfos.Find(delegate(MissionInfo p) { return p.MissionTemplateId == missionTemplate.Id; });
            if (mIF != null)
            {
                missionInfos.Add(mIF);
            }
        }

        // 将已完成的任务从清单中排除
        missionInfos.RemoveAll(delegate(MissionInfo p) { return p.MissionStatusType == MissionStatusType.Completed && mmModel.GetElementById(p.MissionTemplateId).TriggerConditionNeedIntroducer == 0; });

        // Within each group (GroupId > 0), only the entries with the lowest GroupIndex stay. For
        // example, records in group 3 with GroupIndex 1, 2 and 4 give a minimum of 1, so the
        // entries at 2 and 4 are queued here. Removal waits until after the loop because
        // missionInfos cannot change while foreach walks it.
        List<MissionInfo> missionInfosDelete = new List<MissionInfo> ();
        foreach (var item in missionInfos) {
            Mission_Mission missionTemplate = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance ().GetElementById (item.MissionTemplateId);
            if(missionTemplate.GroupId > 0)
            {
            
                // Starts at int.MaxValue so any smaller GroupIndex in the group replaces it; the
                // current item is itself in the list, so the group has at least one match.
                int firstMissionID = int.MaxValue;
                for (int i = 0; i < missionInfos.Count; i++)
                {
                    Mission_Mission missionTemplate2 = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(missionInfos[i].MissionTemplateId);
                    if (missionTemplate.GroupId == missionTemplate2.GroupId)
                    {
                        if(missionTemplate2.GroupIndex < firstMissionID)
                        {
                            firstMissionID = missionTemplate2.GroupIndex;
                        }
                    }
                }

                for (int i = 0; i < missionInfos.Count; i++)
                {
                    Mission_Mission missionTemplate2 = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(missionInfos[i].MissionTemplateId);
                    if (missionTemplate.GroupId == missionTemplate2.GroupId)
                    {
                        // Entries tied at the lowest index are all kept, since only a strictly
                        // greater index is queued.
                        if (missionTemplate2.GroupIndex > firstMissionID)
                        {
                            missionInfosDelete.Add(missionInfos[i]);
                        }
                    }
                }
            }
           
        }
        // An entry can be queued once for every group member visited, so later Remove calls for it
        // find nothing and return false.
        foreach (var item in missionInfosDelete) {
            missionInfos.Remove (item);
        }
        // 排序
        missionInfos = missionInfos.OrderBy(p => mmModel.GetElementById(p.MissionTemplateId).SortPriority).ToList();
        // OrderBy is stable, so records with equal SortPriority keep their order from the template
        // list.
        return missionInfos;
    }

    public override void OnRefresh()
    {
         ClearAll();
        List<MissionInfo> lMifs = GenerateMissionInfoListForDisplay();

        for (int i = 0; i < lMifs.Count; i++)
        {

            // 每个任务的完成进度要根据任务配置而定
            Mission_Mission mM = LocalModels.LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(lMifs[i].MissionTemplateId);
            // For example, a TriggerCount of 3 against a TriggerConditionCount of 10 gives "[3 /
            // 10]".
            string missionProcessString = "[" + lMifs[i].TriggerCount + " / " + mM.TriggerConditionCount + "]";

			// Only templates 25, 27 and 29 have a label. Other entries in the list are ignored,
			// and a label whose mission was filtered out keeps its previous text.
			if(mM.Id == 25){
				m_MissionPlan_Wei.GetComponent<Text>().text = missionProcessString;
			}else if(mM.Id == 27){
				m_MissionPlan_Shu.GetComponent<Text>().text = missionProcessString;
			}else if(mM.Id == 29){
				m_MissionPlan_Wu.GetComponent<Text>().text = missionProcessString;
			}	
           

        }

    }

    public override void ClearAll()
    {
    }

    // 提示面板中所显示的物体
    GameObject m_CloseBtn;

    GameObject m_MissionPlan_Wei;
    GameObject m_MissionPlan_Shu;
    GameObject m_MissionPlan_Wu;

    public void OnButtonClose()
    {
        CloseThisViewModule();
    }
}

/// <summary>
/// 引导提示界面
/// </summary>

using UnityEngine;
using System.Collections.Generic;
using NetMessageCommon;
using Guide_Guide = LocalModels.Bean.Guide_Guide;

public class GuideHintPanelViewModule : ViewModule
{
    /// <summary>
    /// Parent of every hint prefab. OnClose sets it to null, so the next OnCreate builds a new
    /// root.
    /// </summary>
    protected GameObject m_panelRoot;

    /// <summary>
    /// Id of the guide step whose hints are shown. The build event sets it, and both the remove
    /// event and the delayed open compare against it.
    /// </summary>
    public int m_guideTemplateId;               // 当前处于进行阶段的引导项id    

    /// <summary>
    /// Entries at the same index in this list and m_objTargetUiList belong together. Each builder
    /// adds a target and its hint in one step, and a skipped target adds to neither.
    /// </summary>
    protected List<GameObject> m_objHintList = new List<GameObject>();          // ui挂载提示列表
    protected List<GameObject> m_objTargetUiList = new List<GameObject>();      // 引导目标UI列表





    public override GameObject OnCreate()
    {
        if (m_panelRoot == null)
        {
            m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/GuideHintPanel", typeof(GameObject))) as GameObject;
        }

        Dictionary<string, GameObject> allGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_panelRoot = null;
        m_objTargetUiList.Clear();
        // Hints are destroyed and both lists emptied, so a later open starts with nothing left
        // over. Targets belong to other views and are only dropped from the list, not destroyed.
        foreach (var item in m_objHintList)
        {
            GameObject.Destroy(item);
        }
        m_objHintList.Clear();
    }

    // 返回模块名
    public override string OnGetModuleName()
    {
        return ViewModuleName.GuideHintPanelViewModule;
    }

    // 订阅事件
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventID.ClientApplicationGuideHintPanelViewModuleBuildHintYunying, this);
        eventSystem.subscribeEvent((int)EventID.ClientApplicationGuideHintPanelViewModuleRemoveHintYunying, this);
    }

    // 处理事件响应
    public override void OnHandleEvent(EventObject eventObject)
    {
        var eventId = eventObject.m_eventId;

        switch (eventId)
        {
            case (int)EventID.ClientApplicationGuideHintPanelViewModuleBuildHintYunying:
                m_guideTemplateId = (int)eventObject.m_eventData;
                // The string overload of StartCoroutine passes the id as its single argument, so
                // opening the view waits one frame in delayOneFrame.
                StartCoroutine("delayOneFrame", m_guideTemplateId);
                break;

            case (int)EventID.ClientApplicationGuideHintPanelViewModuleRemoveHintYunying:
                {
                    int temp_guideTemplateId = (int)eventObject.m_eventData;
                    // Only the step that built the hints may remove them. A different id is logged
                    // and throws.
                    if (m_guideTemplateId != temp_guideTemplateId)
                    {
                        LogUtil.Error("提示未能执行结束：由于RemoveHint事件中对应的不是当前执行中的id  m_guideTemplateId =  " + m_guideTemplateId + "  id = " + temp_guideTemplateId);
                        throw new System.Exception();
                    }
                    this.CloseThisViewModule();
                }
                break;

            default:
                break;
        }
    }

    public System.Collections.IEnumerator delayOneFrame(int guideTemplateId)
    {
        yield return null;
        // If a newer build event replaced m_guideTemplateId during the wait, this open throws
        // instead of showing hints for the wrong step.
        if (guideTemplateId != m_guideTemplateId)
        {
            LogUtil.Error("GuideHint failed. because delay execute, discover the id change. m_guideTemplateId = " + m_guideTemplateId + " guideTemplateId = " + guideTemplateId);
            throw new System.Exception();
        }
        this.OpenThisViewModule();
        yield break;
    }

    public override void OnRefresh()
    {
        // The template is looked up by m_guideTemplateId each time the view refreshes, so hints
        // come from the id that is current when the view opens.
        var guideTemplate = LocalModels.LocalModelManager.Instance.GetGuide_GuideModelInstance().GetAllElements().Find((LocalModels.Bean.Guide_Guide p) => { return (p.Id == m_guideTemplateId); });
        BuildHint(guideTemplate);
    }


    public void BuildHint(Guide_Guide guideTemplate)
    {
        // Every GameObjectType value is tried, so one template can build several kinds of hint.
        // For example, UI names plus card ids build both UI and card hints, while an empty
        // scene-name list adds nothing.
        foreach (GameObjectType hintType in System.Enum.GetValues(typeof(GameObjectType)))
        {
            if (hintType == GameObjectType.GameObjectTypeUndefined)
            {
                continue;
            }

            if (!HasHintType(guideTemplate, hintType))
            {
                continue;
            }

            switch (hintType)
            {
                case GameObjectType.GameObjectTypeUI:
                    BuildHintUI(guideTemplate);
                    break;
                case GameObjectType.GameObjectTypeCard:
                    BuildHintCardInScene(guideTemplate);
                    break;
                case GameObjectType.GameObjectTypeInScene:
                    BuildHintGameObjectInScene(guideTemplate);
                    break;
                case GameObjectType.GameObjectTypeUndefined:
                default:
                    // Reached only for a type that HasHintType accepted but that has no builder
                    // case here.
                    LogUtil.Error("GameObjectType didn't implement code. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                    break;
            }
        }
    }

    public override void ClearAll()
    { }

    /// <summary>
    /// Returns true when the template lists at least one target of this type. The undefined type
    /// and unknown types are logged and return false.
    /// </summary>
    private bool HasHintType(Guide_Guide guideTemplate, NetMessageCommon.GameObjectType hintType)
    {
        switch (hintType)
        {
            case GameObjectType.GameObjectTypeUI:
                // An empty name list means this hint type is not used. A length mismatch is only
                // logged, and building stops at the end of the shorter of the two arrays.
                if (guideTemplate.HintUINodeNames.Length == 0)
                {
                    return false;
                }

                if (guideTemplate.HintUINodeNames.Length != guideTemplate.HintUINodePrefabs.Length)
                {
                    LogUtil.Error("Hint params invalid. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                }
                break;
            case GameObjectType.GameObjectTypeCard:
                if (guideTemplate.HintActionCardIds.Length == 0)
                {
                    return false;
                }

                if (guideTemplate.HintActionCardIds.Length != guideTemplate.HintActionCardPrefabs.Length)
                {
                    LogUtil.Error("Hint params invalid. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                }
                break;
            case GameObjectType.GameObjectTypeInScene:
                if (guideTemplate.HintGameObjectInSceneNames.Length == 0)
                {
                    return false;
                }

                if (guideTemplate.HintGameObjectInSceneNames.Length != guideTemplate.HintGameObjectInScenePrefabs.Length)
                {
                    LogUtil.Error("Hint params invalid. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                }
                break;
            case GameObjectType.GameObjectTypeUndefined:
            default:
                LogUtil.Error("GameObjectType didn't implement code. id = " + guideTemplate.Id + " GameObjectType = " + hintType);
                return false;
        }
        return true;
    }

    protected void BuildHintUI(Guide_Guide guideTemplate)
    {
        // Pairs name i with prefab i and stops at the shorter array, so 3 names and 2 prefabs
        // build at most 2 hints.
        for (int i = 0; i < guideTemplate.HintUINodeNames.Length && i < guideTemplate.HintUINodePrefabs.Length; i++)
        {
            string hintUINodeName = guideTemplate.HintUINodeNames[i];
            string hintPrefabName = guideTemplate.HintUINodePrefabs[i];
            // A missing node gives null, and that hint is skipped.
            var objTargetUI = FindTargetUI(hintUINodeName);
            if (objTargetUI == null)
            {
                continue;
            }
            GameObject objHint;
            MountUiHintPrefab(hintPrefabName, objTargetUI, out objHint);

            m_objTargetUiList.Add(objTargetUI);
            m_objHintList.Add(objHint);
        }
    }

    protected void BuildHintCardInScene(Guide_Guide guideTemplate)
    {
        for (int i = 0; i < guideTemplate.HintActionCardIds.Length && i < guideTemplate.HintActionCardPrefabs.Length; i++)
        {
            int actionCardId = guideTemplate.HintActionCardIds[i];
            string hintPrefabName = guideTemplate.HintActionCardPrefabs[i];
            // Asks the game table in the scene for the card avatar by template id; a missing card
            // is logged by FindTargetCardInScene.
            var targetCardAvatar = FindTargetCardInScene(actionCardId);
            // A card that is not found gives null here, and that hint is skipped.
            if (targetCardAvatar == null)
            {
                continue;
            }
            var objTargetCardAvatar = targetCardAvatar.gameObject;
            GameObject objHint;
            // Card hints are placed at the centre of the card's on-screen rectangle, not at its
            // transform position.
            MountHintPrefabGameObjectInScene(hintPrefabName, objTargetCardAvatar, out objHint);

            m_objTargetUiList.Add(objTargetCardAvatar);
            m_objHintList.Add(objHint);
        }
    }

    protected void BuildHintGameObjectInScene(Guide_Guide guideTemplate)
    {
        for (int i = 0; i < guideTemplate.HintGameObjectInSceneNames.Length && i < guideTemplate.HintGameObjectInScenePrefabs.Length; i++)
        {
            string hintGameObjectInSceneName = guideTemplate.HintGameObjectInSceneNames[i];
            string hintPrefabName = guideTemplate.HintGameObjectInScenePrefabs[i];
            // GameObject.Find only finds active objects; a target that is not found is skipped.
            var objTargetInSceneGameObject = GameObject.Find(hintGameObjectInSceneName);
            if (objTargetInSceneGameObject == null)
            {
                continue;
            }
            GameObject objHint;
            MountHintPrefabGameObjectInScene(hintPrefabName, objTargetInSceneGameObject, out objHint);

            m_objTargetUiList.Add(objTargetInSceneGameObject);
            m_objHintList.Add(objHint);
        }
    }

    protected GameObject FindTargetUI(string hintUINodeName)
    {
        // GameObject.Find only searches active objects, so a hidden or missing UI node is logged
        // here and null is returned.
        GameObject objTargetUI = GameObject.Find(hintUINodeName);
        if (objTargetUI == null)
        {
            LogUtil.Error("didn't find target UI. name = " + hintUINodeName);
            return null;
        }
        return objTargetUI;
    }

    protected CardAvatar FindTargetCardInScene(int ActionCardId)
    {
        var targetCardAvatar = GameUtil.GetGameTableInScene().FindCardAvatarByTemplateId(ActionCardId);
        if (targetCardAvatar == null)
        {
            LogUtil.Error("didn't find card in Scene. cardTemplateId = " + ActionCardId);
            return null;
        }
        return targetCardAvatar;
    }

    protected void MountUiHintPrefab(string hintPrefabName, GameObject objTargetUI, out GameObject objHint)
    {
        // The hint is parented to the panel root and moved to the target's world position, which
        // needs m_panelRoot set by OnCreate.
        objHint = GameObject.Instantiate(ResourcesManager.Load(hintPrefabName, typeof(GameObject))) as GameObject;
        objHint.transform.SetParent(m_panelRoot.transform);
        objHint.transform.position = objTargetUI.transform.position;
    }

    protected void MountHintPrefabGameObjectInScene(string hintPrefabName, GameObject objTargetUI, out GameObject objHint)
    {
        objHint = GameObject.Instantiate(ResourcesManager.Load(hintPrefabName, typeof(GameObject))) as GameObject;
        objHint.transform.SetParent(m_panelRoot.transform);
        // Scene targets are positioned at the centre of the rectangle from
        // GetGameObjectRectOnScreen, not at their world transform.
        var rectOnScreen = GameUtil.GetGameObjectRectOnScreen(objTargetUI);
        objHint.transform.position = rectOnScreen.center;
    }
}

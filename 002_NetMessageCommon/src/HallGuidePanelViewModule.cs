/*
 * Queues guide hints sent with AfterPopWindow events and shows them one at a time over a
 * full-screen mask. Each Update closes the view if the shown hint's component is destroyed,
 * disabled or inactive, then calls PopCheck. PopCheck returns if the view is already open;
 * otherwise it takes the front hint and checks it against account data. A hint that passes moves
 * the view to the hint's layer and opens it, and OnOpen builds the hint bubble at the target
 * position. Closing, by any click or when another module closes, records the hint in m_usedDatas
 * so events with the same text key are not queued again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HallGuidePanelViewModule : ViewModule{

    //  以下的物件嵌在预置体中
    protected GameObject m_panelRoot;

    //  每次生成或刷新时，更新的数据
    private GuideEventComponent m_curShowData;

    /// <summary>
    /// First-in, first-out queue of pending hints; PopCheck removes the front entry.
    /// </summary>
    public List<GuideEventComponent> m_datas = new List<GuideEventComponent>();
    
    /// <summary>
    /// Hints that have been shown; IsDuplicated compares only their ShowTextLocalStringName.
    /// </summary>
    List<GuideEventComponent> m_usedDatas = new List<GuideEventComponent>();
    


    //  ViewModules基类中要求实现的接口 =========================================================

    public HallGuidePanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        //  只是用于标记这个ViewModule的名字，没有其他多余作用。
        return ViewModuleName.HallGuidePanelViewModule;
    }

    
    //  创建界面: 在Canvas下创建ViewModule及它的子物件。
    public override GameObject OnCreate()
    {
        //  实例化预置体

        m_panelRoot = Instantiate(ResourcesManager.Load("UI/Component/MaskFullScreenPanel", typeof(GameObject))) as GameObject;
        // The whole mask acts as one button, so a click anywhere closes the hint.
        ViewTools.subscribeButtonEvent(m_panelRoot, OnClickAnywhere);

        return m_panelRoot;
    }

    //  事件订阅，同一对象不可重复订阅
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        //  订阅一个事件
        eventSystem.subscribeEvent(NetMessageTag.AfterPopWindow, this);
        eventSystem.subscribeEvent(GameEvent.AfterCloseSomething, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case NetMessageTag.AfterPopWindow:
            {
                GuideEventComponent evtData = eventObject.m_eventData as GuideEventComponent;

                // Checks only hints already shown, not hints still queued, so the same hint can be
                // queued twice before it appears.
                if (!IsDuplicated(evtData))
                {
                    m_datas.Add(evtData);        
                }                
            }

                break;
            case GameEvent.AfterCloseSomething:
            {
                var viewModule = eventObject.m_eventData as ViewModule;
                // Any other module closing also closes this view; this module's own close event is
                // ignored.
                if (!viewModule.OnGetModuleName().Equals(OnGetModuleName()))
                {
                    CloseThisViewModule();
                }
            }

                break;
        }
    }

    private void Update()
    {
        if (m_curShowData != null)
        {
            bool isDestoryed = false;

            // Unity's bool conversion treats a destroyed component as false even though the
            // reference is non-null.
            if (!m_curShowData)
                CloseThisViewModule();
            else
            {
                if (!m_curShowData.isActiveAndEnabled)
                {
                    isDestoryed = true;
                }
                if (!m_curShowData.gameObject.activeInHierarchy)
                {
                    isDestoryed = true;
                }

                if (isDestoryed)
                {
                    CloseThisViewModule();
                }
            }

        }
        // Runs every frame, whether or not a hint is currently shown.
        PopCheck();
    }
    
    //  检查到底要不要弹出界面
    private void PopCheck()
    {
        // Only one hint is shown at a time; the queue waits while the view is open.
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(this.OnGetModuleName()))
        {
            return;
        }

        if (m_datas.Count > 0)
        {
            m_curShowData = m_datas[0];
            // The hint is removed before the conditions are checked, so a failing hint is dropped
            // rather than retried later.
            m_datas.RemoveAt(0);

            if (CheckGameLogicCondition())
            {
                ViewLayer layer;
                GameObject mount;
                if (!GameUtil.GetViewLayer(m_curShowData.gameObject, out layer, out mount))
                {
                    // Throws when no view layer is found for the hint's gameObject.
                    throw new Exception("Can't find ViewLayer. gameobject.name = " + m_curShowData.gameObject);
                }
                // The view is moved to the hint source's layer so the mask shows in that layer.
                Singleton<ViewModuleManager>.getSingleton().ChangeViewLayer(this, layer);
        
                OpenThisViewModule();
                
                // Runs after opening because m_panelRoot only exists once OnCreate has run; the
                // mask is placed as the sibling after mount.
                GameUtil.InsertGameObjectAfterSibling(mount, m_panelRoot);
            }
        }
    }

    private bool CheckGameLogicCondition()
    {
        var accountMod = GameUtil.getAccountDataModule();
        // Score bounds are checked only when either bound is positive. With Min 0 and Max 500, a
        // score of 300 passes, 600 fails, and a missing Score attribute fails.
        if (m_curShowData.MaxScore > 0 || m_curShowData.MinScore > 0)
        {
            if (accountMod.PlayerAttribute != null
                && accountMod.PlayerAttribute.ContainsKey(NetMessageCommon.PlayerAttributeKey.Score)
                && accountMod.PlayerAttribute[NetMessageCommon.PlayerAttributeKey.Score] <= m_curShowData.MaxScore
                && accountMod.PlayerAttribute[NetMessageCommon.PlayerAttributeKey.Score] >= m_curShowData.MinScore)
            {
            }
            else
            {
                return false;
            }
        }

        for (int i = 0; i < m_curShowData.GameConfigIds.Count; i++)
        {
            // The count check only runs when at least one id is listed; on a mismatch it logs the
            // error and throws.
            if (m_curShowData.GameConfigIdCompletedCounts.Count != m_curShowData.GameConfigIds.Count)
            {
                LogUtil.Error("GuideEventComponent GameConfigIdCompletedCounts.Count != GameConfigIds.Count.");
                throw new Exception();
            }

            var accountGameIdCompletedCounts = m_curShowData.GameConfigIds[i];
            var accountGameCompletedCounts = m_curShowData.GameConfigIdCompletedCounts[i];

            // The completed count must match exactly; a requirement of 1 fails for a player with
            // 2.
            if (accountMod.GameConfigIdCompletedCount.ContainsKey(accountGameIdCompletedCounts)
                && accountMod.GameConfigIdCompletedCount[accountGameIdCompletedCounts] == accountGameCompletedCounts)
            {
                continue;
            }
            return false;
        }
        
        
        for (int i = 0; i < m_curShowData.ActionRecordKeys.Count; i++)
        {
            if (m_curShowData.ActionRecordKeys.Count != m_curShowData.ActionRecordValues.Count)
            {
                LogUtil.Error("GuideEventComponent ActionRecordKeys.Count != ActionRecordValues.Count.");
                throw new Exception();
            }

            string accountActionRecordKeys = m_curShowData.ActionRecordKeys[i];
            // Enum.Parse throws ArgumentException for a key that is not an ActionRecordKey name.
            var accountActionRecordKey = (NetMessageCommon.ActionRecordKey)Enum.Parse(typeof(NetMessageCommon.ActionRecordKey), accountActionRecordKeys);
            var accountActionRecordValues = m_curShowData.ActionRecordValues[i];

            if (accountMod.ActionRecord.ContainsKey(accountActionRecordKey)
                && accountMod.ActionRecord[accountActionRecordKey] == accountActionRecordValues)
            {
                continue;
            }
            return false;
        }


        // 游客账号检查
        if (m_curShowData.NeedCompareVisitor)
        {
            // Runs only when NeedCompareVisitor is set; the account's visitor flag must then equal
            // the hint's.
            if (accountMod.IsVisitor != m_curShowData.IsVisitor)
            {
                return false;
            }
        }
        
        return true;
    }


    //  打开时，如果是之前创建的reuse物件被打开的，
    //  就把当前的状态和数据刷新下，不然新打开什么也没刷新，还显示的上次关闭时的状态。
    public override void OnOpen()
    {
        // Opening with no current hint builds nothing.
        if (m_curShowData == null)
        {
            return;
        }
        string showText = GameLogic.GameLocalString.getStringWithoutFormat(m_curShowData.m_showTextLocalStringName);
        
        
        var guidePanel = Instantiate(ResourcesManager.Load(m_curShowData.m_showPrefabPath, typeof(GameObject))) as GameObject;
        var allCtrls = ViewTools.collectAllGameObjects(guidePanel);
        var textMessage = allCtrls["PG_TextMessage"];
        textMessage.GetComponent<Text>().text = showText;
        guidePanel.transform.SetParent(m_panelRoot.transform);
        guidePanel.transform.localScale = m_curShowData.m_scale;
        // The bubble sits at the target's world position plus m_offset, and its local scale is set
        // directly.
        guidePanel.transform.position = m_curShowData.m_targetGameObject.transform.position + m_curShowData.m_offset;

    }

    //  刷新界面
    public override void OnRefresh()
    {
    }

    //  关闭时，记得重置状态
    public override void OnClose()
    {
        if (m_curShowData != null)
        {
            // The shown hint is recorded so IsDuplicated rejects later events with the same text
            // key.
            m_usedDatas.Add(m_curShowData);
        }
        m_curShowData = null;
        
        m_panelRoot = null;
    }

    public void OnClickAnywhere()
    {
        CloseThisViewModule();
    }

    //  有些关闭时才需要做的清理操作。对应OnCleanRes()
    //  OnClose后打开其他界面后，为释放内存要清理无用的UI资源。
    public override void ClearAll()
    {
    }

    //  为弹出的消息框写的一些内部方法 =============================================================

    public bool IsDuplicated(GuideEventComponent data)
    {
        // Returns true when any shown hint has an equal ShowTextLocalStringName.
        if (m_usedDatas.FindIndex((p) => p.ShowTextLocalStringName.Equals(data.ShowTextLocalStringName))
            == -1)
        {
            return false;
        }

        return true;    
    }

}

/*
 * Shows six quick-chat entries; clicking one sends that entry's index with the player's seat
 * through SendQuickChat. After a send, the panel closes after 0.2 seconds and further sends are
 * refused for 10 seconds. The chatEnable flag and a delayed resumeStatus call enforce this
 * cooldown. A click during the cooldown plays a warning, shows a prompt and closes the panel. The
 * Esc key event also closes it.
 */
using GameLogic;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ViewModules.ViewCommon;
using NetMessageCommon;

internal class QuickChatViewModule : ViewModule
{
    private GameObject m_objTextListGroup;
    private List<GameObject> objLines = new List<GameObject>();
    private List<RepeatTextForQuickChat> m_tableItemList = new List<RepeatTextForQuickChat>();
    /// <summary>
    /// Cleared after a send and restored by resumeStatus 10 seconds later.
    /// </summary>
    private bool chatEnable = true;

    public QuickChatViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.QuickChatViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)LocalEventType.LocalEventType_KeyboardEsc, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        if (eventId != (int)LocalEventType.LocalEventType_KeyboardEsc)
        {
            return;
        }
        CloseThisViewModule();
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object go = ResourcesManager.Load("UI/QuickChatPanel", typeof(GameObject), false);
        GameObject m_panelRoot = (GameObject)GameObject.Instantiate(go);
        Dictionary<string, GameObject> dicGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);
        m_objTextListGroup = dicGameObjects["PG_ChatTextGroup"];

        UnityEngine.Object tableItemObj = ResourcesManager.Load("UI/Component/QuickChatMsg", typeof(GameObject), false);
        // Creates six items with placeholder text; each item's index 0 to 5 comes back as the
        // click index and is sent as the chat index.
        for (int i = 0; i < 6; i++)
        {
            RepeatTextForQuickChat repTable = new RepeatTextForQuickChat();
            repTable.Create(m_objTextListGroup, tableItemObj, i, new RepeatViewItem.OnClick(onTextItemClicked), " ");
            repTable.SetName(" ");
            m_tableItemList.Add(repTable);
        }
        return m_panelRoot;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_objTextListGroup = null;
        // Destroys the items and empties the list when the panel closes.
        ClearAll();
    }

    //离散界面的刷新
    public override void OnRefresh()
    {
    }

    //销毁本界面内容
    public override void ClearAll()
    {
        foreach (RepeatTextForQuickChat rep in m_tableItemList)
        {
            rep.Destory();
        }
        m_tableItemList.Clear();
    }

    public void onTextItemClicked(int index, object data)
    {
        // The click highlight shows even when the cooldown then refuses the send.
        m_tableItemList[index].showClickBackImg();
        if (!chatEnable)
        {
            GameUtil.PlaySound("A04_jingshi", false);
            StringTF stringTF = new StringTF();
            stringTF.stringId = "CanNotChatAgainWithin10Second";
            GameUtil.showPrompt(stringTF);
            // A refused click still closes the panel after the same 0.2 seconds.
            Invoke("closeThisUI", 0.2f);
            return;
        }
        GameUtil.getGameDataModule().SendQuickChat(GameUtil.getGameDataModule().getSelf().SeatIndex, index);
        LogUtil.Info("click QuickChatPanel." + "index = " + (int)index);
        chatEnable = false;
        Invoke("closeThisUI", 0.2f);
        // Invoke finds resumeStatus by name, so the cooldown ends only if the method keeps that
        // name.
        Invoke("resumeStatus", 10.0f);
    }

    private void closeThisUI()
    {
        CloseThisViewModule();
    }

    private void resumeStatus()
    {
        chatEnable = true;
    }
}

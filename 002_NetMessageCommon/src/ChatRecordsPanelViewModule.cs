/*
 * Runs a Unity chat-room panel that shows one group's chat records in a ScrollList and lets the
 * user send messages, change members and open a gift input. Records are requested from the chat
 * data module in several cases: when the panel opens, after each send, when the list is dragged to
 * its top, and once Update resolves a group from OtherUserId. When the OnCatchChatGroupRecord
 * event arrives, Refresh is called, and the list's item callbacks read
 * GroupChatRecordInfos[GroupIndex] lazily. m_getChatRecordNow is shared by the scroll-top request,
 * OnRefresh and a one-second timer. It throttles history fetches and decides whether a redraw
 * jumps to the newest entry. StopElasticity and a delayed ResumeElasticity freeze the scroll
 * bounce around those jumps.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using UnityEngine.EventSystems;
using UnityEngine;
using UIExtend;
using GameFramework;
using GameLogic;
using NetMessageCommon;

using UnityEngine.UI;


public class ChatRecordsPanelViewModule: ViewModule
{
    protected GameObject m_panelRoot;
    protected GameObject m_scrollRecordListObject;
    protected ScrollList m_scrollRecordList;
    protected GameObject m_listContentObject;

    protected GameObject m_GroupName;

    protected Button m_buttonSend;

    protected Text m_textObj;

    private InputField m_inputField;

    private float  m_oldElasticity;         //原始的弹性系数，用於滾動列表容器的弹性系数的恢复(默认是0.15)


    /// <summary>
    /// Set to true by a scroll-top history request. It is cleared by the record event, by OnOpen,
    /// or by the one-second DelayForResetCanGetChatRecord timer. While it is true,
    /// OnTheEndOfListFunc sends no further requests and OnRefresh keeps the current scroll position
    /// instead of jumping to the end.
    /// </summary>
    private bool m_getChatRecordNow;        //正在獲取聊天紀錄
    /// <summary>
    /// Minimum account grade checked by OnButtonSend: a grade-4 account only gets a prompt, while
    /// grade 5 and above can send.
    /// </summary>
    public static readonly int SPEAKINGLEVELLIMIT_5 = 5;

    /// <summary>
    /// -1 means no group is chosen yet. OnRefresh and OnRefreshTitle return early, and Update keeps
    /// trying to resolve a group from OtherUserId.
    /// </summary>
    private int m_groupIndex = -1;
    public int GroupIndex
    {
        get { return m_groupIndex; }
        set { m_groupIndex = value; }
    }

    /// <summary>
    /// -1 means no peer. Once a peer id is set while GroupIndex is still -1, Update looks for the
    /// two-person group every frame.
    /// </summary>
    private long m_otherUserId = -1;
    public long OtherUserId
    {
        get { return m_otherUserId; }
        set { m_otherUserId = value; }
    }

    #region 进入聊天室时等待其他用户号码返回后进行刷新

    void Update()
    {
        // The user list is [own id, OtherUserId]. Once a group is found, GroupIndex is assigned,
        // so this branch stops matching and the 10-record fetch and refresh happen only once.
        if (GroupIndex == -1 && OtherUserId != -1)               //可能存在还没进来时就收到了UserId的情况，如果这样的话要刷新
        {
            List<long> userIds = new List<long>();
            userIds.Add(GameUtil.getAccountDataModule().UserId);
            userIds.Add(OtherUserId);

            ChatGroupInfo group = GameUtil.getChatDataModule().GetChatGroupByUserIds(userIds);

            if (group != null)
            {
                GroupIndex = group.GroupIndex;
                GameUtil.getChatDataModule().SendGetChatRecord(GroupIndex, -1, "ChatGroupsPanelViewModule.Update()", 10);
                Refresh();
            }
        }

        // Keyboard shortcuts are handled only on desktop players and editors.
        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            if (Input.GetKeyUp(KeyCode.Return))                                                        //news 这里之所以不要判断Input.anyKeyDown，否则单机版会出现回车发送两次，因为会判断第一下anyKeyDown为false，第二下回车为true
            {
                // Going through the button's enabled state means the 5-second disable after a send
                // also blocks Return, and the grade check inside OnButtonSend still applies.
                if (m_buttonSend != null && m_buttonSend.enabled)
                {
                    OnButtonSend();
                }
            }
            else if (Input.GetKeyUp(KeyCode.Escape))
            {
                OnButtonClose();
            }
        }
    }
    #endregion

    #region ViewModule基本方法

    public void onOpen()
    {
        Refresh();
    }
    /// <summary>
    /// Drops two references and cancels only the pending send-button re-enable; OnClose is the
    /// method that cancels every pending Invoke.
    /// </summary>
    public void onClose()
    {
        m_panelRoot = null;
        m_textObj = null;
        CancelInvoke("ResumeSendButtonEnable");
    }
    public override GameObject OnCreate()
    {
        m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/ChatRecordsPanel", typeof(GameObject))) as GameObject;
        // The PG_ names below are looked up by name in the instantiated prefab, so renaming a
        // prefab child requires changing the key here too.
        var allUIObjs = ViewTools.collectAllGameObjects(m_panelRoot);

        m_scrollRecordListObject = allUIObjs["PG_RecordList"];
        m_scrollRecordList = m_scrollRecordListObject.GetComponent<ScrollList>();
        // With these callbacks, the list creates item views once and fills them per index on
        // demand, instead of holding one view per record.
        m_scrollRecordList.OnCreateListItem = OnCreateListItem;
        m_scrollRecordList.OnRefreshListItem = OnRefreshListItem;
        m_scrollRecordList.OnTheEndOfListFunc = OnTheEndOfListFunc;

        m_listContentObject = allUIObjs["PG_ListContent"];

        m_inputField = allUIObjs["PG_InputField"].GetComponent<InputField>();
        // In Unity's InputField, 0 means no character limit; OnInputFieldChanged tightens and
        // releases it as the text grows.
        m_inputField.characterLimit = 0;


        if (Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.OSXPlayer ||
            Application.platform == RuntimePlatform.OSXEditor)
        {
            m_inputField.ActivateInputField();
        }
        

        m_buttonSend = allUIObjs["PG_SendButton"].GetComponent<Button>();

        m_GroupName = allUIObjs["PG_GroupName"];

        ViewTools.subscribeButtonEvent(allUIObjs["PG_CloseButton"], OnButtonClose);
        ViewTools.subscribeButtonEvent(allUIObjs["PG_SendButton"], OnButtonSend);
        ViewTools.subscribeButtonEvent(allUIObjs["PG_AddMemberButton"], OnButtonAddMember);
        ViewTools.subscribeButtonEvent(allUIObjs["PG_QuitMemberButton"], OnButtonQuitMember);
        ViewTools.subscribeButtonEvent(allUIObjs["PG_AdditionButton"], OnButtonAddition);
        ViewTools.subscribeInputFieldChangedEvent(allUIObjs["PG_InputField"], OnInputFieldChanged);

        return m_panelRoot;
    }


    /// <summary>
    /// This hide must stay paired with the setVisible(true) in OnClose, or the groups panel stays
    /// hidden after this panel closes.
    /// </summary>
    public override void OnOpen()
    {
        //进入自己所在的聊天窗口时要隐藏聊天组窗口涉及窗口关闭方法要相应调用ChatGroupsPanelViewModule的setVisible为true
        Singleton<ViewModuleManager>.getSingleton().setVisible(ViewModuleName.ChatGroupsPanelViewModule, false);
        if (!GameUtil.getChatDataModule().HasInitChatGroupInfo)
        {
            GameUtil.getChatDataModule().InitChatGroupInfo();       //把这句删掉的话，游戏刚开启的时候，其他聊天窗口里的聊天记录就获取不到了
        }

        // With no group yet, nothing is requested here; Update sends the first request once the
        // group is resolved.
        if (GroupIndex != -1)
        {
            GameUtil.getChatDataModule().SendGetChatRecord(GroupIndex, -1, "ChatGroupsPanelViewModule.OnOpen()", 10);
        }
        // Cleared so that the first scroll to the top after opening can fetch history.
        m_getChatRecordNow = false;
    }

    public override void OnClose()
    {
        m_buttonSend = null;
        m_scrollRecordListObject = null;
        m_scrollRecordList = null;
        m_panelRoot = null;
        m_inputField = null;
        // With no argument this cancels every pending Invoke on this component, including
        // ResumeElasticity and DelayForResetCanGetChatRecord, so they do not run after the
        // references above are nulled.
        CancelInvoke();

        //隐藏聊天组窗口涉及窗口打开方法要相应调用ChatGroupsPanelViewModule的setVisible为true
        Singleton<ViewModuleManager>.getSingleton().setVisible(ViewModuleName.ChatGroupsPanelViewModule, true);
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.ChatRecordsPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventId.OnCatchChatGroupRecord, this);
        eventSystem.subscribeEvent((int)EventId.OnRefreshChatGroupInfo, this);
        eventSystem.subscribeEvent((int)EventId.OnInputCurrencyNum, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)EventId.OnCatchChatGroupRecord:
                {
                    // Refresh runs before the flag is cleared. When the records answer a
                    // scroll-top fetch, OnRefresh still sees true and keeps the user's position
                    // instead of jumping to the newest entry.
                    Refresh();
                    m_getChatRecordNow = false;         //2013年9月27日 停止获取聊天记录
                }
                break;
            case (int)EventId.OnRefreshChatGroupInfo:       //刷新聊天室名字等时要使用
                {
                    // The title is only updated while this panel is shown.
                    if (Singleton<ViewModuleManager>.getSingleton().isVisible(ViewModuleName.ChatRecordsPanelViewModule))
                    {
                        OnRefreshTitle();
                    }
                }
                break;
            case (int)EventId.OnInputCurrencyNum:         //打了赏之后要發消息到聊天室里去，相當於該事件創建聊天室
                {

                    // The event data carries a boxed long user id; the cast unboxes it.
                    long wantToAddUserId = (long)eventObject.m_eventData;
                    ChatDataModule chatDataModule = GameUtil.getChatDataModule();
                    ChatGroupInfo thatGroup = chatDataModule.GetChatGroup(GroupIndex);           
                    if (thatGroup.ChatGroupType == ChatGroupType.CGT_WORLD)            //发向固定的
                    {
                        // Member ids are copied into a new list, so appending the target does not
                        // change the group's own UserIdList.
                        List<long> userIds = new List<long>();
                        foreach (var userId in thatGroup.UserIdList)
                        {
                            userIds.Add(userId);
                        }
                        userIds.Add(wantToAddUserId);
                        chatDataModule.SendNewChatGroup(ChatGroupType.CGT_OneByOne, userIds);
                    }
                    else if (thatGroup.ChatGroupType == ChatGroupType.CGT_OneByOne)    //发向team
                    {
                        // An id already in the group only shows a prompt; otherwise a join request
                        // for that id is sent for the current group.
                        if (thatGroup.UserIdList.FindIndex(p => p == wantToAddUserId) != -1)
                        {
                            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("NewChatGroupFailed_HasSameMember"), true);
                        }
                        else
                        {
                            chatDataModule.SendJoinChatGroup(GroupIndex, wantToAddUserId);
                        }
                    }
                    else
                    {
                        GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("JoinChatGroupForWorldIsDisabled"), true);
                    }
                }
                break;

        }
    }

    public override void OnRefresh()
    {
        if (GroupIndex == -1)
        {
            return;
        }

        OnRefreshTitle();

        // When no records are stored for the group yet, only the title is updated and the list
        // stays as it is.
        if (GameUtil.getChatDataModule().GroupChatRecordInfos.Count == 0
            || !GameUtil.getChatDataModule().GroupChatRecordInfos.ContainsKey(GroupIndex))
        {
            return;
        }

        // The item count equals the stored record count, for example 30 records give 30 items, and
        // the indices 0 to 29 feed OnRefreshListItem.
        m_scrollRecordList.ItemCount = GameUtil.getChatDataModule().GroupChatRecordInfos[GroupIndex].Count;

        // On the history-fetch path, elasticity is restored at once and the pending flag reset is
        // dropped, since the event handler clears the flag itself.
        if (m_getChatRecordNow)             //log：有可能開始了一個1秒的Invoke準備獲取聊天記錄，然後隨後發送聊天，這個時候就不能讓已經開始的Invoke執行
        {
            ResumeElasticity();
            CancelInvoke("DelayForResetCanGetChatRecord");
        }
        else   //2013年9月5日改 當不是點發送按鈕的時候，說明是垂直滾動條拖動時獲取聊天記錄的，因此不用此時要強制刷新的9個gameobj和ScrollContent的回跳
        {                  //回跳會導致在退出再重進來之後停留的時候會判斷最後一條消息是公頻的，和服務器傳過來的不同，導致服務器傳過來的要再出一條，修改如下
            // Other paths, such as a send or opening the panel, redraw every visible item, freeze
            // the bounce, then jump to the end one frame later.
            m_scrollRecordList.forceRefreshAll();
            StopElasticity();
            StartCoroutine(delayOneFrame());
        }
    }

    public void OnRefreshTitle()
    {
        if (GroupIndex == -1)
        {
            return;
        }
        ChatGroupInfo group = GameUtil.getChatDataModule().GetChatGroup(GroupIndex);
        if (group != null)
        {
            ChatDataModule chatDataModule = GameUtil.getChatDataModule();

            // The brackets are added before cutting, so they count toward
            // CHAT_GROUP_NAME_ON_RECORD_PANEL_LEN_LIMIT, and a long name ends in "...".
            string groupName = "【" + GameUtil.getChatDataModule().getGroupNameShowText(group) + "】";
            string adjustedGroupName = StringUtil.CutOff(groupName, chatDataModule.CHAT_GROUP_NAME_ON_RECORD_PANEL_LEN_LIMIT, "...");
            m_GroupName.GetComponent<Text>().text = adjustedGroupName;
        }
    }


    /// <summary>
    /// Yielding null resumes on the next frame, which gives the new item count and the forced
    /// redraw a frame to apply before scrolling to the end.
    /// </summary>
    public IEnumerator delayOneFrame()
    {
        yield return null;
        m_scrollRecordList.SetScrollContentToEnd();
    }

    public override void ClearAll()
    {
   
    }
    #endregion

    #region 按钮事件
    public void OnButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        CloseThisViewModule();
    }

    public void OnButtonSend()
    {
        AccountDataModule accountDataModule = GameUtil.getAccountDataModule();
        // The grade check comes first, so a low-grade account sends nothing, keeps its typed text
        // and leaves the button enabled.
        if (accountDataModule.CurGradeTemplate.Grade < SPEAKINGLEVELLIMIT_5)
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("SpeakingLevelLimit_5"), true);
            return;
        }

        GameUtil.PlaySound("UI/A14_shezhi1", false);
        string text = m_inputField.text;
        GameUtil.getChatDataModule().SendChat(text,GroupIndex, 0,0);
        // Asks for the latest 10 records (start index -1) right after sending.
        GameUtil.getChatDataModule().SendGetChatRecord(GroupIndex, -1, "ChatGroupsPanelViewModule.Update()", 10);       //无论是否成功发送，都重新拉区一次聊天记录，避免重要的提示信息丢失
        StopElasticity();       //为了先不使系统自动走，先把弹性系数调为0，更新好后下一次停下来的时候恢复弹性系数，这儿由于要先拖动到底，就要先保存旧的弹性系数
        m_inputField.text = string.Empty;               //发送后直接清空输入框

        // The button stays disabled until ResumeSendButtonEnable runs 5 seconds later, and that
        // method re-enables it only if the account is not chat-forbidden.
        GameUtil.setButtonEnable(m_buttonSend, false);

        //在点击发送之后让聊天输出框处于激活状态
        if (Application.platform == RuntimePlatform.WindowsEditor
            || Application.platform == RuntimePlatform.WindowsPlayer
            || Application.platform == RuntimePlatform.OSXEditor
            || Application.platform == RuntimePlatform.OSXPlayer)
        {
            m_inputField.ActivateInputField();
        }
        Invoke("ResumeSendButtonEnable", 5f);           //为了防止每两帧把发送按钮恢复为可用，把禁用时间设置长一些
    }


    /// <summary>
    /// Must run before anything that scrolls the list, because it captures the current elasticity;
    /// a call while a resume is still pending keeps the value saved earlier.
    /// </summary>
    private void StopElasticity()
    {
        //把原来的弹性系数存下来，因为默认设置是0.15，而背包是0.2
        if (!IsInvoking("ResumeElasticity"))
        {
            m_oldElasticity = m_scrollRecordList.ScrollRect.elasticity;
        }
        m_scrollRecordList.ScrollRect.elasticity = 0;            //把弹性系数调为0
        m_scrollRecordList.ScrollRect.inertia = false;           //取消惯性
        Invoke("ResumeElasticity", 1);          //恢复弹性
    }

    /// <summary>
    /// Restores the elasticity saved by StopElasticity, and always turns inertia back on whatever
    /// it was before.
    /// </summary>
    private void ResumeElasticity()
    {
        m_scrollRecordList.ScrollRect.elasticity = m_oldElasticity; //恢复原来的弹性系数
        m_scrollRecordList.ScrollRect.inertia = true;               //恢复惯性
    }

    private void ResumeSendButtonEnable()
    {
        OnRefreshSendButton();
    }

    private void OnRefreshSendButton()
    {
        GameUtil.setButtonEnable(m_buttonSend, !GameUtil.getAccountDataModule().ChatForbidden);
    }
    #endregion

    #region scrolllist回调
    /// <summary>
    /// One ChatRecordItemPanel is built per pooled root object and stored as userData, and
    /// OnRefreshListItem casts it back when that root is reused.
    /// </summary>
    protected void OnCreateListItem(GameObject rootGameObject, out object userData)
    {
        ViewModules.ViewCommon.ChatRecordItemPanel chatRecordItemPanel = new ViewModules.ViewCommon.ChatRecordItemPanel();
        chatRecordItemPanel.CreateWithInstantiated(m_listContentObject, rootGameObject, 0, OnRecordItemClicked, null);
        userData = chatRecordItemPanel;
    }

    protected void OnRefreshListItem(ScrollList.ListItem listItem)
    {
        ViewModules.ViewCommon.ChatRecordItemPanel chatRecordItemPanel = listItem.UserData as ViewModules.ViewCommon.ChatRecordItemPanel;
        // The list index maps straight into the group's record list. Entry 0 is at the top, and
        // OnTheEndOfListFunc uses its RecordIndex when the top is reached.
        chatRecordItemPanel.Index = listItem.Index;
        chatRecordItemPanel.SetData(GameUtil.getChatDataModule().GroupChatRecordInfos[GroupIndex][listItem.Index]);
    }

    /// <summary>
    /// Clicking a record item has no effect.
    /// </summary>
    public void OnRecordItemClicked(int index, object data)
    {

    }
    #endregion

    #region scrolllist回调
    public void OnTheEndOfListFunc(bool isTopOrBottom, int overCount)
    {
        // Only a top hit with no request already pending sends a fetch; bottom hits are ignored.
        if (isTopOrBottom && !m_getChatRecordNow)              //是顶部  且现在可请求聊条记录
        {
            int maxRecordIndex;
            if (!GameUtil.getChatDataModule().GroupChatRecordInfos.ContainsKey(GroupIndex)
                || GameUtil.getChatDataModule().GroupChatRecordInfos[GroupIndex].Count == 0)       //Dictionary没有记录聊天记录，或者已记录的聊天记录为0条的话，就传-1过去
            {
                maxRecordIndex = -1;
            }
            else
            {
                // The history stops growing past 500 records: with 501 stored nothing is
                // requested, while 500 still triggers a fetch.
                if (GameUtil.getChatDataModule().GroupChatRecordInfos[GroupIndex].Count > 500)
                {
                    return;
                }
                // The first stored record's RecordIndex is sent as the point to fetch from.
                maxRecordIndex = GameUtil.getChatDataModule().GroupChatRecordInfos[GroupIndex][0].RecordIndex;
            }

            // The requested count is one less than the items the list can show, with a minimum of
            // 1. For example, 9 visible gives 8, and 0 or 1 visible gives 1.
            GameUtil.getChatDataModule().SendGetChatRecord(GroupIndex, maxRecordIndex, "ChatGroupsPanelViewModule.OnTheEndOfListFunc()", Math.Max(GetMaxCountDisplayItemInOnScreen() - 1, 1)); //最多能显示的列数-1，则正好拉倒另一端时可以显示另一端的最后一条   ;2013年9月5日修改：历史记录最大条数500之后不再获取

            m_getChatRecordNow = true;          //2013年9月27日修改：控制在1秒之内不能再请求历史聊天记录
            StopElasticity();
            // The earlier timer is cancelled before a new one is started, so only one flag reset
            // is pending and it fires one second after the latest request.
            CancelInvoke("DelayForResetCanGetChatRecord");
            Invoke("DelayForResetCanGetChatRecord", 1);
        }
    }

    private void  DelayForResetCanGetChatRecord()
    {
        m_getChatRecordNow = false;
    }

    private int GetMaxCountDisplayItemInOnScreen()
    {
        // The number of items the list can show at once, which sizes each history request.
        return m_scrollRecordList.MaxItemCount;
    }

    #endregion


    public void OnButtonAddMember()
    {
        // The relationship panel is put into select mode before it opens, so it is used to pick a
        // member to add.
        Singleton<ViewModuleManager>.getSingleton().getViewModule<RelationShipPanelViewModule>(ViewModuleName.RelationShipPanelViewModule).SetSelectModel();
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.RelationShipPanelViewModule);
    }

    public void OnButtonQuitMember()
    {
        ChatDataModule chatDataModule = GameUtil.getChatDataModule();
        ChatGroupInfo thatChatGroup = chatDataModule.GetChatGroup(GroupIndex);
        // World and union groups cannot be left; only a prompt is shown.
        if (thatChatGroup.ChatGroupType == ChatGroupType.CGT_WORLD
            || thatChatGroup.ChatGroupType == ChatGroupType.CGT_UNION)
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("QuitChatGroupForWorldIsDisabled"), true);
        }
        else if (thatChatGroup.ChatGroupType == ChatGroupType.CGT_OneByOne
               && thatChatGroup.UserIdList.Count == 2)
        {
            long selfUserId = GameUtil.getAccountDataModule().UserId;
            // Find returns the first member id that is not the user's own id.
            long otherUserId = thatChatGroup.UserIdList.Find(p => (p != selfUserId));

            // A one-to-one chat with an enabled friend relation cannot be left, and the panel
            // stays open.
            if (GameUtil.getAccountDataModule().RelationInfos.FindIndex(p => p.RelationUserId == otherUserId && p.Enable == true) != -1)
            {
                GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("QuitChatGroupForOneByOneWhenFriendsDisabled"), true);
                return;
            }
            // The panel closes before the quit request for the user's own id is sent.
            CloseThisViewModule(); 
            GameUtil.getChatDataModule().SendQuitChatGroup(GroupIndex, GameUtil.getAccountDataModule().UserId);
        }
        else
        {
            CloseThisViewModule();
            GameUtil.getChatDataModule().SendQuitChatGroup(GroupIndex, GameUtil.getAccountDataModule().UserId);
        }
    }

    public void OnButtonAddition()
    {
        // The current group index is handed over before the gift panel opens; the
        // OnInputCurrencyNum event it leads to is handled in OnHandleEvent.
        Singleton<ViewModuleManager>.getSingleton().getViewModule<GiftMoneyInputPanelViewModule>(ViewModuleName.GiftMoneyInputPanelViewModule).SetChatGroupIndex(GroupIndex);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GiftMoneyInputPanelViewModule);
    }

    public void OnInputFieldChanged(string s)
    {
        // There are two checks. The first is a length limit counted in ASCII letters; the second
        // compares the rendered text width with the text box width.
        if (InputStringValidation.IsLenOverLimitLenInAsciiLetter(m_inputField.text, InputStringLimitLen.ChatRecordText))
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("InputFeildIsFull"), true);
            // Setting the limit to the current length freezes input at what is already typed,
            // until a deletion lets the else branch clear the limit again.
            m_inputField.characterLimit = s.Length;

        }
        else if (GameUtil.GetTextRenderWidth(s, m_inputField.textComponent) >= m_inputField.textComponent.rectTransform.rect.width)
        {
            GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("InputFeildIsFull"), true);
            m_inputField.characterLimit = s.Length;
        }
        else   
        {
            m_inputField.characterLimit = 0;       //为0则相当于取消了n，n为输入框最大能输入字母数的限制
        }
    }
}

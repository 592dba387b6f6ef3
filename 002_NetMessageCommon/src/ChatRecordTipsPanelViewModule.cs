/*
 * Pops up a one-line preview of the newest chat record as records arrive, and lets the player jump
 * to that record's group in the records panel. Records come through OnCatchChatGroupRecord as a
 * PCUpdateChatRecord. The last entry is kept in m_info, the module opens itself, and OnRefresh
 * writes the sender name and a cut-off message into the self or other text, switching which pair
 * is active. The SET_ChatGroupTipsUseful event, sent by the chat groups panel's tip buttons, turns
 * previews on or off. Update hides the module while the current game is in GS_Play and shows it
 * again afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using GameLogic;
using DataContract;
using DataAccess;
using Framework;
using NetMessageCommon;
using System.Collections.Generic;

public class ChatRecordTipsPanelViewModule : ViewModule
{
    /// <summary>
    /// Written and read only through the GroupIndex property.
    /// </summary>
    public int m_groupIndex;
    /// <summary>
    /// Starts on, so previews pop before any SET_ChatGroupTipsUseful event arrives.
    /// </summary>
    bool m_OnOff = true;
    private NetMessageCommon.ChatRecordInfo m_info;
    protected GameObject m_panelRoot;

    protected GameObject m_objButtonHide;
    protected GameObject m_objButtonShow;
    protected GameObject m_ChatRecordItemPanelAnchor;
    private GameObject m_objOtherMessage;
    private GameObject m_objOtherNickName;
    private GameObject m_objSelfMessage;
    private GameObject m_objSelfNickName;
    protected Button m_buttonHide;
    protected Button m_buttonShow;
    
    /// <summary>
    /// Limit passed to StringUtil.CutOff for the previewed message, with "..." as the suffix
    /// argument.
    /// </summary>
    public readonly int CHAT_TIPS_RECORD_LEN_LIMIT = 18;

    public int GroupIndex
    {
        set
        {
            m_groupIndex = value;
        }
        get
        {
            return m_groupIndex;
        }
    }
    public bool OnOff
    {
        get
        {
            return m_OnOff;
        }
    }

    public void onOpen()
    {
    }
    
    public void onClose()
    {
        m_panelRoot = null;
    }
    
    public override GameObject OnCreate()
    {
		m_panelRoot = GameObject.Instantiate(ResourcesManager.Load("UI/ChatRecordTipsPanel", typeof(GameObject), false)) as GameObject;
        Dictionary<string, GameObject> kidGameObjects = ViewTools.collectAllGameObjects(m_panelRoot);

        m_objButtonHide = kidGameObjects["PG_HideButton"];
        m_objButtonShow = kidGameObjects["PG_ShowButton"];
        m_buttonHide = m_objButtonHide.GetComponent<Button>();
        m_buttonShow = m_objButtonShow.GetComponent<Button>();


        m_ChatRecordItemPanelAnchor = kidGameObjects["PG_ChatRecordItemPanelAnchor"];

        m_objOtherMessage = kidGameObjects["PG_OtherMessageText"];
        m_objOtherNickName = kidGameObjects["PG_OhterNickNameText"];
        m_objSelfMessage = kidGameObjects["PG_SelfMessageText"];
        m_objSelfNickName = kidGameObjects["PG_SelfNickNameText"];


        ViewTools.subscribeButtonEvent(m_objButtonHide, OnButtonHide);
        ViewTools.subscribeButtonEvent(m_objButtonShow, OnButtonShow);

        ViewTools.subscribeButtonEvent(kidGameObjects["PG_ReplyButton"], OnButtonReply);






        return m_panelRoot;
    }
    
    public override void OnOpen()
    {
        OnButtonShow();
    }
    
    public override void OnClose()
    {
        m_buttonHide = null;
        m_buttonShow = null;
        m_objButtonHide = null;
        m_objButtonShow = null;
        m_panelRoot = null;
        CancelInvoke();
    }
    public override string OnGetModuleName()
    {
        return ViewModuleName.ChatRecordTipsPanelViewModule;
    }
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventId.OnCatchChatGroupRecord, this);
        eventSystem.subscribeEvent((int)GLEventConfigUtil.Id.SET_ChatGroupTipsUseful, this);
    }
    /// <summary>
    /// The newest record received pops the tip, while tips are on and the records panel is closed.
    /// </summary>
    public override void OnHandleEvent(EventObject eventObject)
    {
        if (eventObject.m_eventId == (int)GLEventConfigUtil.Id.SET_ChatGroupTipsUseful)
        {
            // The payload is cast straight to bool, so this event must always carry one.
            m_OnOff = (bool)eventObject.m_eventData;
            return;
        }
        // Any other event is treated as a PCUpdateChatRecord, since OnCatchChatGroupRecord is the
        // only other subscribed id.
        List<ChatRecordInfo> records = (eventObject.m_eventData as PCUpdateChatRecord).chatRecordInfos;
        // An empty batch is dropped as well, and m_info keeps the previous record.
        if (!m_OnOff || records.Count == 0 || Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.ChatRecordsPanelViewModule))
        {
            return;
        }
        // m_info must be set before Refresh, because OnRefresh does nothing while it is null.
        m_info = records[records.Count - 1];
        OpenThisViewModule();
        Refresh();
    }
    public override void OnRefresh()
    {
        if (m_info != null)
        {
            NetMessageCommon.ChatRecordInfo info = m_info;
            //聊天信息

            string messageText;
            // For a gift message that has been opened, a fixed text replaces the message, chosen
            // by whether the player sent it.
            if (info.GiftTotalDiamond > 0 && info.OpenedGiftUserIdList.Count > 0 && info.SendUserId !=GameUtil.getAccountDataModule().UserId)
            {
                messageText = GameLogic.GameLocalString.getStringWithoutFormat("SomeOneGetGiftFromChatRecord");
            }
            else if (info.GiftTotalDiamond > 0 && info.OpenedGiftUserIdList.Count > 0 && info.SendUserId == GameUtil.getAccountDataModule().UserId)
            {
                messageText = GameLogic.GameLocalString.getStringWithoutFormat("SomeOtherOneGetGiftFromYourChatRecord");
            }
            else
            {
                messageText = info.MessageText;
            }
            // The message is cut to 18 by CutOff with "..." as the suffix; the sender name and a
            // colon are added after cutting, so the name is never shortened.
            string finalMessageText = StringUtil.CutOff(messageText, CHAT_TIPS_RECORD_LEN_LIMIT, "...");
            bool self = info.SendUserId == GameUtil.getAccountDataModule().UserId;
            if (self)
            {
                // Only the chosen side's nickname Text is written, and it holds both the name and
                // the message; the message objects are only switched on or off.
                m_objSelfNickName.GetComponent<Text>().text = info.SenderNickName + ":" + finalMessageText;
            }
            else
            {
                m_objOtherNickName.GetComponent<Text>().text = info.SenderNickName + ":" + finalMessageText;
            }
            // After each refresh exactly one side's pair is active, chosen by whether SendUserId
            // equals the player's UserId.
            m_objOtherMessage.SetActive(!self);
            m_objOtherNickName.SetActive(!self);
            m_objSelfMessage.SetActive(self);
            m_objSelfNickName.SetActive(self);


        }
       
    }
    public override void ClearAll()
    {
    }
    public void OnButtonHide()
    {
        m_objButtonShow.SetActive(false);
        m_objButtonHide.SetActive(false);

    }
    public void OnButtonShow()
    { if (m_panelRoot)
        {
            m_objButtonShow.SetActive(false);
            m_objButtonHide.SetActive(false);
        }
    }
    public void OnButtonReply()
    {
        CloseThisViewModule();
        // The tip closes, then m_info.ChatGroupIndex is handed to the records module as its
        // GroupIndex before that module opens; OnHandleEvent pops no new tip while it is open.
        Singleton<ViewModuleManager>.getSingleton().getViewModule<ChatRecordsPanelViewModule>(ViewModuleName.ChatRecordsPanelViewModule).GroupIndex = m_info.ChatGroupIndex;
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ChatRecordsPanelViewModule);
    }

    void Update()
    {
        // Unlike the groups panel, this check hides the module in GS_Play for any game type.
        if (GameUtil.getGameDataModule().Game != null && GameUtil.getGameDataModule().Game.CurGameStatus == GameStatus.GS_Play)
        {
            if (Singleton<ViewModuleManager>.getSingleton().isVisible(OnGetModuleName()))
            {
                Singleton<ViewModuleManager>.getSingleton().setVisible(OnGetModuleName(), false);
            }

        }
        else
        {
            if (!Singleton<ViewModuleManager>.getSingleton().isVisible(OnGetModuleName()))
            {
                Singleton<ViewModuleManager>.getSingleton().setVisible(OnGetModuleName(), true);
                // When the module becomes visible again outside play, OnButtonShow also runs.
                this.OnButtonShow();
            }

        }
    }
}

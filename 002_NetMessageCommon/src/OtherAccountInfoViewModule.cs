/*
 * Shows another player's public profile and offers chat and friend actions for them. The panel
 * opens on an OnOpenOtherAccountInfoViewModuleRequest event carrying that player's id as a long,
 * which is stored before OpenThisViewModule. OnOpen requests the profile when it is not cached yet
 * and refreshes right away. When a ResponseForAccountInfos event lists the same id, the panel
 * refreshes again from the cache. Each action button closes the panel first, then sends its
 * request through the account or chat data modules.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameLogic;
using ServerCommon;
using NetMessageCommon;
using GameService.ClientServerCommon.TemplateUtil;


public class OtherAccountInfoViewModule : ViewModule
{
    /// <summary>
    /// Set only by the open-request event. Every request and lookup in this class uses it, so it
    /// must be set before the panel opens.
    /// </summary>
    private long m_userId;
    public long UserId { get { return m_userId; } }

    protected GameObject m_panelRoot = null;

    protected Text m_textNickName = null;
    protected Text m_textUserId = null;
    protected Text m_textDiamond = null;
    protected Text m_textGold = null;
    protected Text m_textScoreText = null;
    protected Text m_textLevelText = null;
    protected Text m_textWinText = null;
    protected Text m_textPlayCountText = null;

    protected GameObject m_gameObjectSendChatButton = null;
    protected GameObject m_gameObjectAddRelationButton = null;
    protected GameObject m_gameObjectDelRelationButton = null;

    public OtherAccountInfoViewModule()
    {
    }

    public void OnButtonAddRelationClicked()
    {
        // The panel closes before the request goes out, so it never shows the changed relation.
        CloseThisViewModule();

        AccountDataModule accountDataModule = GameUtil.getAccountDataModule();
        accountDataModule.SendAddRelationInfoRequest(UserId);
    }

    public void OnButtonDelRelationClicked()
    {
        CloseThisViewModule();

        AccountDataModule accountDataModule = GameUtil.getAccountDataModule();
        accountDataModule.SendDelRelationInfoRequest(UserId);
    }

    public void OnButtonSendChatClicked()
    {
        CloseThisViewModule();

        ChatRecordsPanelViewModule chatRecordsPanelViewModule = Singleton<ViewModuleManager>.getSingleton().
             getViewModule<ChatRecordsPanelViewModule>(ViewModuleName.ChatRecordsPanelViewModule);

        // 表示为临时会话
        List<long> userIdList = new List<long>();
        // Holds the local player's id first and the viewed player's id second. The same list is
        // used both to look up an existing group and to create a new one.
        userIdList.Add(GameUtil.getAccountDataModule().UserId);
        userIdList.Add(UserId);

		NetMessageCommon.ChatGroupInfo chatGroupInfo = GameUtil.getChatDataModule().GetChatGroupByUserIds(userIdList);

        if (null != chatGroupInfo)
        {
            chatRecordsPanelViewModule.GroupIndex = chatGroupInfo.GroupIndex;
        }
        else
        {
            // With no existing group, GroupIndex -1 and OtherUserId are handed to the chat view,
            // and a CGT_FREEDOM group for the two ids is requested.
            chatRecordsPanelViewModule.GroupIndex = -1;
            chatRecordsPanelViewModule.OtherUserId = UserId;
            GameUtil.getChatDataModule().SendNewChatGroup(NetMessageCommon.ChatGroupType.CGT_FREEDOM, userIdList);
        }

        // Closing first means a chat view that is already showing opens again after GroupIndex and
        // OtherUserId are set.
        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.ChatRecordsPanelViewModule, false);
        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ChatRecordsPanelViewModule);
    }

    public void OnButtonCloseClicked()
    {
        CloseThisViewModule();
    }

    public override GameObject OnCreate()
    {
        // Every PG_ name looked up below must exist in the prefab, or the dictionary indexer
        // throws KeyNotFoundException.
        Object panel = ResourcesManager.Load("UI/OtherAccountInfoPanel", typeof(GameObject));
        m_panelRoot = Object.Instantiate(panel) as GameObject;
        Dictionary<string, GameObject> dict = ViewTools.collectAllGameObjects(m_panelRoot);

        m_gameObjectSendChatButton = dict["PG_SendChatButton"];
        m_gameObjectAddRelationButton = dict["PG_AddRelationButton"];
        m_gameObjectDelRelationButton = dict["PG_DelRelationButton"];

        ViewTools.subscribeButtonEvent(m_gameObjectSendChatButton, OnButtonSendChatClicked);
        ViewTools.subscribeButtonEvent(m_gameObjectAddRelationButton, OnButtonAddRelationClicked);
        ViewTools.subscribeButtonEvent(m_gameObjectDelRelationButton, OnButtonDelRelationClicked);

        ViewTools.subscribeButtonEvent(dict["PG_CloseButton"], OnButtonCloseClicked);

        m_textNickName = dict["PG_NickNameText"].GetComponent<Text>();
        m_textUserId = dict["PG_UserIdText"].GetComponent<Text>();
        m_textDiamond = dict["PG_Diamond"].GetComponent<Text>();
        m_textGold = dict["PG_Gold"].GetComponent<Text>();
        m_textScoreText = dict["PG_ScoreText"].GetComponent<Text>();
        m_textLevelText = dict["PG_LevelText"].GetComponent<Text>();
        m_textWinText = dict["PG_WinText"].GetComponent<Text>();
        m_textPlayCountText = dict["PG_PlayCountText"].GetComponent<Text>();

        return m_panelRoot;
    }

    public override void OnOpen()
    {
        AccountDataModule accountDataModule = GameUtil.getAccountDataModule();

        // With the profile already cached, no request is sent and Refresh shows it at once.
        // Otherwise the labels stay as they were until the response arrives.
        if (null == accountDataModule.GetAccountInfoForPublish(UserId))
        {
            List<long> request = new List<long>();
            request.Add(UserId);

            // 从公共信息中心请求玩家信息，回消息后更新界面
            accountDataModule.SendRequestAccountInfos(request);
        }

        Refresh();
    }

    public override void OnClose()
    {
        m_panelRoot = null;

        m_textNickName = null;
        m_textUserId = null;
        m_textDiamond = null;
        m_textGold = null;
        m_textScoreText = null;
        m_textLevelText = null;
        m_textWinText = null;
        m_textPlayCountText = null;

        m_gameObjectSendChatButton = null;
        m_gameObjectAddRelationButton = null;
        m_gameObjectDelRelationButton = null;
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.OtherAccountInfoViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventID.ResponseForAccountInfos, this);
        eventSystem.subscribeEvent(EventID.OnOpenOtherAccountInfoViewModuleRequest, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        // 此界面打开时向服务器请求玩家信息，将玩家信息反馈到界面上
        switch (eventObject.m_eventId)
        {
            case EventID.OnOpenOtherAccountInfoViewModuleRequest:
                {
                    // The event data must be a boxed long; any other type makes this cast throw
                    // InvalidCastException.
                    m_userId = (long)eventObject.m_eventData;
                    // 打开界面
                    OpenThisViewModule();
                }
                break;
            case EventID.ResponseForAccountInfos:
                {
                    NetMessageCommon.WCAccountInfos wcAccountinfos = eventObject.m_eventData as NetMessageCommon.WCAccountInfos;
                    // A response that lists only other players is ignored, so unrelated profile
                    // replies do not redraw the panel.
                    if (-1 != wcAccountinfos.accountInfos.FindIndex(delegate (NetMessageCommon.AccountInfoForPublish p) { return p.userId == UserId; }))
                    {
                        Refresh();
                    }
                }
                break;
        }
    }

    public override void OnRefresh()
    {
        AccountDataModule accountDataModule = GameUtil.getAccountDataModule();
        NetMessageCommon.AccountInfoForPublish info = accountDataModule.GetAccountInfoForPublish(UserId);

        // Without a cached profile the labels keep their previous text, but the buttons below are
        // still updated.
        if (null != info)
        {
            m_textUserId.text = UserId.ToString();
            m_textNickName.text = info.nickName;
            m_textDiamond.text = info.diamond.ToString();
            m_textGold.text = info.gold.ToString();
            m_textScoreText.text = info.score.ToString();

            // 排位
            m_textLevelText.text = GameService.ClientServerCommon.TemplateUtil.RankingTemplateUtil.FindGradeTemplate(info.score).Title;

            // 获胜率
            long battleCount = info.drawCount + info.winCount + info.lostCount;
            // Draws count as battles, so 3 wins, 0 draws and 1 loss give 3 / 4 = 0.75, shown as
            // "75% ". With no battles the rate is 0, which avoids dividing by zero.
            float winProbability = (battleCount != 0) ? (float)info.winCount / battleCount : 0.0f;
            m_textWinText.text = UnityEngine.Mathf.Floor(winProbability * 100).ToString() + "% ";
            m_textPlayCountText.text = battleCount.ToString();
        }

        // A friend gets the chat and remove buttons; anyone else gets only the add button.
        bool isFriend = accountDataModule.IsFriend(UserId);

        m_gameObjectSendChatButton.SetActive(isFriend);
        m_gameObjectAddRelationButton.SetActive(!isFriend);
        m_gameObjectDelRelationButton.SetActive(isFriend);
    }

    public override void ClearAll()
    {
    }
}

/*
 * Keeps the client-side account state for one player and is its network front end.
 * OnSubscribeEvents registers event ids, and OnHandleEvent switches on them to update identity,
 * attributes, items, missions, mail, relations, rankings and arena data from server messages. The
 * same switch also drives start-up loading of local and downloaded config files and the choice of
 * game server node. Outgoing requests are built in the public Send/Connect methods and posted
 * through the SocketClient property, which picks the app-wide client or a load-test unit's client
 * from LoadTestUnitId. Login runs in a fixed order: a Connect method sends credentials, the
 * PCLogin or PCTokenLogin reply marks the connection authenticated, and the next WCSyncAccount
 * replaces the account snapshot and refreshes the recommendation badges. Unrequested disconnects
 * trigger token re-logins until a retry limit is passed, and then the app is reset.
 */
using GameLogic;
using GameService.ClientServerCommon.TemplateUtil;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;
using ServerCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class AccountDataModule : DataModule
{
    /// <summary>
    /// The check in OnDisconnected uses &gt;, so reconnects are tried while the counter is 0
    /// through 15. That is sixteen attempts in a row, and the seventeenth disconnect without a
    /// ReconnectServerSucceed in between gives up and shows the quit dialog.
    /// </summary>
    private static readonly int RECONNECT_RETRY_COUNT_LIMIT = 15;

    /// <summary>
    /// Raised by one after each token re-login attempt in OnDisconnected. It goes back to 0 on
    /// ReconnectServerSucceed and when the retry limit is exceeded.
    /// </summary>
    private int m_reconnectRetryCount;

    private string m_UserName;
    private long m_UserId;
    private string m_NickName;
    private string m_token;
    private UserAuthorType m_userAuthorType;
    private bool m_chatForbidden;
    private bool m_isVisitor;
    private string m_saleChannel;
    private string m_saleChannelProxy;

    /// <summary>
    /// Stays false until the first own-account sync. That sync copies the new values into the
    /// before-change snapshot, so the first sync after start-up raises no gold or food change
    /// events.
    /// </summary>
    private bool m_playerAttributeBeforeChangeInitialized = false;
    /// <summary>
    /// Copy of PlayerAttribute taken at the start of each own-account sync. The gold and food
    /// comparisons at the end of that sync read it to decide whether to dispatch change events.
    /// </summary>
    private Dictionary<PlayerAttributeKey, long> m_playerAttributeBeforeChange;
    private Dictionary<PlayerAttributeKey, long> m_playerAttribute;
    private Dictionary<ActionRecordKey, int> m_actionRecord = new Dictionary<ActionRecordKey, int>();
    private Dictionary<AwardKey, int> m_awards = new Dictionary<AwardKey, int>();
    private Dictionary<int, int> m_gameConfigIdCompletedCount = new Dictionary<int, int>();
    /// <summary>    
    /// Key:gameType Value:win streak count.  
    /// </summary>    
    private Dictionary<GameType, int> m_gameTypeWinStreakCount = new Dictionary<GameType, int>();
    private List<ItemInfo> m_itemInfos = new List<ItemInfo>();
    private List<MissionInfo> m_missionInfos = new List<MissionInfo>();
    private List<CardSlotInfo> m_cardSlotInfos = new List<CardSlotInfo>();
    private List<MailInfo> m_mailInfos = new List<MailInfo>();
    private List<RelationInfo> m_relationInfos = new List<RelationInfo>();
    private Dictionary<long, AccountInfoForPublish> m_accountInfoForPublishs = new Dictionary<long, AccountInfoForPublish>();
    private Ranking_Score m_curGradeTemplate;
    private int m_headIconId;
    private int m_curRoomServerId = -1; //当前房间服ID, CG_Result发送时获取
    private int m_curTableIndex = -1;  //当前房间服 桌子序列ID, CG_Result发送时获取
    private int m_curSeatIndex = -1; //当前房间服桌子 座位序列ID,CG_Result发送时获取
    private List<AccountInfoForPublish> m_SortedAccountList = new List<AccountInfoForPublish>(); // 排行榜列表信息
    private bool m_isChangeRoom;
    private Dictionary<PlayerAttributeKey, long> m_CompetitionResultAttr = new Dictionary<PlayerAttributeKey, long>();
    private Dictionary<RankingKey, int> m_rankMap = new Dictionary<RankingKey, int>();  //排名，服务器没有记录名次是0
    public Dictionary<RankingKey, int> m_snapshotRankings = new Dictionary<RankingKey, int>();  //快照名次，服务器没有记录名次是0
    private bool m_isNeedSendCGCurPositionWhenRecvGCAccountInfo; //收到帐号信息后再发送当前位置
    private AccountPosition m_targetPosition; // 目标位置
    private List<ArenaInfo> m_arenaInfos;

    /// <summary>
    /// Set by a successful PCLogin. It is cleared by the next WCSyncAccount in which both the local
    /// and the message user names are non-null, so the channel SDK enter-server report runs at most
    /// once per login.
    /// </summary>
    private bool m_isSyncAccountInfoAfterLogin = false;

    private List<int> m_PrivateCards = new List<int>();
    /// <summary>
    /// -1 makes the SocketClient property use the app-wide client. Any other value selects that
    /// load-test unit's client and lets WCCurPosition push positions to the unit.
    /// </summary>
    private int m_loadTestUnitId = -1;

    public int ReconnectRetryCount
    {
        get { return m_reconnectRetryCount; }
    }

    public string UserName
    {
        get { return m_UserName; }
    }

    public long UserId
    {
        get { return m_UserId; }
    }

    public string NickName
    {
        get { return m_NickName; }
    }

    public string Token
    {
        get { return m_token; }
    }

    public UserAuthorType UserAuthorType
    {
        get { return m_userAuthorType; }
    }

    public bool ChatForbidden
    {
        get { return m_chatForbidden; }
    }

    public bool IsVisitor
    {
        get { return m_isVisitor; }
    }

    public string SaleChannel
    {
        get { return m_saleChannel; }
    }

    public string SaleChannelProxy
    {
        get
        {
            return m_saleChannelProxy;
        }

        set
        {
            m_saleChannelProxy = value;
        }
    }

    /// <summary>
    /// Created on first read. InitDictionary fills it, and then Gold and Diamond are set to 0, so
    /// lookups of those two keys find an entry before any sync has arrived.
    /// </summary>
    public Dictionary<PlayerAttributeKey, long> PlayerAttributeBeforeChange
    {
        get
        {
            if (m_playerAttributeBeforeChange == null)
            {
                m_playerAttributeBeforeChange = new Dictionary<PlayerAttributeKey, long>();
                PlayerAttributeUtil.InitDictionary(m_playerAttributeBeforeChange);

                m_playerAttributeBeforeChange[PlayerAttributeKey.Gold] = 0;
                m_playerAttributeBeforeChange[PlayerAttributeKey.Diamond] = 0;
            }

            return m_playerAttributeBeforeChange;
        }
    }

    /// <summary>
    /// Built lazily in the same way as the before-change table. Gold, Diamond and Score read
    /// through this property, so none of them meets a null dictionary.
    /// </summary>
    public Dictionary<PlayerAttributeKey, long> PlayerAttribute
    {
        get
        {
            if (m_playerAttribute == null)
            {
                m_playerAttribute = new Dictionary<PlayerAttributeKey, long>();
                PlayerAttributeUtil.InitDictionary(m_playerAttribute);

                m_playerAttribute[PlayerAttributeKey.Gold] = 0;
                m_playerAttribute[PlayerAttributeKey.Diamond] = 0;
            }

            return m_playerAttribute;
        }
    }

    public Dictionary<ActionRecordKey, int> ActionRecord
    {
        get { return m_actionRecord; }
    }

    public Dictionary<AwardKey, int> Awards
    {
        get { return m_awards; }
    }

    public Dictionary<int, int> GameConfigIdCompletedCount
    {
        get { return m_gameConfigIdCompletedCount; }
    }

    public Dictionary<GameType, int> GameTypeWinStreakCount
    {
        get { return m_gameTypeWinStreakCount; }
    }	

    public List<ItemInfo> ItemInfos
    {
        get { return m_itemInfos; }
    }

    public List<MissionInfo> MissionInfos
    {
        get { return m_missionInfos; }
    }

    public List<CardSlotInfo> CardSlotInfos
    {
        get { return m_cardSlotInfos; }
    }

    public List<MailInfo> MailInfos
    {
        get { return m_mailInfos; }
    }

    public List<RelationInfo> RelationInfos
    {
        get { return m_relationInfos; }
    }

    public Dictionary<long, AccountInfoForPublish> AccountInfoForPublishs
    {
        get { return m_accountInfoForPublishs; }
    }

    public long Gold
    {
        get { return PlayerAttribute[PlayerAttributeKey.Gold]; }
    }

    public long Diamond
    {
        get { return PlayerAttribute[PlayerAttributeKey.Diamond]; }
    }

    public long Score
    {
        get { return PlayerAttribute[PlayerAttributeKey.Score]; }
    }

    public Ranking_Score CurGradeTemplate
    {
        get { return m_curGradeTemplate; }
    }

    public int HeadIconId
    {
        get { return m_headIconId; }
    }

    public int CurRoomServerId
    {
        get { return m_curRoomServerId; }
        set { m_curRoomServerId = value; }
    }

    public int CurTableIndex
    {
        get { return m_curTableIndex; }
        set { m_curTableIndex = value; }
    }

    public int CurSeatIndex
    {
        get { return m_curSeatIndex; }
        set { m_curSeatIndex = value; }
    }

    public List<AccountInfoForPublish> SortedAccountList
    {
        get => m_SortedAccountList;
        set => m_SortedAccountList = value;
    }

    /// <summary>
    /// PCTokenLogin writes the negation of the reply's isClientReconnect here.
    /// ConnectAndSendTokenLogin sends the negation of this value back, so the flag round-trips
    /// across a reconnect. Every write is logged.
    /// </summary>
    public bool IsChangeRoom
    {
        get
        {
            return m_isChangeRoom;
        }

        set
        {
            m_isChangeRoom = value;
            LogUtil.Info("Set IsChangeRoom = " + value);
        }
    }

    /// <summary>
    /// Set true by a successful PCLogin and set back to false after the next WCSyncAccount acts on
    /// it. Reads are logged too, so every account sync writes a check line to the log.
    /// </summary>
    public bool IsNeedSendCGCurPositionWhenRecvGCAccountInfo
    {
        get
        {
            LogUtil.Info("Check IsNeedSendCGCurPositionWhenRecvGCAccountInfo == " + m_isNeedSendCGCurPositionWhenRecvGCAccountInfo);
            return m_isNeedSendCGCurPositionWhenRecvGCAccountInfo;
        }
        set
        {
            m_isNeedSendCGCurPositionWhenRecvGCAccountInfo = value;
            LogUtil.Info("Set IsNeedSendCGCurPositionWhenRecvGCAccountInfo = " + value);
        }
    }

    public AccountPosition TargetPosition
    {
        get { return m_targetPosition; }
    }

    public Dictionary<PlayerAttributeKey, long> CompetitionResultAttr
    {
        get { return m_CompetitionResultAttr; }
    }

    public Dictionary<RankingKey, int> SnapshotRankings
    {
        get { return m_snapshotRankings; }
    }

    public List<int> PrivateCards => m_PrivateCards;

    /// <summary>
    /// Resolved on each access and not cached, so changing LoadTestUnitId redirects every later
    /// send, disconnect and state check to the other client.
    /// </summary>
    private SocketClient SocketClient
    {
        get
        {
            if (LoadTestUnitId == -1)
            {
                SocketClient socketClient = GameUtil.GetSocketClient();
                return socketClient;
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).SocketClient;
            }
        }
    }

    /// <summary>
    /// Null until AlterArenaInfo runs for the first time, from either a WCArenaInfo message or an
    /// own-account sync.
    /// </summary>
    public List<ArenaInfo> ArenaInfos
    {
        get => m_arenaInfos;
    }

    public int LoadTestUnitId
    {
        get => m_loadTestUnitId;
        set => m_loadTestUnitId = value;
    }

    public override string OnGetModuleName()
    {
        return DataModuleName.AccountDataModule;
    }

    /// <summary>
    /// Every id registered here has a matching case in OnHandleEvent, and an id takes effect only
    /// when it is both subscribed and handled. HttpFileLoaderFailed belongs to LocalMessageType, so
    /// it is cast to int to share the id space.
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.MTAAttachRouterEvent, this);
        eventSystem.subscribeEvent(EventId.MTAU3DReportEvent, this);
        eventSystem.subscribeEvent(EventId.CGHeartBeat, this);
        eventSystem.subscribeEvent(EventId.PCRegister, this);
        eventSystem.subscribeEvent(EventId.PCLogin, this);
        eventSystem.subscribeEvent(EventId.WCVisitorBind, this);
        eventSystem.subscribeEvent(EventId.WCUsePrivateCard, this);
        eventSystem.subscribeEvent(EventId.WCArenaInfo, this);
        eventSystem.subscribeEvent(EventId.WCSyncItemInfo, this);
        eventSystem.subscribeEvent(EventId.WCSyncAccount, this);
        eventSystem.subscribeEvent(EventId.WCSortedAccountList, this);
        eventSystem.subscribeEvent(EventId.WCSyncMailInfo, this);
        eventSystem.subscribeEvent(EventId.WCSyncRelationInfo, this);
        eventSystem.subscribeEvent(EventId.WCMatchGameInfo, this);
        eventSystem.subscribeEvent(EventId.WCCurPosition, this);
        eventSystem.subscribeEvent(EventId.PCTokenLogin, this);
        eventSystem.subscribeEvent(EventId.WCMatchGameProgressing, this);
        eventSystem.subscribeEvent(EventId.GCCompetitionResult, this);
        eventSystem.subscribeEvent(EventId.WCAccountInfos, this);
        eventSystem.subscribeEvent(EventId.WCCardSlotUpgrade, this);
        eventSystem.subscribeEvent(EventId.WCIapResponse, this);
        eventSystem.subscribeEvent(EventId.WCIapAlipayPayResponse, this);
        eventSystem.subscribeEvent(EventId.ReconnectServerSucceed, this);
        eventSystem.subscribeEvent(EventId.OnDisconnected, this);
        eventSystem.subscribeEvent(EventId.ServerLoadLoaderStart, this);
        eventSystem.subscribeEvent((int)LocalMessageType.HttpFileLoaderFailed, this);
        eventSystem.subscribeEvent(EventId.LocalFileLoaderStart, this);
        eventSystem.subscribeEvent(EventId.ChangeProxyToCdnNode, this);
        eventSystem.subscribeEvent(EventId.ServerLoaderEnd, this);
    }

    /// <summary>
    /// Each case casts m_eventData with as. A payload of another type becomes null, and the first
    /// member access on it throws a NullReferenceException. Ids without a case fall into default
    /// and are ignored.
    /// </summary>
    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case EventId.MTAAttachRouterEvent:
                {
                    var routerlist = eventObject.m_eventData as RouterList;
                    // Gives the received router list to the router of whichever client
                    // SocketClient currently resolves to.
                    this.SocketClient.PlayerClientNetContextRouter.SetSelfFixedPostRouterList(routerlist);
                    break;
                }
            case EventId.WCUsePrivateCard:
                {
                    WCUsePrivateCard wCUsePrivateCard = eventObject.m_eventData as WCUsePrivateCard;
                    // A template id equal to IntInvalid means the private card was cleared, and
                    // any other id means one was set. Only the localized prompt differs; no local
                    // state changes.
                    if (wCUsePrivateCard.cardTemplateId == ConstantUtil.IntInvalid)
                    {
                        GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.getStringWithoutFormat("UsePrivateCard_Canncel"), false);
                    }
                    else
                    {
                        GameUtil.showPromptForSystemMessage(GameLogic.GameLocalString.getStringWithoutFormat("UsePrivateCard_Set"), false);
                    }
                    break;
                }
            case EventId.WCArenaInfo:
                {
                    var data = eventObject.m_eventData as WCArenaInfo;
                    AlterArenaInfo(data.arenaInfo);
                    break;
                }
            case EventId.WCSyncItemInfo:
                {
                    WCSyncItemInfo wCSyncItemInfo = eventObject.m_eventData as WCSyncItemInfo;
                    // The message carries the full item list, so the list is replaced and not
                    // merged.
                    m_itemInfos.Clear();
                    m_itemInfos.AddRange(wCSyncItemInfo.itemInfos);
                    break;
                }
            case EventId.WCSyncAccount:
                {
                    WCSyncAccount wCSyncAccount = eventObject.m_eventData as WCSyncAccount;
                    AccountInfo accountInfo = wCSyncAccount.accountInfo;

                    // Syncs are ignored until a user name is known locally, which PCLogin,
                    // ConnectAndSendLoginTorreTor or VisitorBind sets. The position-send check
                    // after this block runs even when the sync is ignored.
                    if (UserName != null && accountInfo.userName != null)
                    {
                        // Only a sync for the logged-in user name changes local state. Data for
                        // other accounts is only logged.
                        if (UserName.Equals(accountInfo.userName))
                        {
                            DataModuleManagerRef.ChangeName(UserName);

                            this.m_userAuthorType = accountInfo.userAuthorType;
                            this.m_NickName = accountInfo.nickName;
                            this.m_headIconId = accountInfo.headIconId;
                            this.m_chatForbidden = accountInfo.chatForbidden;
                            this.m_isVisitor = accountInfo.isVisitor;
                            this.m_saleChannel = accountInfo.saleChannel;
                            this.m_saleChannelProxy = accountInfo.saleChannelProxy;

                            // The current values are copied into the snapshot before the message
                            // overwrites them. Keys the message omits keep their old value, so
                            // their before and after match. Example on a later sync: local gold
                            // 100, message gold 150, snapshot 100 and current 150, so the gold
                            // change event fires.
                            foreach (PlayerAttributeKey playerAttributeKey in PlayerAttribute.Keys)
                            {
                                PlayerAttributeBeforeChange[playerAttributeKey] = PlayerAttribute[playerAttributeKey];
                            }
                            foreach (PlayerAttributeKeyValue keyValue in accountInfo.playerAttributeKeyValues)
                            {
                                PlayerAttribute[keyValue.key] = keyValue.value;
                            }
                            // On the first sync the snapshot is set equal to the new values, so 0
                            // to 150 gold at start-up is not reported as a change.
                            if (!m_playerAttributeBeforeChangeInitialized)
                            {
                                foreach (PlayerAttributeKey playerAttributeKey in PlayerAttribute.Keys)
                                {
                                    PlayerAttributeBeforeChange[playerAttributeKey] = PlayerAttribute[playerAttributeKey];
                                }
                                m_playerAttributeBeforeChangeInitialized = true;
                            }

                            // These four tables are cleared and rebuilt with Add, so each message
                            // must hold the full set. A key repeated within one message makes Add
                            // throw ArgumentException, and the rest of the sync is not applied.
                            this.ActionRecord.Clear();
                            foreach (ActionRecordKeyValue keyValue in accountInfo.actionRecordKeyValues)
                            {
                                this.ActionRecord.Add(keyValue.key, keyValue.value);
                            }

                            this.Awards.Clear();
                            foreach (AwardKeyValue keyValue in accountInfo.awardKeyValues)
                            {
                                this.Awards.Add(keyValue.key, keyValue.value);
                            }

                            this.GameConfigIdCompletedCount.Clear();
                            foreach (IntIntKeyValue keyValue in accountInfo.gameConfigIdCompletedCountKeyValues)
                            {
                                this.GameConfigIdCompletedCount.Add(keyValue.key, keyValue.value);
                            }

                            this.GameTypeWinStreakCount.Clear();
                            foreach (IntIntKeyValue keyValue in accountInfo.gameTypeWinStreakCountKeyValues)
                            {
                                // Keys arrive as ints and are cast straight to GameType without a
                                // range check.
                                this.GameTypeWinStreakCount.Add((GameType)keyValue.key, keyValue.value);
                            }

                            this.m_itemInfos.Clear();
                            this.m_itemInfos.AddRange(accountInfo.itemInfos);

                            // Arena entries are merged by game config id, unlike items, missions
                            // and card slots, which are replaced.
                            AlterArenaInfo(accountInfo.arenaInfos);

                            this.m_missionInfos.Clear();
                            this.m_missionInfos.AddRange(accountInfo.missionInfos);

                            this.m_cardSlotInfos.Clear();
                            this.m_cardSlotInfos.AddRange(accountInfo.cardSlotInfos);
                            // SetRank merges, so ranking keys missing from this message keep their
                            // earlier rank in m_rankMap. m_snapshotRankings below is cleared and
                            // holds only this message's keys.
                            foreach (RankingKeyValue keyValue in accountInfo.ranks)
                            {
                                SetRank(keyValue.key, keyValue.value);
                            }

                            this.m_snapshotRankings.Clear();
                            foreach (RankingKeyValue keyValue in accountInfo.ranks)
                            {
                                this.m_snapshotRankings.Add(keyValue.key, keyValue.value);
                            }
                            // Runs after missions are replaced, so the badge counts come from the
                            // new mission list.
                            this.CheckMissionRecommond(MissionActivityType.Achievement);
                            this.CheckMissionRecommond(MissionActivityType.Daily);                            
                            this.CheckBrokeRewardRecommond();

                            // The grade comes from Score, so this must follow the attribute copy
                            // above. The head icon taken from the message earlier in this block is
                            // overwritten here by the grade template's icon.
                            this.m_curGradeTemplate = RankingTemplateUtil.FindGradeTemplate(this.Score);
                            this.m_headIconId = this.m_curGradeTemplate.HeadIconId;

                            LogUtil.Info("gradeTitle = " + this.m_curGradeTemplate.Title);
                            // Chat group info is initialized only once, on the first own-account
                            // sync that finds it not yet set up.
                            ChatDataModule chatDataModule = DataModuleManagerRef.getDataModule<ChatDataModule>(DataModuleName.ChatDataModule);
                            if (!chatDataModule.HasInitChatGroupInfo)
                            {
                                chatDataModule.InitChatGroupInfo();
                            }

                            // The reporter's custom id is set before the user report, and the
                            // report carries the grade found just above.
                            Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.SetCustomId(UserId);
                            Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.ReportGameUser(UserId, CurGradeTemplate.Grade);
                            {
                                // The SDK extra-data report is sent only when the proxy sale
                                // channel equals this enum value's name, the sync is the first
                                // after login, and the loaded sale channel config is not the debug
                                // proxy variant.
                                ShopChannelType shopChannelType = ShopChannelType.SCT_TORRETOR;
                                if (shopChannelType.ToString().Equals(this.SaleChannelProxy))
                                {
                                    if (m_isSyncAccountInfoAfterLogin)
                                    {                                        
                                        SaleChannelConfig saleChannelConfig = Singleton<SaleChannelConfig>.getSingleton();
                                        if (!"SCT_TORRETOR_DEBUG".Equals(saleChannelConfig.SaleChannelProxy))
                                        {
                                            LJSDK.Instance.setExtData("enterServer", UserId.ToString(), UserName, CurGradeTemplate.Grade, 1, "全服1区", (int)PlayerAttribute[PlayerAttributeKey.Gold], 0,
                                            "无帮派", "extra");
                                        }
                                    }
                                       
                                }
                            }
                            // Change events are dispatched only when the value differs from the
                            // pre-sync snapshot, so a sync that leaves gold or food unchanged
                            // sends nothing.
                            if (PlayerAttributeBeforeChange[PlayerAttributeKey.Gold] != PlayerAttribute[PlayerAttributeKey.Gold])
                            {
                                GameUtil.DispatchEvent(EventID.EVT_GOLD_COIN_CHANGE, null);
                            }
                            if (PlayerAttributeBeforeChange[PlayerAttributeKey.Food] != PlayerAttribute[PlayerAttributeKey.Food])
                            {
                                GameUtil.DispatchEvent(EventID.EVT_FOOD_CHANGE, null);
                            }

                        }
                        else
                        {
                            LogUtil.Info("Other's account data. userName = " + accountInfo.userName);
                            foreach (PlayerAttributeKeyValue keyValue in accountInfo.playerAttributeKeyValues)
                            {
                                LogUtil.Info("  " + keyValue.key + " = " + keyValue.value);
                            }
                        }
                        m_isSyncAccountInfoAfterLogin = false;
                    }

                    // Either flag triggers a position send. Only the login flag is cleared here;
                    // IsChangeRoom keeps its value until the next PCTokenLogin.
                    if (IsNeedSendCGCurPositionWhenRecvGCAccountInfo || IsChangeRoom)
                    {
                        SendCurPosition();
                        IsNeedSendCGCurPositionWhenRecvGCAccountInfo = false; // 只执行一次
                    }
                    break;
                }
            case EventId.WCSyncMailInfo:
                {
                    WCSyncMailInfo wCSyncMailInfo = eventObject.m_eventData as WCSyncMailInfo;
                    // Mail for any other user id is dropped. The list is replaced, sorted newest
                    // first, and then the unread badge is recounted.
                    if (UserId == wCSyncMailInfo.userId)
                    {
                        MailInfos.Clear();
                        MailInfos.AddRange(wCSyncMailInfo.mailInfos);
                        SortMails();
                        CheckUnreadMail();
                    }
                    break;
                }
            case EventId.WCSyncRelationInfo:
                {
                    WCSyncRelationInfo wCSyncRelationInfo = eventObject.m_eventData as WCSyncRelationInfo;
                    // Relations for another user id are dropped. The replaced list is sorted by
                    // start time, and the pending-request badge is recounted.
                    if (UserId == wCSyncRelationInfo.userId)
                    {
                        RelationInfos.Clear();
                        RelationInfos.AddRange(wCSyncRelationInfo.relationInfos);
                        SortMails();
                        SortRelationInfos();
                        CheckRelationShip();
                    }
                    break;
                }
            case EventId.WCMatchGameInfo:
                {
                    WCMatchGameInfo wcMatchGameInfo = eventObject.m_eventData as WCMatchGameInfo;
                    // An unmatched result leaves the hall selection unchanged.
                    if (wcMatchGameInfo.matched)
                    {
                        GameUtil.getHallDataModule().CurSelectedGameConfigId = wcMatchGameInfo.gameConfigId;
                    }
                    break;
                }
            case EventId.ReconnectServerSucceed:
                {
                    this.m_reconnectRetryCount = 0;
                    break;
                }
            case EventId.OnDisconnected:
                {
                    // A disconnect the client asked for ends here, with no reconnect and no
                    // prompt.
                    if (this.SocketClient.ClientWantToDisconnect)
                    {
                        //客户端调用了Disconnect方法，由客户端主动断开。
                        break;
                    }

                    // PCLogin turns auto-reconnect on. A disconnect before that only shows the
                    // connection-failed prompt.
                    if (this.SocketClient.AutoReconnect)
                    {
                        // While the debug disconnect toggle is on, disconnects are ignored and
                        // neither counted nor retried.
                        if (MonoSingleton<DebugGUI>.getSingleton().m_turnOnOffSocketDisconnect)
                        {
                            break;
                        }
                        // When the limit is passed, the handler disconnects, resets the counter,
                        // shows the quit dialog and dispatches the quit event, in that order.
                        if (this.ReconnectRetryCount > AccountDataModule.RECONNECT_RETRY_COUNT_LIMIT)
                        {
                            LogUtilServer.All.Info("Reconnect retry over limit.");
                            this.SocketClient.Disconnect(false, false);
                            this.m_reconnectRetryCount = 0;
                            ShowQuitGameConfirmDialog("HasDisconnected");
                            GameUtil.DispatchEvent(EventId.ExceedConnectRetryCountLimitAndQuitApp, null);
                        }
                        else
                        {
                            // Each unrequested disconnect triggers one token login attempt, and
                            // the attempt is counted after it is started.
                            ConnectAndSendTokenLogin();
                            this.m_reconnectRetryCount++;
                        }
                    }
                    else
                    {
                        GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("ConnectServerFailed"), true);
                    }
                    break;
                }

            case EventId.WCCurPosition:
                {
                    WCCurPosition wcCurPosition = eventObject.m_eventData as WCCurPosition;
                    // The target position is copied from the message and not referenced. A running
                    // load test with a unit id set also pushes it to that unit.
                    m_targetPosition = AccountPositionUtil.CopyTo(wcCurPosition.targetPosition);
                    if (Singleton<LoadTestController>.getSingleton().Running && this.LoadTestUnitId != -1)
                    {
                        var loadTestUnit = Singleton<LoadTestController>.getSingleton().LoadTestUnitManager.Get(this.LoadTestUnitId);
                        loadTestUnit.SetPosition(this.TargetPosition);
                    }
                    break;
                }
            case EventId.WCMatchGameProgressing:  // 接收匹配人数消息
                {
                    WCMatchGameProgressing wcMatchGameProgressing = eventObject.m_eventData as WCMatchGameProgressing;
                    LogUtil.Info(" Signed Up userCount = " + wcMatchGameProgressing.signedUpPlayerCount);
                    break;
                }
            case EventId.WCCardSlotUpgrade:
                {
                    WCCardSlotUpgrade wcCardSlotUpgrade = eventObject.m_eventData as WCCardSlotUpgrade;
                    // The fail reason is shown as received. The two IAP cases below translate it
                    // through GetLocalString first.
                    GameUtil.showPromptForSystemMessage(wcCardSlotUpgrade.failReason, true);
                    break;
                }
            case EventId.WCIapResponse:
                {
                    WCIapResponse wcItemOrderResponse = eventObject.m_eventData as WCIapResponse;
                    string failReason = GameUtil.GetLocalString(wcItemOrderResponse.failReason);
                    GameUtil.showPromptForSystemMessage(failReason, true);
                    break;
                }
            case EventId.WCIapAlipayPayResponse:
                {
                    WCIapAlipayPayResponse wcItemOrderResponse = eventObject.m_eventData as WCIapAlipayPayResponse;
                    string failReason = GameUtil.GetLocalString(wcItemOrderResponse.failReason);
                    GameUtil.showPromptForSystemMessage(failReason, true);
                    // The prompt is shown whatever the result. Only a successful response opens
                    // the pay web page URL.
                    if (wcItemOrderResponse.result)
                    {
                        Application.OpenURL(wcItemOrderResponse.payWebPageContextUrl);
                    }
                    break;
                }
            case EventId.ServerLoadLoaderStart:
                {
                    HttpFileLoaderModule.HttpFileLoaderInfo httpFileLoaderInfo = eventObject.m_eventData as HttpFileLoaderModule.HttpFileLoaderInfo;
                    LogUtil.Info(httpFileLoaderInfo.HttpLoadPath);
                    // Downloaded files are dispatched by type. The game config branch queues the
                    // version list download, and the version list branch sets up client and
                    // template downloads.
                    if (HttpFileLoaderModule.HttpFileLoaderInfoType.VersionListConfig == httpFileLoaderInfo.HttpFileLoaderInfoType)
                    {
                        Singleton<FiveGameApp>.getSingleton().InitVersionListConfig(httpFileLoaderInfo.LocalSavePath);
                        // The entry matching the running game version is used. With no match, no
                        // download setup happens.
                        VersionConfig versionConfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
                        if (versionConfig != null)
                        {
                            LogUtilServer.All.Info(versionConfig.ToString());
                            Singleton<ViewModuleManager>.getSingleton().getViewModule<DownloadClientPanelViewModule>(ViewModuleName.DownloadClientPanelViewModule).InitDownloadUrl();
                            GameTemplateDownloadDataModule gameTemplateDownloadDataModule = Singleton<DataModuleManager>.getSingleton()
                                .getDataModule<GameTemplateDownloadDataModule>(DataModuleName.GameTemplateDownloadDataModule);
                            // The template module gets the remote base URL first, then prepares
                            // its temp directory, and then requests the remote MD5.
                            gameTemplateDownloadDataModule.SetRemoteBaseUrl(versionConfig.gameTemplateDatasUrl);
                            gameTemplateDownloadDataModule.PrepareTempDir();
                            gameTemplateDownloadDataModule.GetRemoteMd5();
                        }
                    }
                    else if (HttpFileLoaderModule.HttpFileLoaderInfoType.ServerConfigList == httpFileLoaderInfo.HttpFileLoaderInfoType)
                    {
                        Singleton<FiveGameApp>.getSingleton().InitServerListConfig(httpFileLoaderInfo.LocalSavePath);
                    }
                    else if (HttpFileLoaderModule.HttpFileLoaderInfoType.GameConfig == httpFileLoaderInfo.HttpFileLoaderInfoType)
                    {
                        // Loading the game config yields the version list URL, which is queued for
                        // download. That file type is handled by the VersionListConfig branch
                        // above.
                        Singleton<GameConfig>.getSingleton().loadGameConfig(httpFileLoaderInfo.LocalSavePath);
                        Singleton<FiveGameApp>.getSingleton().AddDownloadVersionListConfig(Singleton<GameConfig>.getSingleton().VersionListConfigUrl);
                    }

                    break;
                }
            case (int)LocalMessageType.HttpFileLoaderFailed:
                {
                    GameUtil.showPromptForSystemMessage(GameLocalString.getStringWithoutFormat("LoginPanelWaitLoadConfigFailed"), true);
                    break;
                }
            case EventId.LocalFileLoaderStart:
                {
                    LocalFileLoaderModule.LocalFileLoaderInfo localFileLoaderInfo = eventObject.m_eventData as LocalFileLoaderModule.LocalFileLoaderInfo;
                    // Only StreamingAssets files are handled, matched by SubPath: the sale channel
                    // config file or the git info file. Other local files are ignored.
                    if (LocalFileLoaderModule.LocalFileLoaderInfoType.StreamingAssets == localFileLoaderInfo.LocalFileLoaderInfoType &&
                        localFileLoaderInfo.SubPath.Equals(Singleton<SaleChannelConfig>.getSingleton().GetConfigFilePath()))
                    {
                        // The config is loaded before the load-end event is dispatched and before
                        // the download URL is initialized.
                        Singleton<SaleChannelConfig>.getSingleton().Load(localFileLoaderInfo.FileBytes);
                        GameUtil.DispatchEvent(EventId.LocalSaleChannelConfigLoadEnd, null);
                        Singleton<ViewModuleManager>.getSingleton().getViewModule<DownloadClientPanelViewModule>(ViewModuleName.DownloadClientPanelViewModule).InitDownloadUrl();
                        LogUtilServer.All.Info("Sale Channel = " + Singleton<SaleChannelConfig>.getSingleton().SaleChannel);
                    }
                    else if (LocalFileLoaderModule.LocalFileLoaderInfoType.StreamingAssets == localFileLoaderInfo.LocalFileLoaderInfoType &&
                        localFileLoaderInfo.SubPath.Equals(GameConstant.GIT_INFO_FILE_NAME))
                    {
                        // Decoded with the platform default encoding, so the same bytes can decode
                        // differently across platforms.
                        string gitInfo = Encoding.Default.GetString(localFileLoaderInfo.FileBytes);
                        LogUtilServer.All.Info("Git info = " + gitInfo);
                        Singleton<FiveGameApp>.getSingleton().GitInfo = gitInfo;
                    }
                    break;
                }
            case EventId.MTAU3DReportEvent:
                {
                    MtaServerReporter mtaServerReporter = eventObject.m_eventData as MtaServerReporter;
                    Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.ReportByServerMessage(mtaServerReporter);
                    break;
                }
            case EventId.CGHeartBeat:
                {
                    NetHeartBeatFeedback netHeartBeatFeedback = eventObject.m_eventData as NetHeartBeatFeedback;

                    // The delay is the time in seconds between the request and return timestamps
                    // in the feedback, and it is stored on the client. Above five times the
                    // warning threshold, only a warning is logged here.
                    System.DateTime requestTime = TimeUtil.StringToDateTime(netHeartBeatFeedback.requestTimeStamp);
                    System.DateTime returnTime = TimeUtil.StringToDateTime(netHeartBeatFeedback.returnTimeStamp);
                    double delayTime = TimeUtil.TimeSpanInSecond(requestTime, returnTime);
                    this.SocketClient.HeartBeatDelayTime = delayTime;
                    if (delayTime > SocketConstant.DelayWarningTime * 5)
                    {
                        LogUtil.Warning("NetworkWeakAndQuitApp. delayTime = " + delayTime);
                    }

                    break;
                }
            case EventId.PCTokenLogin:
                {
                    PCTokenLogin pcTokenLogin = eventObject.m_eventData as PCTokenLogin;

                    // On success the connection is marked authenticated and the prompt mask
                    // closes. On failure the client disconnects.
                    if (pcTokenLogin.result)
                    {
                        SocketClient.SetAuthCompleted();
                        Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.PromptBoxMaskPanelViewModule, false);
                    }
                    else
                    {
                        this.SocketClient.Disconnect(false, true);
                    }

                    // The reply's reconnect flag is inverted into IsChangeRoom whether login
                    // succeeded or not.
                    IsChangeRoom = !pcTokenLogin.isClientReconnect;
                    break;
                }
            case EventId.PCRegister:
                {
                    PCRegister pcRegister = eventObject.m_eventData as PCRegister;
                    // Credentials are saved only on success, but the connection is closed in both
                    // cases.
                    if (pcRegister.result)
                    {
                        LogUtil.Info("Register success. userName = " + pcRegister.userName);
                        GameSetting gameSetting = Singleton<GameSetting>.getSingleton();
                        gameSetting.UserName = pcRegister.userName;
                        gameSetting.Password = pcRegister.password;
                        gameSetting.SaveGameSetting();
                    }
                    this.SocketClient.Disconnect(false, true);
                    break;
                }
            case EventId.PCLogin:
                {
                    PCLogin pcLogin = eventObject.m_eventData as PCLogin;
                    if (pcLogin.result)
                    {
                        m_UserName = pcLogin.userName;
                        m_UserId = pcLogin.userId;
                        m_token = pcLogin.token;
                        m_curRoomServerId = 1001;
                        // The router mark reset reads UserId, so it must come after m_UserId is
                        // assigned above.
                        this.SocketClient.PlayerClientNetContextRouter.ForceResetLocalRouterNetContextMark(UserId);
                        this.SocketClient.SetAuthCompleted();
                        // From here on, unrequested disconnects take the token re-login path in
                        // OnDisconnected and no longer only show a prompt.
                        this.SocketClient.SetAutoReconnect(true);
                        SendRoomList();
                        // These two flags make the next WCSyncAccount send the current position
                        // and make the first sync after login send the SDK report.
                        IsNeedSendCGCurPositionWhenRecvGCAccountInfo = true;
                        Singleton<LoadTestController>.getSingleton().StartLoadTestAction(LoadTestStep.LoginSucceed, LoadTestUnitId);
                        m_isSyncAccountInfoAfterLogin = true;
                    }
                    else
                    {
                        this.SocketClient.Disconnect(false, true);
                        Singleton<LoadTestController>.getSingleton().StartLoadTestAction(LoadTestStep.LoginFailed, LoadTestUnitId);
                    }
                    break;
                }
                
            case EventId.WCVisitorBind:
                {
                    WCVisitorBind wcVisitorBind = eventObject.m_eventData as WCVisitorBind;
                    if (wcVisitorBind.result)
                    {
                        // Local name, visitor flag and saved credentials change only when the
                        // server reports success.
                        this.VisitorBind(wcVisitorBind.userName, wcVisitorBind.nickName, wcVisitorBind.password);
                    }
                    
                    break;
                }

            case EventId.WCSortedAccountList:
                {
                    WCSortedAccountList temp = eventObject.m_eventData as WCSortedAccountList;
                    LogUtil.Info(" Sorted Account Infos Type = " + temp.rankingType + " Count=" + temp.accountInfos.Count);
                    // The ranking list is replaced with the message's entries. The ranking type is
                    // logged but not stored.
                    m_SortedAccountList.Clear();
                    m_SortedAccountList.AddRange(temp.accountInfos);
                    break;
                }


            case EventId.GCCompetitionResult:
                {
                    GCCompetitionResult gcCompetitionResult = eventObject.m_eventData as GCCompetitionResult;
                    m_CompetitionResultAttr.Clear();
                    // For a bonus key that appears more than once, the first value is kept and
                    // later ones are ignored.
                    foreach(PlayerAttributeKeyValue keyValue in gcCompetitionResult.bonusPlayerAttributeKeyValues)
                    {
                        if (!m_CompetitionResultAttr.ContainsKey(keyValue.key))
                        {
                            m_CompetitionResultAttr.Add(keyValue.key, keyValue.value);
                        }
                    }
                    LogUtil.Info(" Competition Result ranking = " + gcCompetitionResult.ranking);
                    break;
                }
            case EventId.WCAccountInfos:
                {
                    WCAccountInfos wcAccountInfos = eventObject.m_eventData as WCAccountInfos;
                    // Insert or overwrite by user id, so the newest published info for a user
                    // replaces older entries and the cache is never cleared here.
                    foreach (AccountInfoForPublish accountInfoForPublish in wcAccountInfos.accountInfos)
                    {
                        if (!this.AccountInfoForPublishs.ContainsKey(accountInfoForPublish.userId))
                        {
                            this.AccountInfoForPublishs.Add(accountInfoForPublish.userId, accountInfoForPublish);
                        }
                        else
                        {
                            this.AccountInfoForPublishs[accountInfoForPublish.userId] = accountInfoForPublish;
                        }
                    }
                    break;
                }
            case EventId.ChangeProxyToCdnNode:
                {
                    string connectState = eventObject.m_eventData as string;

                    // Only the ProxyServerCDN state chooses a node. Any other string leaves this
                    // case without connecting or dispatching.
                    if (!connectState.Equals("ProxyServerCDN"))
                    {
                        break;
                    }

                    // The two arrays are paired by index into ten windows: 0–30, 31–50, 51–90,
                    // 91–140, 141–200, 201–270, 271–400, 401–500, 501–1000 and 1001–3000
                    // milliseconds.
                    int[] rangeMilliSeconds = new int[] { 0, 31, 51, 91, 141, 201, 271, 401, 501, 1001 };

                    int[] rangeMilliSecondsBeyond = new int[] { 30, 50, 90, 140, 200, 270, 400, 500, 1000, 3000 };

                    PingInfo pingAddress = null;
                    // 从理想值开始，逐级放大时间范围，找到平均延时最小的IP地址。
                    for(int index = 0; index < rangeMilliSeconds.Length;index++)
                    {
                        int minMilliSeconds = rangeMilliSeconds[index];
                        int maxMilliSeconds = rangeMilliSecondsBeyond[index];
                       
                        pingAddress = Singleton<FiveGameApp>.getSingleton().PingManager.FindAddressByTimeRangeAndRandom(connectState, true, minMilliSeconds, maxMilliSeconds);
                        if (pingAddress != null)
                        {
                            break;
                        }

                        pingAddress = Singleton<FiveGameApp>.getSingleton().PingManager.FindAddressByTimeRangeAndRandom(connectState, false, minMilliSeconds, maxMilliSeconds);
                        if (pingAddress != null)
                        {
                         break;
                        }
                    }

                    // With no address in any window, a random server from the server list is used
                    // by its external domain, with ipv6 false.
                    if (pingAddress != null)
                    {
                        Singleton<FiveGameApp>.getSingleton().SetConnectGameServer(pingAddress.address, pingAddress.serverUnitConfig.port, pingAddress.serverUnitConfig.serverId, pingAddress.ipv6, "faster one ipv6 = " + pingAddress.ipv6);
                    }
                    else
                    {
                        ServerUnitConfig serverUnitConfig = Singleton<FiveGameApp>.getSingleton().ServerListConfig.GetRandomOne();
                        Singleton<FiveGameApp>.getSingleton().SetConnectGameServer(serverUnitConfig.externalDomain, serverUnitConfig.port, serverUnitConfig.serverId, false, "force random one");
                    }
                    // Pings are cleared and client init is marked complete only after a server is
                    // set. The completion event is dispatched last.
                    Singleton<FiveGameApp>.getSingleton().PingManager.ClearPings(connectState);
                    Singleton<FiveGameApp>.getSingleton().SetClientInitCompleted(true);

                    GameUtil.DispatchEvent(EventId.ChangeToCdnNodeCompleted, null);
                    break;
                }
            case EventId.ServerLoaderEnd:
                {
                    bool isResourceReady = (bool)eventObject.m_eventData;

                    if (isResourceReady) // 如果LocalModelManager是单例，不运行下列代替的代码，可能报错，需重启
                    {
                        LocalModelManager.Instance.reset();
                    }
                    // The version lookup runs whether or not resources were ready. With no
                    // matching entry, no server list download is queued.
                    VersionConfig versionConfig = Singleton<VersionListConfig>.getSingleton().MatchVersionConfig(GameVersion.Version);
                    if (versionConfig != null)
                    {                      
                        Singleton<FiveGameApp>.getSingleton().AddDownloadServerConfigList(versionConfig.GetServerListConfigUrl());
                    }   
                    
                    break;
                }

            default:
                break;
        }
    }

    /// <summary>
    /// Merges arena entries by GameConfigId. New ids add the incoming object itself. Known ids copy
    /// Id, status, win and loss counts, user id and start time into the existing object, so
    /// references held elsewhere stay current. A null list makes the foreach throw.
    /// </summary>
    private void AlterArenaInfo(List<ArenaInfo> arenaInfos)
    {
        if (this.ArenaInfos == null)
        {
            m_arenaInfos = new List<ArenaInfo>();
        }
        foreach (ArenaInfo info in arenaInfos)
        {
            ArenaInfo myInfo = ArenaInfos.Find(q => q.GameConfigId == info.GameConfigId);
            if (myInfo == null)
            {
                myInfo = info;
                ArenaInfos.Add(info);
            }
            else
            {
                myInfo.Id = info.Id;
                myInfo.ArenaStatus = info.ArenaStatus;
                myInfo.LoseCount = info.LoseCount;
                myInfo.WinCount = info.WinCount;
                myInfo.UserId = info.UserId;
                myInfo.StartTime = info.StartTime;
            }
        }
    }

    /// <summary>
    /// Removes the socket client component first, closes any of five guide, loading or confirm
    /// overlays that are open, and then shows a single-button box.
    /// </summary>
    public void ShowQuitGameConfirmDialog(string reasonStringId)
    {
        GameObject.Destroy(Singleton<FiveGameApp>.getSingleton().GameLauncher.GetComponent<SocketClientComponent>());
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.ConfirmBoxViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.ConfirmBoxViewModule, false);
        }
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GuideClickPreventViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.GuideClickPreventViewModule, false);
        }
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.LoadingPanelViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.LoadingPanelViewModule, false);
        }
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GuideMaskPanelViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.GuideMaskPanelViewModule, false);
        }
        if (Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.GuideHintPanelViewModule))
        {
            Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.GuideHintPanelViewModule, false);
        }
        // The same handler is passed for both callbacks, so any way the box is dismissed resets
        // the app.
        GameUtil.showMessageBox(GameLogic.GameLocalString.getStringTF(reasonStringId), AskMessegeType.OnlyComfirm,
            MessageBlockType.NoBlock, 0, 0, this.OnDisconnectConfirmOk, this.OnDisconnectConfirmOk, true, null, true);
    }

    /// <summary>
    /// Every path out of the quit dialog ends here and resets the whole app.
    /// </summary>
    protected void OnDisconnectConfirmOk(ConfirmDelegateData userData, object data)
    {
        LogUtil.Info("OnDisconnectConfirmOk");

        Singleton<FiveGameApp>.getSingleton().ResetAll();
    }

    // 邮件根据时间降序排
    public void SortMails()
    {
        // Swap sort into descending SendTime order, using CompareTo, with O(n²) comparisons; it is
        // not stable. Example: times 1,3,2 → i=0 swaps 1 and 3 → 3,1,2; i=1 swaps 1 and 2 → 3,2,1.
        // Lists with zero or one mail skip the loops.
        for (int i = 0; i < MailInfos.Count - 1; i++)
        {
            for (int j = i + 1; j < MailInfos.Count; j++)
            {
                if (MailInfos[i].SendTime.CompareTo(MailInfos[j].SendTime) < 0)
                {
                    MailInfo mailInfo = MailInfos[i];
                    MailInfo mailInfo2 = MailInfos[j];
                    MailInfos[i] = mailInfo2;
                    MailInfos[j] = mailInfo;
                }
            }
        }
    }

    // 关系消息记录根据时间降序排
    public void SortRelationInfos()
    {
        // Same swap sort as SortMails, ordering relations by StartTime with the latest first.
        // Example: 5,9,7 becomes 9,5,7 and then 9,7,5.
        for (int i = 0; i < RelationInfos.Count - 1; i++)
        {
            for (int j = i + 1; j < RelationInfos.Count; j++)
            {
                if (RelationInfos[i].StartTime.CompareTo(RelationInfos[j].StartTime) < 0)
                {
                    RelationInfo RelationInfo = RelationInfos[i];
                    RelationInfo RelationInfo2 = RelationInfos[j];
                    RelationInfos[i] = RelationInfo2;
                    RelationInfos[j] = RelationInfo;
                }
            }
        }
    }

    /// <summary>
    /// Points the client at the app's current game server and connects, sending the register
    /// message along with the connect call. The PCRegister reply closes this connection whatever
    /// its result.
    /// </summary>
    public void ConnectAndSendRegist(string userName, string password, string nickName, string saleChannel, int refereeUserId, bool isVisitor)
    {
        CPRegister cpRegister = new CPRegister();
        cpRegister.userName = userName;
        cpRegister.password = password;
        cpRegister.nickName = nickName;
        cpRegister.saleChannel = saleChannel;
        cpRegister.refereeUserId = refereeUserId;
        cpRegister.isVisitor = isVisitor;
        cpRegister.socketInfoFlag = null;
        cpRegister.deviceUUID = Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.GetMID();
        this.SocketClient.SetDomainAndPort(Singleton<FiveGameApp>.getSingleton().GameServerDomainAddress, Singleton<FiveGameApp>.getSingleton().GameServerPort,
            Singleton<FiveGameApp>.getSingleton().GameServerId);
        this.SocketClient.Connect(false, cpRegister);
    }

    /// <summary>
    /// Hall requests like this one post over the existing connection and do not connect. The reply
    /// arrives as WCVisitorBind.
    /// </summary>
    public void SendVisitorBind(string userName, string password, string nickName)
    {
        CWVisitorBind cwVisitorBind = new CWVisitorBind();
        cwVisitorBind.userName = userName;
        cwVisitorBind.password = password;
        cwVisitorBind.nickName = nickName;
        this.SocketClient.PostMessage(NetChannel.Hall, cwVisitorBind); 
    }

    public void SendRequestAddress()
    {
        CWRequestAddress cwRequestAddress = new CWRequestAddress();
        this.SocketClient.PostMessage(NetChannel.Hall, cwRequestAddress);
    }

    public void SendChangeAddress(string address, string postCode, string fullName, string cellPhone)
    {
        CWChangeAddress cwChangeAddress = new CWChangeAddress();
        cwChangeAddress.address = address;
        cwChangeAddress.postCode = postCode;
        cwChangeAddress.fullName = fullName;
        cwChangeAddress.cellPhone = cellPhone;
        this.SocketClient.PostMessage(NetChannel.Hall, cwChangeAddress);
    }


    /// <summary>
    /// Asks for getCount of the given award. Local award counts change only when a later account
    /// sync rebuilds Awards.
    /// </summary>
    public void GetAward(AwardKey awardKey, int getCount)
    {
        CWGetAward cwGetAward = new CWGetAward();
        cwGetAward.awardKey = awardKey;
        cwGetAward.getCount = getCount;
        this.SocketClient.PostMessage(NetChannel.Hall, cwGetAward);
    }

    public void ConnectAndSendLoginTorreTor(string userId, string channelUserId, string token, string channelLabel, string channelCode, string productCode)
    {
        // A user id that is not lowercase only produces a warning. The original, unlowered values
        // are still sent.
        string lowerUserId = userId.ToLower();
        string lowerChannelUserId = channelUserId.ToLower();
        if (!lowerUserId.Equals(userId) || !lowerChannelUserId.Equals(channelUserId))
        {
            LogUtil.Warning("[abandon] Must use lowercase. userId = " + userId + " channelUserId = " + channelUserId);
        }

        CPLoginTorreTor cpLoginTorretorUser = new CPLoginTorreTor();
        cpLoginTorretorUser.userId = userId;
        cpLoginTorretorUser.channelUserId = channelUserId;
        cpLoginTorretorUser.token = token;
        cpLoginTorretorUser.gameVersion = GameVersion.Version;
        cpLoginTorretorUser.platform = Application.platform.ToString();
        cpLoginTorretorUser.socketInfoFlag = null;
        cpLoginTorretorUser.channelLabel = channelLabel;
        cpLoginTorretorUser.productCode = productCode;
        cpLoginTorretorUser.channelCode = channelCode;
        cpLoginTorretorUser.deviceUUID = Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.GetMID();

        // Stores the expected user name before any reply, so later account syncs can be matched to
        // it. Example: userId "abc" gives "channel_1_abc".
        m_UserName = String.Format("channel_1_{0}", userId);

        this.SocketClient.SetDomainAndPort(Singleton<FiveGameApp>.getSingleton().GameServerDomainAddress, Singleton<FiveGameApp>.getSingleton().GameServerPort,
            Singleton<FiveGameApp>.getSingleton().GameServerId);
        this.SocketClient.Connect(false, cpLoginTorretorUser);
    }

    /// <summary>
    /// Sets the target server and connects with the login message. The result arrives as PCLogin,
    /// which stores identity and token.
    /// </summary>
    public void ConnectAndSendLogin(string userName, string password)
    {
        CPLogin cpLoginUser = new CPLogin();
        cpLoginUser.userName = userName;
        cpLoginUser.password = password;
        cpLoginUser.platform = Application.platform.ToString();
        cpLoginUser.deviceUUID = Singleton<FiveGameApp>.getSingleton().MtaU3DReporter.GetMID();
        cpLoginUser.gameVersion = GameVersion.Version;

        this.SocketClient.SetDomainAndPort(Singleton<FiveGameApp>.getSingleton().GameServerDomainAddress, Singleton<FiveGameApp>.getSingleton().GameServerPort,
            Singleton<FiveGameApp>.getSingleton().GameServerId);
        this.SocketClient.Connect(false, cpLoginUser);
    }

    /// <summary>
    /// Reuses the name and token stored by PCLogin and does not set the domain or port, so it
    /// reconnects to the server the client already holds. Connect gets true here and false in the
    /// first-time login methods.
    /// </summary>
    public void ConnectAndSendTokenLogin()
    {
        CPTokenLogin cpTokenLoginUser = new CPTokenLogin();
        cpTokenLoginUser.userName = this.UserName;
        cpTokenLoginUser.token = this.Token;
        cpTokenLoginUser.isClientReconnect = !this.IsChangeRoom;

        this.SocketClient.Connect(true, cpTokenLoginUser);
    }

    public void SendRoomList() // 获取房间服信息
    {
        CWRoomList cwRoomList = new CWRoomList();
        // UserId is 0 until a PCLogin succeeds.
        cwRoomList.userId = UserId;
        this.SocketClient.PostMessage(NetChannel.Hall, cwRoomList);
    }

    public void SendGmCommand(string gmCommand, string gmParams)
    {
        CWGM gm = new CWGM();
        gm.userId = this.UserId;
        gm.userName = this.UserName;
        gm.gmCommand = gmCommand;
        gm.gmParams = gmParams;
        this.SocketClient.PostMessage(NetChannel.Hall, gm);
    }

    public void SendCurPosition()
    {
    }

    /// <summary>
    /// The sender is this account's UserId. Receiver, subject and body come from the caller.
    /// </summary>
    public void SendMail(long receiverUserId, string subject, string context)
    {
        CWSendMail cwSendMail = new CWSendMail();
        cwSendMail.mailInfo = new MailInfo();
        cwSendMail.mailInfo.SenderUserId = this.UserId;
        cwSendMail.mailInfo.ReceiverUserId = receiverUserId;
        cwSendMail.mailInfo.Subject = subject;
        cwSendMail.mailInfo.Context = context;
        this.SocketClient.PostMessage(NetChannel.Hall, cwSendMail);
    }

    public void ReadMail(int mailIndex)
    {
        CWReadMail cwReadMail = new CWReadMail();
        cwReadMail.userId = this.UserId;
        cwReadMail.mailIndex = mailIndex;
        // The read time is the client's local clock formatted by TimeUtil.
        cwReadMail.readTime = TimeUtil.DateTimeToString(TimeUtil.NowDateTime());
        this.SocketClient.PostMessage(NetChannel.Hall, cwReadMail);
    }

    public void GetItemsMail(int mailIndex)
    {
        CWGetItemsMail cwGetItemsMail = new CWGetItemsMail();
        cwGetItemsMail.userId = this.UserId;
        cwGetItemsMail.mailIndex = mailIndex;
        this.SocketClient.PostMessage(NetChannel.Hall, cwGetItemsMail);
    }

    // Item下单
    public void SendIapRequest(ShopChannelType shopChannelType, string productId, string transactionId, int shopPackageId, string receiptData, int retryCount)
    {
        // Copies the purchase details, including the caller's retry count, into one Hall message.
        // The outcome arrives as WCIapResponse.
        CWIapRequest cwItemOrder = new CWIapRequest();
        cwItemOrder.userId = this.UserId;
        cwItemOrder.shopChannelType = shopChannelType;
        cwItemOrder.shopPackageId = shopPackageId;
        cwItemOrder.retryCount = retryCount;
        cwItemOrder.productId = productId;
        cwItemOrder.transactionId = transactionId;
        cwItemOrder.receiptData = receiptData;
        this.SocketClient.PostMessage(NetChannel.Hall, cwItemOrder);
    }

    public void SendGetMissionReward(int missionTemplateId)
    {
        CWGetMissionReward cwGetMissionReward = new CWGetMissionReward();
        cwGetMissionReward.missionTemplateId = missionTemplateId;
        this.SocketClient.PostMessage(NetChannel.Hall, cwGetMissionReward);
    }

    public void RequestRankingInfos(RankingKey type, int startPos, int count)
    { 
            // Requests count entries starting at startPos for the given ranking. The reply is
            // handled by WCSortedAccountList.
            CWRequestRankingInfos cwRequestRankingInfos = new CWRequestRankingInfos();
            cwRequestRankingInfos.userId = UserId;
            cwRequestRankingInfos.rankingType = type;
            cwRequestRankingInfos.needCount = count;
            cwRequestRankingInfos.startIndex = startPos;
            this.SocketClient.PostMessage(NetChannel.Hall, cwRequestRankingInfos);        
    }

    public bool HasReferee()
    {
        // True when any relation has the Referee type, whatever its user.
        RelationInfo relationInfo = this.RelationInfos.Find(p =>
        {
            return p.RelationType == RelationType.Referee;
        });
        if (relationInfo == null)
        {
            return false;
        }
        return true;
    }

    public bool IsFriend(long userId)
    {
        // Add, Referee and Deny relations with the given user all count as friends. BeAdd alone
        // does not.
        RelationInfo relationInfo = this.RelationInfos.Find(p =>
        {
            return p.RelationUserId == userId && (p.RelationType == RelationType.Add || p.RelationType == RelationType.Referee || p.RelationType == RelationType.Deny);
        });

        if (relationInfo == null)
        {
            return false;
        }

        return true;
    }


    public bool CanGetBrokeReward()
    {
        return false;
    }

    private void CheckMissionRecommond(MissionActivityType missionActivityType)
    {
        // Counts completed missions of the given activity type whose template has a non-zero
        // Valid. The badge turns on when at least one is found.
        bool isCanGetReward = false;
        int canGetCount = 0;
        foreach (MissionInfo missionInfo in this.MissionInfos)
        {
            Mission_Mission missionTemplate = LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(missionInfo.MissionTemplateId);
            if (missionTemplate.Valid != 0 && missionTemplate.MissionActivityType == (int)missionActivityType && missionInfo.MissionStatusType == MissionStatusType.Completed)
            {
                isCanGetReward = true;
                canGetCount++;
            }
        }

        RecommendType recommendType;
        // Daily maps to the activity reward badge and Achievement to the mission reward badge. Any
        // other type throws before a badge is touched.
        switch (missionActivityType)
        {
            case MissionActivityType.Daily:
                recommendType = RecommendType.CanGetActivityReward;
                break;
            case MissionActivityType.Achievement:
                recommendType = RecommendType.CanGetMissionReward;
                break;
            default:
                throw new Exception("missionActivityType = " + missionActivityType);
        }
        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule)
        .SetEnable(recommendType, isCanGetReward, canGetCount);
    }

    public void CheckBrokeRewardRecommond()
    {
        // Enables the broke-reward badge with a count of 1 whenever CanGetBrokeReward returns
        // true.
        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule)
            .SetEnable(RecommendType.BrokeReward, CanGetBrokeReward(), 1);
    }

    public bool CheckShopRecommond(int salePackageId)
    {
        bool result = false;
        return result;
    }

    public void CheckUnreadMail()
    {
        // Unread means HasRead is false. Example: 3 unread mails give SetEnable(UnReadMail, true,
        // 3), and 0 turns the badge off.
        int count = this.MailInfos.Count(p =>
        {
            return !p.HasRead;
        });

        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule)
            .SetEnable(RecommendType.UnReadMail, count > 0, count);
    }

    /// <summary>
    /// 是否有好友关系的置灰
    /// </summary>
    public void CheckRelationShip()
    {
        // Counts incoming relation requests (BeAdd) that are still enabled. The badge shows that
        // count and turns off at zero.
        int count = this.RelationInfos.Count(p =>
        {
            return p.RelationType == RelationType.BeAdd && p.Enable;
        });

        Singleton<DataModuleManager>.getSingleton().getDataModule<RecommendDataModule>(DataModuleName.RecommendDataModule)
            .SetEnable(RecommendType.RelationShip, count > 0, count);
    }

    public AccountInfoForPublish GetAccountInfoForPublish(long userId)
    {
        // Returns null for users not yet cached by a WCAccountInfos message.
        if (AccountInfoForPublishs.ContainsKey(userId))
        {
            return AccountInfoForPublishs[userId];
        }

        return null;
    }

    public void VisitorBind(string userName, string nickName, string password)
    {
        // Updates only the local name, nickname and visitor flag, and persists the credentials so
        // later logins use the bound account.
        m_UserName = userName;
        m_NickName = nickName;
        m_isVisitor = false;

        GameSetting gameSetting = Singleton<GameSetting>.getSingleton();
        gameSetting.UserName = userName;
        gameSetting.Password = password;
        gameSetting.SaveGameSetting();

        LogUtilServer.All.Info("VisitorBind. userName = " + userName + " nickName = " + nickName);
    }

    public void SetRank(RankingKey rankingSortType,int rank)
    {
        // Insert or overwrite. A rank of 0 is stored like any other value.
        if (!m_rankMap.ContainsKey(rankingSortType))
        {
            m_rankMap.Add(rankingSortType, rank);
        }
        else
        {
            m_rankMap[rankingSortType] = rank;
        }
    }

    public int GetRank(RankingKey rankingSortType)
    {        
        // Ranking keys never set return 0, the same value as an unranked entry.
        if (!m_rankMap.ContainsKey(rankingSortType))
        {
            return 0;
        }
        return m_rankMap[rankingSortType];
    }

    public void SendRequestAccountInfos(List<long> userIds)
    {
        CWRequestAccountInfos request = new CWRequestAccountInfos();
        // All requested ids go in one Hall message.
        request.userIds.AddRange(userIds);
        this.SocketClient.PostMessage(NetChannel.Hall, request);
    }

    #region 关系

    // 发送关系请求
    public void SendAddRelationInfoRequest(long targetUserId)
    {
        // Posts a relation request for the target user. The relation list changes locally only
        // when a WCSyncRelationInfo arrives.
        CWAddRelationInfoRequest cwAddRelationInfoRequest = new CWAddRelationInfoRequest();
        cwAddRelationInfoRequest.targetUserId = targetUserId;

        this.SocketClient.PostMessage(NetChannel.Hall, cwAddRelationInfoRequest);
    }

    // 发送关系响应
    public void SendAddRelationInfoResponse(long requestUserId, bool agree)
    {
        // Sends the answer to another user's relation request. Local relation state waits for the
        // next relation sync.
        CWAddRelationInfoResponse cwAddRelationInfoResponse = new CWAddRelationInfoResponse();
        cwAddRelationInfoResponse.requestUserId = requestUserId;
        cwAddRelationInfoResponse.agree = agree;

        this.SocketClient.PostMessage(NetChannel.Hall, cwAddRelationInfoResponse);
    }

    // 删除关系
    public void SendDelRelationInfoRequest(long userId)
    {
        CWDelRelationInfo cwDelRelationInfo = new CWDelRelationInfo();
        cwDelRelationInfo.targetUserId = userId;

        this.SocketClient.PostMessage(NetChannel.Hall, cwDelRelationInfo);
    }

    #endregion
    public void SendCardSlotUpgrade(int cardSlotIndex)
    {
        CWCardSlotUpgrade cwCardSlotUpgrade = new CWCardSlotUpgrade();
        cwCardSlotUpgrade.cardSlotIndex = cardSlotIndex;
        // Sent through GameUtil, not this.SocketClient, so it ignores LoadTestUnitId.
        GameUtil.PostMessage(NetChannel.Hall, cwCardSlotUpgrade);
    }

    /// <summary>
    /// 请求所有竞技场的信息
    /// </summary>
    public void SendCGArenaInfoAll()
    {
        // One CWArenaInfo is posted per arena game config known to the hall module. An empty list
        // sends nothing.
        List<GameConfigRunTimeInfo> arenaDabatouInfos = DataModuleManagerRef.getDataModule<HallDataModule>(DataModuleName.HallDataModule).FindAllGameConfigRunTimeInfoByGameType(CompetitionType.Arena);
        foreach (GameConfigRunTimeInfo arenaInfo in arenaDabatouInfos)
        {
            CWArenaInfo arena = new CWArenaInfo();
            arena.gameConfigId = arenaInfo.gameConfigId;
            this.SocketClient.PostMessage(NetChannel.Hall, arena);
        }
    }

    public List<Item_Item> GetPrivateCardItemTemplates()
    {
        List<Item_Item> cards = new List<Item_Item>();
        // Reads items from the module returned by GameUtil.getAccountDataModule, not from this
        // instance's item list.
        List<ItemInfo> accountItems = GameUtil.getAccountDataModule().ItemInfos;
        foreach (ItemInfo info in accountItems)
        {            
            Item_Item temp = LocalModelManager.Instance.GetItem_ItemModelInstance().GetElementById(info.ItemTemplateId);
            // Only templates of the private card item type are returned. Duplicate items give
            // duplicate entries.
            if (temp.ItemType == (int)ItemType.PrivateCardItemType)
            {
               cards.Add(temp);
            }
        }
        return cards;
    }

    public bool IsOwnPrivateCard(int cardTemplateId)
    {
        List<Item_Item> cards = GetPrivateCardItemTemplates();
        int idx = cards.FindIndex(p =>
        {
            // The first effect parameter of a private card template holds the card template id it
            // grants.
            return p.EffectParams[0] == cardTemplateId;
        });

        return (idx != -1); //有属于自己的牌
    }

    public CardSlotInfo IsOccupiedByCardSlot(int cardTemplateId)
    {
       // Returns the first slot holding that card template, or null when no slot holds it.
       return CardSlotInfos.Find(p => { return p.CardTemplateIdInSlot == cardTemplateId; });
    }
}

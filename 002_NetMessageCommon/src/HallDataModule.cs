/*
 * Holds the hall's room data and sends hall requests to the server. PCRoomList events either
 * replace the runtime room list or update player counts in it; a full list also recomputes the
 * guide-stage lists and raises ON_GAME_DATA_UPDATE. WCCurPosition sends an enter-room request when
 * the account's target position points at a seat. PCSubmitClientInfo compares main versions and
 * opens the download panel on a mismatch. LoadTestUnitId decides, through two private properties,
 * whether the socket client and account module are the app's own or a load-test unit's.
 * GameConfigTempOrdered builds and caches a template order that the guide lists follow.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetMessageCommon;
using LocalModels.Bean;
using UnityEngine.UI;
using Data;

/// <summary>
/// 游戏大厅数据模块。
/// </summary>
public class HallDataModule : DataModule
{
    /// <summary>
    /// -1 selects the app's own socket client and account module; any other value selects the
    /// load-test unit with that id for both.
    /// </summary>
    private int m_loadTestUnitId = -1;
    /// <summary>
    /// Filled by GameConfigTempOrdered and reused while it stays non-empty.
    /// </summary>
    private List<GameConfig_GameConfig> m_gameConfigTempOrdered = new List<GameConfig_GameConfig>();
    // 游戏大厅列表信息
    private List<GameConfigRunTimeInfo> m_gameConfigRunTimeInfos = new List<GameConfigRunTimeInfo>();
    // 新手引导中第一阶段牌桌实时信息
    private List<GameConfigRunTimeInfo> m_GuideStageCanEnters = null;
    /// <summary>
    /// Guide templates that have any runtime entry; both guide lists stay null until the first full
    /// room list arrives.
    /// </summary>
    private List<GameConfig_GameConfig> m_GuideStageEnabled = null;

    private int m_curSelectedGameConfigId;
    public string m_disscusUrl;
    /// <summary>
    /// Set only by SendMatchGame, together with m_curInviteId.
    /// </summary>
    private int m_curMatchGameConfigId;
    private int m_curInviteId;

    private SocketClient SocketClient
    {
        get {
            if (LoadTestUnitId == -1)
            {
                var socketClient = GameUtil.GetSocketClient();
                return socketClient;
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).SocketClient;
            }
            
        }
    }

    private AccountDataModule AccountDataModule
    {
        get
        {
            if (LoadTestUnitId == -1){
                return GameUtil.getAccountDataModule();
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).GetAccountDataModule();
            }
        }
    }

    
    public int LoadTestUnitId
    {
        get { return m_loadTestUnitId; }
        set { m_loadTestUnitId = value; }
    }

    public List<GameConfig_GameConfig> GameConfigTempOrdered
    {
        get
        {
            // Built only while the cache is empty; if no templates exist, the lookup repeats on
            // every call.
            if (m_gameConfigTempOrdered.Count == 0)
            {
                // 获取gameConifg
                var gameConfigs = LocalModels.LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetAllElements();

                // 基本按Id排序 
                gameConfigs.Sort((p, q) => p.Id - q.Id);
                // 然后按依赖关系重排.
                foreach (var gameconfig in gameConfigs)
                {
                    // A template with a prerequisite goes right after it if the prerequisite is
                    // already placed, otherwise at the end. With ids 1, 2, 3 where 2 and 3 both
                    // need 1, the list becomes [1, 2] and then [1, 3, 2]; a prerequisite with a
                    // higher id isn't placed yet, so its dependant is appended before it.
                    if (gameconfig.PreCompletedGameConfigId > 0)
                    {
                        var index = m_gameConfigTempOrdered.FindIndex(p => p.Id == gameconfig.PreCompletedGameConfigId);
                        if (index >= 0)
                        {
                            m_gameConfigTempOrdered.Insert(index + 1, gameconfig);
                        }
                        else
                        {
                            m_gameConfigTempOrdered.Add(gameconfig);
                        }
                    }
                    else
                    {
                        m_gameConfigTempOrdered.Add(gameconfig);
                    }
                }
            }
            return m_gameConfigTempOrdered;
        }
    }

    public List<GameConfigRunTimeInfo> GuideStageCanEnters
    {
        get { return m_GuideStageCanEnters; }
        set { m_GuideStageCanEnters = value; }
    }

    public List<GameConfig_GameConfig> GuideStageEnabled
    {
        get { return m_GuideStageEnabled; }
        set { m_GuideStageEnabled = value; }
    }

    public List<NetMessageCommon.GameConfigRunTimeInfo> GameConfigRunTimeInfos
    {
        get {
            return m_gameConfigRunTimeInfos;
        }
    }

    public int CurSelectedGameConfigId
    {
        get { return m_curSelectedGameConfigId; }
        set { m_curSelectedGameConfigId = value; }
    }

    public string DisscusUrl
    {
        get
        {
            return m_disscusUrl;
        }
    }

    public int CurMatchGameConfigId
    {
        get
        {
            return m_curMatchGameConfigId;
        }
    }

    public int CurInviteId
    {
        get
        {
            return m_curInviteId;
        }
    }
    public override string OnGetModuleName()
    {
        return DataModuleName.HallDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(EventId.PCRoomList, this);
        eventSystem.subscribeEvent(EventId.WCCurPosition, this);
        eventSystem.subscribeEvent(32822, this);
        eventSystem.subscribeEvent(EventId.PCSubmitClientInfo, this);
        eventSystem.subscribeEvent(EventId.WCMatchGameResult, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case EventId.PCRoomList:
                {
                    PCRoomList pcGameHallInfos = eventObject.m_eventData as PCRoomList;

                    // boardcast false means a full list; true carries counts for rooms already
                    // known, and ids missing from the current list are ignored.
                    if (!pcGameHallInfos.boardcast)
                    {
                        foreach (var roomInfo in pcGameHallInfos.gameConfigRunTimeInfos)
                        {
                            LogUtil.Info("room id = " + roomInfo.gameConfigId);
                        }
                        m_gameConfigRunTimeInfos.Clear();
                        m_gameConfigRunTimeInfos.AddRange(pcGameHallInfos.gameConfigRunTimeInfos);

                        // Runs before the update event so listeners see guide lists that match the
                        // new room list.
                        CalculateGuideCanEnterList();
                        GameUtil.DispatchEvent(EventID.ON_GAME_DATA_UPDATE, null);

                        // Arena info is requested only while none has been received.
                        if (this.AccountDataModule.ArenaInfos == null)
                        {
                            this.AccountDataModule.SendCGArenaInfoAll();
                        }
                    }
                    else {
                        // update
                        foreach (var info in pcGameHallInfos.gameConfigRunTimeInfos) {

                            var findInfo = GameConfigRunTimeInfos.Find(p => p.gameConfigId == info.gameConfigId);
                            if (findInfo != null) 
                            {
                                findInfo.playingPlayerCount = info.playingPlayerCount;
                                findInfo.wantToMatchPlayerCount = info.wantToMatchPlayerCount;
                            }
                        }

                    }

                }

                break;
            case EventId.WCCurPosition:
                {
                    WCCurPosition cgGameConfigInfo = eventObject.m_eventData as WCCurPosition;
                    // Position values come from the account's TargetPosition, not from the event
                    // payload.
                    int roomServerId = AccountDataModule.TargetPosition.roomServerId;
                    int tableIndex = AccountDataModule.TargetPosition.tableIndex;
                    int seatIndex = AccountDataModule.TargetPosition.seatIndex;
                    if (AccountPositionUtil.IsPointToSeat(AccountDataModule.TargetPosition))
                    {
                        LogUtil.Info("WC_CUR_POSITION. enterRoom(). serverId = " + roomServerId);
                        SendEnterRoom(roomServerId);
                    }
                    else
                    {
                        // 任务相关处理
                        long lastRecoveryPointAvailableTime = this.AccountDataModule.ActionRecord[ActionRecordKey.LastRecoveryPointAvailableTime];
                        if (lastRecoveryPointAvailableTime == 0)
                        {
                            // 第一次登录.
                        }
                    }

                    // 如果断线,自动开启匹配.模拟玩家一直连接着.
                    if (roomServerId != -1 && tableIndex == -1 && seatIndex == -1 && LoadTestUnitId != -1 && Singleton<LoadTestController>.getSingleton().LoadTestUnitManager.LoadTestRunning  )
                    {
                        // Only in a running load test, with a room server set but no table or
                        // seat, is matching restarted to mimic a player who stays connected.
                        LogUtil.Info("AutoSelectTable. enterRoom()");
                        int gameServerId = this.SocketClient.ServerId;
                        // Integer division: a ServerId of 1203 gives 12, passed as the config id
                        // with no invite (-1).
                        SendMatchGame(gameServerId / 100,-1);
                    }
                }

                break;
            case EventId.PCSubmitClientInfo:
                {
                    PCSubmitClientInfo pcSubmitClientInfo = eventObject.m_eventData as PCSubmitClientInfo;

                    string gameServerVesion = GameVersion.GetMainVersion(pcSubmitClientInfo.gameServerVersion);
                    string clientVersion = GameVersion.GetMainVersion(GameVersion.Version);
                    // Stored before the version check, so it is kept whether or not an update is
                    // needed.
                    m_disscusUrl = pcSubmitClientInfo.disscusUrl;

                    // Main versions from GameVersion.GetMainVersion are compared; on a mismatch
                    // the panel gets the download URL and both full version strings before it
                    // opens.
                    if (!gameServerVesion.Equals(clientVersion))
                    {
                        // 需要更新
                        DownloadClientPanelViewModule downloadClientPanelViewModule = Singleton<ViewModuleManager>.getSingleton().getViewModule<DownloadClientPanelViewModule>(ViewModuleName.DownloadClientPanelViewModule);
                        downloadClientPanelViewModule.m_defaultUrl = pcSubmitClientInfo.clientDownloadUrl;
                        downloadClientPanelViewModule.m_clientVersion = GameVersion.Version;
                        downloadClientPanelViewModule.m_serverVersion = pcSubmitClientInfo.gameServerVersion;
                        Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.DownloadClientPanelViewModule);
                    }
                    else if(!pcSubmitClientInfo.serverIsOpen)
                    {
                        // 服务器未正常开启//单机模式下无法进入！
                        
                    }
                }
                break;
            default:
                break;
        }	
    }

    public int FindGameConfigId(int gameConfigId)
    {
        // Returns its argument unchanged.
        return gameConfigId;
    }

    public int FindGameConfigIdByGameType(GameType gametype)
    {
        // IntInvalid when no room has the given game type.
        GameConfigRunTimeInfo info = m_gameConfigRunTimeInfos.Find(p => GameUtil.GetGameConfigTemplate(p.gameConfigId).GameType == (int)gametype);
        // Find returns the first room, in runtime list order, whose template has the game type.
        return info == null ? ConstantUtil.IntInvalid : info.gameConfigId;
    }

    public List<GameConfigRunTimeInfo> FindAllGameConfigRunTimeInfoByGameZone(GameZone gamezone)
    {
        List<GameConfigRunTimeInfo> finds = new List<GameConfigRunTimeInfo>();
        foreach (var info in GameConfigRunTimeInfos)
        {
            // Each runtime entry's template is looked up by config id and matched on GameZone; the
            // result keeps runtime list order.
            var gameConfigD = GameUtil.GetGameConfigTemplate(info.gameConfigId);
            if (gameConfigD.GameZone == (int)gamezone)
            {
                finds.Add(info);
            }
        }
        return finds;
    }

    public List<GameConfigRunTimeInfo> FindAllGameConfigRunTimeInfoByGameType(CompetitionType competitionType)
    {
        List<GameConfigRunTimeInfo> finds = new List<GameConfigRunTimeInfo>();
        foreach (var info in GameConfigRunTimeInfos)
        {
            var gameConfig = GameUtil.GetGameConfigTemplate(info.gameConfigId);
            // Filters on the template's CompetitionType; a new list is returned on each call, in
            // runtime list order.
            if ((CompetitionType)gameConfig.CompetitionType == competitionType)
            {
                finds.Add(info);
            }

        }

        return finds;
    }

    public NetMessageCommon.ArenaInfo FindArenaInfoByGameConfigId(int gameConfigId)
    {
        // Reads ArenaInfos from GameUtil's account module directly, so LoadTestUnitId does not
        // change which account is searched.
        return GameUtil.getAccountDataModule().ArenaInfos.Find(p => p.GameConfigId == gameConfigId);
    }

    //##############  向服务器发送请求需要的方法  #################

    public void SendMatchGame(int gameConfigId, int inviteId)
    {
        CWMatchGame cg_GameHall = new CWMatchGame();
        cg_GameHall.userId = this.AccountDataModule.UserId;
        cg_GameHall.gameConfigId = gameConfigId;
        cg_GameHall.inviteId = inviteId;

        // Remembered for CurMatchGameConfigId and CurInviteId before the request goes out.
        this.m_curMatchGameConfigId = gameConfigId;
        this.m_curInviteId = inviteId;

        this.SocketClient.PostMessage(NetChannel.WC, cg_GameHall);
        // The begin-match event is raised on the socket client's own event system right after
        // posting, without waiting for a server reply.
        this.SocketClient.DispatchEvent((int)Define.GameEvent.OnServerAckBeginMatchGame, true, this.SocketClient.SpecificEventSystem);
    }

    public void SendAbortArenaGameInfo(int gameConfigId)
    {
        CWAbortArenaInfo abortArenaInfo = new CWAbortArenaInfo();
        abortArenaInfo.gameConfigId = gameConfigId;

        this.SocketClient.PostMessage(NetChannel.WC, abortArenaInfo);
    }

    public void SendEnterRoom(int serverId)
    {
        // The server id is stored on the account module; the message itself carries only user id
        // and token and goes on the Game channel.
        this.AccountDataModule.CurRoomServerId = serverId;

        CGEnterRoom cgEnterRoom = new CGEnterRoom();
        cgEnterRoom.userId = this.AccountDataModule.UserId;
        cgEnterRoom.token = this.AccountDataModule.Token;
        this.SocketClient.PostMessage(NetChannel.Game, cgEnterRoom);
    }

    public void CalculateGuideCanEnterList()
    {
        List<GameConfig_GameConfig> allGameConfigs = GameConfigTempOrdered;
        // FindAll keeps the GameConfigTempOrdered order, so both guide lists follow the dependency
        // order.
        allGameConfigs = allGameConfigs.FindAll(p => p.GameType == (int) NetMessageCommon.GameType.Guide);
        // 第0阶段的牌桌信息
        List<GameConfigRunTimeInfo> allInfos = GameConfigRunTimeInfos;

        List<GameConfigRunTimeInfo> guideStageCanEnters = new List<GameConfigRunTimeInfo>();
        List<GameConfig_GameConfig> guideStageEnabled = new List<GameConfig_GameConfig>();
        foreach (GameConfig_GameConfig gameconfig in allGameConfigs)
        {
            // 是否可以进入
            GameConfigRunTimeInfo gameconfigEnabled = allInfos.Find(p => p.gameConfigId == gameconfig.Id && p.enableEnter);
            // A config whose runtime entry has enableEnter false is listed in guideStageEnabled
            // but not here. With guide configs 5 and 6, where only 6 has enableEnter set,
            // CanEnters holds 6's info and Enabled holds both templates.
            if (gameconfigEnabled != null)
            {
                guideStageCanEnters.Add(gameconfigEnabled);
            }

            GameConfigRunTimeInfo gameconfigCanCreate = allInfos.Find(p => p.gameConfigId == gameconfig.Id);
            if (gameconfigCanCreate != null)
            {
                guideStageEnabled.Add(gameconfig);
            }
        }
        // New lists replace the old ones, so lists obtained earlier keep their old contents.
        this.m_GuideStageCanEnters = guideStageCanEnters;
        this.m_GuideStageEnabled = guideStageEnabled;
    }

    public void SendGameMatchInviteIdRequest(int gameConfigId)
    {
        CWGameMatchInviteIdRequest inviteRequest = new CWGameMatchInviteIdRequest();
        inviteRequest.gameConfigId = gameConfigId;
        // Sent on the WC channel through the socket selected by LoadTestUnitId.
        SocketClient.PostMessage(NetChannel.WC, inviteRequest);
    }
}

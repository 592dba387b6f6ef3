/*
 * Keeps the client-side state of one card match in step with the server. OnSubscribeEvents
 * registers the module for server (GC/WC) and local (LC) events. OnHandleEvent then updates the
 * Game object, per-seat player data, button flags and counters from each message, and often
 * dispatches follow-up local events. A full-state snapshot is replayed as the separate events it
 * carries, so reconnecting goes through the same handlers as live play. Seat/side conversion
 * places server seats relative to the local player, and update() drives the countdowns and reports
 * a local timeout. When LoadTestUnitId is not -1, socket and account access go through that
 * load-test unit instead of the shared client.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;

/// <summary>
/// One instance holds one match at a time: InitGame swaps in a fresh Game and clears the per-match
/// flags, while the seat and table indices survive and are set from WC_CUR_POSITION or the sync
/// snapshot.
/// </summary>
public class GameDataModule : DataModule
{
    /// <summary>
    /// Set to GameConstant.CARD_TOTAL_COUNT on GC_GAME_START, then overwritten by the server's
    /// remainInDealer on every GC_MOVE_CARDS and on a full sync. InitGame resets it to 0.
    /// </summary>
    private int m_cardDealerCount = 0;         //牌库剩余

    /// <summary>
    /// Written on GC_GAME_START and again on WC_GAME_END, so it still holds the finished match's
    /// type after the game ends.
    /// </summary>
    private GameType m_gameType; //游戏模式

    private string m_gameGuid;

    private int m_gameConfigId;          //场景配置模版的ID

    /// <summary>
    /// Replaced wholesale by InitGame, so callers should not hold on to an old Game reference
    /// across a new match.
    /// </summary>
    private Game m_game = new Game();         //当前Game     

    /// <summary>
    /// -1 means the normal client. Any other value selects a load-test unit whose socket client and
    /// account module the private properties below use instead.
    /// </summary>
    private int m_loadTestUnitId = -1;      //负载测试相关

    /// <summary>
    /// Seat and table come from WC_CUR_POSITION, and the seat also from a full sync. getSelf() uses
    /// the seat as an index into Game.PlayerList.
    /// </summary>
    private int m_selfTableIndex = 0;      //自己的桌子
    private int m_selfSeatIndex = 0;       //自己座位

    /// <summary>
    /// One flag per ButtonType value, indexed by (int)type. This works only while the enum's values
    /// run from 0 to count-1. GC_SHOW_BUTTON writes the flags and LC_END_TURN or a local timeout
    /// clears all of them.
    /// </summary>
    private bool[] m_isShowButton = new bool[Enum.GetValues(typeof(ButtonType)).Length];         //scene中的button

    /// <summary>
    /// Set on GC_DEAL_END and cleared by InitGame. A full sync sets it by replaying GC_DEAL_END
    /// first.
    /// </summary>
    private bool m_gameDealerComplete = false;                              //发牌是否结束

    /// <summary>
    /// Mirrors the last GC_SYNC_CACHED_MESSAGE flag. InitGame clears it, which is why that handler
    /// assigns it only after calling InitGame.
    /// </summary>
    private bool m_isSyncCachedMessage = false;                             //是否处理缓存消息

    /// <summary>
    /// Number of screen sides in a three-player match. It is the modulus used by the seat/side
    /// conversions when PlayerCount is 3.
    /// </summary>
    public readonly int TOTAL_SIDE_COUNT = 3;                               //总共多少路
    public readonly int MODE_3P_SIDE_OPPONENT = 1;                          //3人游戏中对手是第1路
    /// <summary>
    /// Has no initializer and no constructor sets it, so it holds the default 0. In two-player
    /// matches the local player is therefore side 0 and the opponent side 1.
    /// </summary>
    public readonly int MODE_3P_SIDE_SELF;
    /// <summary>
    /// GC_NORMAL_ATTACK_START sets this true together with the card's transfer id, and
    /// GC_NORMAL_ATTACK_END clears it. The id below is left as it was after the end message.
    /// </summary>
    private bool m_hideCardFaceWhenNormalAttack = false;                    //当出牌时隐藏当前牌
    private int m_hideCardTransferIdWhenNormalAttack;                       //出牌的牌Id

    /// <summary>
    /// Written from GCAttackSkillId.captureCardTransferId when GC_ATTACK_SKILL_ID arrives,
    /// alongside CurCardTransferIdWithSkillInBattle.
    /// </summary>
    public int BecomeCapureCardTransferIdInBattle
    {
        get { return m_BecomeCapureCardTransferIdInBattle; }
        set { m_BecomeCapureCardTransferIdInBattle = value; }
    }


    //targetTransferId使用场景：使用卡牌技能为对手或者自己选择备战牌，同时下海牌变为战胜牌传过来的
    private int m_curCardTransferIdWithSkillInBattle;
    private int m_BecomeCapureCardTransferIdInBattle;

    /// <summary>
    /// Resolved on every access rather than cached, so changing LoadTestUnitId takes effect on the
    /// next dispatch or post.
    /// </summary>
    private SocketClient SocketClient
    {
        get
        {
            if (LoadTestUnitId == -1)
            {
                return GameUtil.GetSocketClient();
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(LoadTestUnitId).SocketClient;
            }
        }
    }

    /// <summary>
    /// Chosen the same way as SocketClient: the shared account module for -1, otherwise the one
    /// owned by the load-test unit.
    /// </summary>
    private AccountDataModule AccountDataModule
    {
        get
        {
            if (LoadTestUnitId == -1)
            {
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

    public Game Game
    {
        get { return m_game; }
    }

    public int CardDealerCount
    {
        get { return m_cardDealerCount; }
    }

    public GameType GameType
    {
        get { return m_gameType; }
    }

    public string GameGuid
    {
        get { return m_gameGuid; }
    }

    public int GameConfigId
    {
        get { return m_gameConfigId; }
    }

    public int SelfTableIndex
    {
        get { return m_selfTableIndex; }
    }

    public int SelfSeatIndex
    {
        get { return m_selfSeatIndex; }
    }

    /// <summary>
    /// Returns the live array, not a copy. Writes by callers change the flags this module reads
    /// when it dispatches the end-turn button state.
    /// </summary>
    public bool[] IsShowButton
    {
        get
        {
            return m_isShowButton;
        }
    }

    public bool GameDealerComplete
    {
        get { return m_gameDealerComplete; }
    }

    public bool IsSyncCachedMessage
    {
        get { return m_isSyncCachedMessage; }
    }

    public bool HideCardFaceWhenNormalAttack
    {
        get { return m_hideCardFaceWhenNormalAttack; }
        set { m_hideCardFaceWhenNormalAttack = value; }
    }

    public int HideCardTransferIdWhenNormalAttack
    {
        get { return m_hideCardTransferIdWhenNormalAttack; }
    }

    public int CurCardTransferIdWithSkillInBattle
    {
        get { return m_curCardTransferIdWithSkillInBattle; }
        set { m_curCardTransferIdWithSkillInBattle = value; }
    }

    /// <summary>
    /// Reads Game.QuitGameAllow, which InitGame sets to null and GC_QUIT_GAME_ALLOW fills in.
    /// </summary>
    public bool IsAllowQuitGame
    {
        get
        {
            return Game.QuitGameAllow.allow;
        }
    }

    /// <summary>
    /// Turns the server's string id into display text through
    /// GameLocalString.getStringWithoutFormat.
    /// </summary>
    public string ForbiddenQuitGameReason
    {
        get
        {
            return GameLocalString.getStringWithoutFormat(Game.QuitGameAllow.forbiddenReasonStringId);
        }
    }

    public void setSelfSeatIndex(int selfSeatIndex)
    {
        m_selfSeatIndex = selfSeatIndex;
    }

    public void setSelfTableIndex(int selfTableIndex)
    {
        m_selfTableIndex = selfTableIndex;
    }

    /// <summary>
    /// 根据Side获取对应服务器上的SeatIndex
    /// </summary>
    /// <returns></returns>
    public int SideIndex2SeatIndex(int sideIndex)
    {
        switch (Game.PlayerCount)
        {
            case 3:
                return (sideIndex + SelfSeatIndex) % TOTAL_SIDE_COUNT;
            case 2:
                if(sideIndex == MODE_3P_SIDE_SELF)
                    return SelfSeatIndex;
                else if(sideIndex == MODE_3P_SIDE_OPPONENT)
                    return (SelfSeatIndex + 1) % Game.PlayerCount;
                // A two-player side other than self or opponent has no seat and yields
                // ConstantUtil.IntInvalid instead of throwing.
                return ConstantUtil.IntInvalid;
        }
        // Any PlayerCount other than 2 or 3 ends up here.
        throw new System.Exception();
    }

    /// <summary>
    /// 将服务器上的SeatIndex转化成Side上面的
    /// </summary>
    /// <returns></returns>
    public int SeatIndex2SideIndex(int seatIndex)
    {
        switch (Game.PlayerCount)
        {
            case 3:
                return (seatIndex + Game.PlayerCount - SelfSeatIndex) % TOTAL_SIDE_COUNT;
            case 2:
                if (seatIndex == SelfSeatIndex)
                    return MODE_3P_SIDE_SELF;
                return MODE_3P_SIDE_OPPONENT;
        }
        // Reached for any PlayerCount other than 2 or 3, as in the forward conversion.
        throw new Exception();
    }

    public override string OnGetModuleName()
    {
        return DataModuleName.GameDataModule;
    }

    /// <summary>
    /// GC_TRIM_CARD, GC_ASK, GC_SHOW_SELECT_CAMP_PANEL, GC_PROMPT_BOX, LC_MY_TURN and LC_DEAL_END
    /// are dispatched below but are not in this list. For those this module only emits the events.
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventId.WC_CUR_POSITION, this);
        eventSystem.subscribeEvent((int)EventId.GC_GAME_SERVER_READY, this);
        eventSystem.subscribeEvent((int)EventId.GC_QUIT_GAME_ALLOW, this);
        eventSystem.subscribeEvent((int)EventId.GC_GAME_START, this);
        eventSystem.subscribeEvent((int)EventId.GC_DEAL_END, this);
        eventSystem.subscribeEvent((int)EventId.GC_CUR_PLAYER, this);
        eventSystem.subscribeEvent((int)EventId.GC_CUR_TARGET_PLAYER, this);
        eventSystem.subscribeEvent((int)EventId.GC_MOVE_CARDS, this);
        eventSystem.subscribeEvent((int)EventId.GC_ALLOW_ACTIONS_FOR_SELECT_CARDS, this);
        eventSystem.subscribeEvent((int)EventId.GC_ATTRIBUTE_CHANGE, this);
        eventSystem.subscribeEvent((int)EventId.GC_TOTAL_BETTING, this);
        eventSystem.subscribeEvent((int)EventId.GC_HEAD_ICON_ID, this);
        eventSystem.subscribeEvent((int)EventId.GC_NICK_NAME, this);
        eventSystem.subscribeEvent((int)EventId.GC_ATTRIBUTE_SYNC, this);
        eventSystem.subscribeEvent((int)EventId.GC_SYNC_CARDS_INFO, this);
        eventSystem.subscribeEvent((int)EventId.GC_SYNC_CARD_INFO_DATA_ONLY, this);
        eventSystem.subscribeEvent((int)EventId.GC_SHOW_BUTTON, this);
        eventSystem.subscribeEvent((int)EventId.GC_ALLOW_SELECT_OPPONENT_CAPTURES, this);
        eventSystem.subscribeEvent((int)EventId.GC_TRUST_AI, this);
        eventSystem.subscribeEvent((int)EventId.GC_TRIGGER, this);
        eventSystem.subscribeEvent((int)EventId.GC_ROUND_NUMBER, this);
        eventSystem.subscribeEvent((int)EventId.GC_SYNC_CACHED_MESSAGE, this);
        eventSystem.subscribeEvent((int)EventId.GC_SYNC_COUNTDOWN_TIME, this);
        eventSystem.subscribeEvent((int)EventId.GC_PUT_CARD_TIMES, this);
        eventSystem.subscribeEvent((int)EventId.GC_DISCARD_CAPTURE, this);
        eventSystem.subscribeEvent((int)EventId.GC_NORMAL_ATTACK_START, this);
        eventSystem.subscribeEvent((int)EventId.GC_NORMAL_ATTACK_END, this);
        eventSystem.subscribeEvent((int)EventId.GC_PLAY_SOUND, this);
        eventSystem.subscribeEvent((int)EventId.GC_PLAY_FANG_SHOU_SOUND, this);
        eventSystem.subscribeEvent((int)EventId.GC_PLAY_DISCARD_SOUND, this);
        eventSystem.subscribeEvent((int)EventId.GC_ATTACK_SKILL_ID, this);
        eventSystem.subscribeEvent((int)EventId.GC_QUERY_GLOBAL_GAME_INFO, this);
        eventSystem.subscribeEvent((int)EventId.GC_QUERY_SERVICE_INFO, this);
        eventSystem.subscribeEvent((int)EventId.WC_GAME_END, this);
        eventSystem.subscribeEvent((int)EventId.GC_SYNC_ALL_GAME_INFO, this);
        eventSystem.subscribeEvent((int)EventId.LC_END_TURN, this);
    }

    /// <summary>
    /// Each case casts m_eventData with 'as' to the message type for its event id and then reads
    /// fields directly, so the payload must match the id.
    /// </summary>
    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)EventId.WC_CUR_POSITION:
                {
                    WCCurPosition wcCurPosition = eventObject.m_eventData as WCCurPosition;
                    setSelfSeatIndex(wcCurPosition.targetPosition.seatIndex);
                    setSelfTableIndex(wcCurPosition.targetPosition.tableIndex);
                }
                break;
            // Rebuilds a reconnected match from one snapshot by redispatching its parts as
            // ordinary events on SpecificEventSystem. The order matters: dealing is marked
            // complete, then card lists are filled, then each seat gets a trim request before
            // counters, names, attributes, buttons, timers, turn, and any pending prompts are
            // restored. Optional prompts are sent only when present; list sections with no entries
            // simply dispatch nothing.
            case (int)EventId.GC_SYNC_ALL_GAME_INFO:
                {
                    var gcSyncAllGameInfo = eventObject.m_eventData as GCSyncAllGameInfo;
                    // The config id and own seat are set directly, before anything is dispatched,
                    // because later handlers index players by seat and the trigger switch reads
                    // the config.
                    m_gameConfigId = gcSyncAllGameInfo.gameConfigId;
                    setSelfSeatIndex(gcSyncAllGameInfo.selfSeatIndex);
                    // A resync skips GC_GAME_SERVER_READY, so the guide triggers follow the snapshot's config.
                    TriggerHandlerManager.getSingleton().TurnOnOffAll(GameUtil.GetGameConfigTemplate(m_gameConfigId).GameType == (int)NetMessageCommon.GameType.Guide);
                    SocketClient.DispatchEvent((int)EventId.GC_DEAL_END, gcSyncAllGameInfo.gcGameDealerComplete, SocketClient.SpecificEventSystem);
                    foreach (var gcSyncCardsInfo in gcSyncAllGameInfo.allCardsInfoList)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_SYNC_CARDS_INFO, gcSyncCardsInfo, SocketClient.SpecificEventSystem);
                    }
                    // Runs over Game.PlayerList after the card lists have been filled, asking for
                    // one trim per seat.
                    foreach (var player in Game.PlayerList)
                    {
                        GCTrimCard gcTrimCard = new GCTrimCard();
                        gcTrimCard.seatIndex = player.SeatIndex;
                        SocketClient.DispatchEvent((int)EventId.GC_TRIM_CARD, gcTrimCard, SocketClient.SpecificEventSystem);
                    }
                    if (gcSyncAllGameInfo.lastGCNormalAttackStart != null)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_NORMAL_ATTACK_START, gcSyncAllGameInfo.lastGCNormalAttackStart, SocketClient.SpecificEventSystem);
                    }
                    foreach (var gcPutCardTimes in gcSyncAllGameInfo.gcPutCardTimeList)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_PUT_CARD_TIMES, gcPutCardTimes, SocketClient.SpecificEventSystem);
                    }
                    foreach (var gcHeadIconId in gcSyncAllGameInfo.gcHeadIconIdList)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_HEAD_ICON_ID, gcHeadIconId, SocketClient.SpecificEventSystem);
                    }
                    foreach (var gcNickName in gcSyncAllGameInfo.gcNickNameList)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_NICK_NAME, gcNickName, SocketClient.SpecificEventSystem);
                    }
                    foreach (var gcAttributeSync in gcSyncAllGameInfo.gcAttributeSyncList)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_ATTRIBUTE_SYNC, gcAttributeSync, SocketClient.SpecificEventSystem);
                    }
                    foreach (var gcShowButton in gcSyncAllGameInfo.gcShowButtonList)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_SHOW_BUTTON, gcShowButton, SocketClient.SpecificEventSystem);
                    }
                    foreach (var gcSyncCountdownTime in gcSyncAllGameInfo.gcSyncCountdownTimeList)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_SYNC_COUNTDOWN_TIME, gcSyncCountdownTime, SocketClient.SpecificEventSystem);
                    }
                    SocketClient.DispatchEvent((int)EventId.GC_ROUND_NUMBER, gcSyncAllGameInfo.gcRoundNumber, SocketClient.SpecificEventSystem);
                    SocketClient.DispatchEvent((int)EventId.GC_CUR_PLAYER, gcSyncAllGameInfo.gcCurPlayer, SocketClient.SpecificEventSystem);
                    SocketClient.DispatchEvent((int)EventId.GC_CUR_TARGET_PLAYER, gcSyncAllGameInfo.gcCurTargetPlayer, SocketClient.SpecificEventSystem);
                    // The dealer count is copied from the snapshot rather than arriving through a
                    // replayed GC_MOVE_CARDS.
                    m_cardDealerCount = gcSyncAllGameInfo.remainInDealer;
                    if (gcSyncAllGameInfo.gcAllowActionsForSelectCards != null)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_ALLOW_ACTIONS_FOR_SELECT_CARDS, gcSyncAllGameInfo.gcAllowActionsForSelectCards, SocketClient.SpecificEventSystem);
                    }
                    if (gcSyncAllGameInfo.gcAllowSelectOpponentCaptures != null)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_ALLOW_SELECT_OPPONENT_CAPTURES, gcSyncAllGameInfo.gcAllowSelectOpponentCaptures, SocketClient.SpecificEventSystem);
                    }
                    if (gcSyncAllGameInfo.lastGCAsk != null)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_ASK, gcSyncAllGameInfo.lastGCAsk, SocketClient.SpecificEventSystem);
                    }
                    if (gcSyncAllGameInfo.lastGCShowSelectCampPanel != null)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_SHOW_SELECT_CAMP_PANEL, gcSyncAllGameInfo.lastGCShowSelectCampPanel, SocketClient.SpecificEventSystem);
                    }
                    if (gcSyncAllGameInfo.lastGCPromptBox != null)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_PROMPT_BOX, gcSyncAllGameInfo.lastGCPromptBox, SocketClient.SpecificEventSystem);
                    }
                    foreach (var gcTrustAi in gcSyncAllGameInfo.gcTrustAiList)
                    {
                        SocketClient.DispatchEvent((int)EventId.GC_TRUST_AI, gcTrustAi, SocketClient.SpecificEventSystem);
                    }
                    SocketClient.DispatchEvent((int)EventId.GC_QUIT_GAME_ALLOW, gcSyncAllGameInfo.gcQuitGameAllow, SocketClient.SpecificEventSystem);
                    SocketClient.DispatchEvent((int)EventId.GC_TOTAL_BETTING, gcSyncAllGameInfo.gcTotalBetting, SocketClient.SpecificEventSystem);
                }
                break;
            // A true flag starts a match from cached server messages: it marks the socket client
            // as syncing, switches the app to InGameState, builds a fresh Game for playerCount,
            // starts it, and reports the game-start step to the load-test controller. A false flag
            // ends the syncing mode and sends LC_DEAL_END with false.
            case (int)EventId.GC_SYNC_CACHED_MESSAGE:
                {
                    GCSyncCachedMessage gcSyncCachedMessage = eventObject.m_eventData as GCSyncCachedMessage;
                    if (gcSyncCachedMessage.flag)
                    {
                        GameUtil.setSocketClientIsSyncCachedMessage(true);
                        FiveGameApp.getSingleton().StateManager.ActiveState(StateName.InGameState);
                        InitGame(gcSyncCachedMessage.playerCount);
                        Game.StartGame("GC_SYNC_CACHED_MESSAGE");
                        LoadTestController.getSingleton().StartLoadTestAction(LoadTestStep.GameStart, LoadTestUnitId);
                    }
                    else
                    {
                        GameUtil.setSocketClientIsSyncCachedMessage(false);
                        SocketClient.DispatchEvent((int)EventId.LC_DEAL_END, false, SocketClient.SpecificEventSystem);
                    }
                    // Must follow InitGame, which resets this field to false.
                    m_isSyncCachedMessage = gcSyncCachedMessage.flag;
                }
                break;
            // Rebuilds the Game for the announced player count, then answers with
            // CGGameClientReady carrying the same gameGuid on the game channel.
            case (int)EventId.GC_GAME_SERVER_READY:
                {
                    GCGameServerReady gcGameRoomReady = eventObject.m_eventData as GCGameServerReady;
                    GameUtil.GetGameTableInScene();     //重新获取桌子
                    // InitGame runs before the reply is posted, so a fresh Game exists for the
                    // messages the server sends in response.
                    InitGame(gcGameRoomReady.playerCount);
                    // Triggers are on only for guide matches and off for every other game type.
                    TriggerHandlerManager.getSingleton().TurnOnOffAll(gcGameRoomReady.gameType == NetMessageCommon.GameType.Guide);

                    CGGameClientReady cgGameClientReady = new CGGameClientReady();
                    cgGameClientReady.gameGuid = gcGameRoomReady.gameGuid;
                    SocketClient.PostMessage(NetChannel.Game, cgGameClientReady);
                }
                break;
            // Records the match identity, refills the dealer count to the full deck, starts the
            // Game, and applies the attribute key named by the match's config template.
            case (int)EventId.GC_GAME_START:
                {
                    GCGameStart gcGameStart = eventObject.m_eventData as GCGameStart;
                    m_gameType = gcGameStart.gameType;
                    m_gameGuid = gcGameStart.gameGuid;
                    m_gameConfigId = gcGameStart.gameConfigId;
                    LogUtil.debug("GameType = " + GameType);
                    m_cardDealerCount = GameConstant.CARD_TOTAL_COUNT;
                    Game.StartGame("GC_GAME_START");
                    // Uses the config id from the message itself, which the line above has also
                    // just stored in m_gameConfigId.
                    int playerAttributeKeyUseInGame = GameUtil.GetGameConfigTemplate(gcGameStart.gameConfigId).PlayerAttributeKeyUseInGame;
                    Game.SetPlayerAttributeKeyUseInGame((PlayerAttributeKey)playerAttributeKeyUseInGame);
                    LoadTestController.getSingleton().StartLoadTestAction(LoadTestStep.GameStart, LoadTestUnitId);
                }
                break;
            case (int)EventId.GC_DEAL_END:
                {
                    // Marks dealing finished, notifies local listeners with LC_DEAL_END (false),
                    // and fires the dealer-end trigger. That trigger only acts if triggers were
                    // switched on for a guide match.
                    m_gameDealerComplete = true;
                    SocketClient.DispatchEvent((int)EventId.LC_DEAL_END, false, SocketClient.SpecificEventSystem);
                    TriggerHandlerManager.getSingleton().Trigger(TriggerType.TriggerTypeDealerEnd);
                }
                break;
            case (int)EventId.GC_QUIT_GAME_ALLOW:
                {
                    var gcQuitGameAllow = eventObject.m_eventData as GCQuitGameAllow;
                    Game.QuitGameAllow = gcQuitGameAllow;
                }
                break;
            // LC_END_TURN is checked against the old current player and LC_MY_TURN against the new
            // one. With self at seat 1, current 1 and a message for seat 2 with turnNextPlayer
            // set, only LC_END_TURN fires. If the turn moves back to seat 1, both fire. Without
            // turnNextPlayer, only the index changes.
            case (int)EventId.GC_CUR_PLAYER:
                {
                    var gcCurPlayer = eventObject.m_eventData as GCCurPlayer;
                    if (gcCurPlayer.turnNextPlayer && IsMyTurn())
                    {
                        SocketClient.DispatchEvent((int)EventId.LC_END_TURN, null, SocketClient.SpecificEventSystem);
                    }
                    Game.CurPlayerIndex = gcCurPlayer.curSeatIndex;
                    if (gcCurPlayer.turnNextPlayer && IsMyTurn())
                    {//这个时候必须让客户端出发轮到我的行动
                        SocketClient.DispatchEvent((int)EventId.LC_MY_TURN, null, SocketClient.SpecificEventSystem);
                    }
                }
                break;
            case (int)EventId.GC_ROUND_NUMBER:
                {
                    var gcRoundNumber = eventObject.m_eventData as GCRoundNumber;
                    Game.RoundNumber = gcRoundNumber.roundNumber;
                }
                break;
            case (int)EventId.GC_PUT_CARD_TIMES:
                {
                    var gcPutCardTimes = eventObject.m_eventData as GCPutCardTimes;
                    // Game.PlayerList is indexed by server seat index here and in the handlers
                    // below.
                    Game.PlayerList[gcPutCardTimes.seatIndex].PutCardTimes = gcPutCardTimes.putCardTimes;
                }
                break;
            case (int)EventId.GC_SYNC_COUNTDOWN_TIME:
                {
                    var gcSyncCountdownTime = eventObject.m_eventData as GCSyncCountdownTime;
                    // The count check skips the message when no players exist yet, for example
                    // before InitGame has built them.
                    if (Game.PlayerList.Count > 0)
                    {
                        var player = Game.PlayerList[gcSyncCountdownTime.seatIndex];
                        var countdownTimer = player.CountdownTimer;
                        countdownTimer.SyncFromServer(gcSyncCountdownTime);
                        LogUtil.debug("  >>>  seatIndex = " + gcSyncCountdownTime.seatIndex + " isRunning = " +
                                      gcSyncCountdownTime.isRunning + " remainTime = " + gcSyncCountdownTime.remainTime +
                                      " playCounter = " + gcSyncCountdownTime.playCounter);
                        // When the server restarts the local player's countdown with time left,
                        // auto-play is turned off again. This undoes the trust-AI switch that
                        // update() sets when a local countdown expires.
                        if(gcSyncCountdownTime.seatIndex == getSelf().SeatIndex && gcSyncCountdownTime.isRunning && gcSyncCountdownTime.remainTime > 0)
                            player.SetTrustAiRunning(false);        //倒计时重启
                    }
                }
                break;
            case (int)EventId.GC_CUR_TARGET_PLAYER:
                {
                    var gcCurTargetPlayer = eventObject.m_eventData as GCCurTargetPlayer;
                    Game.CurTargetPlayerIndex = gcCurTargetPlayer.targetPlayerSeatIndex;
                }
                break;
            case (int)EventId.GC_TOTAL_BETTING:
                {
                    var gcTotalBetting = eventObject.m_eventData as GCTotalBetting;
                    Game.SetTotalBetting(gcTotalBetting.value);
                }
                break;
            // Player data is written only while the game is in play or in one of the two init
            // states named here.
            case (int)EventId.GC_ATTRIBUTE_CHANGE:
                {
                    var gcAttributeChange = eventObject.m_eventData as GCAttributeChange;
                    if (Game.CurGameStatus == GameStatus.GS_Play || Game.CurGameStatus == GameStatus.GS_InitSitdown || Game.CurGameStatus == GameStatus.GS_InitGameClientReady)
                    {
                        Game.PlayerList[gcAttributeChange.seatIndex].PlayerAttribute[gcAttributeChange.key] = gcAttributeChange.value;
                    }
                    // SecondCampReborn is written again after a cast to long. This second write
                    // happens whatever the game status.
                    if (gcAttributeChange.key == PlayerAttributeKey.SecondCampReborn)
                    {
                        var value = (long)gcAttributeChange.value;
                        Game.PlayerList[gcAttributeChange.seatIndex].PlayerAttribute[gcAttributeChange.key] = value;
                    }
                }
                break;
            // Applies the same status rule as GC_ATTRIBUTE_CHANGE but without any key-specific
            // extra step. A full sync replays its attribute list through this case.
            case (int)EventId.GC_ATTRIBUTE_SYNC:
                {
                    var gcAttributeSync = eventObject.m_eventData as GCAttributeSync;
                    if (Game.CurGameStatus == GameStatus.GS_Play || Game.CurGameStatus == GameStatus.GS_InitSitdown || Game.CurGameStatus == GameStatus.GS_InitGameClientReady)
                    {
                        Game.PlayerList[gcAttributeSync.seatIndex].PlayerAttribute[gcAttributeSync.key] = gcAttributeSync.value;
                    }
                }
                break;
            // Stores both transfer ids carried by the skill message. They stay in place until the
            // next GC_ATTACK_SKILL_ID or until a caller writes the public setters.
            case (int)EventId.GC_ATTACK_SKILL_ID:
                {
                    var lcAttackSkillId = eventObject.m_eventData as GCAttackSkillId;
                    CurCardTransferIdWithSkillInBattle = lcAttackSkillId.cardTransferId;
                    BecomeCapureCardTransferIdInBattle = lcAttackSkillId.captureCardTransferId;
                    LogUtil.debug("Attack Skill Card TemplateId In Battle: " + lcAttackSkillId.cardTransferId + " Capture:" +
                                  lcAttackSkillId.captureCardTransferId);
                }
                break;
            // Head icon and nickname follow the same status rule as the attribute handlers, so
            // messages before sitdown or after the end are ignored.
            case (int)EventId.GC_HEAD_ICON_ID:
                {
                    var gcHeadIconId = eventObject.m_eventData as GCHeadIconId;
                    if (Game.CurGameStatus == GameStatus.GS_Play || Game.CurGameStatus == GameStatus.GS_InitSitdown || Game.CurGameStatus == GameStatus.GS_InitGameClientReady)
                    {
                        Game.PlayerList[gcHeadIconId.seatIndex].SetHeadIconId(gcHeadIconId.headIconId);
                    }
                }
                break;
            case (int)EventId.GC_NICK_NAME:
                {
                    var gcNickName = eventObject.m_eventData as GCNickName;
                    if (Game.CurGameStatus == GameStatus.GS_Play || Game.CurGameStatus == GameStatus.GS_InitSitdown || Game.CurGameStatus == GameStatus.GS_InitGameClientReady)
                    {
                        Game.PlayerList[gcNickName.seatIndex].NickName = gcNickName.nickName;
                    }
                }
                break;
            // Moves cards for one seat between two positions. The debug string lists each card as
            // [templateId, transferId]. Cards are matched in the source list by transfer id and
            // removed; a card that is not found leaves that list unchanged. The converted cards
            // are then inserted at the front of the target list in message order. A position of
            // None skips that side, so cards can enter from or leave to nowhere.
            case (int)EventId.GC_MOVE_CARDS:
                {
                    var gcMoveCards = eventObject.m_eventData as GCMoveCards;
                    string debugString = "Move Cards : " + "from = " + gcMoveCards.positionFrom + " to = " + gcMoveCards.positionTo + " cardIds = ";
                    foreach (var commonCardInfo in gcMoveCards.cardInfoList)
                    {
                        debugString += "[";
                        debugString += commonCardInfo.cardTemplateId;
                        debugString += ", ";
                        debugString += commonCardInfo.cardTransferId;
                        debugString += "], ";
                    }
                    LogUtil.debug(debugString);
                    m_cardDealerCount = gcMoveCards.remainInDealer;


                    // The incoming infos are converted once and the same Card objects are placed
                    // in the target list. The removed source objects are dropped.
                    var gcMoveCardsList = new List<Card>();
                    foreach (var commonCardInfo in gcMoveCards.cardInfoList)
                    {
                        var card = Game.ConvertCommonCardInfo2Card(commonCardInfo);
                        gcMoveCardsList.Add(card);
                    }

                    if (gcMoveCards.positionFrom != CardPositionType.None)
                    {
                        var cardsList = Game.PlayerList[gcMoveCards.seatIndex].GetCardsList(gcMoveCards.positionFrom);
                        foreach (var card in gcMoveCardsList)
                        {
                            Card curCard = cardsList.Find(p => p.TransferId == card.TransferId);
                            cardsList.Remove(curCard);
                        }
                    }

                    if (gcMoveCards.positionTo != CardPositionType.None)
                    {
                        List<Card> cardsList = Game.PlayerList[gcMoveCards.seatIndex].GetCardsList(gcMoveCards.positionTo);
                        cardsList.InsertRange(0, gcMoveCardsList);
                    }
                }
                break;
            // Copies the server's selection rules onto the local player and announces
            // LC_SELECT_CARD_START. While auto-play runs, the break exits the whole switch, so
            // none of the rules are stored and selection stays closed.
            case (int)EventId.GC_ALLOW_ACTIONS_FOR_SELECT_CARDS:
                {
                    if (getSelf().TrustAiRunning)   //如果ai正在运作时，不允许出牌状态
                    {
                        LogUtil.Info("Discard can select stat when ai is running.");
                        break;
                    }
                    var gcAllowActionsForSelectCards = eventObject.m_eventData as GCAllowActionsForSelectCards;
                    getSelf().AllowCardPositionType = gcAllowActionsForSelectCards.cardPositionType;
                    getSelf().AllowSelectCardsActionTypes = gcAllowActionsForSelectCards.actionTypes;
                    getSelf().AllowCampsForSelectCards = gcAllowActionsForSelectCards.campTypes;
                    getSelf().AllowStrategyTypeForSelectCards = gcAllowActionsForSelectCards.strategyType;
                    getSelf().AllowStrategyTypeEnableForSelectCards = gcAllowActionsForSelectCards.strategyTypeEnable;
                    // AllowSelectCards stays true until LC_END_TURN or a local timeout clears it,
                    // and CanSelectCard refuses own cards while it is false.
                    getSelf().AllowSelectCards = true;
                    getSelf().AllowATK_min = gcAllowActionsForSelectCards.ATK_min;
                    getSelf().AllowATK_max = gcAllowActionsForSelectCards.ATK_max;
                    getSelf().AllowStrategyCost_min = gcAllowActionsForSelectCards.strategyCost_min;
                    getSelf().AllowStrategyCost_max = gcAllowActionsForSelectCards.strategyCost_max;
                    getSelf().AllowSelectCardByCardActionTypes = gcAllowActionsForSelectCards.selectCardByCardActionTypes;
                    getSelf().AllowClass = gcAllowActionsForSelectCards.classTypes;
                    SocketClient.DispatchEvent((int)EventId.LC_SELECT_CARD_START, null, SocketClient.SpecificEventSystem);
                }
                break;
            case (int)EventId.GC_ALLOW_SELECT_OPPONENT_CAPTURES:
                {
                    var gcAllowSelectOpponentCaptures = eventObject.m_eventData as GCAllowSelectOpponentCaptures;
                    getSelf().AllowSelectOpponentCaptures = gcAllowSelectOpponentCaptures.isAllow;
                }
                break;
            case (int)EventId.GC_DISCARD_CAPTURE:
                {
                    Singleton<ViewModuleManager>.getSingleton().getViewModule<DiscardCapturePanelViewModule>(ViewModuleName.DiscardCapturePanelViewModule).showDiscardCapture();
                }
                break;
            // Replaces one seat's card list at one position entirely: it clears the list and
            // rebuilds it from the message in order.
            case (int)EventId.GC_SYNC_CARDS_INFO:
                {
                    var gcSyncCardsInfo = eventObject.m_eventData as GCSyncCardsInfo;
                    var cardsList = Game.PlayerList[gcSyncCardsInfo.seatIndex].GetCardsList(gcSyncCardsInfo.position);
                    cardsList.Clear();
                    foreach (var commonCardInfo in gcSyncCardsInfo.cardList)
                    {
                        var card = Game.ConvertCommonCardInfo2Card(commonCardInfo);
                        cardsList.Add(card);
                    }
                }
                break;
            // ButtonTypeAll writes every flag, including its own slot. After any change the
            // current end-turn flag is dispatched, even if that flag did not change.
            case (int)EventId.GC_SHOW_BUTTON:
                {
                    var gcShowButton = eventObject.m_eventData as GCShowButton;

                    if (gcShowButton.type == ButtonType.ButtonTypeAll)
                    {
                        foreach (ButtonType type in Enum.GetValues(typeof(ButtonType)))
                        {
                            IsShowButton[(int)type] = gcShowButton.show;
                        }

                    }
                    else
                    {
                        IsShowButton[(int)gcShowButton.type] = gcShowButton.show;
                    }
                    SocketClient.DispatchEvent(EventIdSet.OnIsShowEndTurnBtn, IsShowButton[(int)ButtonType.ButtonTypeEndTurn], SocketClient.SpecificEventSystem);
                }
                break;
            // Updates card data in place through CopyFrom on the object found anywhere in the game
            // by transfer id. No card moves between lists.
            case (int)EventId.GC_SYNC_CARD_INFO_DATA_ONLY:
                {
                    var gcSyncCardInfo = eventObject.m_eventData as GCSyncCardInfoDataOnly;
                    foreach (var commonCardInfo in gcSyncCardInfo.cardList)
                    {
                        Card card = Game.FindCardInAllByTransferId(commonCardInfo.cardTransferId);
                        card.CopyFrom(commonCardInfo);
                    }
                }
                break;
            case (int)EventId.GC_NORMAL_ATTACK_START:
                {
                    var gcNormalAttackStart = eventObject.m_eventData as GCNormalAttackStart;
                    m_hideCardTransferIdWhenNormalAttack = gcNormalAttackStart.cardTransferId;
                    m_hideCardFaceWhenNormalAttack = true;
                }
                break;
            case (int)EventId.GC_NORMAL_ATTACK_END:
                {
                    var gcNormalAttackEnd = eventObject.m_eventData as GCNormalAttackEnd;
                    m_hideCardFaceWhenNormalAttack = false;
                }
                break;
            case (int)EventId.GC_PLAY_SOUND:
                {
                    var gcPlaySound = eventObject.m_eventData as GCPlaySound;
                    GameUtil.PlaySound(gcPlaySound.soundPath, gcPlaySound.block);
                }
                break;
            // A throwaway Card with only the template id set is used to read the template's
            // defensive sound.
            case (int)EventId.GC_PLAY_FANG_SHOU_SOUND:
                {
                    var gcPlaySound = eventObject.m_eventData as GCPlayFangShouSound;
                    Card card = new Card();
                    card.TemplateId = gcPlaySound.cardTemplateId;
                    GameUtil.PlaySound(card.Template.FangShouSound, gcPlaySound.block);
                }
                break;
            // Builds the sound path from the card template's sex: "Discard/Male" or
            // "Discard/Female". Any other value plays the bare "Discard/" path.
            case (int)EventId.GC_PLAY_DISCARD_SOUND:
                {
                    var gcPlaySound = eventObject.m_eventData as GCPlayDiscardSound;
                    Card card = new Card();
                    card.TemplateId = gcPlaySound.cardTemplateId;
                    var sex = (SexType) card.Template.Sex;
                    var soundPath = "Discard/";
                    switch (sex)
                    {
                        case SexType.Male:
                            soundPath += "Male";
                            break;
                        case SexType.Female:
                            soundPath += "Female";
                            break;
                    }
                    GameUtil.PlaySound(soundPath, gcPlaySound.block);
                }
                break;
            // Sets auto-play for the named seat. When that seat is the local player, the flag is
            // set again through getSelf() and LC_SET_CAMP is dispatched with the same trust value.
            case (int)EventId.GC_TRUST_AI:
                {
                    var gcTrustAi = eventObject.m_eventData as GCTrustAi;
                    Game.PlayerList[gcTrustAi.seatIndex].SetTrustAiRunning(gcTrustAi.trust);
                    var player = getSelf();
                    if(player.SeatIndex == gcTrustAi.seatIndex)
                    {
                        player.SetTrustAiRunning(gcTrustAi.trust);
                        SocketClient.DispatchEvent((int)EventId.LC_SET_CAMP, gcTrustAi.trust, SocketClient.SpecificEventSystem);
                    }
                }
                break;
            // Marks the game ended, moves the UI to the result state, closes in-game panels, and
            // reports the next load-test step.
            case (int)EventId.WC_GAME_END:
                {
                    var wcGameEnd = eventObject.m_eventData as WCGameEnd;
                    m_gameType = wcGameEnd.gameType;
                    Game.SetGameStatus(GameStatus.GS_End, "WC_GAME_END");
                    SocketClient.DispatchEvent(EventId.gameStateChangeTo_CSH_STATE_RESULT, true, SocketClient.SpecificEventSystem);
                    SocketClient.DispatchEvent(EventIdSet.CloseAllPanelInGaming, null, SocketClient.SpecificEventSystem);
                    LoadTestController.getSingleton().StartLoadTestAction(LoadTestStep.ChangeAttributes, LoadTestUnitId);
                }
                break;
            case (int)EventId.GC_TRIGGER:
                {
                    var gcTrigger = eventObject.m_eventData as GCTrigger;
                    LogUtil.debug("Trigger from server. type = " + gcTrigger.triggerType);
                    TriggerHandlerManager.getSingleton().Trigger(gcTrigger.triggerType);
                }
                break;
            // Closes every selection permission and hides all buttons when a turn ends. The
            // player-count check keeps this from indexing an empty list before a game is built.
            case (int)EventId.LC_END_TURN:
                {
                    if (Game.PlayerList.Count > 0)
                    {
                        var self = getSelf();
                        self.AllowSelectCards = false;
                        self.AllowSelectOpponentCaptures = false;
                    }
                    disableAllButton();
                }
                break;
            // Formats a debug text of server statistics. gameConfigIds and playerCountOfGameRooms
            // are read as parallel lists by the same index i, so the second must be at least as
            // long as the first.
            case (int)EventId.GC_QUERY_GLOBAL_GAME_INFO:
                {
                    var gcQueryGlobalGameInfo = eventObject.m_eventData as GCQueryGlobalGameInfo;
                    var msg = "Player Statistic\n";
                    msg += "OffLine : " + gcQueryGlobalGameInfo.offLienPlayerCount;
                    msg += "\nIdle : " + gcQueryGlobalGameInfo.idlePlayerCount;
                    msg += "\n\nInGame : \n";
                    for (int i = 0; i < gcQueryGlobalGameInfo.gameConfigIds.Count; i++)
                    {
                        GameConfig_GameConfig gameConfigTemplate = GameUtil.GetGameConfigTemplate(gcQueryGlobalGameInfo.gameConfigIds[i]);
                        msg += "  gameType = " + (GameType)gameConfigTemplate.GameType + " gold = " + gameConfigTemplate.EntryConditionGold +
                         " diamond = " + gameConfigTemplate.EntryConditionDiamond;
                        msg += "  count = " + gcQueryGlobalGameInfo.playerCountOfGameRooms[i] + "\n";
                    }
                    DebugGUI.getSingleton().LastResult = msg;
                }
                break;
            // Shows the server's service-info text in the debug GUI, prefixed by a header line.
            case (int)EventId.GC_QUERY_SERVICE_INFO:
                {
                    var gcQueryServiceInfo = eventObject.m_eventData as GCQueryServiceInfo;
                    var msg = "Service Info : \n";
                    msg += gcQueryServiceInfo.serviceInfo;
                    DebugGUI.getSingleton().LastResult = msg;
                }
                break;
        }
    }

    /// <summary>
    /// Clears every flag, including the ButtonTypeAll slot. Unlike GC_SHOW_BUTTON it dispatches no
    /// end-turn button event.
    /// </summary>
    public void disableAllButton()
    {
        foreach (ButtonType type in Enum.GetValues(typeof(ButtonType)))
        {
            IsShowButton[(int)type] = false;
        }
    }

    /// <summary>
    /// Searches only the hand of the local seat and returns null when no card has that transfer id.
    /// </summary>
    public Card getSelfCardHandIn(int transforId)
    {
        return Game.PlayerList[SelfSeatIndex].CardsInHand.Find(p => p.TransferId == transforId);
    }

    /// <summary>
    /// Like getSelfCardHandIn but for any position list of the local player. CanSelectCard uses it
    /// with the currently allowed position.
    /// </summary>
    public Card getSelfCard(CardPositionType cardPositionType, int transforId)
    {
        var player = getSelf();
        var cardsList = player.GetCardsList(cardPositionType);
        return cardsList.Find(p => p.TransferId == transforId);
    }

    /// <summary>
    /// Index lookup by seat, so the seat index must lie inside the current Game.PlayerList.
    /// </summary>
    public Player getSelf()
    {
        return Game.PlayerList[SelfSeatIndex];
    }

    /// <summary>
    /// Returns a bitmask of the card's own CanActionTypes bits that the local player's selection
    /// rules allow. For example, if the card can Attack and Battle but only Attack passes
    /// CardCanSelectedByAllow, only the Attack bit is returned. failReasons gets one entry per
    /// ActionType value, holding whatever reason the check gave.
    /// </summary>
    public int buildAvailableActionTypes(Card card, out Dictionary<ActionType, string> failReasons)
    {
        failReasons = new Dictionary<ActionType, string>();
        var availableAction = 0;
        foreach (ActionType actionType in Enum.GetValues(typeof(ActionType)))
        {
            string failReason;
            if (getSelf().CardCanSelectedByAllow(card.TransferId, actionType, out failReason))
            {
                availableAction = availableAction | (card.CanActionTypes & (int)actionType);
            }
            failReasons.Add(actionType, failReason);
        }
        return availableAction;
    }

    /// <summary>
    /// Discards the current Game, builds a new one for playerCount, and initialises it with the
    /// config id currently stored. The dealer count, deal-complete and cached-sync flags are
    /// cleared, and QuitGameAllow is left null until GC_QUIT_GAME_ALLOW arrives.
    /// </summary>
    public void InitGame(int playerCount)
    {
        if (Game != null)
        {
            m_game = null;
        }
        m_game = new Game();
        m_game.SetPlayerCount(playerCount);
        Game.Init(GameLogicBridge.Instance, -1, -1, GameConfigId, -1);
        m_cardDealerCount = 0;
        m_gameDealerComplete = false;
        m_isSyncCachedMessage = false;
        Game.QuitGameAllow = null;
    }

    /// <summary>
    /// Returns 0 when the card cannot be selected, with a localisation key for the reason under
    /// ActionType.NotGiven. It returns 1 for an own card selectable to attack, 2 for an own card in
    /// battle mode or with any other allowed action, and 3 for an opponent's captured card.
    /// actionTypes carries the allowed bitmask for own cards.
    /// </summary>
    public int CanSelectCard(int selectCardTransforId, out int actionTypes, out Dictionary<ActionType, string> failReasons)
    {
        actionTypes = 0;
        failReasons = new Dictionary<ActionType, string>();
        failReasons.Add(ActionType.NotGiven, null);
        if (getSelf().TrustAiRunning)
        {
            failReasons[ActionType.NotGiven] = "SelectCardFailReasonCanNotSelectCardWhenTrust";
            return 0;
        }

        // The owner decides the branch: own cards follow the allow rules set by
        // GC_ALLOW_ACTIONS_FOR_SELECT_CARDS, and anything else is accepted only while captures of
        // opponents may be picked.
        Player owner = Game.findCardInWhichPlayer(selectCardTransforId);
        if (getSelf() == owner)
        {
            //自己牌库中的牌，根据操作类型固定可挑选的牌
            if (!getSelf().AllowSelectCards)
            {
                failReasons[ActionType.NotGiven] = "SelectCardFailReasonNotAllowSelectCards";
                return 0;
            }

            // The card must lie in the position the server currently allows, not just anywhere the
            // local player owns it.
            var selectCard = getSelfCard(getSelf().AllowCardPositionType, selectCardTransforId);
            if (selectCard == null)
            {
                failReasons[ActionType.NotGiven] = "SelectCardFailReasonCanSelectCardBelongOthers";
                return 0;
            }

            // This replaces failReasons with the per-action dictionary built by
            // buildAvailableActionTypes.
            actionTypes = buildAvailableActionTypes(selectCard, out failReasons);
            // In attack mode the card must itself be able to attack and at least one action must
            // be allowed. Otherwise the code falls through to the generic failure at the end.
            if (getSelf().AllowSelectCardsActionTypes == (int)ActionType.Attack)
            {
                if (selectCard != null && (selectCard.CanActionTypes & (int)ActionType.Attack) != 0 && actionTypes != 0)
                {
                    return 1;
                }
            }
            else if (getSelf().AllowSelectCardsActionTypes == (int)ActionType.Battle)    //战略
            {
                // In battle mode any card in the allowed position is accepted, whatever the action
                // mask.
                return 2;
            }
            else
            {
                //大部分情况下，只要没有达到最大生命，任意一种行为就可以
                if (actionTypes != 0 && !selectCard.Done)
                {
                    return 2;
                }
            }
        }
        else if (getSelf().AllowSelectOpponentCaptures)
        {
            //特定情况下，可以选择对手的战胜牌
            Card card = new Card();
            // A temporary Card carrying only the transfer id is used to look the card up among
            // Capture positions. A card outside any capture list fails with its own reason.
            card.SetTransferId(selectCardTransforId);
            owner = Game.findCardInWhichPlayer(CardPositionType.Capture, card);
            if (owner == null)
            {
                failReasons[ActionType.NotGiven] = "SelectCardFailReasonMustSelectCapture";
                return 0;
            }
            return 3;
        }

        // Reached by own cards that match no mode rule, and by opponent cards while capture
        // selection is off.
        failReasons[ActionType.NotGiven] = "SelectCardFailReasonUnknown";
        return 0;
    }

    /// <summary>
    /// Advances each running countdown that still has time left. The RemainTime &gt; 0 check before
    /// Update means the timeout branch runs once per countdown, on the frame it crosses zero. For
    /// the local seat it ends the turn, hides buttons, posts CGTimeOut with the timer's play
    /// counter, and switches the local player to auto-play.
    /// </summary>
    public void update(float deltaTime)
    {
        if (Game != null)
        {
            foreach (var player in Game.PlayerList)
            {
                if (player != null && player.CountdownTimer != null && player.CountdownTimer.IsRunning && player.CountdownTimer.RemainTime > 0)
                {
                    player.CountdownTimer.Update(deltaTime);
                    if (player.CountdownTimer.RemainTime <= 0)
                    {
                        if (player.SeatIndex == getSelf().SeatIndex)
                        {
                            LogUtil.debug("TimeOut & EndTurn from client. ");
                            SocketClient.DispatchEvent((int)EventId.LC_END_TURN, null, SocketClient.SpecificEventSystem);
                            disableAllButton();
                            CGTimeOut cGTimeOut = new CGTimeOut();
                            cGTimeOut.seatIndex = player.SeatIndex;
                            cGTimeOut.playCounter = player.CountdownTimer.PlayCounter;
                            SocketClient.PostMessage(NetChannel.Game, cGTimeOut);
                            // GC_SYNC_COUNTDOWN_TIME turns this auto-play flag off again when the
                            // server restarts the local countdown.
                            Game.PlayerList[SelfSeatIndex].SetTrustAiRunning(true);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Compares the local seat with Game.CurPlayerIndex, which GC_CUR_PLAYER updates.
    /// </summary>
    public bool IsMyTurn()
    {
        return getSelf().SeatIndex == Game.CurPlayerIndex;
    }

    /// <summary>
    /// Only sends the request. The game keeps running until the server answers, for example with
    /// WC_GAME_END.
    /// </summary>
    public void SendRequestQuitGame()
    {
        CGRequestQuitGame cGRequestQuitGame = new CGRequestQuitGame();
        SocketClient.PostMessage(NetChannel.Game, cGRequestQuitGame);
    }

    /// <summary>
    /// Sends the given seat index and quick-chat choice index unchanged on the game channel.
    /// </summary>
    public void SendQuickChat(int seatIndex,int selectIndex)
    {
        CGQuickChat sendMsg = new CGQuickChat();
        sendMsg.seatIndex = seatIndex;
        sendMsg.selectIndex = selectIndex;
        SocketClient.PostMessage(NetChannel.Game, sendMsg);
    }
}

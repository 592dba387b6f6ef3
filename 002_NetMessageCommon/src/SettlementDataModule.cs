/*
 * Holds the server's end-of-match result and walks a fixed sequence of settlement screens over it,
 * opening at most one screen per call. WC_GAME_END stores the result message. WC_ARENA_INFO then
 * picks, from its list, the arena entry whose game config id matches that result. Reset must run
 * first: it puts the walk at Start and raises the in-settlement flag. Each later parameterless
 * ShowNext advances through the SettlementStatus values, skipping screens that have nothing to
 * show, until one opens; reaching End switches to the hall state and clears the flag.
 */
using UnityEngine;
using GameLogic;
using LocalModels.Bean;
using NetMessageCommon;
using System;

public class SettlementDataModule:DataModule
{
    /// <summary>
    /// Replaced on each WC_GAME_END. The screen checks in ShowNext dereference it, so a result must
    /// have arrived before the walk starts.
    /// </summary>
    private WCGameEnd m_msgGameEnd;
    private ArenaInfo m_arenaInfo;
    /// <summary>
    /// Always names the last screen that was opened or skipped, never one still to come.
    /// </summary>
    private SettlementStatus m_curSettlementStatus;
    /// <summary>
    /// True from Reset until the walk stores End.
    /// </summary>
    private bool m_inSettlement;

    public bool IsMarqueeRunning;
    /// <summary>
    /// -1 selects the live client. Any other value picks a load-test unit by that id, which the
    /// three private properties below read from instead.
    /// </summary>
    private int m_loadTestUnitId = -1;

    #region Propertys
    private SocketClient SocketClient
    {
        get
        {
            if (this.LoadTestUnitId == -1)
            {
                return GameUtil.GetSocketClient();
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(this.LoadTestUnitId).SocketClient;
            }
        }
    }

    private AccountDataModule AccountDataModule
    {
        get
        {
            if (this.LoadTestUnitId == -1)
            {
                return GameUtil.getAccountDataModule();
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(this.LoadTestUnitId).GetAccountDataModule();
            }
        }
    }

    private GameDataModule GameDataModule
    {
        get
        {
            if (this.LoadTestUnitId == -1)
            {
                return GameUtil.getGameDataModule();
            }
            else
            {
                return LoadTestUtil.GetLoadTestUnit(this.LoadTestUnitId).GetGameDataModule();
            }
        }
    }

    public int LoadTestUnitId
    {
        get { return m_loadTestUnitId; }
        set { m_loadTestUnitId = value; }
    }

    public WCGameEnd MsgGameEnd
    {
        get { return m_msgGameEnd; }
    }

    public ArenaInfo ArenaInfo
    {
        get
        {
            return m_arenaInfo;
        }
    }

    public SettlementStatus CurSettlementStatus
    {
        get
        {
            return m_curSettlementStatus;
        }
    }
    public bool InSettlement
    {
        get
        {
            return m_inSettlement;
        }
    }
    #endregion

    public override string OnGetModuleName()
    {
        return DataModuleName.SettlementDataModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent(NetEventPublicDefineNew.WC_GAME_END, this);
        eventSystem.subscribeEvent(NetEventPublicDefineNew.WC_ARENA_INFO, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case NetEventPublicDefineNew.WC_GAME_END:
                m_msgGameEnd = eventObject.m_eventData as WCGameEnd;
                break;
            case NetEventPublicDefineNew.WC_ARENA_INFO:
                WCArenaInfo msg = eventObject.m_eventData as WCArenaInfo;
                // Matching is keyed on the held result's game config id, so an arena info that
                // arrives before any result is ignored. Find leaves null when no entry matches.
                if (MsgGameEnd != null)
                {
                    m_arenaInfo = msg.arenaInfo.Find((p) => { return p.GameConfigId == MsgGameEnd.gameConfigId; });
                }
                break;
            default:
                break;
        }
    }

    public void Reset()
    {
        m_curSettlementStatus = SettlementStatus.Start;
        m_inSettlement = true;
    }

    public void ShowNext()
    {
        // The last value by numeric order, because Enum.GetValues returns values sorted by value;
        // it bounds the loop below.
        Array values = System.Enum.GetValues(typeof(SettlementStatus));
        SettlementStatus endStatus = (SettlementStatus)values.GetValue((int)System.Enum.GetValues(typeof(SettlementStatus)).Length-1);
        // Each pass asks for the screen after value i and stores it whether or not it opened, so a
        // skipped screen lets the loop go on. For example, with consecutive values and a game type
        // of UNION_RESCUE_2, reaching SettlePanelViewModule stores it and returns false, and the
        // next pass asks for the screen after it.
        for (int i = (int)this.CurSettlementStatus; i <= (int)endStatus; i++)
        {
            SettlementStatus settlementStatus = (SettlementStatus)i;
            SettlementStatus nextSettlementStatus;
            if (ShowNext(settlementStatus, out nextSettlementStatus))
            {
                m_curSettlementStatus = nextSettlementStatus;
                if (this.CurSettlementStatus == SettlementStatus.End)
                {
                    m_inSettlement = false;
                }
                break;
            }
            else
            {
                m_curSettlementStatus = nextSettlementStatus;
                if (this.CurSettlementStatus == SettlementStatus.End)
                {
                    m_inSettlement = false;
                }
            }
        }
    }

    /// <summary>
    /// Returns true when the screen for the status after the given one was opened, or when End was
    /// reached. False means that screen had nothing to show and the caller should move on.
    /// </summary>
    public bool ShowNext(SettlementStatus settlementStatus, out SettlementStatus nextSettlementStatus)
    {
        nextSettlementStatus = GetNext(settlementStatus);


        if (nextSettlementStatus == SettlementStatus.ReportPanelViewModule)
        {
            // The report panel opens unconditionally, so one call never walks past it.
            Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ReportPanelViewModule);
            return true;
        }
        else if (nextSettlementStatus == SettlementStatus.StreakWinReportPanelViewModule)
        {
              
            // The win-streak screen opens only when the result carries win-streak reward items.
            if(MsgGameEnd.gameTypeWinStreakRewardDropItemInfos.Count > 0)
            {
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.StreakWinReportPanelViewModule);
                return true;
            }
        }
        else if(nextSettlementStatus == SettlementStatus.GuessRewardsPanelViewModule)
        {
            if (MsgGameEnd.dropItemInfos.Count > 0)
            {
                // The drop items are handed to the panel before openView.
                Singleton<ViewModuleManager>.getSingleton().getViewModule<GuessRewardsPanelViewModule>(ViewModuleName.GuessRewardsPanelViewModule).SetItemInfos(MsgGameEnd.dropItemInfos);
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GuessRewardsPanelViewModule);
                return true;
            }
        }
        else if(nextSettlementStatus == SettlementStatus.SettlePanelViewModule)
        {
            if(this.GameDataModule.GameType != GameType.UNION_RESCUE_2)
            {
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.SettlePanelViewModule);
                return true;
            }
        }
        else if (nextSettlementStatus == SettlementStatus.ArenaReporPanelViewModule)
        {
            GameConfig_GameConfig gameConfigTemplate = GameUtil.GetGameConfigTemplate(MsgGameEnd.gameConfigId);
            //只有在竞技赛下才有排名
            if (gameConfigTemplate.CompetitionType == (int)CompetitionType.Arena)
            {
                // The hall state is activated before the ranking panel opens. The arena info taken
                // from the hall data module replaces any value held from WC_ARENA_INFO.
                Singleton<FiveGameApp>.getSingleton().StateManager.ActiveState(StateName.InHallState);
                //获取段位分数变化
                m_arenaInfo = GameUtil.getHallDataModule().FindArenaInfoByGameConfigId(gameConfigTemplate.Id);
                Singleton<ViewModuleManager>.getSingleton().getViewModule<ArenaReporPanelViewModule>(ViewModuleName.ArenaReporPanelViewModule).SetArenaInfo(ArenaInfo);
                Singleton<ViewModuleManager>.getSingleton().getViewModule<ArenaReporPanelViewModule>(ViewModuleName.ArenaReporPanelViewModule).SetGCGameEnd(MsgGameEnd);
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.ArenaReporPanelViewModule);
                return true;
            }
        }
        else if (nextSettlementStatus == SettlementStatus.End)
        {
            // Read before the hall state is activated, so the marquee's open state during the
            // match decides whether it is opened again after the switch.
            IsMarqueeRunning = Singleton<ViewModuleManager>.getSingleton().isOpened(ViewModuleName.MarqueeViewModule) ? true : false;
            Singleton<FiveGameApp>.getSingleton().StateManager.ActiveState(StateName.InHallState);
            if (IsMarqueeRunning)
            {
                Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.MarqueeViewModule);
            }
            return true;
        }
        return false;
    }

    private SettlementStatus GetNext(SettlementStatus curSettlementStatus)
    {
        // Returns the value after the given one in Enum.GetValues order. The last value, or one
        // that is not in the enum, yields End.
        bool bFind = false;

        foreach (SettlementStatus settlementStatus in Enum.GetValues(typeof(SettlementStatus)))
        {
            if (bFind)
            {
                return settlementStatus;
            }

            if (settlementStatus == curSettlementStatus)
            {
                bFind = true;
            }
        }

        return SettlementStatus.End;
    }
}

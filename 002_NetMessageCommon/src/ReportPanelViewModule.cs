/*
 * Shows the end-of-game report panel. A ShowReportPanel event stores the game-end message, indexes
 * its bonus entries by key and clears the current table and seat indexes. It then either returns
 * to the hall or resets the settlement data module and calls ShowNext on it. A CompetitionResult
 * event stores the result and sets a flag that changes where the close button leads. On open the
 * view plays a result sound and rebuilds its card panels: for a draw it shows two other players'
 * hands, otherwise the winner's king, three hand cards, two capture cards and a fan total.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using LocalModels;
using LocalModels.Bean;
using UnityEngine;
using UnityEngine.UI;

public class ReportPanelViewModule : ViewModule
{
    /// <summary>
    /// Last game-end message received. OnRefresh returns early while it is null, but
    /// playReportMusic reads it directly, so ShowReportPanel must be handled before the view opens.
    /// </summary>
    private NetMessageCommon.WCGameEnd m_msgGameEnd;

    /// <summary>
    /// Child objects of the instantiated prefab, keyed by name. Filled in OnCreate and set to null
    /// in OnClose, and OnRefresh looks up the draw and win groups through it.
    /// </summary>
    private Dictionary<string, GameObject> allGameObjects;

    private GameObject m_objCardInHandGroup;
    private GameObject m_objCardCaptureGroup;
    private GameObject m_objCardKingGroup;

    private GameObject m_win_Title;
    private GameObject m_fail_Title;

    private GameObject m_WinEffect;

    private GameObject m_fanName;
    private GameObject m_CaptureFanName;
    private GameObject m_fan;

    private Text m_textWinner;
    /// <summary>
    /// Set by the CompetitionResult event and cleared in OnClose. While true, onButtonClose routes
    /// by competitionResult instead of by game type.
    /// </summary>
    private bool isEndFromCompetitionGame = false;
    private NetMessageCommon.GCCompetitionResult competitionResult;

    private List<ViewModules.ViewCommon.CardInHandPanel> m_cardItemInHandList = new List<ViewModules.ViewCommon.CardInHandPanel>();
    List<GameLogic.Card> m_InHandList = new List<GameLogic.Card>();
    List<GameLogic.Card> m_InCaptureList = new List<GameLogic.Card>();
    /// <summary>
    /// Output lists for CalculateWinCardCompose. OnRefresh reads only the first king and the first
    /// three sorted hand cards.
    /// </summary>
    List<GameLogic.Card> m_SortKings = new List<GameLogic.Card>();
    List<GameLogic.Card> m_SortInHandCards = new List<GameLogic.Card>();
    private List<ViewModules.ViewCommon.CardInHandPanel> m_cardItemKingList = new List<ViewModules.ViewCommon.CardInHandPanel>();
    private LocalModels.Bean.GameConfig_GameConfig m_gameConfigInfo;

    private List<ViewModules.ViewCommon.CardInCapturePanel> m_cardItemCaptureList = new List<ViewModules.ViewCommon.CardInCapturePanel>();

    /// <summary>
    /// Bonus entries from the last game-end message, keyed by attribute. It is rebuilt on every
    /// ShowReportPanel, and Dictionary.Add throws if the message repeats a key.
    /// </summary>
    private Dictionary<NetMessageCommon.PlayerAttributeKey, NetMessageCommon.PlayerAttributeKeyValue> dicBounds = new Dictionary<NetMessageCommon.PlayerAttributeKey, NetMessageCommon.PlayerAttributeKeyValue>();

    public ReportPanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.ReportPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        eventSystem.subscribeEvent((int)EventId.ShowReportPanel, this);
        eventSystem.subscribeEvent((int)EventId.CompetitionResult, this);
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
        switch (eventObject.m_eventId)
        {
            case (int)EventId.ShowReportPanel:
                {
                    // The "as" cast yields null for any other payload type, and the loop below
                    // then dereferences it, so the event data must be a WCGameEnd.
                    m_msgGameEnd = eventObject.m_eventData as NetMessageCommon.WCGameEnd;
                    dicBounds.Clear();
                    foreach (NetMessageCommon.PlayerAttributeKeyValue tmp in m_msgGameEnd.bounds)
                    {
                        dicBounds.Add(tmp.key, tmp);
                    }
                    Singleton<ViewModuleManager>.getSingleton().closeView(ViewModuleName.GuideClickPreventViewModule, false);

                    // Both indexes are reset to -1 before RefreshRoomList is dispatched, so the
                    // room list is rebuilt with the player no longer seated.
                    GameUtil.getAccountDataModule().CurTableIndex = -1;
                    GameUtil.getAccountDataModule().CurSeatIndex = -1;
                    GameUtil.DispatchEvent((int)EventId.RefreshRoomList, null);
                    m_gameConfigInfo = GameUtil.GetGameConfigTemplate(m_msgGameEnd.gameConfigId);
                    // With showReport false, GameSettleEnd is sent with false and the hall state
                    // is activated without showing this report. Otherwise the settlement module is
                    // reset first and then ShowNext is called.
                    if (m_msgGameEnd.showReport == false)
                    {
                        GameUtil.DispatchEvent((int)EventId.GameSettleEnd, false);
                        Singleton<FiveGameApp>.getSingleton().StateManager.ActiveState(StateName.InHallState);
                        break;
                    }
                    else
                    {
                        Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>
                            (DataModuleName.SettlementDataModule).Reset();
                        Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>
                            (DataModuleName.SettlementDataModule).ShowNext();
                    }
                    break;
                }
            case (int)EventId.CompetitionResult:
                {
                    // Only stored here; the value is read later when the close button is pressed.
                    isEndFromCompetitionGame = true;
                    var msgResult = eventObject.m_eventData as NetMessageCommon.GCCompetitionResult;
                    competitionResult = msgResult;
                    break;
                }
        }
    }

    public override GameObject OnCreate()
    {
        // Every name looked up below must exist in the prefab, because an indexer miss on the
        // dictionary throws KeyNotFoundException.
        UnityEngine.Object uiObject = ResourcesManager.Load("UI/ReportPanel", typeof(GameObject), false);
        GameObject rootObject = (GameObject)GameObject.Instantiate(uiObject);
        allGameObjects = ViewTools.collectAllGameObjects(rootObject);

        m_objCardInHandGroup = allGameObjects["PG_HandCardGroup"];
        m_objCardCaptureGroup = allGameObjects["PG_CaptureCardGroup"];
        m_objCardKingGroup = allGameObjects["PG_KingCardGroup"];
        m_textWinner = allGameObjects["PG_WinnerText"].GetComponent<Text>();

        m_win_Title = allGameObjects["PG_win_title"];
        m_fail_Title = allGameObjects["PG_fail_title"];

        m_WinEffect = allGameObjects["PG_WinUIEffect"];
        m_fan = allGameObjects["PG_fan"];
        m_fanName = allGameObjects["PG_fanName"];
        m_CaptureFanName = allGameObjects["PG_CaptureFanName"];

        ViewTools.subscribeButtonEvent(allGameObjects["PG_CloseButton"], onButtonClose, true);

        return rootObject;
    }

    public override void OnOpen()
    {
        // Background music is stopped first so the win, lose or draw sound plays alone. The panel
        // content is built afterwards.
        Singleton<AudioEffectManager>.getSingleton().StopBackgroundMusic();
        playReportMusic();
        Refresh();
    }

    public override void OnClose()
    {
        // The competition flag is cleared on close, so a CompetitionResult that arrives before
        // the next report opens still counts.
        isEndFromCompetitionGame = false;
        // Only these references are nulled; the title, fan and effect objects keep their
        // references.
        allGameObjects = null;
        m_objCardInHandGroup = null;
        m_objCardCaptureGroup = null;
        m_textWinner = null;
    }

    void playReportMusic()
    {
        // A draw returns before the self lookup, so the win effect is activated only when the
        // winner's seat equals the local player's seat.
        if (m_msgGameEnd.winnerSeatIndex == -1)   //和局
        {
            GameUtil.PlaySound("A15_pingju", false);
            return;
        }

        GameLogic.Player me = GameUtil.getGameDataModule().getSelf();
        if (m_msgGameEnd.winnerSeatIndex == me.SeatIndex)
        {
            GameUtil.PlaySound("A09_shengli", false);
            m_WinEffect.SetActive(true);
        }
        else
        {
            GameUtil.PlaySound("A10_shibai", false);
        }
    }

    public override void OnRefresh()
    {
        // Panels from the previous refresh are destroyed before the null check, so a refresh with
        // no message still leaves the groups empty.
        ClearAll();

        if (m_msgGameEnd == null)
            return;

        if (m_msgGameEnd.gameResultInfo.winFans.Count > 0)//显示番数
        {
            // The multiplier text is shown only when the message carries drop items. The fan name
            // is activated here but may be hidden again below if no ordinary fan qualifies.
            if (m_msgGameEnd.dropItemInfos.Count > 0)
            {
                m_fan.SetActive(true);
                m_fanName.SetActive(true);
            }
            else
            {
                m_fan.SetActive(false);
            }
            int nummax = 0;
            int fanIndex = -1;
            // Each pass sets or hides the capture label, so it reflects only the last entry. For
            // example, keys [20101, 30001] leave it hidden.
            for (int i = 0; i < m_msgGameEnd.gameResultInfo.winFans.Count; i++)
            {
                int fanId = m_msgGameEnd.gameResultInfo.winFans[i].key;
                if (fanId.Equals(20101))//显示一王在吃无王在吃
                {
                    m_CaptureFanName.SetActive(true);
                    m_CaptureFanName.GetComponent<Text>().text = GameUtil.GetLocalString("OneKingInCapture");
                }
                else if (fanId.Equals(20102))
                {
                    m_CaptureFanName.SetActive(true);
                    m_CaptureFanName.GetComponent<Text>().text = GameUtil.GetLocalString("TwoKingsInCapture");
                }
                else
                    m_CaptureFanName.SetActive(false);

                // Chooses the entry with the strictly largest value, skipping 20101 and 20102.
                // Ties keep the earliest, so values [3, 5, 5] select index 1. Values of zero or
                // less are never chosen, which leaves fanIndex at -1.
                if (m_msgGameEnd.gameResultInfo.winFans[i].value > nummax
                    && m_msgGameEnd.gameResultInfo.winFans[i].key != 20101
                    && m_msgGameEnd.gameResultInfo.winFans[i].key != 20102)
                {
                    nummax = m_msgGameEnd.gameResultInfo.winFans[i].value;
                    fanIndex = i;
                }
            }

            if (fanIndex == -1)
            {
                m_fanName.SetActive(false);
            }
            else
            {
                Fan_Fan fanInfo;
                // The displayed name comes from the local fan table, looked up by the chosen
                // entry's key.
                fanInfo = LocalModelManager.Instance.GetFan_FanModelInstance().GetElementById(m_msgGameEnd.gameResultInfo.winFans[fanIndex].key);
                m_fanName.GetComponent<Text>().text = fanInfo.Name;
            }
            // The total sums every entry, including 20101 and 20102. For example, values 2 and 3
            // display "X 5".
            int total = 0;
            foreach (NetMessageCommon.IntIntKeyValue tmp in m_msgGameEnd.gameResultInfo.winFans)
            {
                total += tmp.value;
            }
            m_fan.GetComponent<Text>().text = "X " + total.ToString();
        }
        else
        {
            m_fan.SetActive(false);
            m_fanName.SetActive(false);
            m_CaptureFanName.SetActive(false);
        }

        if (m_msgGameEnd.winnerSeatIndex == -1)	//和局
        {
            allGameObjects["PG_Draw_Group"].SetActive(true);
            allGameObjects["PG_Win_Group"].SetActive(false);
            if (m_gameConfigInfo != null)
            {
                // The second other player's title is hidden for a two-player config. With no
                // config found, its visibility is left as the prefab or last refresh set it.
                if (m_gameConfigInfo.PlayerCount == 2)
                {
                    allGameObjects["PG_OtherPlayer2_Title"].SetActive(false);
                }
                else
                {
                    allGameObjects["PG_OtherPlayer2_Title"].SetActive(true);
                }
            }

            // Both lists are converted from the message before any panel is built. An empty list
            // simply yields no panels for that player.
            List<GameLogic.Card> otherPlayer1Cards = new List<GameLogic.Card>();
            for (int i = 0; i < m_msgGameEnd.otherPlayer1HandCards.Count; i++) //取得牌的信息
            {
                GameLogic.Card card = Game.ConvertCommonCardInfo2Card(m_msgGameEnd.otherPlayer1HandCards[i]);
                otherPlayer1Cards.Add(card);
            }

            List<GameLogic.Card> otherPlayer2Cards = new List<GameLogic.Card>();
            for (int i = 0; i < m_msgGameEnd.otherPlayer2HandCards.Count; i++) //取得牌的信息
            {
                GameLogic.Card card = Game.ConvertCommonCardInfo2Card(m_msgGameEnd.otherPlayer2HandCards[i]);
                otherPlayer2Cards.Add(card);
            }

            //显示手牌
            for (int i = 0; i < otherPlayer1Cards.Count; i++)
            {
                // Panel indexes restart at 0 in each group. Both groups add to
                // m_cardItemInHandList so that ClearAll destroys them all.
                GameLogic.Card data = otherPlayer1Cards[i];

                var item = new ViewModules.ViewCommon.CardInHandPanel();
                var itemPrefab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject), false);
                item.Create(allGameObjects["PG_OtherPlayer1_CardGroup"], itemPrefab, i, onCardItemInHandClicked, data);
                item.SetData(data);
                m_cardItemInHandList.Add(item);
            }
            for (int i = 0; i < otherPlayer2Cards.Count; i++)
            {
                GameLogic.Card data = otherPlayer2Cards[i];

                var item = new ViewModules.ViewCommon.CardInHandPanel();
                var itemPrefab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject), false);
                item.Create(allGameObjects["PG_OtherPlayer2_CardGroup"], itemPrefab, i, onCardItemInHandClicked, data);
                item.SetData(data);
                m_cardItemInHandList.Add(item);
            }

            // PlayerList is indexed by seat index. The second title text is set even when the
            // title was hidden above for two players.
            var name1 = GameUtil.getGameDataModule().Game.PlayerList[m_msgGameEnd.otherPlayer1SeatIndex].NickName;
            allGameObjects["PG_OtherPlayer1_Title"].GetComponent<Text>().text = name1 + "的手牌";
            var name2 = GameUtil.getGameDataModule().Game.PlayerList[m_msgGameEnd.otherPlayer2SeatIndex].NickName;
            allGameObjects["PG_OtherPlayer2_Title"].GetComponent<Text>().text = name2 + "的手牌";
            m_win_Title.SetActive(false);
            m_fail_Title.SetActive(false);
            allGameObjects["PG_draw_title"].SetActive(true);
        }
        else
        {
            allGameObjects["PG_Draw_Group"].SetActive(false);
            allGameObjects["PG_Win_Group"].SetActive(true);
            
            // The cards are appended to member lists, which ClearAll empties at the start of each
            // refresh.
            for (int i = 0; i < m_msgGameEnd.winCardInHandList.Count; i++) //取得牌的信息
            {
                GameLogic.Card card = Game.ConvertCommonCardInfo2Card(m_msgGameEnd.winCardInHandList[i]);
                m_InHandList.Add(card);
            }

            for (int i = 0; i < m_msgGameEnd.winCardCaptureList.Count; i++) //取得牌的信息
            {
                GameLogic.Card card = Game.ConvertCommonCardInfo2Card(m_msgGameEnd.winCardCaptureList[i]);
                m_InCaptureList.Add(card);
            }


            // The code below reads the first king, three sorted hand cards and two capture cards.
            // Any shorter list throws ArgumentOutOfRangeException.
            GameLogic.GameLogicUtil.CalculateWinCardCompose(m_InCaptureList, m_InHandList, m_SortKings, m_SortInHandCards);

            // The prefab is loaded once and reused for the king panel and all three hand-card
            // panels.
            var itemPrefab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject), false);

            var item = new ViewModules.ViewCommon.CardInHandPanel();
            item.Create(m_objCardKingGroup, itemPrefab, 0, onCardItemInHandClicked, m_SortKings[0]);
            item.SetData(m_SortKings[0]);
            m_cardItemKingList.Add(item);

            for (int i = 0; i < 3; i++)
            {
                GameLogic.Card data = m_SortInHandCards[i];

                item = new ViewModules.ViewCommon.CardInHandPanel();
                item.Create(m_objCardInHandGroup, itemPrefab, i, onCardItemInHandClicked, data);
                item.SetData(data);
                m_cardItemInHandList.Add(item);
            }

            itemPrefab = ResourcesManager.Load("UI/Component/CardInCapturePanel", typeof(GameObject), false);
            for (int i = 0; i < 2; i++)
            {
                GameLogic.Card data = m_InCaptureList[i];

                var item1 = new ViewModules.ViewCommon.CardInCapturePanel();
                item1.Create(m_objCardCaptureGroup, itemPrefab, i, onCardItemCaptureClicked, data);
                item1.SetData(data);
                m_cardItemCaptureList.Add(item1);
            }

            GameLogic.Player self = GameUtil.getGameDataModule().getSelf();
            // If the local player won, the win title is shown. Otherwise the winner's nickname is
            // shown with the fail title, and the multiplier text is hidden.
            if (m_msgGameEnd.winnerSeatIndex == self.SeatIndex)
            {
                m_textWinner.text = "你的获胜牌型";
                m_win_Title.SetActive(true);
                m_fail_Title.SetActive(false);
                allGameObjects["PG_draw_title"].SetActive(false);
            }
            else
            {
                string winnerName = GameUtil.getGameDataModule().Game.PlayerList[m_msgGameEnd.winnerSeatIndex].NickName;
                m_textWinner.text = winnerName + "的获胜牌型";
                m_win_Title.SetActive(false);
                m_fail_Title.SetActive(true);
                allGameObjects["PG_draw_title"].SetActive(false);
                m_fan.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Competition games open the competition report when the player is weeded out or no round
    /// follows, and dispatch CompetitionNextRound otherwise. Nothing happens if no result was
    /// stored. Player-versus-player games open the award guide when FirstDailyGameWin is positive
    /// and return to the hall otherwise. Other game types ask the settlement module for its next
    /// item.
    /// </summary>
    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        if (isEndFromCompetitionGame)
        {
            if (competitionResult != null)
            {
                if (competitionResult.isWeedOut)
                {
                    Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.CompetitionReportPanelViewModule);
                }
                else if (competitionResult.hasNextRound)
                {
                    GameUtil.DispatchEvent((int)EventId.CompetitionNextRound, null);
                }
                else
                {
                    Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.CompetitionReportPanelViewModule);
                }
            }
        }
        else
        {
            if (GameUtil.getGameDataModule().GameType == NetMessageCommon.GameType.PlayerPlayer)
            {
                if (dicBounds.ContainsKey(NetMessageCommon.PlayerAttributeKey.FirstDailyGameWin) && dicBounds[NetMessageCommon.PlayerAttributeKey.FirstDailyGameWin].value > 0)
                {
                    Singleton<ViewModuleManager>.getSingleton().openView(ViewModuleName.GuideAwardViewModule);
                    return;
                }
                Singleton<FiveGameApp>.getSingleton().StateManager.ActiveState(StateName.InHallState);
            }
            else
                Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>
                            (DataModuleName.SettlementDataModule).ShowNext();
        }
    }

    /// <summary>
    /// Destroys every panel wrapper created by the last refresh and empties the source card lists,
    /// so the next OnRefresh starts from empty collections.
    /// </summary>
    public override void ClearAll()
    {
        m_InHandList.Clear();
        m_InCaptureList.Clear();
        foreach (ViewModules.ViewCommon.CardInHandPanel item in m_cardItemKingList)
        {
            item.Destory();
        }
        m_cardItemKingList.Clear();
        foreach (ViewModules.ViewCommon.CardInHandPanel item in m_cardItemInHandList)
        {
            item.Destory();
        }
        m_cardItemInHandList.Clear();
        foreach (ViewModules.ViewCommon.CardInCapturePanel item in m_cardItemCaptureList)
        {
            item.Destory();
        }
        m_cardItemCaptureList.Clear();
    }

    /// <summary>
    /// Passed to each panel's Create as its click callback; it takes no action.
    /// </summary>
    public void onCardItemInHandClicked(int index, object data)
    {
    }

    public void onCardItemCaptureClicked(int index, object data)
    {
    }
}

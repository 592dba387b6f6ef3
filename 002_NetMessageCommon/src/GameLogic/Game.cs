/*
 * Holds the whole state of one card-game table on the server: the seated players in seat order,
 * the shared dealer and rubbish piles, a transfer-id-to-card map, per-status timing, and scratch
 * fields used during attacks and win checks. Callers call SetPlayerCount before Init, because Init
 * builds the timing arrays, enters GS_InitSitdown and creates one Player per seat. SetGameStatus
 * then moves the table between states, and every change records how long the outgoing state
 * lasted. Card lookups and counting helpers walk PlayerList and each player's position lists.
 * GetGCSyncAllGameInfo turns this state into one message for a single seat, with hidden cards sent
 * as template id -1.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using GameLogic.CallbackConfig;
using LocalModels.Bean;
using NetMessageCommon;
using GameLogic;
using Protocol;
using CardActionLib;
using LocalModels;

namespace GameLogic
{
	/// <summary>
	/// One table instance; seat index, PlayerList position and the order of play all come from the
	/// order Init adds players, and seat 0 also carries the shared Dealer and battlefield piles.
	/// </summary>
	public class Game
	{
	 
		private DateTime m_lastUpdateTime = DateTime.MinValue;
		private readonly int GAME_UPDATE_EXECUTE_MAX_COUNT = 3;
		private readonly double GAME_UPDATE_INTERVAL_TIME = 0.01f;
		
		
		/// <summary>
		/// Set only by InitGuid and written into every status-change and end-game log line, so call
		/// InitGuid before Init to get a meaningful id in those logs.
		/// </summary>
		private System.Guid m_guid;
		private int m_gameConfigId;
		
		public System.Guid Guid
		{
			get { return m_guid; }
		}
		public int InviteId{ get { return m_inviteId; } }
		private int m_roomId;
		/// <summary>
		/// Stays -1 until Init stores the caller's value.
		/// </summary>
		private int m_inviteId = -1;
		private int m_tableIndex;
		/// <summary>
		/// Default -1 makes the seat loop in Init run zero times, so SetPlayerCount must be called
		/// first or the table starts with no players.
		/// </summary>
		private int m_playerCount = -1;
		public int GameConfigId { get { return m_gameConfigId; } }//游戏的类型 下面储存了GameConfig_gameConfig的ID
		public int RoomId { get { return m_roomId; } }
		public int TableIndex { get { return m_tableIndex; } }
		public int PlayerCount { get { return m_playerCount; } }
		/// <summary>
		/// Defaults to Gold; GetGCSyncAllGameInfo sends it as the key of the total-betting entry,
		/// and SetPlayerAttributeKeyUseInGame replaces it.
		/// </summary>
		private NetMessageCommon.PlayerAttributeKey m_playerAttributeKeyUseInGame = NetMessageCommon.PlayerAttributeKey.Gold;

		public void SetPlayerCount(int playerCount)
		{
			m_playerCount = playerCount;
		}
		private bool m_guideOnOff;
		/// <summary>
		/// When true, GetGCSyncAllGameInfo blanks every dealer-pile template id to -1 on top of the
		/// per-card hiding.
		/// </summary>
		private bool m_isHideCardTemplateId;
		public NetMessageCommon.PlayerAttributeKey PlayerAttributeKeyUseInGame
		{
			get{ return m_playerAttributeKeyUseInGame;}
		}

		public bool GuideOnOff
		{
			get { return m_guideOnOff; }
			set { m_guideOnOff = value; }
		}
		public bool IsHideCardTemplateId
		{
			get { return m_isHideCardTemplateId; }
			set { m_isHideCardTemplateId = value; }
		}
		//金币修正因子
		private float m_costGoldFactor = 1.0f;
		//金币修正因子
		public float CostGoldFactor {get { return m_costGoldFactor; } }

		/// <summary>
		/// Seat i sits at index i because Init adds players in seat order; SetClientReady,
		/// SetOnline and GetGCSyncAllGameInfo rely on this and index the list by seat directly.
		/// </summary>
		private List<Player> m_playerList = new List<Player>();//有序的
		public List<Player> PlayerList { get { return m_playerList; } set { m_playerList = value; } }

		/// <summary>
		/// Filled by CheckAnyPlayerHasShiRenStrategyCardInHand; null when no player qualifies.
		/// </summary>
		private Player m_currentShiRenPlayer = null; //当前谁可以反时任
		public Player CurrentShiRenPlayer {
			get { return m_currentShiRenPlayer; }
		}
		private CardDealer m_cardDealer = new CardDealer();
		private List<Card> m_cardsRubbish = new List<Card>();
		/// <summary>
		/// Set from the front of the rubbish list by RecordLastRubbishCard and reset by
		/// ClearLastRubbishCard.
		/// </summary>
		private Card m_lastRubbishCard = null;
		public Card LastRubbishCard {
			get { return m_lastRubbishCard; }
		}

		private long m_totalBetting;
		public long TotalBetting {
			get { return m_totalBetting; }
		}
		private GameLogicBridge m_gameLogicInterface = null;
		public GameLogicBridge GameLogicInterface
		{
			get
			{
				return m_gameLogicInterface;
			}
		}
		public CardDealer CardDealer
		{
			get
			{
				return m_cardDealer;
			}
		}
		public List<Card> CardsRubbish
		{
			get
			{
				return m_cardsRubbish;
			}
		}
		/// <summary>
		/// Grows by one each time RefillCardDealer moves the rubbish pile back into the dealer;
		/// EndGame writes it to the log.
		/// </summary>
		private int m_refillCardDealerCount;
		public int RefillCardDealerCount
        {
            get
            {
				return m_refillCardDealerCount;
			}
            set
            {
				m_refillCardDealerCount = value;
			}
        }
		private int m_roundNumber = 1;//回合数
		public int RoundNumber
		{
			get { return m_roundNumber; }
			set { m_roundNumber = value; }
		}
		

		
		private int m_gameStartPlayerIndex;//游戏开始的玩家
		private int m_curPlayerIndex;//当前进行的玩家
		/// <summary>
		/// -1 until SetTargetPlayer stores a seat; GetGCSyncAllGameInfo sends it as is.
		/// </summary>
		private int m_curTargetPlayerIndex = -1;//当前的目标（框的目标Player）
		private Player m_playerA;
		private Player m_playerB;
		private Player m_playerC;
		private Player m_pauseByShiRenPlayer;//暂停原因是因为他
		private Player m_targetPlayer;//B/C 目标
		private Player m_fromPlayer;//目标--》我
		
		//界兵专用
		private List<Card> m_attackerCard = new List<Card>();
		private List<Card> m_opponentCard = new List<Card>();
		private List<Card> m_strategyCard = new List<Card>();
		private bool m_isAttackForJieBingBeiDongStrategy = false;
		private bool m_isAttackForJieBingZhuDongStrategy = false;
		private bool m_isOpponentJieBingBeiDongCancel = false;
		private bool m_isBeiJieBingFangNeedBuBing = false;

		public int GameStartPlayerIndex { get { return m_gameStartPlayerIndex; } set { m_gameStartPlayerIndex = value; } }
		public int CurPlayerIndex { get { return m_curPlayerIndex; } set { m_curPlayerIndex = value; } }
		public int CurTargetPlayerIndex { get { return m_curTargetPlayerIndex; } set { m_curTargetPlayerIndex = value; } }
		public Player PlayerA {get { return m_playerA; } set { m_playerA = value; }}
		public Player PlayerB { get { return m_playerB; } set { m_playerB = value; } }
		public Player PlayerC { get { return m_playerC; } set { m_playerC = value; } }
		public Player PauseByShiRenPlayer { get { return m_pauseByShiRenPlayer; } set { m_pauseByShiRenPlayer = value; } }
		public Player TargetPlayer { get { return m_targetPlayer; } set { m_targetPlayer = value; } }
		public Player FromPlayer { get { return m_fromPlayer; } set { m_fromPlayer = value; } }
		//界兵专用
		public bool IsAttackForJieBingBeiDongStrategy { get { return m_isAttackForJieBingBeiDongStrategy; } set { m_isAttackForJieBingBeiDongStrategy = value; } }
		public bool IsAttackForJieBingZhuDongStrategy { get { return m_isAttackForJieBingZhuDongStrategy; } set { m_isAttackForJieBingZhuDongStrategy = value; } }
		public bool IsOpponentJieBingBeiDongCancel { get { return m_isOpponentJieBingBeiDongCancel; } set { m_isOpponentJieBingBeiDongCancel = value; } }
		public bool IsBeiJieBingFangNeedBuBing { get { return m_isBeiJieBingFangNeedBuBing; } set { m_isBeiJieBingFangNeedBuBing = value; } }
		public List<Card> AttackerCard { get { return m_attackerCard; } set { m_attackerCard = value; } }
		public List<Card> OpponentCard { get { return m_opponentCard; } set { m_opponentCard = value; } }
		public List<Card> StrategyCard{ get { return m_strategyCard; } set { m_strategyCard = value; } }
		//判赢专用
		private Player m_winPlayer = null;//胜利的Player null为平局
		private Player m_curWinCheckPlayer = null;//原来的
		private Player m_WinCheckPlayer = null;//克隆循环判断
		
		public Player WinPlayer { get { return m_winPlayer; }set { m_winPlayer = value; }}
		public Player CurWinCheckPlayer { get { return m_curWinCheckPlayer; } set { m_curWinCheckPlayer = value; } }
		public List<Player> WinCheckPlayerList { get { return m_WinCheckPlayerList; } set { m_WinCheckPlayerList = value; } }
		//判赢专用
		public Player WinCheckPlayer { get { return m_WinCheckPlayer; } set { m_WinCheckPlayer = value; } }
		
		/// <summary>
		/// Replaced as a whole by setWantToCheckWinPlayers and setWantToCheckWinOnePlayer, and
		/// emptied by clearPlayerListForWinCheck.
		/// </summary>
		List<Player> m_WinCheckPlayerList = new List<Player>();

		/// <summary>
		/// Maps transfer ids back to Card objects, as DealerCardBy does through TransferId2Card.
		/// </summary>
		CardTransfer m_cardTransfer = new CardTransfer();

		public CardTransfer CardTransfer{get { return m_cardTransfer; }}
		
		private DateTime m_lastCounterDownTimerUpdateTime;

		private DateTime m_triggerLastUpdateTime;//触发的最后一次的时间
		
		private NetMessageCommon.GameStatus m_curGameStatus;//游戏当前的状态
		public NetMessageCommon.GameStatus CurGameStatus
		{
			get { return m_curGameStatus; }
		}

		/// <summary>
		/// Order matters: the outgoing status's used time is measured before m_curGameStatus is
		/// overwritten, and the new status's start time is set last. Example: a status entered at
		/// 10:00:00 and left at 10:00:05 stores 5 seconds under the old status. This needs the
		/// arrays built in Init; called earlier it would index a null array. Re-entering a status
		/// overwrites its used time rather than adding to it.
		/// </summary>
		public void SetGameStatus(NetMessageCommon.GameStatus gameStatus, string reason)
		{
			if (!ValidateTransmitGameStatus(CurGameStatus, gameStatus))
			{
				throw new Exception("GameStatus change invalid. " + CurGameStatus + "->" +  gameStatus);
			}
			
			var now = TimeUtil.NowDateTime();
			//统计当前状态一共执行了的时间----注意放到状态改变之前这个值描述的是GameStatus本身
			SetGameStatusUsedTime(CurGameStatus, now);
			LogUtilServer.All.Info("GameStatus change. "+CurGameStatus+"->" + gameStatus + " usedTime = " + GetGameStatusUsedTime(CurGameStatus) + " reason = " + reason + " guid = " + Guid.ToString());
			m_curGameStatus = gameStatus;

			//刷新获取下一个设置GameStatus的时间
			SetGameStatusStartTime(gameStatus, now);
		}
		/// <summary>
		/// Accepts every pair of statuses, so SetGameStatus never throws for the transitions shown
		/// here.
		/// </summary>
		public bool ValidateTransmitGameStatus(NetMessageCommon.GameStatus fromGameStatus, NetMessageCommon.GameStatus toGameStatus)
		{
			return true;
		}

		bool m_showReport = false;
		public bool ShowReport { get { return m_showReport; } }


		
		//游戏状态的时间限制 注意放置的位置
		double[] m_gameStatusTimeLimit;
		private double[] GameStatusTimeLimit
		{
			get { return m_gameStatusTimeLimit; }
		}
		/// <summary>
		/// Start time per status; Init sets GS_InitSitdown to now and all others to
		/// DateTime.MaxValue until SetGameStatus enters them.
		/// </summary>
		DateTime[] m_gameStatusStartTime;//GameStatus的数组[当前GameStatus的起始时间]
		private DateTime[] GameStatusStartTime
		{
			get { return m_gameStatusStartTime; }
		}
		private void SetGameStatusStartTime(NetMessageCommon.GameStatus gameStatus, DateTime dateTime)
		{
			GameStatusStartTime[(int)gameStatus] = dateTime;
		}
		public DateTime GetGameStatusStartTime(NetMessageCommon.GameStatus gameStatus)
		{
			return GameStatusStartTime[(int)gameStatus];
		}


		/// <summary>
		/// Elapsed seconds since the status's recorded start, compared strictly against its limit.
		/// Statuses limited to double.MaxValue never time out. A status whose limit Init left at 0
		/// counts as timed out once any positive time has passed.
		/// </summary>
		public bool IsGameStatusTimeOut(NetMessageCommon.GameStatus gameStatus, DateTime now)
		{
			//获取当前GameStatus的起始时间
			//maxTime当前GameStatus的起始时间加上GameStatus的限制时间
			double usedTimeInSecond = TimeUtil.TimeSpanInSecond( GetGameStatusStartTime(gameStatus), now);
			if (usedTimeInSecond > GameStatusTimeLimit[(int)gameStatus])
			{
				return true;
			}
			return false;
		}
		double[] m_gameStatusUsedTime;//GameStatus使用的时长
		private double[] GameStatusUsedTime
		{
			get { return m_gameStatusUsedTime; }
		}
		/// <summary>
		/// Stores the elapsed seconds from the status's start to now; it overwrites rather than
		/// accumulates.
		/// </summary>
		private void SetGameStatusUsedTime(NetMessageCommon.GameStatus gameStatus, DateTime now)
		{
			double usedTimeInSecond = TimeUtil.TimeSpanInSecond( GetGameStatusStartTime(gameStatus), now);
			GameStatusUsedTime[(int)gameStatus] = usedTimeInSecond;
		}
		public double GetGameStatusUsedTime(NetMessageCommon.GameStatus gameStatus)
		{
			return GameStatusUsedTime[(int)gameStatus];
		}

		/// <summary>
		/// DateTime.MaxValue stands for no all-offline period in progress; only the setter shown
		/// here changes it.
		/// </summary>
		private DateTime m_allPlayerOfflineBeginTime = DateTime.MaxValue;

		public DateTime AllPlayerOfflineBeginTime
		{
			get { return m_allPlayerOfflineBeginTime; }
			set
			{ 
				m_allPlayerOfflineBeginTime = value;
			}
		}
		
		/// <summary>
		/// GetGCSyncAllGameInfo reads its fields directly, so it must be assigned before any
		/// snapshot is built.
		/// </summary>
		NetMessageCommon.GCQuitGameAllow m_gcQuitGameAllow;

		public NetMessageCommon.GCQuitGameAllow QuitGameAllow
		{
			get { return m_gcQuitGameAllow; }
			set { m_gcQuitGameAllow = value; }
		}
		
		/// <summary>
		/// Optional; the snapshot copies seat and card id only when this is non-null.
		/// </summary>
		NetMessageCommon.GCNormalAttackStart m_lastGCNormalAttackStart;
		public NetMessageCommon.GCNormalAttackStart LastGCNormalAttackStart
		{
			get { return m_lastGCNormalAttackStart; }
			set { m_lastGCNormalAttackStart = value; }
		}
		int m_turn2nextPlayerCountThenAllPlayerTrustAiOn = 0;
		public int Turn2nextPlayerCountThenAllPlayerTrustAiOn
		{
			get { return m_turn2nextPlayerCountThenAllPlayerTrustAiOn; }
		}
		/// <summary>
		/// Logs first so the message still shows the status before GS_End. After that it switches
		/// to GS_End and stores the report flag for ShowReport. A draw clears WinPlayer, while a
		/// non-draw leaves any winner already set untouched.
		/// </summary>
		public void EndGame(bool inDraw, string reason, bool showReport = true)
		{
			LogUtilServer.All.Info("EndGame. (" + CurGameStatus + "->" + "End) RoundNumber = " + this.RoundNumber +" RefillCardDealerCount = " + this.RefillCardDealerCount + "guid = " + Guid + " reason = "+ reason );
			this.SetGameStatus(NetMessageCommon.GameStatus.GS_End, reason);
			m_showReport = showReport;
			if (inDraw)
			{
				this.WinPlayer = null;
			}
		}
		
		public void StartGame(string reason)
		{
			this.SetGameStatus(NetMessageCommon.GameStatus.GS_Play, reason);
		}
		
		public void UnuseGame(string reason)
		{
			this.SetGameStatus(NetMessageCommon.GameStatus.GS_Unused, reason);
		}

		
	    /// <summary>
	    /// PlayerPlayer takes the count from the config template, while PlayerNpc and Guide need
	    /// one human; any other game type gives 0.
	    /// </summary>
	    public static int GetNeedPlayerCountForGame(GameConfig_GameConfig gameConfigTemplate, NetMessageCommon.GameType gameType)
	    {
			int needPlayerCount = 0;
			switch(gameType)
			{
				case NetMessageCommon.GameType.PlayerPlayer:
				{
					needPlayerCount = gameConfigTemplate.PlayerCount;
					break;
				}
				case NetMessageCommon.GameType.PlayerNpc:
				{
					needPlayerCount = 1;
					break;
				}
				case NetMessageCommon.GameType.Guide:
				{
					needPlayerCount = 1;
					break;
				}
			}
			return needPlayerCount;
			 
	    }

        public void InitGuid(System.Guid guid)
        {
			m_guid = guid;
		}
		/// <summary>
		/// Arrays are sized by the number of GameStatus values and indexed by (int)status, which
		/// assumes the enum values run 0..n-1. Only GS_InitSitdown gets a real start time before
		/// SetGameStatus enters it. Init then stores ids, sets the server-wide config id that the
		/// Is...GameMode checks read, and creates PlayerCount players. For example, a count of 3
		/// gives seats 0, 1 and 2.
		/// </summary>
		public void Init(GameLogicBridge gameLogicInterface,int roomId, int tableIndex, int gameConfigId, int inviteId)
		{
			m_gameStatusTimeLimit = new double[System.Enum.GetValues(typeof(NetMessageCommon.GameStatus) ).Length];
			m_gameStatusTimeLimit[(int)NetMessageCommon.GameStatus.GS_InitSitdown] = GameConstant.GAME_INIT_SIT_LIMIT_TIME;
			m_gameStatusTimeLimit[(int)NetMessageCommon.GameStatus.GS_InitGameClientReady] = GameConstant.GAME_INIT_GAME_CLIENT_READY_LIMIT_TIME;
			m_gameStatusTimeLimit[(int)NetMessageCommon.GameStatus.GS_Play] = double.MaxValue;
			m_gameStatusTimeLimit[(int)NetMessageCommon.GameStatus.GS_Pause] = double.MaxValue;
			m_gameStatusTimeLimit[(int)NetMessageCommon.GameStatus.GS_End] = double.MaxValue;
			m_gameStatusStartTime = new DateTime[System.Enum.GetValues(typeof(NetMessageCommon.GameStatus) ).Length];
			m_gameStatusUsedTime = new double[System.Enum.GetValues(typeof(NetMessageCommon.GameStatus) ).Length];
			foreach (NetMessageCommon.GameStatus gameStatus in System.Enum.GetValues(typeof(NetMessageCommon.GameStatus)))
			{
				if (gameStatus == NetMessageCommon.GameStatus.GS_InitSitdown)
				{
					GameStatusStartTime[(int)gameStatus] = TimeUtil.NowDateTime();
				}
				else
				{
					GameStatusStartTime[(int)gameStatus] = System.DateTime.MaxValue;
				}
				GameStatusUsedTime[(int)gameStatus] = 0;
			}
            
			// Runs after the arrays exist because SetGameStatus reads and writes them; it also
			// stamps GS_InitSitdown's start time again with its own now.
			SetGameStatus(NetMessageCommon.GameStatus.GS_InitSitdown, "Game.Init");
			m_gameLogicInterface = gameLogicInterface;
			m_roomId = roomId;
			m_gameConfigId = gameConfigId;
			// The mode checks below read the config through
			// GameLogicUtil.GetCurServerGameConfigTemplate, not through m_gameConfigId.
			GameLogicUtil.SetCurServerGameConfigId(gameConfigId);
			m_tableIndex = tableIndex;
			m_inviteId = inviteId;//房间号
			for (int i = 0; i < PlayerCount; ++i)
			{
				Player player = new Player();
				player.SeatIndex = i;
				player.PlayerType = NetMessageCommon.PlayerType.Normal;
				// Each player gets a back-reference to this game before it joins the list.
				player.Init(this);
				m_playerList.Add(player);
			}
		}

		public string GameTagForLog()
		{
			return "[ roomId = "+m_roomId+" ][ tableIndex = "+ m_tableIndex +" ] ";
		}

		/// <summary>
		/// Allowed only during GS_InitGameClientReady; in any other status it throws instead of
		/// recording readiness.
		/// </summary>
		public void SetClientReady(int seatIndex, bool ready)
		{
			if (CurGameStatus != NetMessageCommon.GameStatus.GS_InitGameClientReady)
			{
				throw new Exception("Game.guid = " + Guid.ToString() +  "seatIndex = " + seatIndex + " ready = " + ready);
			}
			PlayerList[seatIndex].SetClientReady(ready);
		}
		/// <summary>
		/// Returns true for an empty PlayerList, because no player can fail the check.
		/// </summary>
		public bool hasAllClientReady()
		{
			foreach (Player p in PlayerList)
			{
				if (p.HasClientReady == false)
				{
					return false;
				}
			}
			return true;
		}
		public void SetOnline(int seatIndex, bool online)
		{
			PlayerList[seatIndex].SetOnline(online);
		}

		/// <summary>
		/// Matches by reference and wraps around the list; with 3 players, seat 2 returns seat 0.
		/// Returns null when the player is not in the list.
		/// </summary>
		public Player nextPlayer(Player player)
		{
			for (int i = 0; i < PlayerList.Count; ++i)
			{
				if (PlayerList[i] == player)
				{
					if (i == PlayerList.Count - 1)
					{
						return PlayerList[0];
					}
					else if (i < PlayerList.Count - 1)
					{
						return PlayerList[i + 1];
					}
				}
			}
			//未找到
			return null;
		}

		/// <summary>
		/// Mirror of nextPlayer: seat 0 returns the last player, and a player not in the list gives
		/// null.
		/// </summary>
		public Player previousPlayer(Player player)
		{
			for (int i = 0; i < PlayerList.Count; ++i)
			{
				if (PlayerList[i] == player)
				{
					if (i == 0)
					{
						return PlayerList[PlayerList.Count - 1];
					}
					else if (i >= 1)
					{
						return PlayerList[i-1];
					}
				}
			}
			//未找到
			return null;
		}
	
		/// <summary>
		/// Does nothing unless cardSeatIndex is this player's seat. For the Dealer position the
		/// card is appended to the player's Dealer list. Otherwise the card is put at the front of
		/// the shared dealer list, and then one card is moved from Dealer to cardPosition for the
		/// player.
		/// </summary>
		private void DealerCardBy(Player player, int cardSeatIndex, int cardTransferId, NetMessageCommon.CardPositionType cardPosition)
		{
			if (cardSeatIndex == player.SeatIndex)
			{
				Card c = this.CardTransfer.TransferId2Card(cardTransferId);
				if (cardPosition == NetMessageCommon.CardPositionType.Dealer)
				{
					List<Card> cardList =  player.GetCardsList(NetMessageCommon.CardPositionType.Dealer);
					cardList.Add(c);
				}
				else
				{
					this.CardDealer.CardList.Insert(0, c);
					player.MoveCards(NetMessageCommon.CardPositionType.Dealer, cardPosition, 1);
				}
			}
		}

		internal void Update(DateTime now)
		{
		}

		/// <summary>
		/// Counts opponents holding at least (not more than) needCardsCountPerPlayer cards in hand.
		/// Example: need 2 players with 3 cards each, opponents hold 4 and 2, so the count is 1 and
		/// the result is false. The excluded player is matched by SeatIndex.
		/// </summary>
		internal bool HasEnoughOtherPlayerCardsInHandMoreThan(Player playerExcept, int needPlayerCount, int needCardsCountPerPlayer)
		{
			//校验 PlayerExcept 中卡是否大于 needCardsCountPerPlayer 并得出结果
			int howManyPlayerHasEnoughcard = 0;
			foreach (Player p in PlayerList)
			{
				if (p.SeatIndex == playerExcept.SeatIndex)
				{
					continue;
				}
				if (p.CountOfCardIn(NetMessageCommon.CardPositionType.InHand) >= needCardsCountPerPlayer)
				{
					howManyPlayerHasEnoughcard++;
				}
			}
			return (howManyPlayerHasEnoughcard >= needPlayerCount);
		}

		/// <summary>
		/// Same counting as above, but only cards in posType whose template camp equals camptype
		/// count toward each opponent's total.
		/// </summary>
		internal bool HasEnoughOtherPlayerCardsWithCamptypeMoreThan(Player playerExcept, NetMessageCommon.CardPositionType posType, NetMessageCommon.CampType camptype, int needPlayerCount, int needCardsCountPerPlayer)
		{
			//校验 PlayerExcept 中卡是否大于 needCardsCountPerPlayer 并得出结果
			int howManyPlayerHasEnoughcard = 0;
			foreach (Player p in PlayerList)
			{
				if (p.SeatIndex == playerExcept.SeatIndex)
				{
					continue;
				}
				List<Card> availableCards = p.GetCardsList(posType).FindAll(delegate (Card c)
				{
					return c.Template.Camp == (int)camptype;
				});
				
				if (availableCards.Count >= needCardsCountPerPlayer)
				{
					howManyPlayerHasEnoughcard++;
				}
			}
			return (howManyPlayerHasEnoughcard >= needPlayerCount);
		}
		/// <summary>
		/// Like the camp check above but includes every player; with needPlayerCount 0 it is always
		/// true.
		/// </summary>
		internal bool HasEnoughCardsInGameWithCamptypeMoreThan(NetMessageCommon.CardPositionType posType, NetMessageCommon.CampType camptype, int needPlayerCount, int needCardsCountPerPlayer)
		{
			int howManyPlayerHasEnoughcard = 0;
			foreach (Player p in PlayerList)
			{
				List<Card> availableCards = p.GetCardsList(posType).FindAll(delegate (Card c)
				{
					return c.Template.Camp == (int)camptype;
				});
				
				if (availableCards.Count >= needCardsCountPerPlayer)
				{
					howManyPlayerHasEnoughcard++;
				}
			}
			return (howManyPlayerHasEnoughcard >= needPlayerCount);
		}
		/// <summary>
		/// An opponent counts when HasCardAndEnoughEnergyInHandCanAttack says so; the result
		/// compares that count against needPlayerCount.
		/// </summary>
		internal bool HasEnoughOtherPlayerCardsInHandCanAttackMoreThan(Player playerExcept, int needPlayerCount)
		{
			int howManyPlayerHasEnoughcard = 0;
			foreach (Player p in PlayerList)
			{
				if (p.SeatIndex == playerExcept.SeatIndex)
				{
					continue;
				}
				if (p.HasCardAndEnoughEnergyInHandCanAttack())
				{
					howManyPlayerHasEnoughcard++;
				}
			}
			return (howManyPlayerHasEnoughcard >= needPlayerCount);
		}

		/// <summary>
		/// Clears first, then keeps overwriting, so when several players qualify the last one in
		/// seat order wins; null when none do.
		/// </summary>
		internal void CheckAnyPlayerHasShiRenStrategyCardInHand()
		{
			m_currentShiRenPlayer = null;
			foreach (Player p in PlayerList)
			{
				if (p.HasCardInHandStrategyIs(NetMessageCommon.StrategyType.ShiRen))
				{
					m_currentShiRenPlayer = p;
				}
			}
		}

		/// <summary>
		/// Takes index 0 of the rubbish list and throws GameLogicException when the pile is empty.
		/// </summary>
		internal void RecordLastRubbishCard()
		{
			if (CardsRubbish.Count > 0)
				m_lastRubbishCard = CardsRubbish[0];
			else
			    throw new GameLogicException();
		}

		internal void SetTotalBetting(long totalBetting)
		{
			m_totalBetting = totalBetting;
		}

		internal void ClearLastRubbishCard()
		{
			m_lastRubbishCard = null;
		}

		/// <summary>
		/// Adds up the Capture pile sizes of every player except playerExcept; 0 when only that
		/// player is seated.
		/// </summary>
		internal int GetOpponentCapturesCount(Player playerExcept)
		{
			int sumcount = 0;
			foreach (Player p in PlayerList)
			{
				if (p.SeatIndex == playerExcept.SeatIndex)
				{
					continue;
				}
				sumcount += p.GetCardsList(NetMessageCommon.CardPositionType.Capture).Count;
			}
			return sumcount;
		}

		/// <summary>
		/// Counts opponents, not cards: an opponent with five captured cards of the camp still adds
		/// 1.
		/// </summary>
		internal int GetOpponentPlayerCountHasCampType(Player playerExcept, NetMessageCommon.CampType needType)
		{
			int PlayerCountHasCampType = 0;
			foreach (Player p in PlayerList)
			{
				if (p.SeatIndex == playerExcept.SeatIndex)
				{
					continue;
				}
				int count = p.CardsCapture.FindAll(delegate(Card c) { return c.Template.Camp == (int)needType; }).Count;
				if (count > 0)
				{
					PlayerCountHasCampType++;
				}
			}
			return PlayerCountHasCampType;
		}

		/// <summary>
		/// Returns the first player whose seat matches neither argument; in a three-seat game that
		/// is the remaining seat, and with fewer seats it can be null.
		/// </summary>
		internal Player GetTheThirdPlayer(Player self, Player second)
		{
			foreach (Player p in PlayerList)
			{
				if (p.SeatIndex != self.SeatIndex && p.SeatIndex != second.SeatIndex)
				{
					return p;
				}
			}
			return null;
		}

		/// <summary>
		/// Stores the index before telling clients through the bridge, so a snapshot built
		/// afterwards agrees with the message.
		/// </summary>
		internal void SetTargetPlayer(int targetPlayerSeatIndex)
		{
			m_curTargetPlayerIndex = targetPlayerSeatIndex;
			GameLogicInterface.CurTargetPlayerS2C(targetPlayerSeatIndex);
		}

		/// <summary>
		/// Matches by TransferId, so a different Card object with the same id is found.
		/// </summary>
		internal Player findCardInWhichPlayer(NetMessageCommon.CardPositionType position, Card card)
		{
			foreach(Player player in PlayerList)
			{
				Card findOne = player.GetCardsList(position).Find(delegate(Card c) {  return c.TransferId == card.TransferId; });
				if (findOne != null)
				{
					return player;
				}
			}
			return null;
		}
		/// <summary>
		/// Builds a probe card carrying only the transfer id. Positions are tried in enum order,
		/// and each inner call searches all players. The result is therefore the first player in
		/// list order that holds the card at the earliest position where any player holds it.
		/// </summary>
		internal Player findCardInWhichPlayer(int cardTransferId)
		{
			Card card = new Card();
			card.SetTransferId(cardTransferId);
			foreach(Player player in PlayerList)
			{
				foreach (NetMessageCommon.CardPositionType cpt in System.Enum.GetValues(typeof(NetMessageCommon.CardPositionType)))
				{
					Player findPlayer = findCardInWhichPlayer(cpt, card);
					if (findPlayer != null)
					{
						return findPlayer;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Searches player by player, then position by position in enum order, and returns the
		/// first card with that transfer id or null.
		/// </summary>
		internal Card FindCardInAllByTransferId(int cardTransferId)
		{
			foreach(Player player in PlayerList)
			{
				foreach (NetMessageCommon.CardPositionType cpt in System.Enum.GetValues(typeof(NetMessageCommon.CardPositionType)))
				{
					Card findCard = player.GetCardsList(cpt).Find(delegate(Card c) { return c.TransferId == cardTransferId; } );
					if (findCard != null)
					{
						return findCard;
					}
				}
			}
			return null;
		}

		internal void setWantToCheckWinPlayers(Player player1, Player player2)
		{
			m_WinCheckPlayerList.Clear();
			m_WinCheckPlayerList.Add(player1);
			m_WinCheckPlayerList.Add(player2);
		}
		internal void setWantToCheckWinOnePlayer(Player player)
		{
			m_WinCheckPlayerList.Clear();
			m_WinCheckPlayerList.Add(player);
		}

		
		internal void clearPlayerListForWinCheck()
		{
			m_WinCheckPlayerList.Clear();
		}

		/// <summary>
		/// Cards whose face must be hidden in outgoing card info, regardless of owner.
		/// </summary>
		private List<Card> m_needHideCardFaceList = new List<Card>();
		
		/// <summary>
		/// Duplicates are checked by TransferId, so adding the same card twice keeps one entry.
		/// </summary>
		public void AddHideFaceCard(Card card)
		{
			Card find = m_needHideCardFaceList.Find(p => p.TransferId == card.TransferId);
			if (find == null)
			{
				m_needHideCardFaceList.Add(card);
			}
		}
		/// <summary>
		/// Removes the first entry equal to card under the list's equality check, whereas adding
		/// and lookup match on TransferId.
		/// </summary>
		public void RemoveHideFaceCard(Card card)
		{
			m_needHideCardFaceList.Remove(card);
		}
		public bool IsNeedHideFaceCard(Card card)
		{
			//不用判断是否谁的，赠送的服务器认为需要隐藏
			Card find = m_needHideCardFaceList.Find(p => p.TransferId == card.TransferId);
			return find != null;
		}

		/// <summary>
		/// Resets Done on every rubbish card and sends each seat a rubbish sync. It then shuffles
		/// the rubbish cards into the dealer and moves each returned card from Rubbish to Dealer
		/// through seat 0. Finally it counts the refill. PlayerList must not be empty because seat
		/// 0 is indexed.
		/// </summary>
		internal void RefillCardDealer()
		{
			//注意Transfer回去后Card可以重新 Done
			foreach (Card card in CardsRubbish)
			{
				card.Done = false;
			}
			foreach (Player player in PlayerList)
			{
                GameLogicInterface.GCSyncCardsInfoS2C(player.SeatIndex, NetMessageCommon.CardPositionType.Rubbish, false);
			}
			{
				// The moves below go through the list this call returns, in shuffled order.
				List<Card> beDealerCard = m_cardDealer.AddByRandomOrder(CardsRubbish, true);//垃圾重新洗牌
				foreach (Card c in beDealerCard)
				{//不用给服务器发通知，因为都是隐藏
					PlayerList[0].MoveOneCard(NetMessageCommon.CardPositionType.Rubbish, NetMessageCommon.CardPositionType.Dealer, c.TransferId);
				}
				RefillCardDealerCount += 1;
			}
			
		}

		/// <summary>
		/// A hidden card gets template id -1, but its ATK and strategy cost are still copied from
		/// the template, as are the transfer id, action types and Done flag.
		/// </summary>
		public NetMessageCommon.CommonCardInfo ConvertCard2CommonCardInfo(Card card)
		{
			NetMessageCommon.CommonCardInfo result = new NetMessageCommon.CommonCardInfo();
			if (IsNeedHideFaceCard(card))
			{
				result.cardTemplateId = -1;
			}
			else
			{
				result.cardTemplateId = card.TemplateId;
			}
			result.cardTransferId = card.TransferId;
			result.canActiveTypes = card.CanActionTypes;
			result.ATK = card.Template.ATK;
			result.StrategyCost = card.Template.StrategyCost;
			result.done = card.Done;
			return result;
		}

		
		/// <summary>
		/// -1 marks a hidden card, so ATK and strategy cost are written into the template only when
		/// a real template id came in; a hidden card keeps TemplateId -1 with its template values
		/// untouched.
		/// </summary>
		public static Card ConvertCommonCardInfo2Card(NetMessageCommon.CommonCardInfo cardInfo)
		{
			Card card = new Card();
			card.TemplateId = cardInfo.cardTemplateId;
			card.SetTransferId(cardInfo.cardTransferId);
			card.CanActionTypes = cardInfo.canActiveTypes;
			if (cardInfo.cardTemplateId != -1)
			{
				card.Template.ATK = cardInfo.ATK;
				card.Template.StrategyCost = cardInfo.StrategyCost;
			}
			card.Done = cardInfo.done;
			return card;
		}
		/// <summary>
		/// Keeps list order and applies the same hiding rule as the single-card conversion.
		/// </summary>
		public List<NetMessageCommon.CommonCardInfo> ConvertCardList2CommonCardInfo(List<Card> cards)
		{
			List<NetMessageCommon.CommonCardInfo> result = new List<NetMessageCommon.CommonCardInfo>();
			foreach (Card card in cards)
			{
				NetMessageCommon.CommonCardInfo cardInfo = ConvertCard2CommonCardInfo(card);
				result.Add(cardInfo);
			}
			return result;
		}

		/// <summary>
		/// Mode checks read the server-wide config and can overlap: a gold-entry PlayerPlayer
		/// non-arena config is both PvpGold and PvpFree. Happy mode needs zero gold entry, a
		/// PlayerNpc game type and zero conversion-score entry.
		/// </summary>
		public bool IsHappyGameMode()
		{
			GameConfig_GameConfig test = GameLogicUtil.GetCurServerGameConfigTemplate();
			return (test.EntryConditionGold == 0 && test.GameType == (int)NetMessageCommon.GameType.PlayerNpc) && (test.EntryConditionConversionScore == 0);
		}
		public bool IsGuideGameMode()
		{
			GameConfig_GameConfig test = GameLogicUtil.GetCurServerGameConfigTemplate();
			return (test.GameType == (int)NetMessageCommon.GameType.Guide);
		}
		public bool IsPvpGoldGameMode()
		{
			GameConfig_GameConfig test = GameLogicUtil.GetCurServerGameConfigTemplate();
			return (test.EntryConditionGold > 0 && test.GameType == (int)NetMessageCommon.GameType.PlayerPlayer);
		}
		public bool IsPvpFreeGameMode()
		{
			GameConfig_GameConfig test = GameLogicUtil.GetCurServerGameConfigTemplate();
			return (test.GameType == (int)NetMessageCommon.GameType.PlayerPlayer && test.CompetitionType != (int)NetMessageCommon.CompetitionType.Arena);
		}
		/// <summary>
		/// Unlike IsPvpFreeGameMode this ignores game type, so a non-arena PlayerNpc or Guide
		/// config also returns true.
		/// </summary>
		public bool IsPvpFreeWinGameMode()
		{
			GameConfig_GameConfig test = GameLogicUtil.GetCurServerGameConfigTemplate();
			return ( test.CompetitionType != (int)NetMessageCommon.CompetitionType.Arena);
		}
		public bool IsPvpArenaGameMode()
		{
			GameConfig_GameConfig test = GameLogicUtil.GetCurServerGameConfigTemplate();
			return (test.CompetitionType == (int)NetMessageCommon.CompetitionType.Arena);
		}
		
		public void SetPlayerAttributeKeyUseInGame(NetMessageCommon.PlayerAttributeKey key)
		{
			m_playerAttributeKeyUseInGame = key;
		}


		/// <summary>
		/// Writes one tab-separated debug line per card: position number, seat, template id,
		/// transfer id. Dealer and battlefield positions are listed only for seat 0, which holds
		/// the shared piles.
		/// </summary>
		public void DebugSnapShot(string reason)
		{
			LogUtilServer.All.Debug("DebugSnapShot.  reason = " + reason + " gameGuid = " + Guid);
			string line = "CardPositionType\tSeatIndex\tCardTemplateId\tCardTransferId";
			LogUtilServer.All.Debug(line);
			foreach (Player player in PlayerList)
			{
				foreach (NetMessageCommon.CardPositionType position in Enum.GetValues(typeof(NetMessageCommon.CardPositionType)))
				{
					if (position == NetMessageCommon.CardPositionType.BattleFieldAttacker || position == NetMessageCommon.CardPositionType.BattleFieldOpponent || position == NetMessageCommon.CardPositionType.BattleFieldStrategy || position == NetMessageCommon.CardPositionType.Dealer)
					{
						if (player.SeatIndex != 0)
						{
							continue;//不是发牌员的不显示
						}
					}
					List<Card> cards = player.GetCardsList(position);
					foreach (Card card in cards)
					{
						line = string.Concat("", ((int)position), "\t" , player.SeatIndex , "\t" , card.TemplateId  , "\t", card.TransferId);
						LogUtilServer.All.Debug(line);
					}
				}
			}
		}
		
		/// <summary>
		/// Builds the full table state for one seat. toSeatIndex must be a valid index because it
		/// is used to pick the receiving player. QuitGameAllow is copied field by field into a new
		/// object. Every card position of every player is included except Dealer, which goes in its
		/// own dealer block.
		/// </summary>
		public NetMessageCommon.GCSyncAllGameInfo GetGCSyncAllGameInfo(int toSeatIndex)
		{
			Player player = PlayerList[toSeatIndex];
			
			NetMessageCommon.GCSyncAllGameInfo info = new NetMessageCommon.GCSyncAllGameInfo();
			//玩家的QuitGameAllow
			{
				info.gcQuitGameAllow = new NetMessageCommon.GCQuitGameAllow();
				info.gcQuitGameAllow.allow = this.QuitGameAllow.allow;
				info.gcQuitGameAllow.forbiddenReasonStringId = this.QuitGameAllow.forbiddenReasonStringId;
			}
			info.selfSeatIndex = toSeatIndex;
			info.gameConfigId = this.GameConfigId;
			//当前的目标对象
			{
				info.gcCurTargetPlayer = new NetMessageCommon.GCCurTargetPlayer();
				info.gcCurTargetPlayer.targetPlayerSeatIndex = this.CurTargetPlayerIndex;
			}
			//当前玩家
			{
				info.gcCurPlayer = new NetMessageCommon.GCCurPlayer();
				info.gcCurPlayer.curSeatIndex = this.CurPlayerIndex;
				// A snapshot is not a turn change, so this is always sent as false.
				info.gcCurPlayer.turnNextPlayer = false;
			}
			//当前局数
			{
				info.gcRoundNumber = new NetMessageCommon.GCRoundNumber();
				info.gcRoundNumber.roundNumber = this.RoundNumber;
			}
			//发牌多少
			{
				info.remainInDealer = this.CardDealer.remainCount();
			}
			
			info.gcAllowSelectOpponentCaptures = player.LastGCAllowSelectOpponentCaptures;
			//玩家是否允许通讯
			info.gcAllowActionsForSelectCards = player.LastGCAllowActionsForSelectCards;
			info.lastGCAsk = player.LastGCAsk;
			info.lastGCShowSelectCampPanel = player.LastGCShowSelectCampPanel;
			info.lastGCPromptBox = player.LastGCPromptBox;
			//处理可以操作按钮的状态
			foreach(NetMessageCommon.ButtonType type in System.Enum.GetValues(typeof(NetMessageCommon.ButtonType)))
			{
				NetMessageCommon.GCShowButton showInfo = new NetMessageCommon.GCShowButton();
				showInfo.type = type;
				// One entry per ButtonType value, read by (int)type, so the player's
				// ShowButtonStatus needs an element for every enum value.
				showInfo.show = player.ShowButtonStatus[(int)type];
				info.gcShowButtonList.Add(showInfo);
			}
			
			//处理当前发牌牌堆信息
			{
				NetMessageCommon.GCGameDealerComplete gcGameDealerComplete = new NetMessageCommon.GCGameDealerComplete();
				{
					// Dealer cards first pass through the per-card hiding rule and are blanked
					// again when IsHideCardTemplateId is set.
					List<Card> cardsdealer = this.CardDealer.CardList;
					foreach (Card card in cardsdealer)
					{
						NetMessageCommon.CommonCardInfo cardInfo =this.ConvertCard2CommonCardInfo(card);
						if (IsHideCardTemplateId)
						{
							cardInfo.cardTemplateId = -1;//隐藏卡牌
						}
						gcGameDealerComplete.dealerCardList.Add(cardInfo);
					}
				}
				info.gcGameDealerComplete = gcGameDealerComplete;
			}
			
			foreach (Player player1 in PlayerList)
			{
				{
					//这两个需要最新的
					NetMessageCommon.GCPutCardTimes gcPutCardTimes = new NetMessageCommon.GCPutCardTimes();
					gcPutCardTimes.seatIndex = player1.SeatIndex;
					gcPutCardTimes.putCardTimes = player1.PutCardTimes;
					info.gcPutCardTimeList.Add(gcPutCardTimes);
				}
				
				//处理牌堆信息
				foreach (NetMessageCommon.CardPositionType cpt in Enum.GetValues(typeof(NetMessageCommon.CardPositionType)))
				{
					if (cpt == NetMessageCommon.CardPositionType.Dealer)
					{
						continue;
					}
					// Battlefield piles are sent only from seat 0; other seats' copies of these
					// positions are skipped.
					if (cpt == NetMessageCommon.CardPositionType.BattleFieldAttacker || cpt == NetMessageCommon.CardPositionType.BattleFieldOpponent || cpt == NetMessageCommon.CardPositionType.BattleFieldStrategy)
					{
						if (player1.SeatIndex != 0)//非 0 是 B或C
						{
							continue;//暂时认为一模一样
						}
					}
					NetMessageCommon.GCSyncCardsInfo gcSyncCardsInfo = new NetMessageCommon.GCSyncCardsInfo();
					gcSyncCardsInfo.seatIndex = player1.SeatIndex;
					gcSyncCardsInfo.position = (NetMessageCommon.CardPositionType)cpt;
					{
						List<Card> cards = player1.GetCardsList(cpt);
						foreach (Card card in cards)
						{
							NetMessageCommon.CommonCardInfo cardInfo =this.ConvertCard2CommonCardInfo(card);
							// Only the receiving seat sees its own hand; every other player's
							// InHand cards go out with template id -1.
							if ( (player1.SeatIndex != toSeatIndex && cpt ==NetMessageCommon.CardPositionType.InHand)//不是自己的InHand
							     || (cpt ==NetMessageCommon.CardPositionType.Dealer)
							   )
							{
								cardInfo.cardTemplateId = -1;//隐藏卡牌
							}
							gcSyncCardsInfo.cardList.Add(cardInfo);
						}
					}
					info.allCardsInfoList.Add(gcSyncCardsInfo);
				}
				//处理玩家的各种信息
				{
					NetMessageCommon.GCHeadIconId gcHeadIconId = new NetMessageCommon.GCHeadIconId();
					gcHeadIconId.headIconId = player1.HeadIconId;
					gcHeadIconId.seatIndex = player1.SeatIndex;
					info.gcHeadIconIdList.Add(gcHeadIconId);
				}
				{
					NetMessageCommon.GCNickName nickName = new NetMessageCommon.GCNickName();
					nickName.nickName = player1.NickName;
					nickName.seatIndex = player1.SeatIndex;
					info.gcNickNameList.Add(nickName);
				}
				{
					// One attribute entry per key per player; with 3 players and 4 keys that is 12
					// entries.
					foreach(PlayerAttributeKey key in Enum.GetValues(typeof(PlayerAttributeKey)))
					{
						NetMessageCommon.GCAttributeSync gcAttributeSync = new NetMessageCommon.GCAttributeSync();
						gcAttributeSync.key = key;
						gcAttributeSync.value = player1.PlayerAttribute[(PlayerAttributeKey)key];
						gcAttributeSync.seatIndex = player1.SeatIndex;
						info.gcAttributeSyncList.Add(gcAttributeSync);
					}
				}
				{
					NetMessageCommon.GCSyncCountdownTime gcTime = new NetMessageCommon.GCSyncCountdownTime();
					gcTime.timeSetting = player1.CountdownTimer.TimeSetting;
					gcTime.remainTime = player1.CountdownTimer.RemainTime;
					gcTime.isRunning = player1.CountdownTimer.IsRunning;
					gcTime.playCounter = player1.CountdownTimer.PlayCounter;
					gcTime.seatIndex = player1.SeatIndex;
					info.gcSyncCountdownTimeList.Add(gcTime);
				}
				{
					NetMessageCommon.GCTrustAi gcTrust = new NetMessageCommon.GCTrustAi();
					gcTrust.seatIndex = player1.SeatIndex;
					gcTrust.trust = player1.TrustAiRunning;
					info.gcTrustAiList.Add(gcTrust);
				}
			}
			if (LastGCNormalAttackStart != null)
			{
				info.lastGCNormalAttackStart = new NetMessageCommon.GCNormalAttackStart();
				info.lastGCNormalAttackStart.seatIndex = LastGCNormalAttackStart.seatIndex;
				info.lastGCNormalAttackStart.cardTransferId = LastGCNormalAttackStart.cardTransferId;
			}
			
			//总注码
			info.gcTotalBetting = new NetMessageCommon.GCTotalBetting();
			// Sent as a plain value with no change amount and no effect, since it describes
			// current state rather than a new bet.
			info.gcTotalBetting.changeValue = 0;
			info.gcTotalBetting.value = this.TotalBetting;
			info.gcTotalBetting.key = PlayerAttributeKeyUseInGame;
			info.gcTotalBetting.showEffect = false;
			return info;
		}
	}
}

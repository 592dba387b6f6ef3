// Stands in for the game server's match and game rooms: a match seats the player at a new table
// against a stand-in opponent, and the table's game runs on GameLogic (ServerGame) to its
// settlement, which is applied to the account.
using System;
using System.Collections.Generic;
using GameLogic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;

namespace GameServer
{
    public partial class GameServerService
    {
        private readonly Dictionary<long, ServerGame> m_games = new Dictionary<long, ServerGame>();
        private int m_nextTableIndex;

        partial void RegisterGameHandlers()
        {
            On<CWMatchGame>(MessageType.CW_MATCH_GAME, OnMatchGame);
            On<CWCancelMatchGame>(MessageType.CW_CANCEL_MATCH_GAME, OnCancelMatchGame);
            On<CWAbortArenaInfo>(MessageType.CW_ABORT_ARENA_INFO, OnAbortArenaInfo);
            On<CGEnterRoom>(MessageType.CG_ENTER_ROOM, OnEnterRoom);
            On<CGGameClientReady>(MessageType.CG_GAME_CLIENT_READY, (context, msg) => WithGame(context, (game, player) => { if (!game.Started && msg.gameGuid == game.Guid) game.Start(); }));
            On<CGDecideSelectCardsAndAction>(MessageType.CG_DECIDE_SELECT_CARDS_AND_ACTION, (context, msg) => WithGame(context, (game, player) => game.Act(player, msg.cardTransferId, msg.actionType)));
            On<CGEndTurn>(MessageType.CG_END_TURN, (context, msg) => WithGame(context, (game, player) => game.EndTurn(player)));
            On<CGTrustAi>(MessageType.CG_TRUST_AI, (context, msg) => WithGame(context, (game, player) => SetTrustAi(game, player, msg.trust)));
            On<CGTimeOut>(MessageType.CG_TIME_OUT, OnTimeOut);
            On<CGQuickChat>(MessageType.CG_QUICK_CHAT, (context, msg) => WithGame(context, (game, player) =>
            {
                GCShowQuickChatMsg chat = new GCShowQuickChatMsg();
                chat.seatIndex = player.SeatIndex;
                chat.selectIndex = msg.selectIndex;
                game.SendToAll(chat);
            }));
            On<CGRequestQuitGame>(MessageType.CG_REQUEST_QUIT_GAME, (context, msg) => WithGame(context, (game, player) =>
            {
                GCQuitGameAllow allow = new GCQuitGameAllow();
                allow.allow = game.Game.QuitGameAllow.allow;
                Send(context, allow);
                if (allow.allow)
                {
                    game.End(player.NextPlayer, true);
                }
            }));
        }

        public ServerGame FindGame(Account account)
        {
            ServerGame game;
            return account != null && m_games.TryGetValue(account.UserId, out game) ? game : null;
        }

        private void WithGame(PlayerNetContext context, Action<ServerGame, Player> action)
        {
            ServerGame game = FindGame(context.Account);
            if (game != null && game.Game.CurGameStatus != GameStatus.GS_End)
            {
                action(game, game.Game.PlayerList[game.SeatOf(context.Account)]);
            }
        }

        /// <summary>
        /// Seats the player at a new table of that config, whose other seats the stand-in opponents
        /// take once the config's delay has passed (the tick makes the match); a player whose match
        /// is made is pointed back at its seat.
        /// </summary>
        private void OnMatchGame(PlayerNetContext context, CWMatchGame msg)
        {
            Account account = context.Account;
            GameConfig_GameConfig config = LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetElementById(msg.gameConfigId);
            WCMatchGameInfo info = new WCMatchGameInfo();
            info.userId = account.UserId;
            info.gameConfigId = msg.gameConfigId;
            info.inviteId = msg.inviteId;
            info.responseForMatchGame = true;
            ServerGame game = FindGame(account);
            if (game == null && config != null && account.GetAttribute(PlayerAttributeKey.Gold) >= config.EntryConditionGold
                && account.GetAttribute((PlayerAttributeKey)config.CompetitionSignUpCostPlayerAttributeKey) >= config.CompetitionSignUpCostPlayerAttributeValue)
            {
                game = new ServerGame(this, config, m_nextTableIndex++, msg.inviteId);
                game.Seats[0] = account;
                m_games[account.UserId] = game;
                PaySignUpFee(account, config, -1);
            }
            info.matched = game != null;
            info.failReason = game != null ? "" : GameLogic.GameLocalString.getStringWithoutFormat(config == null ? "MatchGameFailedNoGameConfig" : "MatchGameFailedNotEnoughGold");
            info.guid = game != null ? game.Guid : "";
            Send(context, info);
            if (game != null && game.Matched)
            {
                SendCurPosition(account);
            }
            else if (game != null)
            {
                SendMatchProgressing(game, 1);
            }
        }

        /// <summary>
        /// A competition's sign-up fee taken (sign -1) or given back (sign 1); the other configs
        /// have none.
        /// </summary>
        private void PaySignUpFee(Account account, GameConfig_GameConfig config, int sign)
        {
            if (config.CompetitionSignUpCostPlayerAttributeValue > 0)
            {
                PlayerAttributeKey key = (PlayerAttributeKey)config.CompetitionSignUpCostPlayerAttributeKey;
                account.SetAttribute(key, account.GetAttribute(key) + sign * config.CompetitionSignUpCostPlayerAttributeValue);
                SyncAccount(account);
            }
        }

        /// <summary>
        /// The stand-in opponents have joined: each person at the table is told and pointed at its seat.
        /// </summary>
        private void MakeMatch(ServerGame game)
        {
            game.Matched = true;
            SendMatchProgressing(game, game.Seats.Length);
            foreach (int seat in game.HumanSeats())
            {
                SendCurPosition(game.Seats[seat]);
            }
        }

        private void SendMatchProgressing(ServerGame game, int signedUpPlayerCount)
        {
            foreach (int seat in game.HumanSeats())
            {
                WCMatchGameProgressing progressing = new WCMatchGameProgressing();
                progressing.userId = game.Seats[seat].UserId;
                progressing.gameConfigId = game.Config.Id;
                progressing.signedUpPlayerCount = signedUpPlayerCount;
                Send(game.Seats[seat].Context, progressing);
            }
        }

        private void OnCancelMatchGame(PlayerNetContext context, CWCancelMatchGame msg)
        {
            ServerGame game = FindGame(context.Account);
            WCCancelMatchGame reply = new WCCancelMatchGame();
            reply.userId = context.Account.UserId;
            // A table whose match is made can't be left by cancelling.
            reply.cancelled = game == null || !game.Matched;
            reply.failReason = reply.cancelled ? "" : GameLogic.GameLocalString.getStringWithoutFormat("CancelMatchGameFailedGameStarted");
            if (game != null && !game.Matched)
            {
                reply.gameConfigId = game.Config.Id;
                m_games.Remove(context.Account.UserId);
                PaySignUpFee(context.Account, game.Config, 1);
            }
            Send(context, reply);
            SendCurPosition(context.Account);
        }

        /// <summary>
        /// The arena of that config is given up: its info goes back marked aborted (the stand-in
        /// keeps no arena records, so it has no wins or losses).
        /// </summary>
        private void OnAbortArenaInfo(PlayerNetContext context, CWAbortArenaInfo msg)
        {
            ArenaInfo arena = new ArenaInfo();
            arena.UserId = context.Account.UserId;
            arena.GameConfigId = msg.gameConfigId;
            arena.StartTime = TimeUtil.DateTimeToString(DateTime.Now);
            arena.ArenaStatus = ArenaStatus.Abort;
            WCArenaInfo reply = new WCArenaInfo();
            reply.arenaInfo.Add(arena);
            Send(context, reply);
        }

        /// <summary>
        /// A seat whose game hasn't begun is told the server is ready; one whose game is running
        /// (a reconnect) gets the game rebuilt from GameLogic's snapshot between the cache marks.
        /// </summary>
        private void OnEnterRoom(PlayerNetContext context, CGEnterRoom msg)
        {
            ServerGame game = FindGame(context.Account);
            if (game == null || !game.Matched)
            {
                SendCurPosition(context.Account);
                return;
            }
            if (!game.Started)
            {
                GCGameServerReady ready = new GCGameServerReady();
                ready.gameType = (GameType)game.Config.GameType;
                ready.gameGuid = game.Guid;
                ready.playerCount = game.Seats.Length;
                Send(context, ready);
                return;
            }
            Send(context, game.CacheMark(true));
            Send(context, game.Game.GetGCSyncAllGameInfo(game.SeatOf(context.Account)));
            Send(context, game.CacheMark(false));
        }

        private void SetTrustAi(ServerGame game, Player player, bool trust)
        {
            // The countdown stops before the trust goes out: the client reads a countdown with time
            // left as its seat given back.
            if (trust && player == game.Acting)
            {
                player.StopCountdownTimer();
            }
            player.SetTrustAiRunning(trust);
            GCTrustAi msg = new GCTrustAi();
            msg.seatIndex = player.SeatIndex;
            msg.trust = trust;
            game.SendToAll(msg);
            if (trust && player == game.Acting)
            {
                game.ActByAi(player);
            }
        }

        /// <summary>
        /// A timeout of the countdown the server started puts the seat on trust AI, which plays the
        /// turn.
        /// </summary>
        private void OnTimeOut(PlayerNetContext context, CGTimeOut msg)
        {
            WithGame(context, (game, player) =>
            {
                if (player.SeatIndex == msg.seatIndex && player.CountdownTimer.PlayCounter == msg.playCounter && player == game.Acting)
                {
                    TimeOut(game, player);
                }
            });
        }

        private void TimeOut(ServerGame game, Player player)
        {
            player.TimeoutCount += 1;
            SetTrustAi(game, player, true);
        }

        /// <summary>
        /// The winner takes the stake (the entry gold, at least the base stake) of the config's
        /// attribute from each loser, less the tax; a draw or an abort by quitting settles the same
        /// way for the seat left. The accounts are changed and synced, and each seat gets WCGameEnd.
        /// </summary>
        public void SettleGame(ServerGame game, bool abort)
        {
            const int BaseStake = 10;
            Player winner = game.Game.WinPlayer;
            PlayerAttributeKey key = (PlayerAttributeKey)game.Config.PlayerAttributeKeyUseInGame;
            long stake = Math.Max(game.Config.EntryConditionGold, BaseStake);
            long[] changes = new long[game.Seats.Length];
            if (winner != null)
            {
                for (int i = 0; i < changes.Length; i++)
                {
                    if (i != winner.SeatIndex)
                    {
                        changes[i] = -stake;
                        changes[winner.SeatIndex] += (long)(stake * (1 - game.Config.TaxRate));
                    }
                }
            }

            GameResultInfo result = new GameResultInfo();
            result.gameGuid = game.Guid;
            result.gameType = (GameType)game.Config.GameType;
            result.gameConfigId = game.Config.Id;
            result.hasWinner = winner != null;
            result.taxRate = game.Config.TaxRate;
            result.showReport = !abort;
            for (int i = 0; i < game.Seats.Length; i++)
            {
                Player player = game.Game.PlayerList[i];
                GameResultPlayerInfo playerInfo = new GameResultPlayerInfo();
                playerInfo.userId = game.Seats[i] != null ? game.Seats[i].UserId : -1;
                playerInfo.gameResultStatus = winner == null ? GameResultStatus.GRS_Draw : (winner == player ? GameResultStatus.GRS_Win : GameResultStatus.GRS_Lose);
                playerInfo.playerType = PlayerType.Normal;
                playerInfo.gameConfigId = game.Config.Id;
                playerInfo.cardInHandList.AddRange(game.Game.ConvertCardList2CommonCardInfo(player.CardsInHand));
                playerInfo.cardCaptureList.AddRange(game.Game.ConvertCardList2CommonCardInfo(player.CardsCapture));
                playerInfo.playerAttributeTotalChanges.Add(KeyValue(key, changes[i]));
                if (game.Seats[i] != null)
                {
                    Account account = game.Seats[i];
                    account.SetAttribute(key, Math.Max(0, account.GetAttribute(key) + changes[i]));
                    playerInfo.playerAttributeLastRemain.Add(KeyValue(key, account.GetAttribute(key)));
                }
                result.gameResultPlayerInfos.Add(playerInfo);
            }

            foreach (int seat in game.HumanSeats())
            {
                Account account = game.Seats[seat];
                m_games.Remove(account.UserId);
                WCGameEnd end = new WCGameEnd();
                end.winnerSeatIndex = winner != null ? winner.SeatIndex : ConstantUtil.IntInvalid;
                if (winner != null)
                {
                    end.winCardInHandList.AddRange(game.Game.ConvertCardList2CommonCardInfo(winner.CardsInHand));
                    end.winCardCaptureList.AddRange(game.Game.ConvertCardList2CommonCardInfo(winner.CardsCapture));
                }
                Player other = game.Game.PlayerList[seat].NextPlayer;
                end.otherPlayer1SeatIndex = other.SeatIndex;
                end.otherPlayer1HandCards.AddRange(game.Game.ConvertCardList2CommonCardInfo(other.CardsInHand));
                end.showReport = !abort;
                end.abortGame = abort;
                end.abortGameReason = abort ? "QuitGame" : "";
                end.gameType = result.gameType;
                end.gameConfigId = game.Config.Id;
                end.gameResultStatus = result.gameResultPlayerInfos[seat].gameResultStatus;
                // The settle panel reads gold, diamond and score: the game's change, the same as
                // the change summed (there are no other rewards here), and the totals after it.
                foreach (PlayerAttributeKey shown in new[] { PlayerAttributeKey.Gold, PlayerAttributeKey.Diamond, PlayerAttributeKey.Score })
                {
                    long change = shown == key ? changes[seat] : 0;
                    end.bounds.Add(KeyValue(shown, change));
                    end.boundsSum.Add(KeyValue(shown, change));
                    end.totalMaybe.Add(KeyValue(shown, account.GetAttribute(shown)));
                }
                end.gameResultInfo = result;
                Send(account.Context, end);
                if (result.gameType == GameType.Guide)
                {
                    // The newcomer's guide is done once its game ends: the hall leads no more into it.
                    AddActionRecord(account, ActionRecordKey.FinishUnlockMainMenuStage, 1);
                }
                CountGame(account, result.gameType, end.gameResultStatus == GameResultStatus.GRS_Win);
                // The position is left to the next room list: the reports still read our seat.
                SyncAccount(account);
            }
        }

        private static PlayerAttributeKeyValue KeyValue(PlayerAttributeKey key, long value)
        {
            PlayerAttributeKeyValue kv = new PlayerAttributeKeyValue();
            kv.key = key;
            kv.value = value;
            return kv;
        }
    }
}

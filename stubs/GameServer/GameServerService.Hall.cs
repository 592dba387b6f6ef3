// Stands in for the game's hall (world) server: the room list and the player's position.
using System;
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;

namespace GameServer
{
    public partial class GameServerService
    {
        private void RegisterHallHandlers()
        {
        }

        /// <summary>
        /// One run-time entry per game config the data tables hold, open to enter.
        /// </summary>
        private void OnRoomList(PlayerNetContext context, CWRoomList msg)
        {
            PCRoomList reply = new PCRoomList();
            reply.boardcast = false;
            foreach (GameConfig_GameConfig config in LocalModelManager.Instance.GetGameConfig_GameConfigModelInstance().GetAllElements())
            {
                GameConfigRunTimeInfo info = new GameConfigRunTimeInfo();
                info.gameConfigId = config.Id;
                info.enableEnter = true;
                info.wantToMatchPlayerCount = CountMatching(config.Id);
                reply.gameConfigRunTimeInfos.Add(info);
            }
            Send(context, reply);
            SendCurPosition(context.Account);
        }

        /// <summary>
        /// The players waiting at a table of that config for their match.
        /// </summary>
        protected virtual int CountMatching(int gameConfigId)
        {
            int count = 0;
            foreach (ServerGame game in m_games.Values)
            {
                if (game.Config.Id == gameConfigId && !game.Matched)
                {
                    count++;
                }
            }
            return count;
        }

        public void SendCurPosition(Account account)
        {
            WCCurPosition position = new WCCurPosition();
            position.userId = account.UserId;
            position.targetPosition = CurPosition(account);
            Send(account.Context, position);
        }

        /// <summary>
        /// The seat of the game the account sits at; not in use when it sits at none.
        /// </summary>
        protected virtual AccountPosition CurPosition(Account account)
        {
            ServerGame game = FindGame(account);
            AccountPosition position = new AccountPosition();
            if (game != null && game.Matched)
            {
                position.inUse = true;
                position.roomServerId = 1;
                position.tableIndex = game.TableIndex;
                position.seatIndex = game.SeatOf(account);
                position.targetGameGuid = game.Guid;
            }
            return position;
        }

        /// <summary>
        /// On each table the match is made once the stand-in opponents' delay has passed, the AI
        /// whose pause has passed takes its seat's turn, and a person whose countdown has run out
        /// on the server is timed out as its own timeout would.
        /// </summary>
        protected virtual void OnTick(DateTime now)
        {
            foreach (ServerGame game in new HashSet<ServerGame>(m_games.Values))
            {
                if (!game.Matched && now >= game.NpcJoinsAt)
                {
                    MakeMatch(game);
                }
                if (game.Game.CurGameStatus != GameStatus.GS_Play)
                {
                    continue;
                }
                GameLogic.Player player = game.Acting;
                player.CountdownTimer.Update(0);
                try
                {
                    if (now >= game.AiActsAt)
                    {
                        game.AiActsAt = DateTime.MaxValue;
                        game.ActByAi(player);
                    }
                    else if (player.CountdownTimer.IsRunning && player.CountdownTimer.RemainTimeOnServer <= 0)
                    {
                        TimeOut(game, player);
                    }
                }
                catch (Exception ex)
                {
                    Log("error: " + ex);
                }
            }
        }
    }
}

// Stands in for the game's hall (world) server: the room list and the player's position.
using System;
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
        /// The players seated at a table of that config whose game hasn't begun.
        /// </summary>
        protected virtual int CountMatching(int gameConfigId)
        {
            int count = 0;
            foreach (ServerGame game in m_games.Values)
            {
                if (game.Config.Id == gameConfigId && !game.Started)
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
            if (game != null)
            {
                position.inUse = true;
                position.roomServerId = 1;
                position.tableIndex = game.TableIndex;
                position.seatIndex = game.SeatOf(account);
                position.targetGameGuid = game.Guid;
            }
            return position;
        }

        protected virtual void OnTick(DateTime now)
        {
        }
    }
}

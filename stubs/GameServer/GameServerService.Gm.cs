// Stands in for the game server's GM commands (CW_GM), those the client's load test sends:
//     endGame HASWINNER;SEAT                       ends the sender's running game, won by that seat
//                                                  (HASWINNER true) or drawn, and settles it
//     globalChangePlayerAttribute USER;KEY;VALUE   sets that account's attribute (a PlayerAttributeKey
//                                                  name) to VALUE and syncs the account
// Parameters are separated by ';'. An unknown command or bad parameters are logged and dropped.
using System;
using GameLogic;
using NetMessageCommon;

namespace GameServer
{
    public partial class GameServerService
    {
        partial void RegisterGmHandlers()
        {
            On<CWGM>(MessageType.CW_GM, OnGm);
        }

        private void OnGm(PlayerNetContext context, CWGM msg)
        {
            string[] gmParams = (msg.gmParams ?? "").Split(';');
            switch (msg.gmCommand)
            {
                case "endGame":
                    {
                        ServerGame game = FindGame(context.Account);
                        bool hasWinner;
                        int seatIndex;
                        if (gmParams.Length == 2 && game != null && game.Started && game.Game.CurGameStatus != GameStatus.GS_End
                            && bool.TryParse(gmParams[0], out hasWinner) && int.TryParse(gmParams[1], out seatIndex) && seatIndex >= 0 && seatIndex < game.Seats.Length)
                        {
                            game.End(hasWinner ? game.Game.PlayerList[seatIndex] : null, false);
                            return;
                        }
                        break;
                    }
                case "globalChangePlayerAttribute":
                    {
                        Account account = FindAccount(gmParams[0]);
                        PlayerAttributeKey key;
                        long value;
                        if (gmParams.Length == 3 && account != null && Enum.TryParse(gmParams[1], out key) && long.TryParse(gmParams[2], out value))
                        {
                            account.SetAttribute(key, value);
                            SyncAccount(account);
                            return;
                        }
                        break;
                    }
            }
            Log("gm " + msg.gmCommand + " " + msg.gmParams + " dropped");
        }
    }
}

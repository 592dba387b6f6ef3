// Stands in for the game server's GM commands (CW_GM), those the client's load test and the debug
// GUI's GM tab send:
//     endGame HASWINNER;SEAT                       ends the sender's running game, won by that seat
//                                                  (HASWINNER true) or drawn, and settles it
//     globalChangePlayerAttribute USER;KEY;VALUE   sets that account's attribute (a PlayerAttributeKey
//                                                  name) to VALUE and syncs the account
//     systemNotification TYPE;TITLE;CONTEXT        sends every account online a notice of that
//                                                  SystemNotificationType name (Marquee, NoticeMessage, …)
//     systemMail USER;SUBJECT;CONTEXT[;ITEM;COUNT]…  puts a system mail into that account's box, with
//                                                  the items (item template id, count) to take from it
//     addCdKey KEY;DROPPOOLID                      makes a CD key the server knows, giving that drop pool
// Parameters are separated by ';'. An unknown command or bad parameters are logged and dropped.
using System;
using System.Collections.Generic;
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
                case "systemNotification":
                    {
                        SystemNotificationType type;
                        if (gmParams.Length == 3 && Enum.TryParse(gmParams[0], out type))
                        {
                            Notify(new SystemNotification { systemNotificationType = type, title = gmParams[1], context = gmParams[2], broadcast = true });
                            return;
                        }
                        break;
                    }
                case "systemMail":
                    {
                        Account account = FindAccount(gmParams[0]);
                        List<ItemInfo> items = new List<ItemInfo>();
                        int itemTemplateId;
                        int count;
                        for (int i = 3; i + 1 < gmParams.Length && int.TryParse(gmParams[i], out itemTemplateId) && int.TryParse(gmParams[i + 1], out count); i += 2)
                        {
                            items.Add(new ItemInfo { ItemTemplateId = itemTemplateId, PileCount = count });
                        }
                        if (gmParams.Length >= 3 && account != null && items.Count * 2 == gmParams.Length - 3)
                        {
                            AddMail(account, null, gmParams[1], gmParams[2], items);
                            return;
                        }
                        break;
                    }
                case "addCdKey":
                    {
                        int dropPoolId;
                        if (gmParams.Length == 2 && gmParams[0] != "" && int.TryParse(gmParams[1], out dropPoolId))
                        {
                            CdKeys[gmParams[0]] = dropPoolId;
                            return;
                        }
                        break;
                    }
            }
            Log("gm " + msg.gmCommand + " " + msg.gmParams + " dropped");
        }
    }
}

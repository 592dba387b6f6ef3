// Stands in for the game server's GM commands (CW_GM), those the client's load test sends:
//     globalChangePlayerAttribute USER;KEY;VALUE   sets that account's attribute (a PlayerAttributeKey
//                                                  name) to VALUE and syncs the account
// Parameters are separated by ';'. An unknown command or bad parameters are logged and dropped.
using System;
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

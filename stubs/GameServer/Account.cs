// Stands in for the game server's account store: accounts live in memory for the server's run.
using System.Collections.Generic;
using NetMessageCommon;

namespace GameServer
{
    public class Account
    {
        public string Password;
        public readonly AccountInfo Info = new AccountInfo();
        public readonly List<MailInfo> Mails = new List<MailInfo>();
        public readonly List<RelationInfo> Relations = new List<RelationInfo>();
        public PlayerNetContext Context;

        public long UserId
        {
            get { return Info.userId; }
        }

        public long GetAttribute(PlayerAttributeKey key)
        {
            foreach (PlayerAttributeKeyValue kv in Info.playerAttributeKeyValues)
            {
                if (kv.key == key)
                {
                    return kv.value;
                }
            }
            return 0;
        }

        public void SetAttribute(PlayerAttributeKey key, long value)
        {
            foreach (PlayerAttributeKeyValue kv in Info.playerAttributeKeyValues)
            {
                if (kv.key == key)
                {
                    kv.value = value;
                    return;
                }
            }
            PlayerAttributeKeyValue added = new PlayerAttributeKeyValue();
            added.key = key;
            added.value = value;
            Info.playerAttributeKeyValues.Add(added);
        }
    }
}

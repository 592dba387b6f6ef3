// Stands in for the game's login and account server: register, log in (by password or token),
// visitor accounts and their binding, and the syncs the client waits for after a login.
using System;
using System.Collections.Generic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;
using ServerCommon;

namespace GameServer
{
    public partial class GameServerService
    {
        public const string GAME_SERVER_VERSION = "1.0.12";
        public const int START_GOLD = 10000;
        public const int START_DIAMOND = 100;

        private readonly Dictionary<string, Account> m_accounts = new Dictionary<string, Account>();
        private long m_nextUserId = 10001;

        public Account FindAccount(string userName)
        {
            Account account;
            m_accounts.TryGetValue(userName ?? "", out account);
            return account;
        }

        public Account FindAccount(long userId)
        {
            foreach (Account account in m_accounts.Values)
            {
                if (account.UserId == userId)
                {
                    return account;
                }
            }
            return null;
        }

        private void RegisterHandlers()
        {
            On<CWVisitorBind>(MessageType.CW_VISITOR_BIND, OnVisitorBind);
            On<CWRoomList>(MessageType.CW_ROOM_LIST, OnRoomList);
            // The auth messages are handled in OnAuth; a handler entry lets them through.
            On<CPLogin>(MessageType.CP_LOGIN, (context, msg) => { });
            On<CPRegister>(MessageType.CP_REGISTER, (context, msg) => { });
            On<CPTokenLogin>(MessageType.CP_TOKEN_LOGIN, (context, msg) => { });
            RegisterHallHandlers();
            RegisterGameHandlers();
            RegisterSocialHandlers();
            RegisterShopHandlers();
            RegisterGmHandlers();
        }

        // The game (matching, the table), the social jobs (chat, friends, ranking, mail, missions),
        // the shop jobs and the GM commands each register their handlers in a file of their own.
        partial void RegisterGameHandlers();

        partial void RegisterSocialHandlers();

        partial void RegisterShopHandlers();

        partial void RegisterGmHandlers();

        private void OnAuth(ServerCommon.SocketInfo socketInfo, MessageType messageType, object msg)
        {
            switch (messageType)
            {
                case MessageType.CP_REGISTER:
                    OnRegister(Bind(socketInfo, "register:" + Guid.NewGuid(), false), (CPRegister)msg);
                    break;
                case MessageType.CP_LOGIN:
                    OnLogin(socketInfo, (CPLogin)msg);
                    break;
                case MessageType.CP_TOKEN_LOGIN:
                    OnTokenLogin(socketInfo, (CPTokenLogin)msg);
                    break;
                default:
                    // As the library does for a session not yet authed: anything before the login is dropped.
                    Log("dropped before login: " + messageType);
                    break;
            }
        }

        private Account CreateAccount(string userName, string password, string nickName, bool isVisitor, string saleChannel)
        {
            Account account = new Account();
            account.Password = password;
            account.Info.userId = m_nextUserId++;
            account.Info.userName = userName;
            account.Info.nickName = nickName;
            account.Info.isVisitor = isVisitor;
            account.Info.saleChannel = saleChannel;
            foreach (ActionRecordKey key in Enum.GetValues(typeof(ActionRecordKey)))
            {
                ActionRecordKeyValue record = new ActionRecordKeyValue();
                record.key = key;
                account.Info.actionRecordKeyValues.Add(record);
            }
            // The client reads a win streak for each game type and a count for each award key.
            foreach (GameType gameType in Enum.GetValues(typeof(GameType)))
            {
                IntIntKeyValue winStreak = new IntIntKeyValue();
                winStreak.key = (int)gameType;
                account.Info.gameTypeWinStreakCountKeyValues.Add(winStreak);
            }
            foreach (AwardKey key in Enum.GetValues(typeof(AwardKey)))
            {
                AwardKeyValue award = new AwardKeyValue();
                award.key = key;
                account.Info.awardKeyValues.Add(award);
            }
            // Each slot of the card slot table starts at its grade 0.
            foreach (CardSlot_CardSlot template in LocalModelManager.Instance.GetCardSlot_CardSlotModelInstance().GetAllElements().FindAll(p => p.Grade == 0))
            {
                CardSlotInfo slot = new CardSlotInfo();
                slot.Id = account.Info.cardSlotInfos.Count + 1;
                slot.UserId = account.UserId;
                slot.CardSlotIndex = template.SlotIndex;
                slot.CardSlotTemplateId = template.Id;
                slot.CardTemplateIdInSlot = ConstantUtil.IntInvalid;
                account.Info.cardSlotInfos.Add(slot);
            }
            account.SetAttribute(PlayerAttributeKey.Gold, START_GOLD);
            account.SetAttribute(PlayerAttributeKey.Diamond, START_DIAMOND);
            UpdateMissions(account);
            m_accounts[userName] = account;
            return account;
        }

        private void OnRegister(PlayerNetContext context, CPRegister msg)
        {
            PCRegister reply = new PCRegister();
            reply.isVisitor = msg.isVisitor;
            if (msg.isVisitor)
            {
                string name = "visitor" + m_nextUserId;
                string password = Guid.NewGuid().ToString("N").Substring(0, 8);
                CreateAccount(name, password, name, true, msg.saleChannel);
                reply.result = true;
                reply.userName = name;
                reply.password = password;
            }
            else if (string.IsNullOrEmpty(msg.userName) || string.IsNullOrEmpty(msg.password) || string.IsNullOrEmpty(msg.nickName))
            {
                reply.result = false;
                reply.failReason = "RegisterFailedEmptyField";
            }
            else if (FindAccount(msg.userName) != null)
            {
                reply.result = false;
                reply.failReason = "RegisterFailedUserNameTaken";
            }
            else
            {
                CreateAccount(msg.userName, msg.password, msg.nickName, false, msg.saleChannel);
                reply.result = true;
                reply.userName = msg.userName;
                reply.password = msg.password;
            }
            Log("register " + msg.userName + " -> " + reply.result + " " + reply.failReason);
            Send(context, reply);
        }

        private void OnLogin(ServerCommon.SocketInfo socketInfo, CPLogin msg)
        {
            Account account = FindAccount(msg.userName);
            PCLogin reply = new PCLogin();
            reply.userName = msg.userName;
            if (account == null || account.Password != msg.password)
            {
                reply.result = false;
                reply.failReason = account == null ? "LoginFailedNoAccount" : "LoginFailedWrongPassword";
                Send(Bind(socketInfo, "refused:" + Guid.NewGuid(), false), reply);
                Log("login " + msg.userName + " refused: " + reply.failReason);
                return;
            }
            PlayerNetContext context = Bind(socketInfo, account.Info.userName, false);
            if (context == null)
            {
                return;
            }
            account.Info.token = Guid.NewGuid().ToString("N");
            // A login on a later day than the last one counts one more login day.
            if (TimeUtil.StringToDateTime(account.Info.lastLoginTime).Date != TimeUtil.NowDateTime().Date)
            {
                AddActionRecord(account, ActionRecordKey.AccumulativeLoginDay, 1);
            }
            account.Info.lastLoginTime = TimeUtil.DateTimeToString(TimeUtil.NowDateTime());
            Attach(context, account);
            reply.result = true;
            reply.userId = account.UserId;
            reply.token = account.Info.token;
            Send(context, reply);
            Log("login " + msg.userName + " ok");
            SendLoginSyncs(account);
        }

        private void OnTokenLogin(ServerCommon.SocketInfo socketInfo, CPTokenLogin msg)
        {
            Account account = FindAccount(msg.userName);
            bool valid = account != null && account.Info.token == msg.token;
            PlayerNetContext context = valid ? Bind(socketInfo, account.Info.userName, msg.isClientReconnect) : null;
            if (context == null && valid)
            {
                // No session left to resume: a fresh one for the same account.
                context = Bind(socketInfo, account.Info.userName, false);
            }
            PCTokenLogin reply = new PCTokenLogin();
            reply.isClientReconnect = msg.isClientReconnect;
            reply.result = context != null;
            if (context == null)
            {
                Send(Bind(socketInfo, "refused:" + Guid.NewGuid(), false), reply);
                Log("token login " + msg.userName + " refused");
                return;
            }
            Attach(context, account);
            Send(context, reply);
            Log("token login " + msg.userName + " ok, reconnect = " + msg.isClientReconnect);
            SendLoginSyncs(account);
            // A player back from a dropped connection is pointed at the seat it left.
            if (FindGame(account) != null)
            {
                SendCurPosition(account);
            }
        }

        private void Attach(PlayerNetContext context, Account account)
        {
            context.Account = account;
            account.Context = context;
        }

        private void SendLoginSyncs(Account account)
        {
            PCSubmitClientInfo clientInfo = new PCSubmitClientInfo();
            clientInfo.gameServerVersion = GAME_SERVER_VERSION;
            clientInfo.serverIsOpen = true;
            clientInfo.clientDownloadUrl = "";
            clientInfo.disscusUrl = "";
            Send(account.Context, clientInfo);
            SyncAccount(account);
            WCSyncItemInfo items = new WCSyncItemInfo();
            items.userId = account.UserId;
            items.itemInfos.AddRange(account.Info.itemInfos);
            Send(account.Context, items);
            SyncMails(account);
            SyncRelations(account);
        }

        public void SyncAccount(Account account)
        {
            WCSyncAccount sync = new WCSyncAccount();
            sync.accountInfo = account.Info;
            Send(account.Context, sync);
        }

        public void SyncMails(Account account)
        {
            WCSyncMailInfo sync = new WCSyncMailInfo();
            sync.userId = account.UserId;
            sync.mailInfos.AddRange(account.Mails);
            Send(account.Context, sync);
        }

        public void SyncRelations(Account account)
        {
            WCSyncRelationInfo sync = new WCSyncRelationInfo();
            sync.userId = account.UserId;
            sync.relationInfos.AddRange(account.Relations);
            Send(account.Context, sync);
        }

        private void OnVisitorBind(PlayerNetContext context, CWVisitorBind msg)
        {
            Account account = context.Account;
            WCVisitorBind reply = new WCVisitorBind();
            reply.userId = account.UserId;
            reply.oldUserName = account.Info.userName;
            if (!account.Info.isVisitor)
            {
                reply.failReason = "VisitorBindFailedNotVisitor";
            }
            else if (string.IsNullOrEmpty(msg.userName) || string.IsNullOrEmpty(msg.password))
            {
                reply.failReason = "RegisterFailedEmptyField";
            }
            else if (FindAccount(msg.userName) != null)
            {
                reply.failReason = "RegisterFailedUserNameTaken";
            }
            else
            {
                m_accounts.Remove(account.Info.userName);
                account.Info.userName = msg.userName;
                account.Info.nickName = string.IsNullOrEmpty(msg.nickName) ? msg.userName : msg.nickName;
                account.Info.isVisitor = false;
                account.Password = msg.password;
                m_accounts[msg.userName] = account;
                reply.result = true;
                reply.failReason = "VisitorBindSuccess";
            }
            reply.userName = account.Info.userName;
            reply.nickName = account.Info.nickName;
            reply.password = account.Password;
            Send(context, reply);
            if (reply.result)
            {
                SyncAccount(account);
            }
        }
    }
}

// Stands in for the game's chat, relation, ranking, mail and mission servers, and for the hall's
// smaller requests (CD keys, suggestions, the award address, card slots, private cards, system
// notices): each request is answered from the accounts' state and the data tables.
using System;
using System.Collections.Generic;
using GameService.ClientServerCommon.TemplateUtil;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;
using ServerCommon;

namespace GameServer
{
    public partial class GameServerService
    {
        public const int WORLD_CHAT_GROUP_INDEX = 1;

        private readonly List<ChatGroupInfo> m_chatGroups = new List<ChatGroupInfo>();
        private readonly Dictionary<int, List<ChatRecordInfo>> m_chatRecords = new Dictionary<int, List<ChatRecordInfo>>();
        private long m_nextChatRecordId = 1;
        private int m_nextMailIndex = 1;
        private readonly Dictionary<long, CWChangeAddress> m_addresses = new Dictionary<long, CWChangeAddress>();
        private readonly List<CWSuggestion> m_suggestions = new List<CWSuggestion>();

        /// <summary>CD keys the server knows, each with the drop pool it gives; a key is used once.</summary>
        public readonly Dictionary<string, int> CdKeys = new Dictionary<string, int>();

        public List<CWSuggestion> Suggestions
        {
            get { return m_suggestions; }
        }

        partial void RegisterSocialHandlers()
        {
            ChatGroupInfo world = new ChatGroupInfo();
            world.ChatGroupType = ChatGroupType.CGT_WORLD;
            world.GroupIndex = WORLD_CHAT_GROUP_INDEX;
            world.ChatGroupId = WORLD_CHAT_GROUP_INDEX;
            world.CreateTime = Now();
            m_chatGroups.Add(world);
            m_chatRecords[world.GroupIndex] = new List<ChatRecordInfo>();

            On<CWGetChatGroup>(MessageType.CW_GET_CHAT_GROUP, OnGetChatGroup);
            On<CWGetBackwardChatRecordHistory>(MessageType.CW_GET_BACKWARD_CHAT_RECORD_HISTORY, OnGetChatRecordHistory);
            On<CWNewChatGroup>(MessageType.CW_NEW_CHAT_GROUP, OnNewChatGroup);
            On<CWSendChatRecord>(MessageType.CW_SEND_CHAT_RECORD, OnSendChatRecord);
            On<CWJoinChatGroup>(MessageType.CW_JOIN_CHAT_GROUP, OnJoinChatGroup);
            On<CWQuitChatGroup>(MessageType.CW_QUIT_CHAT_GROUP, OnQuitChatGroup);
            On<CWGetGiftRequest>(MessageType.CW_GET_GIFT_REQUEST, OnGetGift);
            On<CWAddRelationInfoRequest>(MessageType.CW_ADD_RELATION_INFO_REQUEST, OnAddRelationRequest);
            On<CWAddRelationInfoResponse>(MessageType.CW_ADD_RELATION_INFO_RESPONSE, OnAddRelationResponse);
            On<CWDelRelationInfo>(MessageType.CW_DEL_RELATION_INFO, OnDelRelation);
            On<CWRequestAccountInfos>(MessageType.CW_REQUEST_ACCOUNT_INFOS, OnRequestAccountInfos);
            On<CWRequestRankingInfos>(MessageType.CW_REQUEST_RANKING_INFOS, OnRequestRankingInfos);
            On<CWReadMail>(MessageType.CW_READ_MAIL, OnReadMail);
            On<CWGetItemsMail>(MessageType.CW_GET_ITEMS_MAIL, OnGetItemsMail);
            On<CWSendMail>(MessageType.CW_SEND_MAIL, OnSendMail);
            On<CWGetMissionReward>(MessageType.CW_GET_MISSION_REWARD, OnGetMissionReward);
            On<CWExchangeCdKey>(MessageType.CW_EXCHANGE_CD_KEY, OnExchangeCdKey);
            On<CWSuggestion>(MessageType.CW_SUGGESTION, (context, msg) => m_suggestions.Add(msg));
            On<CWRequestAddress>(MessageType.CW_REQUEST_ADDRESS, OnRequestAddress);
            On<CWChangeAddress>(MessageType.CW_CHANGE_ADDRESS, OnChangeAddress);
            On<CWGetAward>(MessageType.CW_GET_AWARD, OnGetAward);
            On<CWCardSlotUpgrade>(MessageType.CW_CARD_SLOT_UPGRADE, OnCardSlotUpgrade);
            On<CWUsePrivateCard>(MessageType.CW_USE_PRIVATECARD, OnUsePrivateCard);
        }

        private static string Now()
        {
            return TimeUtil.DateTimeToString(TimeUtil.NowDateTime());
        }

        #region chat

        private IEnumerable<Account> Members(ChatGroupInfo group)
        {
            if (group.ChatGroupType == ChatGroupType.CGT_WORLD)
            {
                return m_accounts.Values;
            }
            List<Account> members = new List<Account>();
            foreach (long userId in group.UserIdList)
            {
                Account account = FindAccount(userId);
                if (account != null)
                {
                    members.Add(account);
                }
            }
            return members;
        }

        private ChatGroupInfo FindChatGroup(int groupIndex)
        {
            return m_chatGroups.Find(p => p.GroupIndex == groupIndex);
        }

        private void SendChatGroup(Account account, ChatGroupInfo group)
        {
            PCUpdateChatGroup update = new PCUpdateChatGroup();
            update.chatGroupInfos.Add(group);
            Send(account.Context, update);
        }

        private void OnGetChatGroup(PlayerNetContext context, CWGetChatGroup msg)
        {
            PCUpdateChatGroup update = new PCUpdateChatGroup();
            foreach (ChatGroupInfo group in m_chatGroups)
            {
                if (group.ChatGroupType == ChatGroupType.CGT_WORLD || group.UserIdList.Contains(context.Account.UserId))
                {
                    update.chatGroupInfos.Add(group);
                }
            }
            Send(context, update);
        }

        /// <summary>
        /// Up to backwardCount records before currentRecordIndex; a negative index asks for the latest.
        /// </summary>
        private void OnGetChatRecordHistory(PlayerNetContext context, CWGetBackwardChatRecordHistory msg)
        {
            List<ChatRecordInfo> records;
            ChatGroupInfo group = FindChatGroup(msg.chatGroupIndex);
            if (group == null || !m_chatRecords.TryGetValue(msg.chatGroupIndex, out records))
            {
                return;
            }
            List<ChatRecordInfo> before = records.FindAll(p => msg.currentRecordIndex < 0 || p.RecordIndex < msg.currentRecordIndex);
            PCUpdateChatRecord update = new PCUpdateChatRecord();
            update.chatRecordInfos.AddRange(before.GetRange(Math.Max(0, before.Count - msg.backwardCount), Math.Min(before.Count, msg.backwardCount)));
            Send(context, update);
        }

        private void OnNewChatGroup(PlayerNetContext context, CWNewChatGroup msg)
        {
            List<long> userIds = new List<long>(msg.userIds);
            if (!userIds.Contains(context.Account.UserId))
            {
                userIds.Add(context.Account.UserId);
            }
            WCNewChatGroup reply = new WCNewChatGroup();
            ChatGroupInfo existing = m_chatGroups.Find(p => p.ChatGroupType == msg.chatGroupType && p.UserIdList.Count == userIds.Count && userIds.TrueForAll(p.UserIdList.Contains));
            if (existing != null || msg.chatGroupType == ChatGroupType.CGT_WORLD || userIds.Exists(p => FindAccount(p) == null))
            {
                reply.hasExist = existing != null;
                reply.failReason = GameLogic.GameLocalString.getStringWithoutFormat(existing != null ? "NewChatGroupFailed_HasSameMember" : "JoinChatGroupForWorldIsDisabled");
                Send(context, reply);
                if (existing != null)
                {
                    SendChatGroup(context.Account, existing);
                }
                return;
            }
            ChatGroupInfo group = new ChatGroupInfo();
            group.ChatGroupType = msg.chatGroupType;
            group.GroupIndex = m_chatGroups.Count + 1;
            group.ChatGroupId = group.GroupIndex;
            group.ManagerUserId = context.Account.UserId;
            group.CreateTime = Now();
            foreach (long userId in userIds)
            {
                group.UserIdList.Add(userId);
                group.NickNameList.Add(FindAccount(userId).Info.nickName);
            }
            m_chatGroups.Add(group);
            m_chatRecords[group.GroupIndex] = new List<ChatRecordInfo>();
            reply.result = true;
            Send(context, reply);
            foreach (Account member in Members(group))
            {
                SendChatGroup(member, group);
            }
        }

        /// <summary>
        /// Stores the record under the group's next index and sends it to every member. A gift's
        /// diamonds are taken from the sender when the record is stored.
        /// </summary>
        private void OnSendChatRecord(PlayerNetContext context, CWSendChatRecord msg)
        {
            Account sender = context.Account;
            ChatRecordInfo record = msg.chatRecordInfo;
            ChatGroupInfo group = FindChatGroup(record.ChatGroupIndex);
            if (group == null || sender.Info.chatForbidden || !new List<Account>(Members(group)).Contains(sender))
            {
                return;
            }
            if (record.GiftTotalDiamond < 0 || record.GiftCount < 0 || (record.GiftTotalDiamond > 0) != (record.GiftCount > 0)
                || record.GiftTotalDiamond < record.GiftCount || sender.GetAttribute(PlayerAttributeKey.Diamond) < record.GiftTotalDiamond)
            {
                return;
            }
            List<ChatRecordInfo> records = m_chatRecords[group.GroupIndex];
            record.ChatRecordId = m_nextChatRecordId++;
            record.SendUserId = sender.UserId;
            record.SenderNickName = sender.Info.nickName;
            record.SendTime = Now();
            record.RecordIndex = records.Count + 1;
            records.Add(record);
            group.lastChatRecordInfo = record;
            if (record.GiftTotalDiamond > 0)
            {
                sender.SetAttribute(PlayerAttributeKey.Diamond, sender.GetAttribute(PlayerAttributeKey.Diamond) - record.GiftTotalDiamond);
                SyncAccount(sender);
            }
            SendChatRecord(group, record);
        }

        private void SendChatRecord(ChatGroupInfo group, ChatRecordInfo record)
        {
            PCUpdateChatRecord update = new PCUpdateChatRecord();
            update.chatRecordInfos.Add(record);
            foreach (Account member in Members(group))
            {
                Send(member.Context, update);
            }
        }

        private void OnJoinChatGroup(PlayerNetContext context, CWJoinChatGroup msg)
        {
            ChatGroupInfo group = FindChatGroup(msg.chatGroupIndex);
            Account joining = FindAccount(msg.userId);
            if (group == null || joining == null || group.ChatGroupType == ChatGroupType.CGT_WORLD
                || !group.UserIdList.Contains(context.Account.UserId) || group.UserIdList.Contains(msg.userId))
            {
                return;
            }
            group.UserIdList.Add(joining.UserId);
            group.NickNameList.Add(joining.Info.nickName);
            foreach (Account member in Members(group))
            {
                SendChatGroup(member, group);
            }
        }

        private void OnQuitChatGroup(PlayerNetContext context, CWQuitChatGroup msg)
        {
            ChatGroupInfo group = FindChatGroup(msg.chatGroupIndex);
            int at = group == null ? -1 : group.UserIdList.IndexOf(context.Account.UserId);
            if (at < 0)
            {
                return;
            }
            group.UserIdList.RemoveAt(at);
            group.NickNameList.RemoveAt(at);
            foreach (Account member in Members(group))
            {
                SendChatGroup(member, group);
            }
        }

        /// <summary>
        /// A member opens a gift once; each share is what is left split evenly over the shares
        /// left, the last share taking the rest.
        /// </summary>
        private void OnGetGift(PlayerNetContext context, CWGetGiftRequest msg)
        {
            Account account = context.Account;
            ChatGroupInfo group = FindChatGroup(msg.chatGroupIndex);
            List<ChatRecordInfo> records;
            if (group == null || !m_chatRecords.TryGetValue(msg.chatGroupIndex, out records) || !new List<Account>(Members(group)).Contains(account))
            {
                return;
            }
            ChatRecordInfo record = records.Find(p => p.RecordIndex == msg.chatRecordIndex);
            if (record == null || record.GiftCount <= record.OpenedGiftUserIdList.Count || record.OpenedGiftUserIdList.Contains(account.UserId))
            {
                return;
            }
            int opened = 0;
            foreach (int count in record.OpenedGiftCountList)
            {
                opened += count;
            }
            int share = (record.GiftTotalDiamond - opened) / (record.GiftCount - record.OpenedGiftUserIdList.Count);
            if (record.OpenedGiftUserIdList.Count == record.GiftCount - 1)
            {
                share = record.GiftTotalDiamond - opened;
            }
            record.OpenedGiftUserIdList.Add(account.UserId);
            record.OpenedGiftCountList.Add(share);
            account.SetAttribute(PlayerAttributeKey.Diamond, account.GetAttribute(PlayerAttributeKey.Diamond) + share);
            SyncAccount(account);
            SendChatRecord(group, record);
        }

        #endregion

        #region relations

        private RelationInfo FindRelation(Account account, long relationUserId)
        {
            return account.Relations.Find(p => p.RelationUserId == relationUserId);
        }

        private RelationInfo AddRelation(Account account, Account other, RelationType relationType)
        {
            RelationInfo relation = FindRelation(account, other.UserId);
            if (relation == null)
            {
                relation = new RelationInfo();
                relation.UserId = account.UserId;
                relation.RelationUserId = other.UserId;
                account.Relations.Add(relation);
            }
            relation.RelationType = relationType;
            relation.RelationUserNickName = other.Info.nickName;
            relation.StartTime = Now();
            relation.Enable = true;
            relation.OnLine = other.Context != null && other.Context.NetContextStatus == NetContextStatus.Authed;
            return relation;
        }

        /// <summary>The target sees the request; nothing changes for a friend already made.</summary>
        private void OnAddRelationRequest(PlayerNetContext context, CWAddRelationInfoRequest msg)
        {
            Account requester = context.Account;
            Account target = FindAccount(msg.targetUserId);
            if (target == null || target == requester || FindRelation(target, requester.UserId) != null)
            {
                return;
            }
            AddRelation(target, requester, RelationType.BeRequestAdded);
            WCAddRelationInfoRequest notice = new WCAddRelationInfoRequest();
            notice.requestUserId = requester.UserId;
            Send(target.Context, notice);
            SyncRelations(target);
        }

        private void OnAddRelationResponse(PlayerNetContext context, CWAddRelationInfoResponse msg)
        {
            Account account = context.Account;
            Account requester = FindAccount(msg.requestUserId);
            RelationInfo request = FindRelation(account, msg.requestUserId);
            if (requester == null || request == null || request.RelationType != RelationType.BeRequestAdded)
            {
                return;
            }
            if (msg.agree)
            {
                AddRelation(account, requester, RelationType.Add);
                AddRelation(requester, account, RelationType.Add);
                SyncRelations(requester);
            }
            else
            {
                account.Relations.Remove(request);
            }
            SyncRelations(account);
        }

        private void OnDelRelation(PlayerNetContext context, CWDelRelationInfo msg)
        {
            Account account = context.Account;
            Account other = FindAccount(msg.targetUserId);
            account.Relations.RemoveAll(p => p.RelationUserId == msg.targetUserId);
            SyncRelations(account);
            if (other != null && other.Relations.RemoveAll(p => p.RelationUserId == account.UserId) > 0)
            {
                SyncRelations(other);
            }
        }

        private static AccountInfoForPublish Publish(Account account)
        {
            AccountInfoForPublish info = new AccountInfoForPublish();
            info.userId = account.UserId;
            info.userName = account.Info.userName;
            info.nickName = account.Info.nickName;
            info.gold = account.GetAttribute(PlayerAttributeKey.Gold);
            info.diamond = account.GetAttribute(PlayerAttributeKey.Diamond);
            info.score = account.GetAttribute(PlayerAttributeKey.Score);
            info.winCount = account.GetAttribute(PlayerAttributeKey.WinCount);
            info.lostCount = account.GetAttribute(PlayerAttributeKey.LostCount);
            info.drawCount = account.GetAttribute(PlayerAttributeKey.DrawCount);
            return info;
        }

        private void OnRequestAccountInfos(PlayerNetContext context, CWRequestAccountInfos msg)
        {
            WCAccountInfos reply = new WCAccountInfos();
            reply.userId = context.Account.UserId;
            foreach (long userId in msg.userIds)
            {
                Account account = FindAccount(userId);
                if (account != null)
                {
                    reply.userIds.Add(userId);
                    reply.accountInfos.Add(Publish(account));
                }
            }
            Send(context, reply);
        }

        #endregion

        #region ranking

        private static PlayerAttributeKey RankingAttribute(RankingKey key)
        {
            switch (key)
            {
                case RankingKey.Gold:
                    return PlayerAttributeKey.Gold;
                case RankingKey.BattleWin:
                    return PlayerAttributeKey.WinCount;
                default:
                    return PlayerAttributeKey.Score;
            }
        }

        /// <summary>All accounts, highest first; equal values keep the order the accounts were made in.</summary>
        private List<Account> Ranked(RankingKey key)
        {
            PlayerAttributeKey attribute = RankingAttribute(key);
            List<Account> ranked = new List<Account>(m_accounts.Values);
            ranked.Sort((a, b) => b.GetAttribute(attribute) != a.GetAttribute(attribute)
                ? b.GetAttribute(attribute).CompareTo(a.GetAttribute(attribute)) : a.UserId.CompareTo(b.UserId));
            return ranked;
        }

        /// <summary>
        /// The page asked for, and the asker's own ranks (1 = first) in the account sync.
        /// </summary>
        private void OnRequestRankingInfos(PlayerNetContext context, CWRequestRankingInfos msg)
        {
            Account account = context.Account;
            List<Account> ranked = Ranked(msg.rankingType);
            WCSortedAccountList reply = new WCSortedAccountList();
            reply.userId = account.UserId;
            reply.rankingType = msg.rankingType;
            for (int i = Math.Max(0, msg.startIndex); i < ranked.Count && i < msg.startIndex + msg.needCount; i++)
            {
                reply.accountInfos.Add(Publish(ranked[i]));
            }
            Send(context, reply);

            account.Info.ranks.Clear();
            foreach (RankingKey key in new[] { RankingKey.Gold, RankingKey.Score, RankingKey.BattleWin })
            {
                RankingKeyValue rank = new RankingKeyValue();
                rank.key = key;
                rank.value = Ranked(key).IndexOf(account) + 1;
                account.Info.ranks.Add(rank);
            }
            SyncAccount(account);
        }

        #endregion

        #region mail

        private MailInfo FindMail(Account account, int mailIndex)
        {
            return account.Mails.Find(p => p.MailIndex == mailIndex);
        }

        /// <summary>A mail into the account's box, from a player or (sender null) from the system.</summary>
        public MailInfo AddMail(Account receiver, Account sender, string subject, string context, List<ItemInfo> items)
        {
            MailInfo mail = new MailInfo();
            mail.MailIndex = m_nextMailIndex++;
            mail.UserId = sender == null ? 0 : sender.UserId;
            mail.SenderUserId = mail.UserId;
            mail.SenderNickName = sender == null ? "" : sender.Info.nickName;
            mail.IsSystemMail = sender == null;
            mail.ReceiverUserId = receiver.UserId;
            mail.ReceiverNickName = receiver.Info.nickName;
            mail.SendTime = Now();
            mail.Subject = subject;
            mail.Context = context;
            if (items != null)
            {
                mail.ItemInfos.AddRange(items);
            }
            receiver.Mails.Add(mail);
            SyncMails(receiver);
            return mail;
        }

        private void OnReadMail(PlayerNetContext context, CWReadMail msg)
        {
            MailInfo mail = FindMail(context.Account, msg.mailIndex);
            if (mail != null && !mail.HasRead)
            {
                mail.HasRead = true;
                mail.ReadTime = msg.readTime;
                SyncMails(context.Account);
            }
        }

        private void OnGetItemsMail(PlayerNetContext context, CWGetItemsMail msg)
        {
            MailInfo mail = FindMail(context.Account, msg.mailIndex);
            if (mail == null || mail.HasGotItems || mail.ItemInfos.Count == 0)
            {
                return;
            }
            mail.HasGotItems = true;
            GiveItems(context.Account, mail.ItemInfos);
            SyncMails(context.Account);
        }

        private void OnSendMail(PlayerNetContext context, CWSendMail msg)
        {
            Account receiver = FindAccount(msg.mailInfo.ReceiverUserId);
            if (receiver != null)
            {
                AddMail(receiver, context.Account, msg.mailInfo.Subject, msg.mailInfo.Context, null);
            }
        }

        #endregion

        #region items, missions

        /// <summary>
        /// Gold, diamond, score and exploit items go to the account's attributes; other items pile
        /// up in its item list. The account and its items are synced.
        /// </summary>
        public void GiveItems(Account account, List<ItemInfo> items)
        {
            foreach (ItemInfo item in items)
            {
                Item_Item template = LocalModelManager.Instance.GetItem_ItemModelInstance().GetElementById(item.ItemTemplateId);
                PlayerAttributeKey attribute;
                switch ((ItemType)template.ItemType)
                {
                    case ItemType.GoldItemType:
                        attribute = PlayerAttributeKey.Gold;
                        break;
                    case ItemType.DiamondItemType:
                        attribute = PlayerAttributeKey.Diamond;
                        break;
                    case ItemType.ScoreItemType:
                        attribute = PlayerAttributeKey.Score;
                        break;
                    case ItemType.ExploitItemType:
                        attribute = PlayerAttributeKey.Exploit;
                        break;
                    default:
                        ItemInfo owned = account.Info.itemInfos.Find(p => p.ItemTemplateId == item.ItemTemplateId);
                        if (owned == null)
                        {
                            owned = new ItemInfo();
                            owned.Id = account.Info.itemInfos.Count + 1;
                            owned.UserId = account.UserId;
                            owned.ItemTemplateId = item.ItemTemplateId;
                            owned.BuyTime = Now();
                            account.Info.itemInfos.Add(owned);
                        }
                        owned.PileCount = Math.Min(owned.PileCount + item.PileCount, template.PileLimit);
                        continue;
                }
                account.SetAttribute(attribute, account.GetAttribute(attribute) + item.PileCount);
            }
            SyncAccount(account);
            WCSyncItemInfo sync = new WCSyncItemInfo();
            sync.userId = account.UserId;
            sync.itemInfos.AddRange(account.Info.itemInfos);
            Send(account.Context, sync);
        }

        private static long ActionRecord(Account account, int key)
        {
            ActionRecordKeyValue record = account.Info.actionRecordKeyValues.Find(p => (int)p.key == key);
            return record == null ? 0 : record.value;
        }

        /// <summary>
        /// Each valid mission of the table gets its state from the account's action record it
        /// counts (Completed once the count is reached); a reward taken stays Rewarded.
        /// </summary>
        public void UpdateMissions(Account account)
        {
            foreach (Mission_Mission template in LocalModelManager.Instance.GetMission_MissionModelInstance().GetAllElements())
            {
                if (template.Valid == 0)
                {
                    continue;
                }
                MissionInfo mission = account.Info.missionInfos.Find(p => p.MissionTemplateId == template.Id);
                if (mission == null)
                {
                    mission = new MissionInfo();
                    mission.Id = template.Id;
                    mission.UserId = account.UserId;
                    mission.MissionTemplateId = template.Id;
                    mission.StartTime = Now();
                    account.Info.missionInfos.Add(mission);
                }
                mission.TriggerCount = (int)Math.Min(ActionRecord(account, template.ActionRecordKey), template.TriggerConditionCount);
                if (mission.MissionStatusType != MissionStatusType.Rewarded)
                {
                    mission.MissionStatusType = mission.TriggerCount >= template.TriggerConditionCount ? MissionStatusType.Completed : MissionStatusType.NoDone;
                }
            }
        }

        /// <summary>Adds to the account's action record and brings its missions up to date.</summary>
        public void AddActionRecord(Account account, ActionRecordKey key, int count)
        {
            account.Info.actionRecordKeyValues.Find(p => p.key == key).value += count;
            UpdateMissions(account);
        }

        /// <summary>
        /// A settled game sets the win streak of its game type; a win counts for the missions (and
        /// as a win against players in a player game).
        /// </summary>
        public void CountGame(Account account, GameType gameType, bool won)
        {
            IntIntKeyValue winStreak = account.Info.gameTypeWinStreakCountKeyValues.Find(p => p.key == (int)gameType);
            winStreak.value = won ? winStreak.value + 1 : 0;
            if (won)
            {
                AddActionRecord(account, ActionRecordKey.WinTimes, 1);
            }
            if (won && gameType == GameType.PlayerPlayer)
            {
                AddActionRecord(account, ActionRecordKey.PvpWin, 1);
            }
        }

        private void OnGetMissionReward(PlayerNetContext context, CWGetMissionReward msg)
        {
            Account account = context.Account;
            UpdateMissions(account);
            MissionInfo mission = account.Info.missionInfos.Find(p => p.MissionTemplateId == msg.missionTemplateId);
            WCGetMissionReward reply = new WCGetMissionReward();
            if (mission == null || mission.MissionStatusType == MissionStatusType.NoDone)
            {
                reply.failReason = "MissionRewardFailedNotDone";
            }
            else if (mission.MissionStatusType != MissionStatusType.Completed)
            {
                reply.failReason = "CanNotGetRewardTwice";
            }
            else
            {
                mission.MissionStatusType = MissionStatusType.Rewarded;
                Mission_Mission template = LocalModelManager.Instance.GetMission_MissionModelInstance().GetElementById(mission.MissionTemplateId);
                reply.result = true;
                Send(context, reply);
                GiveItems(account, DropTemplateUtil.GetMaybeDropItemInfos(template.DropPoolId));
                return;
            }
            Send(context, reply);
            SyncAccount(account);
        }

        #endregion

        #region hall

        private void OnExchangeCdKey(PlayerNetContext context, CWExchangeCdKey msg)
        {
            WCExchangeCdKey reply = new WCExchangeCdKey();
            int dropPoolId;
            if (msg.cdKeyPwd == null || !CdKeys.TryGetValue(msg.cdKeyPwd, out dropPoolId))
            {
                reply.failReason = "CdKeyFailedUnknown";
                Send(context, reply);
                return;
            }
            CdKeys.Remove(msg.cdKeyPwd);
            reply.result = true;
            Send(context, reply);
            GiveItems(context.Account, DropTemplateUtil.GetMaybeDropItemInfos(dropPoolId));
        }

        private void OnRequestAddress(PlayerNetContext context, CWRequestAddress msg)
        {
            WCRequestAddress reply = new WCRequestAddress();
            reply.userId = context.Account.UserId;
            CWChangeAddress address;
            if (m_addresses.TryGetValue(context.Account.UserId, out address))
            {
                reply.address = address.address;
                reply.postCode = address.postCode;
                reply.fullName = address.fullName;
                reply.cellPhone = address.cellPhone;
            }
            Send(context, reply);
        }

        private void OnChangeAddress(PlayerNetContext context, CWChangeAddress msg)
        {
            WCChangeAddress reply = new WCChangeAddress();
            reply.userId = context.Account.UserId;
            if (string.IsNullOrEmpty(msg.address) || string.IsNullOrEmpty(msg.fullName) || string.IsNullOrEmpty(msg.cellPhone))
            {
                reply.failReason = "AddressCantBeNull";
            }
            else
            {
                m_addresses[context.Account.UserId] = msg;
                reply.result = true;
            }
            Send(context, reply);
        }

        /// <summary>An award is taken from the count the account holds under its key.</summary>
        private void OnGetAward(PlayerNetContext context, CWGetAward msg)
        {
            Account account = context.Account;
            AwardKeyValue award = account.Info.awardKeyValues.Find(p => p.key == msg.awardKey);
            WCGetAward reply = new WCGetAward();
            reply.userId = account.UserId;
            if (award == null || msg.getCount <= 0 || award.value < msg.getCount)
            {
                reply.failReason = "FailedToReceive";
            }
            else if (!m_addresses.ContainsKey(account.UserId))
            {
                reply.failReason = "AddressCantBeNull";
            }
            else
            {
                award.value -= msg.getCount;
                reply.result = true;
                reply.failReason = "ReceiveSuccess";
            }
            // Synced before the reply, on which the client shows the award count left.
            SyncAccount(account);
            Send(context, reply);
        }

        /// <summary>The slot goes to the next grade of the card slot table, paid in gold.</summary>
        private void OnCardSlotUpgrade(PlayerNetContext context, CWCardSlotUpgrade msg)
        {
            Account account = context.Account;
            CardSlotInfo slot = account.Info.cardSlotInfos.Find(p => p.CardSlotIndex == msg.cardSlotIndex);
            CardSlot_CardSlot next = slot == null ? null : CardSlotTemplateUtil.GetNextCardSlotTemplate(slot.CardSlotTemplateId, msg.cardSlotIndex);
            WCCardSlotUpgrade reply = new WCCardSlotUpgrade();
            reply.cardSlotIndex = msg.cardSlotIndex;
            if (next == null)
            {
                reply.failReason = GameLogic.GameLocalString.getStringWithoutFormat("CardSlotPanel_UpgradeFull");
            }
            else if (account.GetAttribute(PlayerAttributeKey.Gold) < next.UpgradeCost)
            {
                reply.failReason = GameLogic.GameLocalString.getStringWithoutFormat("DoNotHaveEnoughCharge");
            }
            else
            {
                account.SetAttribute(PlayerAttributeKey.Gold, account.GetAttribute(PlayerAttributeKey.Gold) - next.UpgradeCost);
                slot.CardSlotTemplateId = next.Id;
                reply.result = true;
            }
            // Synced before the reply, on which the client rebuilds the slots from the account.
            SyncAccount(account);
            Send(context, reply);
        }

        /// <summary>
        /// Puts an owned private card (an item whose first effect parameter is the card) into a
        /// slot, or empties the slot with IntInvalid.
        /// </summary>
        private void OnUsePrivateCard(PlayerNetContext context, CWUsePrivateCard msg)
        {
            Account account = context.Account;
            CardSlotInfo slot = account.Info.cardSlotInfos.Find(p => p.CardSlotIndex == msg.cardSlotIndex);
            bool owned = account.Info.itemInfos.Exists(p =>
            {
                Item_Item template = LocalModelManager.Instance.GetItem_ItemModelInstance().GetElementById(p.ItemTemplateId);
                return template != null && template.ItemType == (int)ItemType.PrivateCardItemType && template.EffectParams.Length > 0 && template.EffectParams[0] == msg.cardTemplateId;
            });
            if (slot == null || (msg.cardTemplateId != ConstantUtil.IntInvalid && !owned))
            {
                return;
            }
            slot.CardTemplateIdInSlot = msg.cardTemplateId;
            WCUsePrivateCard reply = new WCUsePrivateCard();
            reply.cardTemplateId = msg.cardTemplateId;
            Send(context, reply);
            SyncAccount(account);
        }

        /// <summary>A notice to every account online (a marquee, a tip, a maintenance notice…).</summary>
        public void Notify(SystemNotification notification)
        {
            foreach (Account account in m_accounts.Values)
            {
                if (account.Context != null && account.Context.NetContextStatus == NetContextStatus.Authed)
                {
                    Send(account.Context, notification);
                }
            }
        }

        #endregion
    }
}

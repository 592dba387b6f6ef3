/*
 * Defines the account message shared by client and servers, plus a compact card record.
 * AccountInfo gathers a player's identity, login data, flags and many repeated lists of nested
 * messages, such as attributes, items, missions, rankings, card slots and arenas, so one decoded
 * instance holds the whole account. CommonCardInfo is a flat record of a card's template and
 * values. As in the other contracts, members are matched on the wire by ProtoMember number, lists
 * are filled in place, and undeclared fields are kept in an extension object.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace NetMessageCommon {
    /// <summary>
    /// Field numbers jump from 6 to 8 and from 10 to 12. protobuf-net matches members only by
    /// number, so gaps are allowed, but a number already in use must never move to a different
    /// member, or peers will misread that field.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"AccountInfo")]
    [global::System.Serializable]
    public class AccountInfo : global::ProtoBuf.IExtensible {
        private string _userName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName {
            get { return _userName; }
            set { _userName = value; }
        }
        private int _connectServerId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"connectServerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int connectServerId {
            get { return _connectServerId; }
            set { _connectServerId = value; }
        }
        private string _nickName;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string nickName {
            get { return _nickName; }
            set { _nickName = value; }
        }
        private string _token;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string token {
            get { return _token; }
            set { _token = value; }
        }
        /// <summary>
        /// Each nested list is a repeated sub-message field. Every element is written as its own
        /// length-prefixed message under the same number, and decoding adds elements to this
        /// existing list.
        /// </summary>
        private readonly List<PlayerAttributeKeyValue> _playerAttributeKeyValues = new List<PlayerAttributeKeyValue>();
        [global::ProtoBuf.ProtoMember(5, Name = @"playerAttributeKeyValues", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerAttributeKeyValue> playerAttributeKeyValues {
            get { return _playerAttributeKeyValues; }
        }

        private readonly List<ActionRecordKeyValue> _actionRecordKeyValues = new List<ActionRecordKeyValue>();
        [global::ProtoBuf.ProtoMember(6, Name = @"actionRecordKeyValues", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ActionRecordKeyValue> actionRecordKeyValues {
            get { return _actionRecordKeyValues; }
        }

        /// <summary>
        /// The enum is written as its integer value, so existing UserAuthorType numbers must stay
        /// stable.
        /// </summary>
        private UserAuthorType _userAuthorType;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"userAuthorType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public UserAuthorType userAuthorType {
            get { return _userAuthorType; }
            set { _userAuthorType = value; }
        }
        private readonly List<ItemInfo> _itemInfos = new List<ItemInfo>();
        [global::ProtoBuf.ProtoMember(9, Name = @"itemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ItemInfo> itemInfos {
            get { return _itemInfos; }
        }

        private readonly List<MissionInfo> _missionInfos = new List<MissionInfo>();
        [global::ProtoBuf.ProtoMember(10, Name = @"missionInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<MissionInfo> missionInfos {
            get { return _missionInfos; }
        }

        /// <summary>
        /// userId is number 12 although it is declared after several lists; declaration order in
        /// the class doesn't affect the wire layout.
        /// </summary>
        private long _userId;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Kept as a string, like the other times in these contracts.
        /// </summary>
        private string _lastLoginTime;
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"lastLoginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string lastLoginTime {
            get { return _lastLoginTime; }
            set { _lastLoginTime = value; }
        }
        private SyncBetweenServerType _syncBetweenServerType;
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"syncBetweenServerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public SyncBetweenServerType syncBetweenServerType {
            get { return _syncBetweenServerType; }
            set { _syncBetweenServerType = value; }
        }
        private long _accumulativeGoldVocherFromPveInLastDay;
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"accumulativeGoldVocherFromPveInLastDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long accumulativeGoldVocherFromPveInLastDay {
            get { return _accumulativeGoldVocherFromPveInLastDay; }
            set { _accumulativeGoldVocherFromPveInLastDay = value; }
        }
        /// <summary>
        /// Both this list and gameTypeWinStreakCountKeyValues use the generic IntIntKeyValue pair.
        /// The meaning of an entry's key and value comes only from which list it sits in, which on
        /// the wire is field 16 or 17.
        /// </summary>
        private readonly List<IntIntKeyValue> _gameConfigIdCompletedCountKeyValues = new List<IntIntKeyValue>();
        [global::ProtoBuf.ProtoMember(16, Name = @"gameConfigIdCompletedCountKeyValues", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<IntIntKeyValue> gameConfigIdCompletedCountKeyValues {
            get { return _gameConfigIdCompletedCountKeyValues; }
        }

        private readonly List<IntIntKeyValue> _gameTypeWinStreakCountKeyValues = new List<IntIntKeyValue>();
        [global::ProtoBuf.ProtoMember(17, Name = @"gameTypeWinStreakCountKeyValues", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<IntIntKeyValue> gameTypeWinStreakCountKeyValues {
            get { return _gameTypeWinStreakCountKeyValues; }
        }

        /// <summary>
        /// Required bools are written as 0 or 1 even when false, so a receiver always gets an
        /// explicit value for chatForbidden and isVisitor.
        /// </summary>
        private bool _chatForbidden;
        [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name = @"chatForbidden", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool chatForbidden {
            get { return _chatForbidden; }
            set { _chatForbidden = value; }
        }
        private bool _isVisitor;
        [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name = @"isVisitor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isVisitor {
            get { return _isVisitor; }
            set { _isVisitor = value; }
        }
        /// <summary>
        /// ranks and yesterdayRanks share the RankingKeyValue type. Only the field number, 20 or
        /// 21, tells the receiver which list an entry belongs to.
        /// </summary>
        private readonly List<RankingKeyValue> _ranks = new List<RankingKeyValue>();
        //排名
        [global::ProtoBuf.ProtoMember(20, Name = @"ranks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<RankingKeyValue> ranks {
            get { return _ranks; }
        }

        private readonly List<RankingKeyValue> _yesterdayRanks = new List<RankingKeyValue>();
        [global::ProtoBuf.ProtoMember(21, Name = @"yesterdayRanks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<RankingKeyValue> yesterdayRanks {
            get { return _yesterdayRanks; }
        }
        /// <summary>
        /// One CardSlotInfo sub-message per slot, each with its own user id field alongside this
        /// account's userId.
        /// </summary>
        private readonly List<CardSlotInfo> _cardSlotInfos = new List<CardSlotInfo>();
        //卡牌槽
        [global::ProtoBuf.ProtoMember(22, Name = @"cardSlotInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CardSlotInfo> cardSlotInfos {
            get { return _cardSlotInfos; }
        }
        private readonly List<ArenaInfo> _arenaInfos = new List<ArenaInfo>();
        //新版排名竞技降级赛
        [global::ProtoBuf.ProtoMember(23, Name = @"arenaInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ArenaInfo> arenaInfos {
            get { return _arenaInfos; }
        }
        private int _headIconId;
        //头像
        [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name = @"headIconId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int headIconId {
            get { return _headIconId; }
            set { _headIconId = value; }
        }
        private string _saleChannel;
        [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name = @"saleChannel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        //当前渠道Id
        public string saleChannel {
            get { return _saleChannel; }
            set { _saleChannel = value; }
        }
        private string _saleChannelProxy;
        //代理渠道
        [global::ProtoBuf.ProtoMember(26, IsRequired = true, Name = @"saleChannelProxy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string saleChannelProxy {
            get { return _saleChannelProxy; }
            set { _saleChannelProxy = value; }
        }
        private readonly List<AwardKeyValue> _awardKeyValues = new List<AwardKeyValue>();
        //平台奖励
        [global::ProtoBuf.ProtoMember(27, Name = @"awardKeyValues", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AwardKeyValue> awardKeyValues {
            get { return _awardKeyValues; }
        }
        /// <summary>
        /// Unknown-field store, as in the other contracts. Extra account fields from a peer with a
        /// wider contract survive a decode and re-encode through this class.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    /// <summary>
    /// A flat card record in which all six members are required scalars, so every value is always
    /// written.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CommonCardInfo")]
    [global::System.Serializable]
    public class CommonCardInfo : global::ProtoBuf.IExtensible {
        private int _cardTemplateId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"cardTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardTemplateId {
            get { return _cardTemplateId; }
            set { _cardTemplateId = value; }
        }
        private int _cardTransferId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"cardTransferId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardTransferId {
            get { return _cardTransferId; }
            set { _cardTransferId = value; }
        }
        /// <summary>
        /// A plain int; this class gives no meaning to its bits or values.
        /// </summary>
        private int _canActiveTypes;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"canActiveTypes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int canActiveTypes {
            get { return _canActiveTypes; }
            set { _canActiveTypes = value; }
        }
        /// <summary>
        /// A required bool, sent as 0 or 1 on every card.
        /// </summary>
        private bool _done;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"done", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool done {
            get { return _done; }
            set { _done = value; }
        }
        /// <summary>
        /// ATK and StrategyCost are signed ints encoded as plain varints, so a negative value would
        /// take ten bytes on the wire.
        /// </summary>
        private int _ATK;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"ATK", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ATK {
            get { return _ATK; }
            set { _ATK = value; }
        }
        private int _StrategyCost;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"StrategyCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int StrategyCost {
            get { return _StrategyCost; }
            set { _StrategyCost = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

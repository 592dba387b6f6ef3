/*
 * Defines the protobuf-net contracts for a single chat message and for a chat group. The group
 * carries its latest message as a nested ChatRecordInfo. Both classes only hold data: getters and
 * setters store values without checks, and each list is created once and exposed only through a
 * getter, so callers fill it with Add rather than assigning a new list. protobuf-net writes each
 * member under its ProtoMember number, so those numbers, not property names or declaration order,
 * must stay fixed between the client and the servers that share these classes. Fields that arrive
 * under numbers a class doesn't declare are kept in that class's extension object.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace NetMessageCommon {
    /// <summary>
    /// One chat message, used for both plain text and gift messages. Because every scalar gift
    /// field is marked IsRequired, the gift values are written on every record, even when they are
    /// zero on a plain text message.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ChatRecordInfo")]
    [global::System.Serializable]
    public class ChatRecordInfo : global::ProtoBuf.IExtensible {
        /// <summary>
        /// IsRequired on this and the other scalar members makes protobuf-net write the value even
        /// when it equals the default. TwosComplement encodes a long as a plain varint, so a
        /// negative id would take ten bytes on the wire.
        /// </summary>
        private long _ChatRecordId;
        //id
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ChatRecordId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long ChatRecordId {
            get { return _ChatRecordId; }
            set { _ChatRecordId = value; }
        }
        private long _SendUserId;
        //发送者UserId
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"SendUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long SendUserId {
            get { return _SendUserId; }
            set { _SendUserId = value; }
        }
        private string _SenderNickName;
        //发送者昵称
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"SenderNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SenderNickName {
            get { return _SenderNickName; }
            set { _SenderNickName = value; }
        }
        /// <summary>
        /// The send time travels as text, so both ends must agree on its format; this class neither
        /// parses nor checks it.
        /// </summary>
        private string _SendTime;
        //发送时间
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"SendTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string SendTime {
            get { return _SendTime; }
            set { _SendTime = value; }
        }
        /// <summary>
        /// A plain int group number. ChatGroupInfo identifies a group by both a long ChatGroupId
        /// and an int GroupIndex, and nothing in this class ties this value to either of them.
        /// </summary>
        private int _ChatGroupIndex;
        //聊天组
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"ChatGroupIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ChatGroupIndex {
            get { return _ChatGroupIndex; }
            set { _ChatGroupIndex = value; }
        }
        /// <summary>
        /// With TwosComplement, an enum goes on the wire as its underlying integer. Renumbering
        /// ChatMessageType members therefore changes what peers built from the other numbering will
        /// read.
        /// </summary>
        private ChatMessageType _ChatMessageType;
        //消息类型
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"ChatMessageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ChatMessageType ChatMessageType {
            get { return _ChatMessageType; }
            set { _ChatMessageType = value; }
        }
        private string _MessageText;
        //消息内容
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"MessageText", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string MessageText {
            get { return _MessageText; }
            set { _MessageText = value; }
        }
        private ChatMessageStatus _ChatMessageStatus;
        //状态
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"ChatMessageStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ChatMessageStatus ChatMessageStatus {
            get { return _ChatMessageStatus; }
            set { _ChatMessageStatus = value; }
        }
        private int _GiftSalePackageTemplateId;
        //礼物Id
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"GiftSalePackageTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int GiftSalePackageTemplateId {
            get { return _GiftSalePackageTemplateId; }
            set { _GiftSalePackageTemplateId = value; }
        }
        private int _GiftTotalDiamond;
        //金币数量
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"GiftTotalDiamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int GiftTotalDiamond {
            get { return _GiftTotalDiamond; }
            set { _GiftTotalDiamond = value; }
        }
        private int _GiftCount;
        //礼匣个数
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"GiftCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int GiftCount {
            get { return _GiftCount; }
            set { _GiftCount = value; }
        }
        private ChatGiftGiveMethodType _ChatGiftGiveMethodType;
        //赠送类型
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"ChatGiftGiveMethodType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ChatGiftGiveMethodType ChatGiftGiveMethodType {
            get { return _ChatGiftGiveMethodType; }
            set { _ChatGiftGiveMethodType = value; }
        }
        private long _AssignOpenGiftUserId;
        //分配送给哪个玩家
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"AssignOpenGiftUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long AssignOpenGiftUserId {
            get { return _AssignOpenGiftUserId; }
            set { _AssignOpenGiftUserId = value; }
        }
        /// <summary>
        /// Repeated field with no setter, so protobuf-net adds decoded ids into this existing
        /// instance. An empty list writes nothing and comes back as an empty list, never null.
        /// Decoding into an object that already holds ids appends to them instead of replacing
        /// them. The list isn't packed, so each id is written with its own field key.
        /// </summary>
        private readonly List<long> _OpenedGiftUserIdList = new List<long>();
        ///已领取玩家id
        [global::ProtoBuf.ProtoMember(14, Name = @"OpenedGiftUserIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<long> OpenedGiftUserIdList {
            get { return _OpenedGiftUserIdList; }
        }

        /// <summary>
        /// Kept separate from OpenedGiftUserIdList. The class never checks that the two lists have
        /// the same length, so any pairing by position is up to the code that fills them.
        /// </summary>
        private readonly List<int> _OpenedGiftCountList = new List<int>();
        //已领取数量
        [global::ProtoBuf.ProtoMember(15, Name = @"OpenedGiftCountList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> OpenedGiftCountList {
            get { return _OpenedGiftCountList; }
        }

        /// <summary>
        /// Field numbers of 16 and above need a two-byte key on the wire instead of one, so this
        /// member and the next cost one extra byte each.
        /// </summary>
        private int _RecordIndex;
        //上传的记录编号	发送放记录一下，方便客户端错误恢复
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"RecordIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int RecordIndex {
            get { return _RecordIndex; }
            set { _RecordIndex = value; }
        }

        private long _SenderHonorayTitleId;
        //称号
        [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name = @"SenderHonorayTitleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long SenderHonorayTitleId {
            get { return _SenderHonorayTitleId; }
            set { _SenderHonorayTitleId = value; }
        }
        /// <summary>
        /// Stores fields whose numbers this class doesn't declare, so they can be written back out
        /// unchanged. GetExtensionObject creates the store lazily, and only when createIfMissing is
        /// true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A chat group with its members and its most recent message. Member ids and member nicknames
    /// are carried in two separate lists.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"ChatGroupInfo")]
    [global::System.Serializable]
    public class ChatGroupInfo : global::ProtoBuf.IExtensible {
        private long _ChatGroupId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ChatGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long ChatGroupId {
            get { return _ChatGroupId; }
            set { _ChatGroupId = value; }
        }
        private ChatGroupType _ChatGroupType;
        //聊天组类型
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ChatGroupType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ChatGroupType ChatGroupType {
            get { return _ChatGroupType; }
            set { _ChatGroupType = value; }
        }
        private long _ManagerUserId;
        //群主帐号
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ManagerUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long ManagerUserId {
            get { return _ManagerUserId; }
            set { _ManagerUserId = value; }
        }
        /// <summary>
        /// Creation time is stored as text, just like SendTime in ChatRecordInfo.
        /// </summary>
        private string _CreateTime;
        //创建时间
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"CreateTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string CreateTime {
            get { return _CreateTime; }
            set { _CreateTime = value; }
        }
        private readonly List<long> _UserIdList = new List<long>();
        //成员们
        [global::ProtoBuf.ProtoMember(5, Name = @"UserIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<long> UserIdList {
            get { return _UserIdList; }
        }

        private int _GroupIndex;
        //组编号
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"GroupIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int GroupIndex {
            get { return _GroupIndex; }
            set { _GroupIndex = value; }
        }

        /// <summary>
        /// Filled independently of UserIdList; the class never compares the two lengths.
        /// </summary>
        private readonly List<string> _NickNameList = new List<string>();
        //成员昵称们
        [global::ProtoBuf.ProtoMember(7, Name = @"NickNameList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> NickNameList {
            get { return _NickNameList; }
        }

        private ChatRecordInfo _lastChatRecordInfo;
        /// <summary>
        /// The latest message is embedded as a length-prefixed ChatRecordInfo sub-message. Its
        /// whole field set, including the gift lists, is therefore written inside each group
        /// record.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"lastChatRecordInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ChatRecordInfo lastChatRecordInfo {
            get { return _lastChatRecordInfo; }
            set { _lastChatRecordInfo = value; }
        }
        /// <summary>
        /// Same unknown-field store as in ChatRecordInfo.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Defines the wire contracts for a finished game's result: GameResultInfo holds game-wide values
 * and a repeated list of GameResultPlayerInfo records. protobuf-net reads and writes both types
 * through their attributed properties, and the field number on each property is the only identity
 * a value has on the wire. Scalar fields are marked required, so they are written even when zero,
 * false or empty. List properties have only getters and are filled in place. Fields that neither
 * contract declares are kept in a per-object extension store, so a decode-then-encode round trip
 * does not drop them.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using NetMessageCommon;

namespace NetMessageCommon
{
    
    /// <summary>
    /// Per-player part of a game result; it travels nested inside
    /// GameResultInfo.gameResultPlayerInfos, each one written as a length-prefixed sub-message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameResultPlayerInfo")]
    public class GameResultPlayerInfo : global::ProtoBuf.IExtensible
    {
        
        private long _userId;
        /// <summary>
        /// TwosComplement encodes the id as a plain varint: an id of 300 takes 2 bytes, while any
        /// negative id always takes 10 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private NetMessageCommon.AccountPosition _belongPosition;
        /// <summary>
        /// DataFormat.Default lets protobuf-net choose the encoding from the AccountPosition type
        /// itself, the same as for GameResultInfo.gameBelongPosition.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"belongPosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public NetMessageCommon.AccountPosition belongPosition
        {
            get { return _belongPosition; }
            set { _belongPosition = value; }
        }
        private NetMessageCommon.GameResultStatus _gameResultStatus;
        /// <summary>
        /// The wire key is 20, not the declaration position, and number 3 is not used in this
        /// contract; changing either number would make peers read the value into another field or
        /// skip it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"gameResultStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.GameResultStatus gameResultStatus
        {
            get { return _gameResultStatus; }
            set { _gameResultStatus = value; }
        }
        /// <summary>
        /// There is no setter: on decode protobuf-net appends items to this existing instance, and
        /// senders fill it with Add. An empty list writes nothing and comes back as an empty list,
        /// never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetMessageCommon.CommonCardInfo> _cardInHandList = new global::System.Collections.Generic.List<NetMessageCommon.CommonCardInfo>();
        [global::ProtoBuf.ProtoMember(4, Name=@"cardInHandList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetMessageCommon.CommonCardInfo> cardInHandList
        {
            get { return _cardInHandList; }
        }
	  
        private readonly global::System.Collections.Generic.List<NetMessageCommon.CommonCardInfo> _cardCaptureList = new global::System.Collections.Generic.List<NetMessageCommon.CommonCardInfo>();
        [global::ProtoBuf.ProtoMember(5, Name=@"cardCaptureList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetMessageCommon.CommonCardInfo> cardCaptureList
        {
            get { return _cardCaptureList; }
        }
	  
        private NetMessageCommon.PlayerType _playerType;
        /// <summary>
        /// The enum is written as its underlying integer in varint form, even when it holds the
        /// zero member.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"playerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.PlayerType playerType
        {
            get { return _playerType; }
            set { _playerType = value; }
        }
        /// <summary>
        /// This list and playerAttributeLastRemain hold the same element type but use fields 7 and
        /// 8, so each item returns to its own list on the receiving side.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetMessageCommon.PlayerAttributeKeyValue> _playerAttributeTotalChanges = new global::System.Collections.Generic.List<NetMessageCommon.PlayerAttributeKeyValue>();
        [global::ProtoBuf.ProtoMember(7, Name=@"playerAttributeTotalChanges", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetMessageCommon.PlayerAttributeKeyValue> playerAttributeTotalChanges
        {
            get { return _playerAttributeTotalChanges; }
        }
	  
        private readonly global::System.Collections.Generic.List<NetMessageCommon.PlayerAttributeKeyValue> _playerAttributeLastRemain = new global::System.Collections.Generic.List<NetMessageCommon.PlayerAttributeKeyValue>();
        [global::ProtoBuf.ProtoMember(8, Name=@"playerAttributeLastRemain", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetMessageCommon.PlayerAttributeKeyValue> playerAttributeLastRemain
        {
            get { return _playerAttributeLastRemain; }
        }
        private int _gameConfigId;
        /// <summary>
        /// This value is separate from GameResultInfo.gameConfigId (field 5 there); nothing in
        /// these types keeps the two equal.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"gameConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private readonly global::System.Collections.Generic.List<long> _userIds = new global::System.Collections.Generic.List<long>();
        /// <summary>
        /// IsPacked is not set, so each long is written as its own field-10 entry, in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name=@"userIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<long> userIds
        {
            get { return _userIds; }
        }
  
        /// <summary>
        /// Stays null until protobuf-net asks for it; GetExtensionObject creates it on demand only
        /// when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// Top-level result message; its per-player records are in gameResultPlayerInfos.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GameResultInfo")]
    public class GameResultInfo : global::ProtoBuf.IExtensible
    {
        
        private string _gameGuid;
        /// <summary>
        /// The game id travels as a string, so this type applies no format check to it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gameGuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string gameGuid
        {
            get { return _gameGuid; }
            set { _gameGuid = value; }
        }
        private NetMessageCommon.AccountPosition _gameBelongPosition;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gameBelongPosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public NetMessageCommon.AccountPosition gameBelongPosition
        {
            get { return _gameBelongPosition; }
            set { _gameBelongPosition = value; }
        }
        private bool _showReport;
        /// <summary>
        /// A bool is encoded as a 0 or 1 varint; because the field is required, false is still
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"showReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool showReport
        {
            get { return _showReport; }
            set { _showReport = value; }
        }
        private NetMessageCommon.GameType _gameType;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"gameType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.GameType gameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }
        private int _gameConfigId;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"gameConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private readonly global::System.Collections.Generic.List<NetMessageCommon.PlayerAttributeKeyValue> _playerAttributeTotalChangeSum = new global::System.Collections.Generic.List<NetMessageCommon.PlayerAttributeKeyValue>();
        [global::ProtoBuf.ProtoMember(6, Name=@"playerAttributeTotalChangeSum", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetMessageCommon.PlayerAttributeKeyValue> playerAttributeTotalChangeSum
        {
            get { return _playerAttributeTotalChangeSum; }
        }
  
        private bool _hasWinner;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"hasWinner", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool hasWinner
        {
            get { return _hasWinner; }
            set { _hasWinner = value; }
        }
        private int _inviteId;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"inviteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int inviteId
        {
            get { return _inviteId; }
            set { _inviteId = value; }
        }
        private float _taxRate;
        /// <summary>
        /// A float is always a fixed 4-byte value on the wire, so a rate such as 0.05 costs 4 bytes
        /// plus the tag, whatever its size.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"taxRate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float taxRate
        {
            get { return _taxRate; }
            set { _taxRate = value; }
        }
        private NetMessageCommon.CampType _winCampType;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"winCampType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.CampType winCampType
        {
            get { return _winCampType; }
            set { _winCampType = value; }
        }
        private readonly global::System.Collections.Generic.List<NetMessageCommon.IntIntKeyValue> _winFans = new global::System.Collections.Generic.List<NetMessageCommon.IntIntKeyValue>();
        /// <summary>
        /// A repeated field keeps its order, and since this is a list rather than a map, duplicate
        /// keys in IntIntKeyValue pairs all survive the trip.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name=@"winFans", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetMessageCommon.IntIntKeyValue> winFans
        {
            get { return _winFans; }
        }
  
        private readonly global::System.Collections.Generic.List<NetMessageCommon.GameResultPlayerInfo> _gameResultPlayerInfos = new global::System.Collections.Generic.List<NetMessageCommon.GameResultPlayerInfo>();
        /// <summary>
        /// Field numbers are scoped to each message, so this 20 does not clash with
        /// GameResultPlayerInfo.gameResultStatus, which is also 20.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, Name=@"gameResultPlayerInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetMessageCommon.GameResultPlayerInfo> gameResultPlayerInfos
        {
            get { return _gameResultPlayerInfos; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The explicit interface implementation can only be reached through an IExtensible
        /// reference, which keeps it off the class's public members.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
}

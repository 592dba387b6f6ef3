/*
 * Carries a finished game's outcome: the winner's seat and cards, the other two seats and their
 * hands, three attribute lists, reward item lists, abort and hint text, game identifiers and a
 * nested result object. protobuf-net writes members in tag order 1 to 22, not in the order the
 * fields are declared. Scalar fields are always written because they are required. The ten lists
 * are getter-only, so they are filled by adding and are empty rather than null when absent. Tags
 * 16 and above need two-byte keys.
 */
using System;
using System.Collections.Generic;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCGameEnd")]
    public class WCGameEnd : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The ten lists below are created with the object and have no setter. Deserializing into a
        /// reused instance therefore adds to what is already in them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CommonCardInfo> _winCardInHandList = new global::System.Collections.Generic.List<CommonCardInfo>();
        
        private readonly global::System.Collections.Generic.List<CommonCardInfo> _winCardCaptureList = new global::System.Collections.Generic.List<CommonCardInfo>();
        
        private readonly global::System.Collections.Generic.List<CommonCardInfo> _otherPlayer1HandCards = new global::System.Collections.Generic.List<CommonCardInfo>();
        
        private readonly global::System.Collections.Generic.List<CommonCardInfo> _otherPlayer2HandCards = new global::System.Collections.Generic.List<CommonCardInfo>();
        
        private readonly global::System.Collections.Generic.List<PlayerAttributeKeyValue> _bounds = new global::System.Collections.Generic.List<PlayerAttributeKeyValue>();
        
        private readonly global::System.Collections.Generic.List<PlayerAttributeKeyValue> _boundsSum = new global::System.Collections.Generic.List<PlayerAttributeKeyValue>();
        
        private readonly global::System.Collections.Generic.List<PlayerAttributeKeyValue> _totalMaybe = new global::System.Collections.Generic.List<PlayerAttributeKeyValue>();
        
        private readonly global::System.Collections.Generic.List<ItemInfo> _gameTypeWinStreakRewardDropItemInfos = new global::System.Collections.Generic.List<ItemInfo>();
        
        private readonly global::System.Collections.Generic.List<ItemInfo> _dropItemInfos = new global::System.Collections.Generic.List<ItemInfo>();
        
        private readonly global::System.Collections.Generic.List<ItemInfo> _arenaAccumulativeWinRewardDropItemInfos = new global::System.Collections.Generic.List<ItemInfo>();
        
        /// <summary>
        /// Seat indexes are plain ints. The class itself does not check them against the number of
        /// seats.
        /// </summary>
        private int _winnerSeatIndex;
        private int _otherPlayer1SeatIndex;
        private int _otherPlayer2SeatIndex;
        private bool _showReport;
        private bool _abortGame;
        private string _abortGameReason;
        private string _hintMessage;
        private GameType _gameType;
        private int _gameConfigId;
        private int _gameTypeWinStreakCount;
        private GameResultStatus _gameResultStatus;
        private GameResultInfo _gameResultInfo;
        /// <summary>
        /// Seat 0 is still sent, as 0x08 0x00, because the field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"winnerSeatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int winnerSeatIndex
        {
            get { return _winnerSeatIndex; }
            set { _winnerSeatIndex = value; }
        }
        /// <summary>
        /// Each card is its own length-prefixed sub-message under key 0x12, so three cards give
        /// three tag-2 entries in sequence.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"winCardInHandList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CommonCardInfo> winCardInHandList
        {
            get { return _winCardInHandList; }
        }
        /// <summary>
        /// Tag 3, key 0x1A; the order of entries on the wire is the list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"winCardCaptureList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CommonCardInfo> winCardCaptureList
        {
            get { return _winCardCaptureList; }
        }
        /// <summary>
        /// Pairs with otherPlayer1HandCards under tag 5. Nothing in the message links them beyond
        /// field names and tags.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"otherPlayer1SeatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int otherPlayer1SeatIndex
        {
            get { return _otherPlayer1SeatIndex; }
            set { _otherPlayer1SeatIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(5, Name=@"otherPlayer1HandCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CommonCardInfo> otherPlayer1HandCards
        {
            get { return _otherPlayer1HandCards; }
        }
        /// <summary>
        /// Second non-winner seat, paired with otherPlayer2HandCards under tag 7.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"otherPlayer2SeatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int otherPlayer2SeatIndex
        {
            get { return _otherPlayer2SeatIndex; }
            set { _otherPlayer2SeatIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(7, Name=@"otherPlayer2HandCards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CommonCardInfo> otherPlayer2HandCards
        {
            get { return _otherPlayer2HandCards; }
        }
        /// <summary>
        /// A bool written as 0 or 1 under key 0x40, so false is still sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"showReport", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool showReport
        {
            get { return _showReport; }
            set { _showReport = value; }
        }
        /// <summary>
        /// Attribute key-value entries under tag 9, with key byte 0x4A before each entry.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, Name=@"bounds", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerAttributeKeyValue> bounds
        {
            get { return _bounds; }
        }
        /// <summary>
        /// Tag 10. It is a list separate from bounds; this class computes nothing from either list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, Name=@"boundsSum", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerAttributeKeyValue> boundsSum
        {
            get { return _boundsSum; }
        }
        /// <summary>
        /// Tag 11, with the same entry type as the two lists above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name=@"totalMaybe", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerAttributeKeyValue> totalMaybe
        {
            get { return _totalMaybe; }
        }
        /// <summary>
        /// Always written, as is abortGameReason under tag 13, whether or not the game was aborted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"abortGame", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool abortGame
        {
            get { return _abortGame; }
            set { _abortGame = value; }
        }
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"abortGameReason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string abortGameReason
        {
            get { return _abortGameReason; }
            set { _abortGameReason = value; }
        }
        /// <summary>
        /// Length-prefixed UTF-8 under tag 14, key 0x72.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"hintMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string hintMessage
        {
            get { return _hintMessage; }
            set { _hintMessage = value; }
        }
        /// <summary>
        /// The enum is sent as the varint of its integer value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"gameType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public GameType gameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }
        /// <summary>
        /// Tag 16 is the first member with a two-byte key: 0x80 0x01 followed by the varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"gameConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        /// <summary>
        /// A streak of 3 encodes as 0x88 0x01 0x03.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"gameTypeWinStreakCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameTypeWinStreakCount
        {
            get { return _gameTypeWinStreakCount; }
            set { _gameTypeWinStreakCount = value; }
        }
        /// <summary>
        /// Each item is written under the two-byte key 0x92 0x01, followed by its length and body.
        /// </summary>
        [global::ProtoBuf.ProtoMember(18, Name=@"gameTypeWinStreakRewardDropItemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ItemInfo> gameTypeWinStreakRewardDropItemInfos
        {
            get { return _gameTypeWinStreakRewardDropItemInfos; }
        }
        /// <summary>
        /// Tag 19, two-byte key 0x9A 0x01 for each item.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, Name=@"dropItemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ItemInfo> dropItemInfos
        {
            get { return _dropItemInfos; }
        }
        /// <summary>
        /// Enum varint under tag 20, key 0xA0 0x01, sent even when its value is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"gameResultStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public GameResultStatus gameResultStatus
        {
            get { return _gameResultStatus; }
            set { _gameResultStatus = value; }
        }
        /// <summary>
        /// Tag 21 comes after gameResultStatus on the wire, even though its field is declared
        /// earlier.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, Name=@"arenaAccumulativeWinRewardDropItemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ItemInfo> arenaAccumulativeWinRewardDropItemInfos
        {
            get { return _arenaAccumulativeWinRewardDropItemInfos; }
        }
        /// <summary>
        /// Required nested message under tag 22, written as key 0xB2 0x01 followed by the
        /// length-prefixed body.
        /// </summary>
        [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"gameResultInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public GameResultInfo gameResultInfo
        {
            get { return _gameResultInfo; }
            set { _gameResultInfo = value; }
        }
        /// <summary>
        /// Holds fields with tags outside 1 to 22, so they survive re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

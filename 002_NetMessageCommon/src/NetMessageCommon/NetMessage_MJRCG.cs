/*
 * Defines protobuf-net message contracts that carry game data as serialized messages: seat
 * indexes, card lists, player attribute values, turn control, selection limits and readiness
 * handshakes. Each class only holds data. protobuf-net reads the ProtoMember tags to map each
 * property to a numbered wire field, so the tag numbers decide compatibility with the other side,
 * not the property names or the order of declaration. Repeated card fields are getter-only lists
 * that the serializer fills in place. Every class also implements IExtensible and keeps a lazily
 * created extension object, so fields with unknown tags survive a read-then-write round trip.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// Carries a seat index, a string and a bool. All three are marked IsRequired, so protobuf-net
    /// writes each one even when it holds its default value. A reply of false still goes on the
    /// wire as key byte 0x18 (tag 3 shifted left three bits, wire type 0, which gives 24) followed
    /// by value byte 0x00.
    /// </summary>
    [ProtoContractAttribute(Name = @"CGAskReply")]
    [global::System.Serializable]
    public class CGAskReply : global::ProtoBuf.IExtensible
    {
        private int _seatIndex;
        /// <summary>
        /// TwosComplement writes the int as a plain varint. Seat 2 costs one byte, but a negative
        /// value such as -1 is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private string _askString;
        /// <summary>
        /// DataFormat.Default for a string means a length-prefixed UTF-8 field. The text is passed
        /// through as-is; this class does no parsing, trimming or checking of it.
        /// </summary>
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"askString", DataFormat = DataFormat.Default)]
        public string askString
        {
            get { return _askString; }
            set { _askString = value; }
        }
        private bool _reply;
        [ProtoMemberAttribute(3, IsRequired = true, Name = @"reply", DataFormat = DataFormat.Default)]
        public bool reply
        {
            get { return _reply; }
            set { _reply = value; }
        }
        /// <summary>
        /// Starts null. protobuf-net fills it through GetExtensionObject only when the message
        /// carries fields with unrecognised tags, or when a caller asks with createIfMissing set to
        /// true. Those raw fields are written back out when the instance is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Explicit interface implementation, so it can only be called through an IExtensible
        /// reference. It hands the field by ref to Extensible.GetExtensionObject, which can assign
        /// it; every class below repeats this same pattern.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Describes cards moving between two CardPositionType locations for one seat, together with a
    /// remaining count. The three scalar fields are required, while the card list is an optional
    /// repeated field.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCMoveCards")]
    [global::System.Serializable]
    public class GCMoveCards : global::ProtoBuf.IExtensible
    {
        private int _seatIndex;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        /// <summary>
        /// Readonly and created with the object, so the list is never null and cannot be swapped
        /// for another. With no setter, protobuf-net adds each decoded entry to this existing list.
        /// Deserializing into an instance that already holds cards therefore appends to them rather
        /// than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CommonCardInfo> _cardInfoList = new global::System.Collections.Generic.List<CommonCardInfo>();
        /// <summary>
        /// No IsRequired, because a repeated field has no single value to force. An empty list
        /// writes nothing, and three cards produce three separate length-delimited tag-2 records,
        /// each an embedded CommonCardInfo message.
        /// </summary>
        [ProtoMemberAttribute(2, Name = @"cardInfoList", DataFormat = DataFormat.Default)]
        public global::System.Collections.Generic.List<CommonCardInfo> cardInfoList
        {
            get { return _cardInfoList; }
        }

        private int _remainInDealer;
        /// <summary>
        /// A plain required int with no range check here. Zero is still sent explicitly because of
        /// IsRequired.
        /// </summary>
        [ProtoMemberAttribute(3, IsRequired = true, Name = @"remainInDealer", DataFormat = DataFormat.TwosComplement)]
        public int remainInDealer
        {
            get { return _remainInDealer; }
            set { _remainInDealer = value; }
        }
        private global::NetMessageCommon.CardPositionType _positionFrom;
        /// <summary>
        /// An enum with TwosComplement is written as its underlying integer. Renumbering an enum
        /// member therefore changes what both ends read, even though the member names stay the
        /// same.
        /// </summary>
        [ProtoMemberAttribute(4, IsRequired = true, Name = @"positionFrom", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.CardPositionType positionFrom
        {
            get { return _positionFrom; }
            set { _positionFrom = value; }
        }
        private global::NetMessageCommon.CardPositionType _positionTo;
        /// <summary>
        /// Same encoding as positionFrom. Nothing in the class requires the two positions to
        /// differ.
        /// </summary>
        [ProtoMemberAttribute(5, IsRequired = true, Name = @"positionTo", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.CardPositionType positionTo
        {
            get { return _positionTo; }
            set { _positionTo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Starts a game identified by a type, a configuration id and a guid string. All three fields
    /// are required, so a receiver always finds them on the wire.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCGameStart")]
    [global::System.Serializable]
    public class GCGameStart : global::ProtoBuf.IExtensible
    {
        private global::NetMessageCommon.GameType _gameType;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"gameType", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.GameType gameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }
        private int _gameConfigId;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private string _gameGuid;
        /// <summary>
        /// Kept as a string rather than a Guid. No format is enforced when it is serialized or
        /// deserialized.
        /// </summary>
        [ProtoMemberAttribute(3, IsRequired = true, Name = @"gameGuid", DataFormat = DataFormat.Default)]
        public string gameGuid
        {
            get { return _gameGuid; }
            set { _gameGuid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs a seat index with a flag. Both are required, so a false flag and seat 0 are still
    /// transmitted explicitly.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCCurPlayer")]
    [global::System.Serializable]
    public class GCCurPlayer : global::ProtoBuf.IExtensible
    {
        private int _curSeatIndex;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"curSeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int curSeatIndex
        {
            get { return _curSeatIndex; }
            set { _curSeatIndex = value; }
        }
        private bool _turnNextPlayer;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"turnNextPlayer", DataFormat = DataFormat.Default)]
        public bool turnNextPlayer
        {
            get { return _turnNextPlayer; }
            set { _turnNextPlayer = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The widest contract in the file, with eleven required fields describing limits for a card
    /// selection. It holds a position, several int-typed category fields, a strategy type with its
    /// own enable flag, and two min/max pairs.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCAllowActionsForSelectCards")]
    [global::System.Serializable]
    public class GCAllowActionsForSelectCards : global::ProtoBuf.IExtensible
    {
        private global::NetMessageCommon.CardPositionType _cardPositionType;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"cardPositionType", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.CardPositionType cardPositionType
        {
            get { return _cardPositionType; }
            set { _cardPositionType = value; }
        }
        private int _actionTypes;
        /// <summary>
        /// A plain int rather than an enum, so any integer value serializes unchanged. What its
        /// bits mean is decided by the code that builds and reads the message, not by this class.
        /// </summary>
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"actionTypes", DataFormat = DataFormat.TwosComplement)]
        public int actionTypes
        {
            get { return _actionTypes; }
            set { _actionTypes = value; }
        }
        private int _campTypes;
        /// <summary>
        /// Same plain-int treatment as actionTypes.
        /// </summary>
        [ProtoMemberAttribute(3, IsRequired = true, Name = @"campTypes", DataFormat = DataFormat.TwosComplement)]
        public int campTypes
        {
            get { return _campTypes; }
            set { _campTypes = value; }
        }
        private global::NetMessageCommon.StrategyType _strategyType;
        /// <summary>
        /// Travels as the enum's integer value. The separate enable flag at tag 5 does not clear or
        /// mask it, so receivers always get whatever value it holds, including its default.
        /// </summary>
        [ProtoMemberAttribute(4, IsRequired = true, Name = @"strategyType", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.StrategyType strategyType
        {
            get { return _strategyType; }
            set { _strategyType = value; }
        }
        private bool _strategyTypeEnable;
        /// <summary>
        /// Its own required bool field, independent of strategyType.
        /// </summary>
        [ProtoMemberAttribute(5, IsRequired = true, Name = @"strategyTypeEnable", DataFormat = DataFormat.Default)]
        public bool strategyTypeEnable
        {
            get { return _strategyTypeEnable; }
            set { _strategyTypeEnable = value; }
        }
        private int _ATK_min;
        /// <summary>
        /// ATK_min and ATK_max are two independent required ints, and this class does not relate
        /// them. A sender's min of 5 and max of 3 arrive exactly as sent.
        /// </summary>
        [ProtoMemberAttribute(6, IsRequired = true, Name = @"ATK_min", DataFormat = DataFormat.TwosComplement)]
        public int ATK_min
        {
            get { return _ATK_min; }
            set { _ATK_min = value; }
        }
        private int _ATK_max;
        [ProtoMemberAttribute(7, IsRequired = true, Name = @"ATK_max", DataFormat = DataFormat.TwosComplement)]
        public int ATK_max
        {
            get { return _ATK_max; }
            set { _ATK_max = value; }
        }
        private int _classTypes;
        /// <summary>
        /// Another int-typed category field; any value round-trips unchanged.
        /// </summary>
        [ProtoMemberAttribute(8, IsRequired = true, Name = @"classTypes", DataFormat = DataFormat.TwosComplement)]
        public int classTypes
        {
            get { return _classTypes; }
            set { _classTypes = value; }
        }
        private int _strategyCost_min;
        /// <summary>
        /// Like the ATK pair, the cost bounds at tags 9 and 10 are stored and sent separately with
        /// no ordering enforced here.
        /// </summary>
        [ProtoMemberAttribute(9, IsRequired = true, Name = @"strategyCost_min", DataFormat = DataFormat.TwosComplement)]
        public int strategyCost_min
        {
            get { return _strategyCost_min; }
            set { _strategyCost_min = value; }
        }
        private int _strategyCost_max;
        [ProtoMemberAttribute(10, IsRequired = true, Name = @"strategyCost_max", DataFormat = DataFormat.TwosComplement)]
        public int strategyCost_max
        {
            get { return _strategyCost_max; }
            set { _strategyCost_max = value; }
        }
        private int _selectCardByCardActionTypes;
        /// <summary>
        /// Tag 11 still fits a one-byte field key, since 11 shifted left three bits is 88, below
        /// 128. Tags from 16 upward would need a two-byte key.
        /// </summary>
        [ProtoMemberAttribute(11, IsRequired = true, Name = @"selectCardByCardActionTypes", DataFormat = DataFormat.TwosComplement)]
        public int selectCardByCardActionTypes
        {
            get { return _selectCardByCardActionTypes; }
            set { _selectCardByCardActionTypes = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A single required bool, so even false produces a two-byte body.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCAllowSelectOpponentCaptures")]
    [global::System.Serializable]
    public class GCAllowSelectOpponentCaptures : global::ProtoBuf.IExtensible
    {
        private bool _isAllow;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"isAllow", DataFormat = DataFormat.Default)]
        public bool isAllow
        {
            get { return _isAllow; }
            set { _isAllow = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Reports one attribute of one seat as its value and its change amount. Both are longs with
    /// TwosComplement, so a changeValue of -5 encodes as ten bytes while +5 takes one.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCAttributeChange")]
    [global::System.Serializable]
    public class GCAttributeChange : global::ProtoBuf.IExtensible
    {
        private int _seatIndex;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private global::NetMessageCommon.PlayerAttributeKey _key;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"key", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.PlayerAttributeKey key
        {
            get { return _key; }
            set { _key = value; }
        }
        private long _value;
        /// <summary>
        /// A long varint can carry the full 64-bit range. Receivers that narrow it to int would
        /// lose values beyond 32 bits.
        /// </summary>
        [ProtoMemberAttribute(3, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }
        private long _changeValue;
        [ProtoMemberAttribute(4, IsRequired = true, Name = @"changeValue", DataFormat = DataFormat.TwosComplement)]
        public long changeValue
        {
            get { return _changeValue; }
            set { _changeValue = value; }
        }
        private bool _showEffect;
        /// <summary>
        /// A required bool, written even when false.
        /// </summary>
        [ProtoMemberAttribute(5, IsRequired = true, Name = @"showEffect", DataFormat = DataFormat.Default)]
        public bool showEffect
        {
            get { return _showEffect; }
            set { _showEffect = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Has the same fields as GCAttributeChange apart from seatIndex, and its numbering starts at
    /// tag 2, leaving tag 1 unused. A tag-1 field sent by a peer maps to no property and is kept in
    /// extensionObject instead.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCTotalBetting")]
    [global::System.Serializable]
    public class GCTotalBetting : global::ProtoBuf.IExtensible
    {
        private global::NetMessageCommon.PlayerAttributeKey _key;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"key", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.PlayerAttributeKey key
        {
            get { return _key; }
            set { _key = value; }
        }
        private long _value;
        /// <summary>
        /// Same long encoding and range as the value field of GCAttributeChange.
        /// </summary>
        [ProtoMemberAttribute(3, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }
        private long _changeValue;
        [ProtoMemberAttribute(4, IsRequired = true, Name = @"changeValue", DataFormat = DataFormat.TwosComplement)]
        public long changeValue
        {
            get { return _changeValue; }
            set { _changeValue = value; }
        }
        private bool _showEffect;
        [ProtoMemberAttribute(5, IsRequired = true, Name = @"showEffect", DataFormat = DataFormat.Default)]
        public bool showEffect
        {
            get { return _showEffect; }
            set { _showEffect = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries the card list for one seat at one position. The seat and position are required, and
    /// the list is repeated.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCSyncCardsInfo")]
    [global::System.Serializable]
    public class GCSyncCardsInfo : global::ProtoBuf.IExtensible
    {
        private int _seatIndex;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private global::NetMessageCommon.CardPositionType _position;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"position", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.CardPositionType position
        {
            get { return _position; }
            set { _position = value; }
        }
        /// <summary>
        /// Readonly and never null. An empty list serializes to nothing, so a receiver that
        /// deserializes into a fresh instance ends up with an empty list, not null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CommonCardInfo> _cardList = new global::System.Collections.Generic.List<CommonCardInfo>();

        [ProtoMemberAttribute(3, Name = @"cardList", DataFormat = DataFormat.Default)]
        public global::System.Collections.Generic.List<CommonCardInfo> cardList
        {
            get { return _cardList; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Sends a transfer id together with a chosen action type. Both are required ints on the wire,
    /// the action being its enum's integer value.
    /// </summary>
    [ProtoContractAttribute(Name = @"CGDecideSelectCardsAndAction")]
    [global::System.Serializable]
    public class CGDecideSelectCardsAndAction : global::ProtoBuf.IExtensible
    {
        private int _cardTransferId;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"cardTransferId", DataFormat = DataFormat.TwosComplement)]
        public int cardTransferId
        {
            get { return _cardTransferId; }
            set { _cardTransferId = value; }
        }
        private global::NetMessageCommon.ActionType _actionType;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"actionType", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.ActionType actionType
        {
            get { return _actionType; }
            set { _actionType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Pairs the same kind of transfer id with a seat index. Its field numbering matches
    /// CGDecideSelectCardsAndAction only for tag 1.
    /// </summary>
    [ProtoContractAttribute(Name = @"CGDecideSelectOpponentCapture")]
    [global::System.Serializable]
    public class CGDecideSelectOpponentCapture : global::ProtoBuf.IExtensible
    {
        private int _cardTransferId;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"cardTransferId", DataFormat = DataFormat.TwosComplement)]
        public int cardTransferId
        {
            get { return _cardTransferId; }
            set { _cardTransferId = value; }
        }
        private int _seatIndex;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// A single required seat index. As with every TwosComplement int here, a negative value costs
    /// ten bytes.
    /// </summary>
    [ProtoContractAttribute(Name = @"CGSelectAttackPlayer")]
    [global::System.Serializable]
    public class CGSelectAttackPlayer : global::ProtoBuf.IExtensible
    {
        private int _opponentSeatIndex;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"opponentSeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int opponentSeatIndex
        {
            get { return _opponentSeatIndex; }
            set { _opponentSeatIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Sends a ButtonType with a visibility flag. Both are required, so hiding a button still sends
    /// show as an explicit false.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCShowButton")]
    [global::System.Serializable]
    public class GCShowButton : global::ProtoBuf.IExtensible
    {
        private global::NetMessageCommon.ButtonType _type;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.ButtonType type
        {
            get { return _type; }
            set { _type = value; }
        }
        private bool _show;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"show", DataFormat = DataFormat.Default)]
        public bool show
        {
            get { return _show; }
            set { _show = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Has no data members, so a serialized instance is zero bytes long. The body alone cannot tell
    /// it apart from CGCancel or any other empty message in this file.
    /// </summary>
    [ProtoContractAttribute(Name = @"CGEndTurn")]
    [global::System.Serializable]
    public class CGEndTurn : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same empty shape as CGEndTurn. Only unknown fields kept in extensionObject can give it a
    /// non-empty body.
    /// </summary>
    [ProtoContractAttribute(Name = @"CGCancel")]
    [global::System.Serializable]
    public class CGCancel : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }



    /// <summary>
    /// Has a capitalised property name, unlike the others. The Name in the attribute affects only
    /// schema naming; the binary form identifies the field by tag 1.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCShowSelectCampPanel")]
    [global::System.Serializable]
    public class GCShowSelectCampPanel : global::ProtoBuf.IExtensible
    {
        private int _StrategyId;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"StrategyId", DataFormat = DataFormat.TwosComplement)]
        public int StrategyId
        {
            get { return _StrategyId; }
            set { _StrategyId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Carries one required CampType, written as its integer value.
    /// </summary>
    [ProtoContractAttribute(Name = @"CGSelectCamp")]
    [global::System.Serializable]
    public class CGSelectCamp : global::ProtoBuf.IExtensible
    {
        private global::NetMessageCommon.CampType _campSelected;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"campSelected", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.CampType campSelected
        {
            get { return _campSelected; }
            set { _campSelected = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Holds only a repeated card list and no required field. When the list is empty the whole
    /// message serializes to zero bytes.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCGameDealerComplete")]
    [global::System.Serializable]
    public class GCGameDealerComplete : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same getter-only pattern as the other card lists: decoded entries are added to this
        /// list, and callers fill it with Add rather than by assignment.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CommonCardInfo> _dealerCardList = new global::System.Collections.Generic.List<CommonCardInfo>();
        [ProtoMemberAttribute(1, Name = @"dealerCardList", DataFormat = DataFormat.Default)]
        public global::System.Collections.Generic.List<CommonCardInfo> dealerCardList
        {
            get { return _dealerCardList; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Sets the value of one attribute of one seat. Unlike GCAttributeChange, it has no change
    /// amount or effect flag, and its tags stop at 3.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCAttributeSync")]
    [global::System.Serializable]
    public class GCAttributeSync : global::ProtoBuf.IExtensible
    {
        private int _seatIndex;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private global::NetMessageCommon.PlayerAttributeKey _key;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"key", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.PlayerAttributeKey key
        {
            get { return _key; }
            set { _key = value; }
        }
        private long _value;
        [ProtoMemberAttribute(3, IsRequired = true, Name = @"value", DataFormat = DataFormat.TwosComplement)]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One required bool. Even false produces a two-byte body.
    /// </summary>
    [ProtoContractAttribute(Name = @"CGTrustAi")]
    [global::System.Serializable]
    public class CGTrustAi : global::ProtoBuf.IExtensible
    {
        private bool _trust;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"trust", DataFormat = DataFormat.Default)]
        public bool trust
        {
            get { return _trust; }
            set { _trust = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same flag as CGTrustAi plus a seat index at tag 1. The trust field therefore sits at tag 2
    /// here and at tag 1 there, so the two messages do not share a wire layout.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCTrustAi")]
    [global::System.Serializable]
    public class GCTrustAi : global::ProtoBuf.IExtensible
    {
        private int _seatIndex;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"seatIndex", DataFormat = DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private bool _trust;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"trust", DataFormat = DataFormat.Default)]
        public bool trust
        {
            get { return _trust; }
            set { _trust = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }



    /// <summary>
    /// One required seat index.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCCurTargetPlayer")]
    [global::System.Serializable]
    public class GCCurTargetPlayer : global::ProtoBuf.IExtensible
    {
        private int _targetPlayerSeatIndex;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"targetPlayerSeatIndex", DataFormat = DataFormat.TwosComplement)]
        public int targetPlayerSeatIndex
        {
            get { return _targetPlayerSeatIndex; }
            set { _targetPlayerSeatIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One required TriggerType, sent as its integer value.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCTrigger")]
    [global::System.Serializable]
    public class GCTrigger : global::ProtoBuf.IExtensible
    {
        private global::NetMessageCommon.TriggerType _triggerType;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"triggerType", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.TriggerType triggerType
        {
            get { return _triggerType; }
            set { _triggerType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Announces a game type, a guid string and a player count, all required. A player count of
    /// zero is still sent, and nothing here bounds it.
    /// </summary>
    [ProtoContractAttribute(Name = @"GCGameServerReady")]
    [global::System.Serializable]
    public class GCGameServerReady : global::ProtoBuf.IExtensible
    {
        private global::NetMessageCommon.GameType _gameType;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"gameType", DataFormat = DataFormat.TwosComplement)]
        public global::NetMessageCommon.GameType gameType
        {
            get { return _gameType; }
            set { _gameType = value; }
        }
        private string _gameGuid;
        [ProtoMemberAttribute(2, IsRequired = true, Name = @"gameGuid", DataFormat = DataFormat.Default)]
        public string gameGuid
        {
            get { return _gameGuid; }
            set { _gameGuid = value; }
        }
        private int _playerCount;
        [ProtoMemberAttribute(3, IsRequired = true, Name = @"playerCount", DataFormat = DataFormat.TwosComplement)]
        public int playerCount
        {
            get { return _playerCount; }
            set { _playerCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Carries only a guid. gameGuid uses tag 1 here, tag 2 in GCGameServerReady and tag 3 in
    /// GCGameStart, so bytes from one of these types cannot be read as another by tag.
    /// </summary>
    [ProtoContractAttribute(Name = @"CGGameClientReady")]
    [global::System.Serializable]
    public class CGGameClientReady : global::ProtoBuf.IExtensible
    {
        private string _gameGuid;
        [ProtoMemberAttribute(1, IsRequired = true, Name = @"gameGuid", DataFormat = DataFormat.Default)]
        public string gameGuid
        {
            get { return _gameGuid; }
            set { _gameGuid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

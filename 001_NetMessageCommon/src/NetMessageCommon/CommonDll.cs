/*
 * Defines the protocol buffer messages that the servers exchange: error reports, server settings,
 * match results, seat positions, items, arena records, missions, mail, relations and public
 * account statistics. Each class keeps private backing fields behind properties, and each
 * property's ProtoMember attribute fixes its wire field number, name and integer encoding.
 * protobuf-net reads and writes the messages by those numbers, and member order in the class does
 * not matter. The classes hold no logic beyond get and set, so any checking of values belongs to
 * the code that fills or reads them. Every class implements IExtensible, so fields whose numbers
 * it does not declare are kept in a per-object store and written back out. MailInfo is the only
 * message that embeds another message, carrying a list of ItemInfo.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace NetMessageCommon
{
  /// <summary>
  /// Error report made of four text fields. Field numbers 1 to 4 are the wire identity of these
  /// members: renaming a property leaves the encoded bytes unchanged, but renumbering one breaks
  /// exchange with any peer that still uses the current numbers.
  /// </summary>
  [ProtoContract(Name=@"SystemErrorInfo")]
  [Serializable]
  public class SystemErrorInfo : global::ProtoBuf.IExtensible
  {
    
    private string _source;
    private string _info;
    private string _stack;
    private string _comment;
    /// <summary>
    /// Stays null until GetExtensionObject creates it. While reading, protobuf-net stores fields
    /// numbered outside 1 to 4 here, so writing the same object again re-emits them instead of
    /// dropping them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string source
    {
      get { return _source; }
      set { _source = value; }
    }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string info
    {
      get { return _info; }
      set { _info = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string stack
    {
      get { return _stack; }
      set { _stack = value; }
    }
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"comment", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string comment
    {
      get { return _comment; }
      set { _comment = value; }
    }

    /// <summary>
    /// Explicit IExtensible member called by protobuf-net. With createIfMissing false it returns
    /// the store as it stands, which may be null. With true it first creates a store and keeps it
    /// in extensionObject, so later calls return the same object.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Per-server settings message with three required fields. Because they are required,
  /// protobuf-net writes each one even when it holds its default, such as serverId 0.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ServerSetting")]
  [Serializable]
  public class ServerSetting : global::ProtoBuf.IExtensible
  {
    
    private int _serverId;
    /// <summary>
    /// Enum from this namespace, encoded on the wire as the varint of its underlying integer value.
    /// </summary>
    private NetMessageCommon.LogLevel _logLevel;
    /// <summary>
    /// Single-precision rate, so decimal rates are approximate: 0.05 is stored as the nearest
    /// float, slightly off 0.05, and callers that compare it should allow for that.
    /// </summary>
    private float _taxRate;
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// TwosComplement is the plain varint form. An id of 3 takes one byte and 300 takes two, but
    /// any negative int takes ten bytes because it is sign-extended to 64 bits before encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"logLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetMessageCommon.LogLevel logLevel
    {
      get { return _logLevel; }
      set { _logLevel = value; }
    }
    
    /// <summary>
    /// FixedSize writes the float as a fixed 4-byte little-endian value whatever its magnitude,
    /// which matches the standard protobuf float encoding.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"taxRate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float taxRate
    {
      get { return _taxRate; }
      set { _taxRate = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Outcome record of one game at a table, identified by server, table index, game config and
  /// gameGuid. The seat, user id and user name lists are separate repeated fields, and nothing in
  /// this class keeps their lengths equal. A reader that pairs them by position depends on the
  /// sender having filled them in step.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MatchResult")]
  [Serializable]
  public class MatchResult : global::ProtoBuf.IExtensible
  {

    
    private int _serverId;
    private int _tableIndex;
    private int _gameConfigId;
    private NetMessageCommon.GameMatcherType _gameMatcherType;
    /// <summary>
    /// Readonly and set by its initializer with no setter, so the property is never null. Callers
    /// fill it with Add rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _seatIndexs = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// The same initialize-once pattern as the seat list. Position k here is only meaningful
    /// against position k of the other lists if the sender built them together.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _userIds = new global::System.Collections.Generic.List<long>();
    private readonly global::System.Collections.Generic.List<string> _userNames = new global::System.Collections.Generic.List<string>();
    /// <summary>
    /// Plain flag sent as a required bool. This class gives it no default other than false.
    /// </summary>
    private bool _autoFixNpc;
    private int _inviteId;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int serverId
    {
      get { return _serverId; }
      set { _serverId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tableIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tableIndex
    {
      get { return _tableIndex; }
      set { _tableIndex = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"gameConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gameConfigId
    {
      get { return _gameConfigId; }
      set { _gameConfigId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"gameMatcherType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetMessageCommon.GameMatcherType gameMatcherType
    {
      get { return _gameMatcherType; }
      set { _gameMatcherType = value; }
    }
    
    /// <summary>
    /// Repeated and not packed, so every element is written with its own field-5 tag, and an empty
    /// list writes nothing. protobuf-net deserializes by adding to the existing list, so reading
    /// into an instance that already holds seats appends to them instead of replacing them.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"seatIndexs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<int> seatIndexs
    {
      get { return _seatIndexs; }
    }
  
    /// <summary>
    /// Each id is a separate varint element. An id of 1000 needs 10 bits and so takes two bytes
    /// after its tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"userIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<long> userIds
    {
      get { return _userIds; }
    }
  
    /// <summary>
    /// Each name is written as a length-prefixed UTF-8 string under field 7. The list is not
    /// required, so an empty list leaves no trace on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, Name=@"userNames", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<string> userNames
    {
      get { return _userNames; }
    }
    
    /// <summary>
    /// Required bool, always written as a one-byte varint holding 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"autoFixNpc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool autoFixNpc
    {
      get { return _autoFixNpc; }
      set { _autoFixNpc = value; }
    }
    
    /// <summary>
    /// Required, so 0 is written explicitly rather than being left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"inviteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int inviteId
    {
      get { return _inviteId; }
      set { _inviteId = value; }
    }


    /// <summary>
    /// Declared next to its property, not with the other fields; only the number 10 decides its
    /// place on the wire. Like the other lists it starts empty, is never null, and grows by
    /// appending during deserialization.
    /// </summary>
    private readonly global::System.Collections.Generic.List<long> _cheaterUserIds = new global::System.Collections.Generic.List<long>();
    [global::ProtoBuf.ProtoMember(10, Name=@"cheaterUserIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public List<long> cheaterUserIds
    {
      get { return _cheaterUserIds; }
    }

    private string _gameGuid;
    /// <summary>
    /// Field 11 is required, like the scalar fields before it, and carries the game's identifying
    /// string as given. This class neither generates nor checks it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"gameGuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string gameGuid
    {
      get { return _gameGuid; }
      set { _gameGuid = value; }
    }

    /// <summary>
    /// Same lazy extension store as the other messages. Fields numbered above 11 from a peer are
    /// kept here.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Where an account is seated: room server, table and seat, plus a target game string. All five
  /// fields are required, so each is written on every serialization.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"AccountPosition")]
  [Serializable]
  public class AccountPosition : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Required bool, so false is sent explicitly. The other fields are transmitted whatever this
    /// flag holds, and nothing here clears them when it is false.
    /// </summary>
    private bool _inUse;
    private int _roomServerId;
    private int _tableIndex;
    /// <summary>
    /// Plain int with no range check here. A negative seat index would cost ten bytes on the wire
    /// under TwosComplement.
    /// </summary>
    private int _seatIndex;
    /// <summary>
    /// Free-form string passed through unchanged. This class applies no format to it.
    /// </summary>
    private string _targetGameGuid;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"inUse", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool inUse
    {
      get { return _inUse; }
      set { _inUse = value; }
    }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roomServerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roomServerId
    {
      get { return _roomServerId; }
      set { _roomServerId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"tableIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tableIndex
    {
      get { return _tableIndex; }
      set { _tableIndex = value; }
    }
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int seatIndex
    {
      get { return _seatIndex; }
      set { _seatIndex = value; }
    }
    
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"targetGameGuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string targetGameGuid
    {
      get { return _targetGameGuid; }
      set { _targetGameGuid = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One stack of an owned item: row id, owner, template and count, plus a purchase time. It
  /// travels alone or nested inside MailInfo.ItemInfos.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ItemInfo")]
  [Serializable]
  public class ItemInfo : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// 64-bit id sent as a varint. Values up to 127 take one byte, and larger values take one more
    /// byte for every further 7 bits.
    /// </summary>
    private long _Id;
    private long _UserId;
    private int _ItemTemplateId;
    /// <summary>
    /// Stack size as a signed int. Nothing here rejects zero or negative counts.
    /// </summary>
    private int _PileCount;
    /// <summary>
    /// Time kept as text. This class never parses it, so its format is whatever the writer chose
    /// and readers must agree on it.
    /// </summary>
    private string _BuyTime;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ItemTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ItemTemplateId
    {
      get { return _ItemTemplateId; }
      set { _ItemTemplateId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PileCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PileCount
    {
      get { return _PileCount; }
      set { _PileCount = value; }
    }
    
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"BuyTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string BuyTime
    {
      get { return _BuyTime; }
      set { _BuyTime = value; }
    }


    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Arena run record for one user and game config: a status enum and separate win and loss
  /// counters.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"ArenaInfo")]
  [Serializable]
  public class ArenaInfo : global::ProtoBuf.IExtensible
  {
    private long _Id;
    private long _UserId;
    private int _GameConfigId;
    /// <summary>
    /// Win and loss totals are independent ints with no stored total or cap. For example, 7 wins
    /// and 3 losses are sent as two separate varints, each one byte.
    /// </summary>
    private int _WinCount;
    private int _LoseCount;
    /// <summary>
    /// Textual time. Nothing here parses or validates it.
    /// </summary>
    private string _StartTime;
    /// <summary>
    /// Enum written as the varint of its numeric value. Required, so even the zero-valued member is
    /// written.
    /// </summary>
    private NetMessageCommon.ArenaStatus _ArenaStatus;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"GameConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int GameConfigId
    {
      get { return _GameConfigId; }
      set { _GameConfigId = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"WinCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int WinCount
    {
      get { return _WinCount; }
      set { _WinCount = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"LoseCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LoseCount
    {
      get { return _LoseCount; }
      set { _LoseCount = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"StartTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string StartTime
    {
      get { return _StartTime; }
      set { _StartTime = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"ArenaStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetMessageCommon.ArenaStatus ArenaStatus
    {
      get { return _ArenaStatus; }
      set { _ArenaStatus = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Per-user mission progress: template, two counters, a status enum and a start time, all
  /// required.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MissionInfo")]
  [Serializable]
  public class MissionInfo : global::ProtoBuf.IExtensible
  {
    private long _Id;
    private long _UserId;
    private int _MissionTemplateId;
    /// <summary>
    /// TriggerCount and StartCount are plain ints. This class does not compare or order them, so
    /// any relation between them is kept by the code that updates them.
    /// </summary>
    private int _TriggerCount;
    private int _StartCount;
    private NetMessageCommon.MissionStatusType _MissionStatusType;
    /// <summary>
    /// Kept as text like the other time fields in this namespace and never parsed here.
    /// </summary>
    private string _StartTime;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long Id
    {
      get { return _Id; }
      set { _Id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"MissionTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MissionTemplateId
    {
      get { return _MissionTemplateId; }
      set { _MissionTemplateId = value; }
    }

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TriggerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int TriggerCount
    {
      get { return _TriggerCount; }
      set { _TriggerCount = value; }
    }

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"StartCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int StartCount
    {
      get { return _StartCount; }
      set { _StartCount = value; }
    }

    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"MissionStatusType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetMessageCommon.MissionStatusType MissionStatusType
    {
      get { return _MissionStatusType; }
      set { _MissionStatusType = value; }
    }

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"StartTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string StartTime
    {
      get { return _StartTime; }
      set { _StartTime = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Mail message with fourteen fields. Fields 1 to 13 are required scalars and strings; field 14
  /// is a list of attached items sent as nested messages.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"MailInfo")]
  [Serializable]
  public class MailInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Int index, while the user ids beside it are long. It is not an id from the user id space.
    /// </summary>
    private int _MailIndex;
    private long _UserId;
    private string _SendTime;
    private string _Subject;
    private string _Context;
    private long _SenderUserId;
    private string _SenderNickName;
    private long _ReceiverUserId;
    private string _ReceiverNickName;
    /// <summary>
    /// ReadTime and HasRead are independent fields, and nothing here keeps them consistent. A
    /// message may carry HasRead false together with a non-empty ReadTime if the sender set it that
    /// way.
    /// </summary>
    private string _ReadTime;
    private bool _HasRead;
    private bool _IsSystemMail;
    /// <summary>
    /// Independent of ItemInfos. This flag is not derived from whether the attachment list is
    /// empty.
    /// </summary>
    private bool _HasGotItems;
    /// <summary>
    /// Attachment list that starts empty and is never null. On deserialization each incoming
    /// ItemInfo is appended to whatever the list already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _ItemInfos = new global::System.Collections.Generic.List<ItemInfo>();
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MailIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MailIndex
    {
      get { return _MailIndex; }
      set { _MailIndex = value; }
    }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SendTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string SendTime
    {
      get { return _SendTime; }
      set { _SendTime = value; }
    }
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Subject", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Subject
    {
      get { return _Subject; }
      set { _Subject = value; }
    }
    
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Context", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Context
    {
      get { return _Context; }
      set { _Context = value; }
    }
    
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"SenderUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long SenderUserId
    {
      get { return _SenderUserId; }
      set { _SenderUserId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"SenderNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string SenderNickName
    {
      get { return _SenderNickName; }
      set { _SenderNickName = value; }
    }
    
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ReceiverUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long ReceiverUserId
    {
      get { return _ReceiverUserId; }
      set { _ReceiverUserId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"ReceiverNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ReceiverNickName
    {
      get { return _ReceiverNickName; }
      set { _ReceiverNickName = value; }
    }
    
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"ReadTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string ReadTime
    {
      get { return _ReadTime; }
      set { _ReadTime = value; }
    }
    
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"HasRead", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool HasRead
    {
      get { return _HasRead; }
      set { _HasRead = value; }
    }
    
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"IsSystemMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool IsSystemMail
    {
      get { return _IsSystemMail; }
      set { _IsSystemMail = value; }
    }
    
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"HasGotItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool HasGotItems
    {
      get { return _HasGotItems; }
      set { _HasGotItems = value; }
    }
    
    /// <summary>
    /// DataFormat.Default on a message type writes each ItemInfo as a length-prefixed sub-message
    /// under tag 14. Each attached item therefore keeps its own unknown fields in its own extension
    /// store.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, Name=@"ItemInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<NetMessageCommon.ItemInfo> ItemInfos
    {
      get { return _ItemInfos; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// One directed link from UserId to RelationUserId, with a relation type, start time, enable flag
  /// and a snapshot of the other account's status, online flag and nickname.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"RelationInfo")]
  [Serializable]
  public class RelationInfo : global::ProtoBuf.IExtensible
  {
    
    private long _UserId;
    private long _RelationUserId;
    /// <summary>
    /// Enum sent as its integer value. Its meaning lies with RelationType, not with this class.
    /// </summary>
    private NetMessageCommon.RelationType _RelationType;
    private string _StartTime;
    private bool _Enable;
    /// <summary>
    /// Status copied into the message at send time. This class does not refresh it, so it reflects
    /// whatever the sender last put there.
    /// </summary>
    private NetMessageCommon.AccountGameStatus _AccountGameStatus;
    /// <summary>
    /// Separate from AccountGameStatus. The two are sent side by side and are not derived from each
    /// other here.
    /// </summary>
    private bool _OnLine;
    private string _RelationUserNickName;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RelationUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long RelationUserId
    {
      get { return _RelationUserId; }
      set { _RelationUserId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"RelationType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetMessageCommon.RelationType RelationType
    {
      get { return _RelationType; }
      set { _RelationType = value; }
    }
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"StartTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string StartTime
    {
      get { return _StartTime; }
      set { _StartTime = value; }
    }
    
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Enable", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool Enable
    {
      get { return _Enable; }
      set { _Enable = value; }
    }
    
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"AccountGameStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public NetMessageCommon.AccountGameStatus AccountGameStatus
    {
      get { return _AccountGameStatus; }
      set { _AccountGameStatus = value; }
    }
    
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"OnLine", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool OnLine
    {
      get { return _OnLine; }
      set { _OnLine = value; }
    }
    
    /// <summary>
    /// Required string field 8. This class does not copy it from, or check it against, any other
    /// field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"RelationUserNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string RelationUserNickName
    {
      get { return _RelationUserNickName; }
      set { _RelationUserNickName = value; }
    }

    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Public profile and statistics for one account. Every numeric field is a 64-bit long sent as a
  /// varint, so small counts stay small on the wire.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"AccountInfoForPublish")]
  [Serializable]
  public class AccountInfoForPublish : global::ProtoBuf.IExtensible
  {

    
    private long _userId;
    private string _userName;
    private string _nickName;
    /// <summary>
    /// gold, score, diamond, goldVocher and honorayTitleId are all signed longs. A negative value
    /// takes ten bytes under TwosComplement, and none of them is range-checked here.
    /// </summary>
    private long _gold;
    private long _score;
    /// <summary>
    /// Win, loss and draw counts are stored separately with no derived total. For example, 10, 4
    /// and 1 encode as three one-byte varints after their tags.
    /// </summary>
    private long _winCount;
    private long _lostCount;
    private long _drawCount;
    private long _diamond;
    private long _goldVocher;
    private long _honorayTitleId;
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// All eleven members are required, so every field, zeros included, is written each time the
    /// profile is serialized.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long userId
    {
      get { return _userId; }
      set { _userId = value; }
    }
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string userName
    {
      get { return _userName; }
      set { _userName = value; }
    }
    
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string nickName
    {
      get { return _nickName; }
      set { _nickName = value; }
    }
    
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long score
    {
      get { return _score; }
      set { _score = value; }
    }
    
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"winCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long winCount
    {
      get { return _winCount; }
      set { _winCount = value; }
    }
    
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"lostCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lostCount
    {
      get { return _lostCount; }
      set { _lostCount = value; }
    }
    
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"drawCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long drawCount
    {
      get { return _drawCount; }
      set { _drawCount = value; }
    }
    
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"diamond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long diamond
    {
      get { return _diamond; }
      set { _diamond = value; }
    }
    
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"goldVocher", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long goldVocher
    {
      get { return _goldVocher; }
      set { _goldVocher = value; }
    }
    
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"honorayTitleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long honorayTitleId
    {
      get { return _honorayTitleId; }
      set { _honorayTitleId = value; }
    }

    /// <summary>
    /// Same lazy extension store as the other messages. Fields numbered 12 or higher from a peer
    /// are kept here and written back unchanged.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}

#pragma warning disable 1591, 0612, 3021
using global::System;
using global::System.Collections.Generic;
using ProtoBuf;

namespace NetMessageCommon
{
    /// <summary>
    /// The ProtoContract Name is used for schema naming and never goes on the wire, and
    /// Serializable only opts the class into .NET runtime serialization, separately from protobuf.
    /// The reply carries a result flag and failReason, the bound account's userId, userName,
    /// nickName and password, and oldUserName alongside userName so the receiver gets both names in
    /// one message.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"WCVisitorBind")]
    public class WCVisitorBind : IExtensible
    {
        private bool _result;
        private long _userId;
        private string _userName;
        private string _nickName;
        private string _password;
        private string _failReason;
        private string _oldUserName;
        /// <summary>
        /// IsRequired = true makes protobuf-net write this field even when it holds its default, so
        /// a false result still goes out. A bool is a varint: field 1 with wire type 0 gives the
        /// key byte (1 &lt;&lt; 3) | 0 = 0x08, so true encodes as 0x08 0x01 and false as 0x08 0x00.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// TwosComplement writes the long as a plain varint of seven bits per byte, so a userId of
        /// 300 becomes 0xAC 0x02 after the key byte 0x10. A negative id is sign-extended and always
        /// takes ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        /// <summary>
        /// Tags here run 1, 2, 3, then 5 through 8, with no 4. Gaps are legal in protobuf, and a
        /// peer reading these bytes must use these exact numbers, so changing a tag breaks
        /// compatibility even though renaming the property does not.
        /// </summary>
        [ProtoMember(5, IsRequired = true, Name=@"nickName", DataFormat = DataFormat.Default)]
        public string nickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
        [ProtoMember(6, IsRequired = true, Name=@"password", DataFormat = DataFormat.Default)]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// failReason uses tag 7 here and in WCChangeAddress, but tag 3 in WCGetAward and tag 6 in
        /// PCLogin and WPLogin, so the number cannot be assumed from the field name.
        /// </summary>
        [ProtoMember(7, IsRequired = true, Name=@"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        [ProtoMember(8, IsRequired = true, Name=@"oldUserName", DataFormat = DataFormat.Default)]
        public string oldUserName
        {
            get { return _oldUserName; }
            set { _oldUserName = value; }
        }
        /// <summary>
        /// Holds any fields in received bytes whose tags this class does not declare, so they
        /// survive being deserialized and serialized again instead of being dropped. The field
        /// stays null until protobuf-net first asks for it.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Extensible.GetExtensionObject returns the stored extension, creating and storing it
        /// through the ref parameter only when createIfMissing is true; with false and nothing
        /// stored it returns null. The explicit implementation keeps the method off the class's
        /// public surface.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Single-field request carrying one gameConfigId.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"CWGameMatchInviteIdRequest")]
    public class CWGameMatchInviteIdRequest : IExtensible
    {
        private int _gameConfigId;
        /// <summary>
        /// As an int with TwosComplement, a negative gameConfigId such as -1 is sign-extended to 64
        /// bits and encodes as ten varint bytes, while 0 to 127 take one byte after the key.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"gameConfigId", DataFormat = DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has no fields, so a serialized instance is zero bytes long; a receiver has to learn that
    /// this message arrived from something outside the protobuf payload, since the payload itself
    /// is empty.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"CWRequestAddress")]
    public class CWRequestAddress : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Reply holding a userId plus four address strings. The address fields use tags 27 to 30, the
    /// same numbers and types as in CWChangeAddress, so those four fields encode identically in
    /// both messages.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"WCRequestAddress")]
    public class WCRequestAddress : IExtensible
    {
        private long _userId;
        private string _address;
        private string _postCode;
        private string _fullName;
        private string _cellPhone;
        /// <summary>
        /// userId keeps tag 1, so it still costs a single key byte while the address fields below
        /// need two.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Tags above 15 need a two-byte key: for tag 27 with wire type 2 (length-delimited), (27
        /// &lt;&lt; 3) | 2 = 218, which as a varint is 0xDA 0x01, followed by the UTF-8 byte length
        /// and then the bytes.
        /// </summary>
        [ProtoMember(27, IsRequired = true, Name=@"address", DataFormat = DataFormat.Default)]
        public string address
        {
            get { return _address; }
            set { _address = value; }
        }
        [ProtoMember(28, IsRequired = true, Name=@"postCode", DataFormat = DataFormat.Default)]
        public string postCode
        {
            get { return _postCode; }
            set { _postCode = value; }
        }
        [ProtoMember(29, IsRequired = true, Name=@"fullName", DataFormat = DataFormat.Default)]
        public string fullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }
        [ProtoMember(30, IsRequired = true, Name=@"cellPhone", DataFormat = DataFormat.Default)]
        public string cellPhone
        {
            get { return _cellPhone; }
            set { _cellPhone = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Request carrying the four address strings under the same tags 27 to 30 as WCRequestAddress,
    /// but with no userId; an identity field, if any is needed, has to come from somewhere other
    /// than this message.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"CWChangeAddress")]
    public class CWChangeAddress : IExtensible
    {
        private string _address;
        private string _postCode;
        private string _fullName;
        private string _cellPhone;
        [ProtoMember(27, IsRequired = true, Name=@"address", DataFormat = DataFormat.Default)]
        public string address
        {
            get { return _address; }
            set { _address = value; }
        }
        [ProtoMember(28, IsRequired = true, Name=@"postCode", DataFormat = DataFormat.Default)]
        public string postCode
        {
            get { return _postCode; }
            set { _postCode = value; }
        }
        [ProtoMember(29, IsRequired = true, Name=@"fullName", DataFormat = DataFormat.Default)]
        public string fullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }
        [ProtoMember(30, IsRequired = true, Name=@"cellPhone", DataFormat = DataFormat.Default)]
        public string cellPhone
        {
            get { return _cellPhone; }
            set { _cellPhone = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Reply using the result, userId, failReason pattern, with tags 1, 2 and 7 matching the same
    /// fields in WCVisitorBind, so the first two fields of both messages are encoded the same way.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"WCChangeAddress")]
    public class WCChangeAddress : IExtensible
    {
        private bool _result;
        private long _userId;
        private string _failReason;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [ProtoMember(7, IsRequired = true, Name=@"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Request naming which award to claim and how many.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"CWGetAward")]
    public class CWGetAward : IExtensible
    {
        private AwardKey _awardKey;
        private int _getCount;
        /// <summary>
        /// The AwardKey enum travels as a varint of its value after key byte 0x08; since it is
        /// required, the enum's zero value is still written rather than omitted.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name=@"awardKey", DataFormat = DataFormat.TwosComplement)]
        public AwardKey awardKey
        {
            get { return _awardKey; }
            set { _awardKey = value; }
        }
        /// <summary>
        /// getCount is an int in TwosComplement, so a count of 1 is one byte after key 0x10, and a
        /// negative count would take ten bytes.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name=@"getCount", DataFormat = DataFormat.TwosComplement)]
        public int getCount
        {
            get { return _getCount; }
            set { _getCount = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Reply with the same three field names as WCChangeAddress, but failReason here is tag 3
    /// rather than 7, so code that handles both replies must read each through its own type.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"WCGetAward")]
    public class WCGetAward : IExtensible
    {
        private bool _result;
        private long _userId;
        private string _failReason;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Tag 3 instead of 7: bytes of a WCChangeAddress read as this type would leave failReason
        /// unset and put its tag-7 string into the extension object.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// First message of the login chain, carrying credentials, platform, socketInfoFlag, deviceUUID
    /// and gameVersion under tags 1 to 6; it has no socketInfoGuid and no serverId.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"CPLogin")]
    public class CPLogin : IExtensible
    {
        private string _userName;
        private string _password;
        private string _platform;
        private string _socketInfoFlag;
        private string _deviceUUID;
        private string _gameVersion;
        [ProtoMember(1, IsRequired = true, Name=@"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = DataFormat.Default)]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"platform", DataFormat = DataFormat.Default)]
        public string platform
        {
            get { return _platform; }
            set { _platform = value; }
        }
        /// <summary>
        /// socketInfoFlag is tag 4 here, tag 6 in PLLoginAuth and tag 9 in LPLoginAuth, PWLogin and
        /// WPLogin, so moving the value along the chain means assigning the property in each
        /// message, never passing the bytes through.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name=@"socketInfoFlag", DataFormat = DataFormat.Default)]
        public string socketInfoFlag
        {
            get { return _socketInfoFlag; }
            set { _socketInfoFlag = value; }
        }
        [ProtoMember(5, IsRequired = true, Name=@"deviceUUID", DataFormat = DataFormat.Default)]
        public string deviceUUID
        {
            get { return _deviceUUID; }
            set { _deviceUUID = value; }
        }
        /// <summary>
        /// gameVersion appears in this login message only; none of the other login messages has a
        /// field for it, so it does not travel further in any of them.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name=@"gameVersion", DataFormat = DataFormat.Default)]
        public string gameVersion
        {
            get { return _gameVersion; }
            set { _gameVersion = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Authentication request that adds serverId and socketInfoGuid to the CPLogin fields and drops
    /// gameVersion, with tags 1 to 7 in their own order.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"PLLoginAuth")]
    public class PLLoginAuth : IExtensible
    {
        private string _userName;
        private string _password;
        private int _serverId;
        private string _socketInfoGuid;
        private string _platform;
        private string _socketInfoFlag;
        private string _deviceUUID;
        [ProtoMember(1, IsRequired = true, Name=@"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = DataFormat.Default)]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        /// <summary>
        /// serverId is an int in TwosComplement; required, so a value of 0 is still written as key
        /// 0x18 followed by 0x00.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"serverId", DataFormat = DataFormat.TwosComplement)]
        public int serverId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
        /// <summary>
        /// Required string fields like this one are written even when empty: an empty string
        /// becomes the key byte followed by a length byte of 0x00.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name=@"socketInfoGuid", DataFormat = DataFormat.Default)]
        public string socketInfoGuid
        {
            get { return _socketInfoGuid; }
            set { _socketInfoGuid = value; }
        }
        [ProtoMember(5, IsRequired = true, Name=@"platform", DataFormat = DataFormat.Default)]
        public string platform
        {
            get { return _platform; }
            set { _platform = value; }
        }
        [ProtoMember(6, IsRequired = true, Name=@"socketInfoFlag", DataFormat = DataFormat.Default)]
        public string socketInfoFlag
        {
            get { return _socketInfoFlag; }
            set { _socketInfoFlag = value; }
        }
        [ProtoMember(7, IsRequired = true, Name=@"deviceUUID", DataFormat = DataFormat.Default)]
        public string deviceUUID
        {
            get { return _deviceUUID; }
            set { _deviceUUID = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Authentication reply with eleven fields, the widest message in the chain. It returns the
    /// same socketInfoGuid, socketInfoFlag, platform and deviceUUID that PLLoginAuth carries,
    /// together with result, reason, token, connectServerId, userAuthorType and userId.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"LPLoginAuth")]
    public class LPLoginAuth : IExtensible
    {
        private bool _result;
        private string _userName;
        private string _token;
        private int _connectServerId;
        private string _reason;
        private string _socketInfoGuid;
        private string _platform;
        private int _userAuthorType;
        private string _socketInfoFlag;
        private string _deviceUUID;
        private long _userId;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"token", DataFormat = DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        /// <summary>
        /// connectServerId is a separate int from PLLoginAuth's serverId, with its own tag 4 here
        /// against tag 3 there.
        /// </summary>
        [ProtoMember(4, IsRequired = true, Name=@"connectServerId", DataFormat = DataFormat.TwosComplement)]
        public int connectServerId
        {
            get { return _connectServerId; }
            set { _connectServerId = value; }
        }
        [ProtoMember(5, IsRequired = true, Name=@"reason", DataFormat = DataFormat.Default)]
        public string reason
        {
            get { return _reason; }
            set { _reason = value; }
        }
        [ProtoMember(6, IsRequired = true, Name=@"socketInfoGuid", DataFormat = DataFormat.Default)]
        public string socketInfoGuid
        {
            get { return _socketInfoGuid; }
            set { _socketInfoGuid = value; }
        }
        [ProtoMember(7, IsRequired = true, Name=@"platform", DataFormat = DataFormat.Default)]
        public string platform
        {
            get { return _platform; }
            set { _platform = value; }
        }
        /// <summary>
        /// userAuthorType is a raw int with no enum type here, so any value from the int range
        /// decodes without error.
        /// </summary>
        [ProtoMember(8, IsRequired = true, Name=@"userAuthorType", DataFormat = DataFormat.TwosComplement)]
        public int userAuthorType
        {
            get { return _userAuthorType; }
            set { _userAuthorType = value; }
        }
        [ProtoMember(9, IsRequired = true, Name=@"socketInfoFlag", DataFormat = DataFormat.Default)]
        public string socketInfoFlag
        {
            get { return _socketInfoFlag; }
            set { _socketInfoFlag = value; }
        }
        [ProtoMember(10, IsRequired = true, Name=@"deviceUUID", DataFormat = DataFormat.Default)]
        public string deviceUUID
        {
            get { return _deviceUUID; }
            set { _deviceUUID = value; }
        }
        /// <summary>
        /// userId is tag 11 here but tag 5 in PCLogin, PWLogin and WPLogin, one more case where the
        /// same field name sits at different numbers.
        /// </summary>
        [ProtoMember(11, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Login reply carrying result, userName, tips, token, userId and failReason under tags 1 to 6,
    /// and none of the socket or device fields the other login messages carry.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"PCLogin")]
    public class PCLogin : IExtensible
    {
        private bool _result;
        private string _userName;
        private string _tips;
        private string _token;
        private long _userId;
        private string _failReason;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"tips", DataFormat = DataFormat.Default)]
        public string tips
        {
            get { return _tips; }
            set { _tips = value; }
        }
        [ProtoMember(4, IsRequired = true, Name=@"token", DataFormat = DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        [ProtoMember(5, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [ProtoMember(6, IsRequired = true, Name=@"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Four required fields: two strings, a bool and one more string, all under single-byte keys
    /// because every tag is 15 or lower.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"PCSubmitClientInfo")]
    public class PCSubmitClientInfo : IExtensible
    {
        private string _gameServerVersion;
        private string _clientDownloadUrl;
        private bool _serverIsOpen;
        private string _disscusUrl;
        [ProtoMember(1, IsRequired = true, Name=@"gameServerVersion", DataFormat = DataFormat.Default)]
        public string gameServerVersion
        {
            get { return _gameServerVersion; }
            set { _gameServerVersion = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"clientDownloadUrl", DataFormat = DataFormat.Default)]
        public string clientDownloadUrl
        {
            get { return _clientDownloadUrl; }
            set { _clientDownloadUrl = value; }
        }
        /// <summary>
        /// Because of IsRequired, a false serverIsOpen is still sent as key 0x18 with value 0x00,
        /// so a reader always finds this field present.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name=@"serverIsOpen", DataFormat = DataFormat.Default)]
        public bool serverIsOpen
        {
            get { return _serverIsOpen; }
            set { _serverIsOpen = value; }
        }
        [ProtoMember(4, IsRequired = true, Name=@"disscusUrl", DataFormat = DataFormat.Default)]
        public string disscusUrl
        {
            get { return _disscusUrl; }
            set { _disscusUrl = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Login message combining the PCLogin fields (without failReason) with the socket and device
    /// fields, plus saleChannelProxy and saleChannel.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"PWLogin")]
    public class PWLogin : IExtensible
    {

        private bool _result;
        private string _userName;
        private string _tips;
        private string _token;
        private long _userId;
        private string _socketInfoGuid;
        private string _platform;
        private string _socketInfoFlag;
        private string _deviceUUID;
        private string _saleChannelProxy;
        private string _saleChannel;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"tips", DataFormat = DataFormat.Default)]
        public string tips
        {
            get { return _tips; }
            set { _tips = value; }
        }
        [ProtoMember(4, IsRequired = true, Name=@"token", DataFormat = DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        [ProtoMember(5, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [ProtoMember(6, IsRequired = true, Name=@"socketInfoGuid", DataFormat = DataFormat.Default)]
        public string socketInfoGuid
        {
            get { return _socketInfoGuid; }
            set { _socketInfoGuid = value; }
        }
        [ProtoMember(7, IsRequired = true, Name=@"platform", DataFormat = DataFormat.Default)]
        public string platform
        {
            get { return _platform; }
            set { _platform = value; }
        }
        /// <summary>
        /// Tags jump from 7 to 9 here with no tag 8, while WPLogin uses the same 9 and 10 for
        /// socketInfoFlag and deviceUUID, so those two fields line up in both messages.
        /// </summary>
        [ProtoMember(9, IsRequired = true, Name=@"socketInfoFlag", DataFormat = DataFormat.Default)]
        public string socketInfoFlag
        {
            get { return _socketInfoFlag; }
            set { _socketInfoFlag = value; }
        }
        [ProtoMember(10, IsRequired = true, Name=@"deviceUUID", DataFormat = DataFormat.Default)]
        public string deviceUUID
        {
            get { return _deviceUUID; }
            set { _deviceUUID = value; }
        }
        /// <summary>
        /// saleChannelProxy and saleChannel appear in this message only; nothing else here carries
        /// them.
        /// </summary>
        [ProtoMember(11, IsRequired = true, Name=@"saleChannelProxy", DataFormat = DataFormat.Default)]
        public string saleChannelProxy
        {
            get { return _saleChannelProxy; }
            set { _saleChannelProxy = value; }
        }
        [ProtoMember(12, IsRequired = true, Name=@"saleChannel", DataFormat = DataFormat.Default)]
        public string saleChannel
        {
            get { return _saleChannel; }
            set { _saleChannel = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Same field set as PWLogin minus the two sale channel fields, but with failReason inserted at
    /// tag 6.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"WPLogin")]
    public class WPLogin : IExtensible
    {

        private bool _result;
        private string _userName;
        private string _tips;
        private string _token;
        private long _userId;
        private string _failReason;
        private string _socketInfoGuid;
        private string _platform;
        private string _socketInfoFlag;
        private string _deviceUUID;
        [ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        [ProtoMember(2, IsRequired = true, Name=@"userName", DataFormat = DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [ProtoMember(3, IsRequired = true, Name=@"tips", DataFormat = DataFormat.Default)]
        public string tips
        {
            get { return _tips; }
            set { _tips = value; }
        }
        [ProtoMember(4, IsRequired = true, Name=@"token", DataFormat = DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        [ProtoMember(5, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Taking tag 6 for failReason pushes socketInfoGuid to 7 and platform to 8, while PWLogin
        /// has socketInfoGuid at 6 and platform at 7; only socketInfoFlag (9) and deviceUUID (10)
        /// share numbers between the two.
        /// </summary>
        [ProtoMember(6, IsRequired = true, Name=@"failReason", DataFormat = DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        [ProtoMember(7, IsRequired = true, Name=@"socketInfoGuid", DataFormat = DataFormat.Default)]
        public string socketInfoGuid
        {
            get { return _socketInfoGuid; }
            set { _socketInfoGuid = value; }
        }
        [ProtoMember(8, IsRequired = true, Name=@"platform", DataFormat = DataFormat.Default)]
        public string platform
        {
            get { return _platform; }
            set { _platform = value; }
        }
        [ProtoMember(9, IsRequired = true, Name=@"socketInfoFlag", DataFormat = DataFormat.Default)]
        public string socketInfoFlag
        {
            get { return _socketInfoFlag; }
            set { _socketInfoFlag = value; }
        }
        [ProtoMember(10, IsRequired = true, Name=@"deviceUUID", DataFormat = DataFormat.Default)]
        public string deviceUUID
        {
            get { return _deviceUUID; }
            set { _deviceUUID = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries only a userId, so a serialized instance is the key byte 0x08 followed by the varint
    /// of the id, for example 0x08 0xAC 0x02 for userId 300.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"PWOffLine")]
    public class PWOffLine : IExtensible
    {
        private long _userId;
        [ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries a repeated list of ChatGroupInfo entries under tag 2; no tag 1 is declared, and any
    /// tag-1 field in received bytes is kept in the extension object.
    /// </summary>
    [global::System.Serializable, ProtoContract(Name=@"PCUpdateChatGroup")]
    public class PCUpdateChatGroup : IExtensible
    {
        /// <summary>
        /// Declared before the list, unlike the other classes; field order in source has no effect
        /// on encoding, which follows the tag numbers.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The list is created once and readonly, so chatGroupInfos is never null and an empty list
        /// is the no-entries case.
        /// </summary>
        private readonly global::System.Collections.Generic.List<ChatGroupInfo> _chatGroupInfos = new global::System.Collections.Generic.List<ChatGroupInfo>();
        /// <summary>
        /// Without IsRequired, an empty list writes no bytes at all, and each element is written as
        /// its own length-delimited tag-2 entry, so three groups produce three key bytes of 0x12.
        /// </summary>
        [ProtoMember(2, Name=@"chatGroupInfos", DataFormat = DataFormat.Default)]
        public global::System.Collections.Generic.List<ChatGroupInfo> chatGroupInfos
        {
            // Getter only: protobuf-net fills the existing list by adding items, so deserializing
            // into an instance that already holds entries appends to them rather than replacing
            // them.
            get { return _chatGroupInfos; }
        }
        /// <summary>
        /// Same lazy extension lookup as in the other messages, backed here by the field declared
        /// at the top of the class.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
          => Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

#pragma warning restore 1591, 0612, 3021

/*
 * Declares protobuf-net contract types for small reusable payload pieces: typed key/value pairs, a
 * string identifier with format parameters, and a channel/mark routing pair. Each property's
 * ProtoMember number is its wire tag, so renumbering breaks compatibility with data written
 * earlier, while the Name values only label the fields. Every class implements IExtensible and
 * keeps an extension object, so fields it does not declare survive a read followed by a write.
 */
namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StringTF")]
    public partial class StringTF : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing field for tag 1; the string is length-delimited on the wire, and IsRequired
        /// makes protobuf-net write the field even when it holds the default.
        /// </summary>
        private string _stringId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"stringId",
            DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string stringId
        {
            get { return _stringId; }
            set { _stringId = value; }
        }

        /// <summary>
        /// Created once and exposed only through a getter, so the repeated field is never null and
        /// deserialization adds items to this list rather than replacing it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _formatParams = new global::System.Collections.Generic.List<string>();

        [global::ProtoBuf.ProtoMember(2, Name = @"formatParams", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> formatParams
        {
            get { return _formatParams; }
        }

        /// <summary>
        /// Holds fields this contract does not declare, created on demand through
        /// GetExtensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// protobuf-net calls this to reach stored unknown fields; with createIfMissing false it
        /// returns null when none were seen.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"PlayerAttributeKeyValue")]
    public partial class PlayerAttributeKeyValue : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Enum key encoded as a varint under TwosComplement, so the enum's integer value is what
        /// goes on the wire.
        /// </summary>
        private NetMessageCommon.PlayerAttributeKey _key;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.PlayerAttributeKey key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// 64-bit value; TwosComplement means plain varints, where any negative number takes ten
        /// bytes.
        /// </summary>
        private long _value;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ActionRecordKeyValue")]
    public partial class ActionRecordKeyValue : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same layout as PlayerAttributeKeyValue, but with an ActionRecordKey and a 32-bit value.
        /// </summary>
        private NetMessageCommon.ActionRecordKey _key;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.ActionRecordKey key
        {
            get { return _key; }
            set { _key = value; }
        }

        /// <summary>
        /// A negative int here is sign-extended on the wire and also costs ten bytes.
        /// </summary>
        private int _value;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"AwardKeyValue")]
    public partial class AwardKeyValue : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// AwardKey at tag 1 and an int value at tag 2, encoded the same way as the other
        /// enum-keyed pairs.
        /// </summary>
        private NetMessageCommon.AwardKey _key;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.AwardKey key
        {
            get { return _key; }
            set { _key = value; }
        }

        private int _value;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RankingKeyValue")]
    public partial class RankingKeyValue : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// RankingKey key; the layout matches the other enum-keyed pairs, so only the declared key
        /// type differs.
        /// </summary>
        private NetMessageCommon.RankingKey _key;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.RankingKey key
        {
            get { return _key; }
            set { _key = value; }
        }

        private int _value;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"IntIntKeyValue")]
    public partial class IntIntKeyValue : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both sides are plain ints at tags 1 and 2; on the wire this is the same varint form as
        /// an enum key with an int value.
        /// </summary>
        private int _key;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int key
        {
            get { return _key; }
            set { _key = value; }
        }

        private int _value;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"StringStringKeyValue")]
    public partial class StringStringKeyValue : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// String pair; both fields are length-delimited under tags 1 and 2, and IsRequired makes
        /// both always written.
        /// </summary>
        private string _key;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"key",
            DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }

        private string _value;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"value",
            DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RouterUnit")]
    public partial class RouterUnit : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Channel of the route, the same NetChannel enum that NetMessage stores for its source and
        /// target.
        /// </summary>
        private NetMessageCommon.NetChannel _netChannel;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"netChannel",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.NetChannel netChannel
        {
            get { return _netChannel; }
            set { _netChannel = value; }
        }

        /// <summary>
        /// Context mark paired with the channel, a long like NetMessage's source and target marks.
        /// </summary>
        private long _netContextMark;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"netContextMark",
            DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long netContextMark
        {
            get { return _netContextMark; }
            set { _netContextMark = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Same extension hook as the other contracts, so unknown fields on a routing pair survive
        /// a read followed by a write.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Carries one command string and its parameter string, plus the sender's name and numeric id.
 * protobuf-net writes all four as always-present fields under tags 1 to 4, in tag order.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWGM")]
    public class CWGM : global::ProtoBuf.IExtensible
    {
        
        private string _userName;
        private string _gmCommand;
        private string _gmParams;
        private long _userId;
        /// <summary>
        /// Tag 1, written as length-prefixed UTF-8. IsRequired makes protobuf-net write it even
        /// when it holds the type's default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gmCommand", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string gmCommand
        {
            get { return _gmCommand; }
            set { _gmCommand = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"gmParams", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string gmParams
        {
            get { return _gmParams; }
            set { _gmParams = value; }
        }
        /// <summary>
        /// Written as a plain varint. An id of 300 costs key byte 0x20 followed by 0xAC 0x02, while
        /// any negative id takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Keeps fields whose tags this class does not declare, so they survive a read followed by
        /// a write. It is created lazily, and only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

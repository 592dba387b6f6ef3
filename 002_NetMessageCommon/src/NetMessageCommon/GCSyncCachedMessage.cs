/*
 * Protobuf-net message with a required bool flag at tag 1 and a required player count at tag 2.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCSyncCachedMessage")]
    public class GCSyncCachedMessage : global::ProtoBuf.IExtensible
    {
        public GCSyncCachedMessage() {}


        private bool _flag;
        /// <summary>
        /// Written as varint 0 or 1, even when false, because the field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool flag
        {
            get { return _flag; }
            set { _flag = value; }
        }
        private int _playerCount;
        /// <summary>
        /// Varint count: up to 127 fits in one byte. Because it is required, zero is still sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int playerCount
        {
            get { return _playerCount; }
            set { _playerCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lazily created store for unknown tags.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

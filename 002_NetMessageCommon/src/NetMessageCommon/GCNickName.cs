/*
 * Protobuf-net message that carries a seat index and a nickname string. Without a using directive
 * for ProtoBuf, every attribute and type names the ProtoBuf namespace in full.
 */
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCNickName")]
    public class GCNickName: global::ProtoBuf.IExtensible
    {
      public GCNickName() {}
      
        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }

        private string _nickName;
        /// <summary>
        /// Strings go on the wire length-prefixed as UTF-8. A nickname's byte length can therefore
        /// exceed its character count when it holds non-ASCII characters.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string nickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps unknown tags read while decoding so re-encoding preserves them.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

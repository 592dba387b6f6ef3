/*
 * Protobuf-net message that reports a seat index and a count under the name putCardTimes. Both are
 * required ints at tags 1 and 2.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCPutCardTimes")]
    public class GCPutCardTimes : global::ProtoBuf.IExtensible
    {
        public GCPutCardTimes() {}


        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private int _putCardTimes;
        /// <summary>
        /// Varint-encoded: a count up to 127 fits in one byte, and a negative count would take ten.
        /// Required, so 0 is still sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"putCardTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int putCardTimes
        {
            get { return _putCardTimes; }
            set { _putCardTimes = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Extension store for tags not declared here.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

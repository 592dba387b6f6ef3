/*
 * Protobuf-net message that holds a seat index and a completion flag. Both are required fields at
 * tags 1 and 2.
 */
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCNormalAttackEnd")]
    public class GCNormalAttackEnd : global::ProtoBuf.IExtensible
    {
        public GCNormalAttackEnd() {}


        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private bool _hasCompleted;
        /// <summary>
        /// Encoded as a single varint byte 0 or 1. Because the field is required, a false value is
        /// sent explicitly rather than left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"hasCompleted", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool hasCompleted
        {
            get { return _hasCompleted; }
            set { _hasCompleted = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this through IExtensible to read or create the store for undeclared
        /// fields.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Protobuf-net message that carries a single required int round number at tag 1. It is
 * varint-encoded, so round 0 is still written.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCRoundNumber")]
    public class GCRoundNumber : global::ProtoBuf.IExtensible
    {
        public GCRoundNumber() {}


        private int _roundNumber;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roundNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int roundNumber
        {
            get { return _roundNumber; }
            set { _roundNumber = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Extension store created on demand by protobuf-net.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

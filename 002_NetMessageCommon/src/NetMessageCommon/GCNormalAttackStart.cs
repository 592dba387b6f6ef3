/*
 * Protobuf-net message that pairs a seat index with a card transfer id, at tags 1 and 2. Both are
 * required and varint-encoded.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCNormalAttackStart")]
    public class GCNormalAttackStart : global::ProtoBuf.IExtensible
    {
        public GCNormalAttackStart() {}

        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }

        private int _cardTransferId;
        /// <summary>
        /// The same tag 2 int layout appears in GCPlayCardEffect. Still, each class decodes only
        /// its own declared tags, and anything else lands in the extension store.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cardTransferId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardTransferId
        {
            get { return _cardTransferId; }
            set { _cardTransferId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lazily built holder for unrecognised fields, null until protobuf-net asks with
        /// createIfMissing set.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Protobuf-net message that carries two card transfer ids: the plain one at tag 1 and the capture
 * one at tag 2. Both are required ints.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GCAttackSkillId")]
    public class GCAttackSkillId : global::ProtoBuf.IExtensible
    {
        public GCAttackSkillId() { }

        private int _cardTransferId;
        /// <summary>
        /// The wire identifies fields only by tag, so swapping tags 1 and 2 here would silently
        /// exchange the two ids when a message is decoded. Negative ids cost ten bytes under this
        /// varint format.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"cardTransferId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardTransferId
        {
            get { return _cardTransferId; }
            set { _cardTransferId = value; }
        }
        private int _captureCardTransferId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"captureCardTransferId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int captureCardTransferId
        {
            get { return _captureCardTransferId; }
            set { _captureCardTransferId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Reached by protobuf-net through the IExtensible interface, not through the class's
        /// public surface.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

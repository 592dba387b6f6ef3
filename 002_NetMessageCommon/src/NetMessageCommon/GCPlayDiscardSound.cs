/*
 * Protobuf-net message with a seat index, a card template id and a block flag at tags 1 to 3, all
 * required. The tag layout is identical to GCPlayFangShouSound, so the bytes of one decode cleanly
 * as the other. The receiver must learn which type arrived from how the message is framed, not
 * from the payload.
 */
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCPlayDiscardSound")]
    public class GCPlayDiscardSound : global::ProtoBuf.IExtensible
    {
        public GCPlayDiscardSound() {}


        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private int _cardTemplateId;
        /// <summary>
        /// Required, varint-encoded template id. A zero id is still transmitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cardTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardTemplateId
        {
            get { return _cardTemplateId; }
            set { _cardTemplateId = value; }
        }
        private bool _block;
        /// <summary>
        /// A bool flag at tag 3, always written as 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"block", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool block
        {
            get { return _block; }
            set { _block = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds fields not declared here so they round-trip.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

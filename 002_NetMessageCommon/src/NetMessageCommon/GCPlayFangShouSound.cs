/*
 * Protobuf-net message with a seat index, a card template id and a block flag, all required, at
 * tags 1 to 3. Nothing in the payload identifies the type, because the contract name is not
 * written on the wire. Its bytes are therefore indistinguishable from a GCPlayDiscardSound
 * carrying the same values.
 */
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCPlayFangShouSound")]
    public class GCPlayFangShouSound : global::ProtoBuf.IExtensible
    {
        public GCPlayFangShouSound() {}


        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private int _cardTemplateId;
        /// <summary>
        /// Required, so template id 0 is sent explicitly rather than omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cardTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardTemplateId
        {
            get { return _cardTemplateId; }
            set { _cardTemplateId = value; }
        }
        private bool _block;
        /// <summary>
        /// Required bool at tag 3, encoded as a single byte 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"block", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool block
        {
            get { return _block; }
            set { _block = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lazily created store for unknown tags.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

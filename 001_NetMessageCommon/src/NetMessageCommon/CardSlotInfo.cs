/*
 * Describes one card slot owned by a player as a protobuf-net message. It pairs the slot's own
 * identity and template with the template of the card placed in it. AccountInfo sends a list of
 * these as nested sub-messages.
 */
using System;
using System.Xml.Serialization;

namespace NetMessageCommon
{
    /// <summary>
    /// All five members are required, so each one is written even when it is zero. A receiver
    /// therefore cannot tell an unset value from a real 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CardSlotInfo")]
    [global::System.Serializable]
    public class CardSlotInfo : global::ProtoBuf.IExtensible {
        private long _Id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long Id {
            get { return _Id; }
            set { _Id = value; }
        }
        private long _UserId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long UserId {
            get { return _UserId; }
            set { _UserId = value; }
        }
        private int _CardSlotIndex;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"CardSlotIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CardSlotIndex {
            get { return _CardSlotIndex; }
            set { _CardSlotIndex = value; }
        }
        private int _CardSlotTemplateId;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"CardSlotTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CardSlotTemplateId {
            get { return _CardSlotTemplateId; }
            set { _CardSlotTemplateId = value; }
        }
        /// <summary>
        /// The card is identified only by its template id; no card details travel with the slot.
        /// </summary>
        private int _CardTemplateIdInSlot;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"CardTemplateIdInSlot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int CardTemplateIdInSlot {
            get { return _CardTemplateIdInSlot; }
            set { _CardTemplateIdInSlot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

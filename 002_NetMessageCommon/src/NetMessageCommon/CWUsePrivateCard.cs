/*
 * Puts a private card into a slot, or empties the slot when cardTemplateId is -1.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWUsePrivateCard")]
    public class CWUsePrivateCard : global::ProtoBuf.IExtensible
    {
        private long _userId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private int _cardSlotIndex;
        /// <summary>
        /// cardSlotIndex and cardTemplateId are separate required tags, so one request names both
        /// the slot and what goes into it, and both are sent even when 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cardSlotIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardSlotIndex
        {
            get { return _cardSlotIndex; }
            set { _cardSlotIndex = value; }
        }
        private int _cardTemplateId;
        /// <summary>
        /// TwosComplement writes the -1 that empties a slot as a ten-byte varint, because negative
        /// ints are sign-extended to 64 bits. A template id like 5 takes one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cardTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardTemplateId
        {
            get { return _cardTemplateId; }
            set { _cardTemplateId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Upgrades one private-card slot; answered with WCCardSlotUpgrade.
 */
using System;

namespace NetMessageCommon
{
    /// <summary>
    /// One required int field. Nothing here checks cardSlotIndex against the slot table; any int is
    /// sent as it is. A negative index costs ten bytes as a TwosComplement varint.
    /// </summary>
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWCardSlotUpgrade")]
    public class CWCardSlotUpgrade : global::ProtoBuf.IExtensible
    {
        private int _cardSlotIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cardSlotIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardSlotIndex
        {
            get { return _cardSlotIndex; }
            set { _cardSlotIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Reply to CWCardSlotUpgrade: the result, the reason text when it failed, and the slot.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCCardSlotUpgrade")]
    public class WCCardSlotUpgrade : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// result is a varint 0 or 1 under tag 1, and it is written even when false because it is
        /// required.
        /// </summary>
        private bool _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// failReason matters only when result is false, but because it is required it is sent on
        /// success too.
        /// </summary>
        private string _failReason;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"failReason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private int _cardSlotIndex;
        /// <summary>
        /// cardSlotIndex is required and sent whatever result is, so a client can tell which slot a
        /// failed upgrade was for.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"cardSlotIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

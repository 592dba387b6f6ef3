/*
 * Reply to CWUsePrivateCard: the card now in use.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCUsePrivateCard")]
    public class WCUsePrivateCard : global::ProtoBuf.IExtensible
    {
        private int _cardTemplateId;
        /// <summary>
        /// The reply names only the card, not the slot, so tying it to a slot relies on the request
        /// the client sent. A template id of 5 is two bytes together with its tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cardTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

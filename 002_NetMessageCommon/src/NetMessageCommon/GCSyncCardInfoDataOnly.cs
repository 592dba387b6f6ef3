/*
 * New data for cards already on the table; each card keeps its zone.
 */
using System;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"GCSyncCardInfoDataOnly")]
    public class GCSyncCardInfoDataOnly : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list is readonly and created with the message, so it is never null. Each card is
        /// written as its own tag-1 entry, and an empty list reads back empty.
        /// </summary>
        private readonly List<CommonCardInfo> _cardList = new List<CommonCardInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"cardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CommonCardInfo> cardList
        {
            get { return _cardList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

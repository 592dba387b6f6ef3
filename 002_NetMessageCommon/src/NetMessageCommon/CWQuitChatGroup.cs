/*
 * Same layout as the join message: a chat group index under tag 1 and the requesting user's id
 * under tag 2. Both are always written.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWQuitChatGroup")]
    public class CWQuitChatGroup : global::ProtoBuf.IExtensible
    {
        
        private int _chatGroupIndex;
        private long _requestUserId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chatGroupIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int chatGroupIndex
        {
            get { return _chatGroupIndex; }
            set { _chatGroupIndex = value; }
        }
        /// <summary>
        /// The field is named requestUserId, not userId; a peer matches fields by tag number 2, so
        /// the name difference does not affect the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"requestUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long requestUserId
        {
            get { return _requestUserId; }
            set { _requestUserId = value; }
        }
        /// <summary>
        /// Stores fields with undeclared tags for a later write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

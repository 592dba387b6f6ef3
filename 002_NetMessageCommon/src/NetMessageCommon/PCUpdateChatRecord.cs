/*
 * New chat records for the client, in order; ChatDataModule adds them to their group.
 */
using System;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"PCUpdateChatRecord")]
    public class PCUpdateChatRecord : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net keeps list order on the wire, so records are read back in the order the
        /// sender added them. The list is readonly and created here, so it is filled with Add and
        /// is never null.
        /// </summary>
        private readonly List<ChatRecordInfo> _chatRecordInfos = new List<ChatRecordInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"chatRecordInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ChatRecordInfo> chatRecordInfos
        {
            get { return _chatRecordInfos; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

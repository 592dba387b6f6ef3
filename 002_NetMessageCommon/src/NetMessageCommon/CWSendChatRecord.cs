/*
 * Wraps one ChatRecordInfo for sending.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWSendChatRecord")]
    public class CWSendChatRecord : global::ProtoBuf.IExtensible
    {
        
        private ChatRecordInfo _chatRecordInfo;
        /// <summary>
        /// Written as a length-prefixed sub-message under key byte 0x12. The tag is 2, and tag 1 is
        /// unused.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chatRecordInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ChatRecordInfo chatRecordInfo
        {
            get { return _chatRecordInfo; }
            set { _chatRecordInfo = value; }
        }
        /// <summary>
        /// Keeps unknown-tag fields across a read and a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

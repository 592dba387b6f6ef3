/*
 * Names a chat group by integer index and the user to add. Both are always written as varints
 * under tags 1 and 2.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWJoinChatGroup")]
    public class CWJoinChatGroup : global::ProtoBuf.IExtensible
    {
        
        private int _chatGroupIndex;
        private long _userId;
        /// <summary>
        /// Index 5 encodes as 0x08 0x05. A negative index would take ten bytes, because int values
        /// are sign-extended to 64 bits on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chatGroupIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int chatGroupIndex
        {
            get { return _chatGroupIndex; }
            set { _chatGroupIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Created only on request, to keep unknown-tag fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

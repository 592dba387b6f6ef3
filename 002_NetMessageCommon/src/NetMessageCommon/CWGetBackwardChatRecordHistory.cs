/*
 * Asks for chat records of one group, given as a group index, a current record index and a count.
 * The three ints use tags 2 to 4, with no tag 1, and are always written even when zero.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWGetBackwardChatRecordHistory")]
    public class CWGetBackwardChatRecordHistory : global::ProtoBuf.IExtensible
    {
        
        private int _chatGroupIndex;
        private int _currentRecordIndex;
        private int _backwardCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chatGroupIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int chatGroupIndex
        {
            get { return _chatGroupIndex; }
            set { _chatGroupIndex = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currentRecordIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currentRecordIndex
        {
            get { return _currentRecordIndex; }
            set { _currentRecordIndex = value; }
        }
        /// <summary>
        /// With currentRecordIndex 40 and backwardCount 10, the message body is 0x10 g, 0x18 0x28,
        /// 0x20 0x0A, where g is the group index varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"backwardCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int backwardCount
        {
            get { return _backwardCount; }
            set { _backwardCount = value; }
        }
        /// <summary>
        /// Lazily built store for fields this class does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Points at one chat record by its group index and record index. Both are always written as
 * varints under tags 1 and 2.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWGetGiftRequest")]
    public class CWGetGiftRequest : global::ProtoBuf.IExtensible
    {
        
        private int _chatGroupIndex;
        private int _chatRecordIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"chatGroupIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int chatGroupIndex
        {
            get { return _chatGroupIndex; }
            set { _chatGroupIndex = value; }
        }
        /// <summary>
        /// A record index of 0 is still sent, as 0x10 0x00, because the field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chatRecordIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int chatRecordIndex
        {
            get { return _chatRecordIndex; }
            set { _chatRecordIndex = value; }
        }
        /// <summary>
        /// Keeps fields with tags this class does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Names the target user of a relation removal, as one required varint under tag 1.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWDelRelationInfo")]
    public class CWDelRelationInfo : global::ProtoBuf.IExtensible
    {
        
        private long _targetUserId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long targetUserId
        {
            get { return _targetUserId; }
            set { _targetUserId = value; }
        }
        /// <summary>
        /// Keeps unknown-tag fields so they are written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Names the target user of a relation request by id, written as one required varint under tag 1.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWAddRelationInfoRequest")]
    public class CWAddRelationInfoRequest : global::ProtoBuf.IExtensible
    {
        
        private long _targetUserId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"targetUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long targetUserId
        {
            get { return _targetUserId; }
            set { _targetUserId = value; }
        }
        /// <summary>
        /// Holds unknown-tag fields across a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

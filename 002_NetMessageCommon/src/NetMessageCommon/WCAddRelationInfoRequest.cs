/*
 * Carries only the id of the user who made a relation request, as one required varint under tag 1.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCAddRelationInfoRequest")]
    public class WCAddRelationInfoRequest : global::ProtoBuf.IExtensible
    {
        
        private long _requestUserId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"requestUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long requestUserId
        {
            get { return _requestUserId; }
            set { _requestUserId = value; }
        }
        /// <summary>
        /// Lazily created store for undeclared-tag fields.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

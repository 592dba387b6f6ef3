/*
 * Answers a relation request: requestUserId identifies the request and agree holds the yes or no.
 * Both fields are always written.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWAddRelationInfoResponse")]
    public class CWAddRelationInfoResponse : global::ProtoBuf.IExtensible
    {
        
        private long _requestUserId;
        private bool _agree;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"requestUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long requestUserId
        {
            get { return _requestUserId; }
            set { _requestUserId = value; }
        }
        /// <summary>
        /// Written as varint 0 or 1 under key 0x10, so a refusal still costs two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"agree", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool agree
        {
            get { return _agree; }
            set { _agree = value; }
        }
        /// <summary>
        /// Stores any fields with tags not declared here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Reply to CWIapRequest for web payment: on success the client opens payWebPageContextUrl.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCIapAlipayPayResponse")]
    public class WCIapAlipayPayResponse : global::ProtoBuf.IExtensible
    {
        private bool _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private string _failReason;
        /// <summary>
        /// All three fields go out in every reply, so the receiver checks result first and then
        /// reads either failReason or the page URL.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"failReason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private string _payWebPageContextUrl;
        /// <summary>
        /// payWebPageContextUrl is required, so a failed reply still sends a value for it. Only a
        /// true result makes it the page to open.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"payWebPageContextUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string payWebPageContextUrl
        {
            get { return _payWebPageContextUrl; }
            set { _payWebPageContextUrl = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown tags from the peer are held by the extension object and written back out when
        /// the message is serialized again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

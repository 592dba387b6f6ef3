/*
 * Reply to CWIapRequest: the store's verification of the transaction, and the reason text when it failed.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCIapResponse")]
    public class WCIapResponse : global::ProtoBuf.IExtensible
    {
        private string _failReason;
        /// <summary>
        /// Unlike the other replies, tag 1 here is failReason and there is no result field.
        /// appStoreVerifyResult under tag 3 is the success flag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"failReason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private string _requestTransactionId;
        /// <summary>
        /// requestTransactionId names the transaction this reply is about. A client with several
        /// purchases in progress can use it to match the reply to the CWIapRequest with the same
        /// transactionId.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"requestTransactionId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string requestTransactionId
        {
            get { return _requestTransactionId; }
            set { _requestTransactionId = value; }
        }
        private bool _appStoreVerifyResult;
        /// <summary>
        /// appStoreVerifyResult is required, so false is written and read explicitly rather than
        /// being signalled by an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"appStoreVerifyResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool appStoreVerifyResult
        {
            get { return _appStoreVerifyResult; }
            set { _appStoreVerifyResult = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

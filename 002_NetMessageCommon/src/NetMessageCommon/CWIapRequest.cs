/*
 * An in-app purchase order for a shop package, with the store's transaction and receipt when the store gave them.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWIapRequest")]
    public class CWIapRequest : global::ProtoBuf.IExtensible
    {
        private long _userId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private ShopChannelType _shopChannelType;
        /// <summary>
        /// The channel goes out under tag 2 as a varint, and because it is required it is written
        /// even when it holds the enum's zero value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shopChannelType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ShopChannelType shopChannelType
        {
            get { return _shopChannelType; }
            set { _shopChannelType = value; }
        }
        private int _shopPackageId;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"shopPackageId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int shopPackageId
        {
            get { return _shopPackageId; }
            set { _shopPackageId = value; }
        }
        private int _retryCount;
        /// <summary>
        /// retryCount is required, so a first attempt with a count of 0 still sends tag 4 rather
        /// than leaving it out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"retryCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int retryCount
        {
            get { return _retryCount; }
            set { _retryCount = value; }
        }
        private string _productId;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"productId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string productId
        {
            get { return _productId; }
            set { _productId = value; }
        }
        private string _transactionId;
        /// <summary>
        /// Tags 6 and 7 are required even when the store gave no transaction or receipt, so the
        /// sender has to set them in every request.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"transactionId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string transactionId
        {
            get { return _transactionId; }
            set { _transactionId = value; }
        }
        private string _receiptData;
        /// <summary>
        /// The receipt is sent as UTF-8 bytes after a varint length. A 300-character ASCII receipt
        /// therefore takes a two-byte length prefix, since 300 is above the one-byte limit of 127.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"receiptData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string receiptData
        {
            get { return _receiptData; }
            set { _receiptData = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net keeps tags it does not know in this object while reading and writes them
        /// back when serializing, so fields from a newer peer survive a pass through this message.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

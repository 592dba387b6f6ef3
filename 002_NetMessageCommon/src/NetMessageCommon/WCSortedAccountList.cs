/*
 * Returns account entries for one ranking kind to the user named by userId. protobuf-net reads
 * repeated entries back in the order they were written, so the list arrives in the sender's order.
 */
using System;
using System.Collections.Generic;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCSortedAccountList")]
    public class WCSortedAccountList : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list has no setter and is created with the object, so protobuf-net fills it by
        /// adding each tag-3 entry. With no entries on the wire it stays empty rather than null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AccountInfoForPublish> _accountInfos = new global::System.Collections.Generic.List<AccountInfoForPublish>();
        
        private long _userId;
        private RankingKey _rankingType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// The enum goes on the wire as the varint of its underlying integer.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rankingType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RankingKey rankingType
        {
            get { return _rankingType; }
            set { _rankingType = value; }
        }
        [global::ProtoBuf.ProtoMember(3, Name=@"accountInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AccountInfoForPublish> accountInfos
        {
            get { return _accountInfos; }
        }
        /// <summary>
        /// Holds unknown-tag fields so they are not lost on re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

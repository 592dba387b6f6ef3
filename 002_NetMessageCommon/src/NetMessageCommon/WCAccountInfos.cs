/*
 * Carries a userId plus two independent lists: ids under tag 2 and account entries under tag 3.
 * Nothing in the message pairs the nth id with the nth entry beyond the order in which each list
 * was written.
 */
using System;
using System.Collections.Generic;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCAccountInfos")]
    public class WCAccountInfos : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unpacked repeated varints under key 0x10. The list is filled by adding, so it is never
        /// null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _userIds = new global::System.Collections.Generic.List<long>();
        
        /// <summary>
        /// Each entry is its own length-prefixed sub-message under key 0x1A.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AccountInfoForPublish> _accountInfos = new global::System.Collections.Generic.List<AccountInfoForPublish>();
        
        private long _userId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, Name=@"userIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<long> userIds
        {
            get { return _userIds; }
        }
        [global::ProtoBuf.ProtoMember(3, Name=@"accountInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<AccountInfoForPublish> accountInfos
        {
            get { return _accountInfos; }
        }
        /// <summary>
        /// Store for undeclared-tag fields, created only when asked for.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

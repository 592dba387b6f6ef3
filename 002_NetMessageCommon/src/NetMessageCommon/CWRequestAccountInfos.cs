/*
 * Lists the user ids whose account entries are wanted, as one repeated varint field under tag 1.
 */
using System;
using System.Collections.Generic;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWRequestAccountInfos")]
    public class CWRequestAccountInfos : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Getter-only, so protobuf-net adds ids to this instance. Each id is written unpacked,
        /// with key 0x08 before it, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _userIds = new global::System.Collections.Generic.List<long>();
        [global::ProtoBuf.ProtoMember(1, Name=@"userIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<long> userIds
        {
            get { return _userIds; }
        }
        /// <summary>
        /// Holds fields with tags not declared here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

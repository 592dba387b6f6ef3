/*
 * Requests a chat group of a given type containing the listed user ids. Tags start at 2, so a
 * tag-1 field from a peer ends up in the extension object rather than in a property.
 */
using System;
using System.Collections.Generic;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWNewChatGroup")]
    public class CWNewChatGroup : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Not packed: each id is written as its own key byte 0x18 followed by the varint. Three
        /// ids therefore give three key-value pairs.
        /// </summary>
        private readonly global::System.Collections.Generic.List<long> _userIds = new global::System.Collections.Generic.List<long>();
        private ChatGroupType _chatGroupType;
        /// <summary>
        /// Required enum, written as the varint of its integer value even when that value is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chatGroupType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ChatGroupType chatGroupType
        {
            get { return _chatGroupType; }
            set { _chatGroupType = value; }
        }
        [global::ProtoBuf.ProtoMember(3, Name=@"userIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<long> userIds
        {
            get { return _userIds; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Reply to CPTokenLogin: whether the token was accepted, and whether this was the client reconnecting.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"PCTokenLogin")]
    public class PCTokenLogin : global::ProtoBuf.IExtensible
    {
        private bool _result;
        /// <summary>
        /// result and isClientReconnect are separate flags, and both are required, so a rejected
        /// login still sends isClientReconnect, which is false unless the sender set it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private bool _isClientReconnect;
        /// <summary>
        /// Each bool costs two bytes on the wire: here the tag byte 0x10, then 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isClientReconnect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isClientReconnect
        {
            get { return _isClientReconnect; }
            set { _isClientReconnect = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

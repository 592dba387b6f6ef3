/*
 * Carries one int server id as a varint that is written even when 0.
 * RegisterProxyServerClientCallBack has the same single field, so identical bytes decode as either
 * type, and the receiver has to know which one it expects.
 */
using ProtoBuf;
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RegisterProxyServerClient")]
    public class RegisterProxyServerClient : global::ProtoBuf.IExtensible
    {

        private int _serverId;
        /// <summary>
        /// A negative id is legal but takes 10 bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int serverId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Reply contract carrying one int server id, always written as a varint even when 0. It has the
 * same layout as RegisterProxyServerClient, so the bytes alone cannot show which of the two was
 * sent.
 */
using ProtoBuf;
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RegisterProxyServerClientCallBack")]
    public class RegisterProxyServerClientCallBack : global::ProtoBuf.IExtensible
    {

        private int _serverId;
        /// <summary>
        /// A value of 0 is written and read back as 0; it is never left absent.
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

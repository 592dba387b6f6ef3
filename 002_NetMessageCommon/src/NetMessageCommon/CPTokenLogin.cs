/*
 * Logs in again with the token an earlier login gave; isClientReconnect tells the server to resume the old session.
 */
using System;

namespace NetMessageCommon
{
    /// <summary>
    /// Three required protobuf fields, numbered 1 to 3. The numbers are the wire contract and must
    /// match the peer. Because it is required, isClientReconnect is written even when false.
    /// </summary>
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CPTokenLogin")]
    public class CPTokenLogin : global::ProtoBuf.IExtensible
    {
        private string _userName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private string _token;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        private bool _isClientReconnect;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isClientReconnect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isClientReconnect
        {
            get { return _isClientReconnect; }
            set { _isClientReconnect = value; }
        }
        /// <summary>
        /// Holds wire fields with numbers not declared here, so they survive a decode and
        /// re-encode. GetExtensionObject builds the holder only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

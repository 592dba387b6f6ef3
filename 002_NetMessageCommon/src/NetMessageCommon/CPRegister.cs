/*
 * Makes a new account (or a visitor account) and logs it in; sent as the connection's first message.
 */
using System;

namespace NetMessageCommon
{
    /// <summary>
    /// Serialized by protobuf-net. The numbers 1 to 8 in the ProtoMember attributes, not the
    /// property order or names, identify each field on the wire. They must match the peer's
    /// definition and must not be renumbered. All eight fields are IsRequired, so each is written
    /// even when it holds its default, such as refereeUserId 0 or isVisitor false.
    /// </summary>
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CPRegister")]
    public class CPRegister : global::ProtoBuf.IExtensible
    {
        private string _userName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private string _password;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        private string _nickName;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string nickName
        {
            get { return _nickName; }
            set { _nickName = value; }
        }
        private string _saleChannel;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"saleChannel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string saleChannel
        {
            get { return _saleChannel; }
            set { _saleChannel = value; }
        }
        /// <summary>
        /// TwosComplement sends the int as a plain varint. Values 0 to 127 take one byte, while any
        /// negative value takes ten, because it is widened to 64 bits before encoding.
        /// </summary>
        private int _refereeUserId;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"refereeUserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int refereeUserId
        {
            get { return _refereeUserId; }
            set { _refereeUserId = value; }
        }
        private bool _isVisitor;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"isVisitor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isVisitor
        {
            get { return _isVisitor; }
            set { _isVisitor = value; }
        }
        private string _socketInfoFlag;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"socketInfoFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string socketInfoFlag
        {
            get { return _socketInfoFlag; }
            set { _socketInfoFlag = value; }
        }
        private string _deviceUUID;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"deviceUUID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string deviceUUID
        {
            get { return _deviceUUID; }
            set { _deviceUUID = value; }
        }
        /// <summary>
        /// Keeps fields read from the wire whose numbers this class does not declare, so a message
        /// decoded and sent on again still carries them. The object is created only when
        /// protobuf-net asks with createIfMissing.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

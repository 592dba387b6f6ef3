/*
 * Reply to CPRegister: the result, the reason text when it failed, and the account that was made.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"PCRegister")]
    public class PCRegister : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// result tells which fields matter: failReason when false, and userName, password and
        /// isVisitor when true. All five are required, so each is written whatever result is, with
        /// an unset bool written as false.
        /// </summary>
        private bool _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// The failure comes as text rather than an error number, so a receiver can show or log it
        /// but has no code to branch on.
        /// </summary>
        private string _failReason;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"failReason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private string _userName;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private string _password;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }
        private bool _isVisitor;
        /// <summary>
        /// A bool under DataFormat.Default is a varint 0 or 1, so isVisitor costs two bytes: the
        /// tag byte 0x28 and the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isVisitor", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isVisitor
        {
            get { return _isVisitor; }
            set { _isVisitor = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

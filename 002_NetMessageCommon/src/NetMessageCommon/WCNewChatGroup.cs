/*
 * Reports the outcome of creating a chat group with two flags and a text field. All three are
 * always written, starting at tag 2 with no tag 1.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCNewChatGroup")]
    public class WCNewChatGroup : global::ProtoBuf.IExtensible
    {
        private bool _result;
        private string _failReason;
        private bool _hasExist;
        /// <summary>
        /// A bool is written as varint 0 or 1 under key 0x10, so a false result still costs two
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Length-prefixed UTF-8 under tag 3. Being required, it is written even when result is
        /// true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"failReason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"hasExist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool hasExist
        {
            get { return _hasExist; }
            set { _hasExist = value; }
        }
        /// <summary>
        /// Holds any fields with tags this class does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Exchanges a gift code for its rewards; answered with WCExchangeCdKey.
 */
using System;

namespace NetMessageCommon
{
    /// <summary>
    /// Two required fields: userId as a 64-bit TwosComplement varint, and cdKeyPwd as a
    /// length-prefixed UTF-8 string. userId is a long, so the peer's definition must use a 64-bit
    /// integer as well. A 32-bit field there could not carry ids above 2147483647.
    /// </summary>
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWExchangeCdKey")]
    public class CWExchangeCdKey : global::ProtoBuf.IExtensible
    {
        private long _userId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private string _cdKeyPwd;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cdKeyPwd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string cdKeyPwd
        {
            get { return _cdKeyPwd; }
            set { _cdKeyPwd = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Three-field contract made of a user name string, a long user id and a free-text string. All are
 * required, so each is written even when empty or zero.
 */
using ProtoBuf;
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"TestRouter")]
    public class TestRouter : global::ProtoBuf.IExtensible
    {

        private string _userName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        private long _userId;
        /// <summary>
        /// A long in TwosComplement form: small positive ids are short varints, and a negative id
        /// always takes 10 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private string _testContent;
        /// <summary>
        /// Strings are length-prefixed on the wire, so this text has no fixed size limit in the
        /// contract.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"testContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string testContent
        {
            get { return _testContent; }
            set { _testContent = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Defines a protobuf-net message that carries a long user id at tag 1 and an int game config id at
 * tag 2. Both are marked required, so they are written on every serialization even when they are
 * zero. Fields this class does not declare are kept in the extension object, so they survive a
 * decode and re-encode.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGQueryMatchGameProgressing")]
    public class CGQueryMatchGameProgressing : global::ProtoBuf.IExtensible
    {
        public CGQueryMatchGameProgressing() {}

        private long _userId;
        /// <summary>
        /// Peers match fields by tag number, not by name, so renumbering tag 1 would make them read
        /// the user id into the wrong field. TwosComplement is plain varint encoding: ids up to 127
        /// take one byte, and a negative id takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private int _gameConfigId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gameConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

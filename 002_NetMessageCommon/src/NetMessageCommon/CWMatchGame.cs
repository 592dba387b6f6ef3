/*
 * Asks to be matched into a game of one config, or into a friend's game by its invite id.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWMatchGame")]
    public class CWMatchGame : global::ProtoBuf.IExtensible
    {
        private long _userId;
        /// <summary>
        /// A long in TwosComplement is a varint of up to ten bytes. A user id of 300 takes two,
        /// since each byte holds seven bits.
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
        private int _inviteId;
        /// <summary>
        /// gameConfigId and inviteId are both required and always sent. A request that matches by
        /// config still carries an inviteId, 0 unless set, and a request by invite still carries a
        /// gameConfigId.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"inviteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int inviteId
        {
            get { return _inviteId; }
            set { _inviteId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

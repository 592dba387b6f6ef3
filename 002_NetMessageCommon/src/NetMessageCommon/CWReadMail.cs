/*
 * Marks one mail of the player's list as read at readTime (client clock).
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWReadMail")]
    public class CWReadMail : global::ProtoBuf.IExtensible
    {
        private long _userId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private int _mailIndex;
        /// <summary>
        /// mailIndex is a position in the player's mail list, not a mail id. A negative value would
        /// go out as a ten-byte varint, because TwosComplement sign-extends it to 64 bits.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mailIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mailIndex
        {
            get { return _mailIndex; }
            set { _mailIndex = value; }
        }
        private string _readTime;
        /// <summary>
        /// readTime is free text and no format is checked here, so whatever parses it has to agree
        /// with how the client writes its clock.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"readTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string readTime
        {
            get { return _readTime; }
            set { _readTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Protobuf-net message that holds a seat index and a play counter, at tags 1 and 2. Both are
 * required, varint-encoded ints.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGTimeOut")]
    public class CGTimeOut : global::ProtoBuf.IExtensible
    {
        public CGTimeOut() {}


        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private int _playCounter;
        /// <summary>
        /// Because the field is required and defaults to 0, a freshly built message still sends
        /// playCounter = 0. A receiver therefore always gets a number and cannot detect a value
        /// left unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playCounter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int playCounter
        {
            get { return _playCounter; }
            set { _playCounter = value; }
        }
        /// <summary>
        /// Lazily created store for tags this contract does not know about, kept so they
        /// round-trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Protobuf-net message that pairs a seat index with a selection index, at tags 1 and 2. Both
 * fields are required, so a zero value is still put on the wire.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
     [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGQuickChat")]
     public class CGQuickChat : global::ProtoBuf.IExtensible
     {
         public CGQuickChat() { }
 
         private int _seatIndex;
        /// <summary>
        /// Plain varint encoding: seat 3 is one byte, while a negative value such as -1 is
        /// sign-extended to 64 bits and costs ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private int _selectIndex;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"selectIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int selectIndex
        {
            get { return _selectIndex; }
            set { _selectIndex = value; }
        }
        /// <summary>
        /// Stores unrecognised fields read during decoding. protobuf-net's Extensible helper
        /// creates it only when createIfMissing is true, so it stays null for ordinary messages.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
     }
 
}

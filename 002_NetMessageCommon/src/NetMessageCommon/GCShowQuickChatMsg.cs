/*
 * Protobuf-net message that pairs a seat index and a selection index, both required, at tags 1 and
 * 2. This is the same layout as CGQuickChat.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
     [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCShowQuickChatMsg")]
     public class GCShowQuickChatMsg : global::ProtoBuf.IExtensible
     {
         public GCShowQuickChatMsg() { }
 
         private int _seatIndex;
        /// <summary>
        /// Varint encoding: seat 2 is one byte, while a negative value costs ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private int _selectIndex;
        /// <summary>
        /// Required, so selection 0 is still transmitted rather than dropped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"selectIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int selectIndex
        {
            get { return _selectIndex; }
            set { _selectIndex = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Holds undeclared fields across decode and re-encode.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
     }
 
}

/*
 * Protobuf-net message that links a seat index to a head icon id. Both are required ints at tags 1
 * and 2, written as varints.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCHeadIconId")]
    public class GCHeadIconId : global::ProtoBuf.IExtensible
    {
        public GCHeadIconId() {}


        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private int _headIconId;
        /// <summary>
        /// Required, so an icon id of 0 is still sent rather than omitted. Keeping tag 2 fixed
        /// matters because peers locate this value only by that number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"headIconId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int headIconId
        {
            get { return _headIconId; }
            set { _headIconId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Extension store that protobuf-net creates on demand for tags not declared here.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

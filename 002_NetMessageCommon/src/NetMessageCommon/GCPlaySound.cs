/*
 * Protobuf-net message that holds a seat index, a sound path string and a block flag, all
 * required, at tags 1 to 3. It shares the block field at tag 3 with the other sound messages. Tag
 * 2 is a string here instead of an int, so payloads of those types decode differently.
 */
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"GCPlaySound")]
    public class GCPlaySound : global::ProtoBuf.IExtensible
    {
        public GCPlaySound() { }


        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private string _soundPath;
        /// <summary>
        /// Written length-prefixed as UTF-8, so a path with non-ASCII characters takes more bytes
        /// than characters.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"soundPath", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string soundPath
        {
            get { return _soundPath; }
            set { _soundPath = value; }
        }
        private bool _block;
        /// <summary>
        /// Required bool, always present on the wire as 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"block", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool block
        {
            get { return _block; }
            set { _block = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps undeclared fields found during decoding.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

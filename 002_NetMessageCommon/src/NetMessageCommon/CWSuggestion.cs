/*
 * Sends one subject string and one body string, named context, as required length-prefixed UTF-8
 * fields under tags 1 and 2.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWSuggestion")]
    public class CWSuggestion : global::ProtoBuf.IExtensible
    {
        private string _subject;
        private string _context;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"subject", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
        /// <summary>
        /// Key byte 0x12, then the UTF-8 byte length as a varint, then the bytes. A 200-byte body
        /// therefore needs a two-byte length.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string context
        {
            get { return _context; }
            set { _context = value; }
        }
        /// <summary>
        /// Store for unknown-tag fields, created only when requested.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Heartbeat contract whose only payload is a time stamp held as a string. The type sets no format
 * for it, so the sender and receiver must agree on how it is written and parsed.
 */
using ProtoBuf;
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NetHeartBeat")]
    public class NetHeartBeat : global::ProtoBuf.IExtensible
    {

        private string _timeStamp;
        /// <summary>
        /// The field is required, so an empty string is still written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"timeStamp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string timeStamp
        {
            get { return _timeStamp; }
            set { _timeStamp = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

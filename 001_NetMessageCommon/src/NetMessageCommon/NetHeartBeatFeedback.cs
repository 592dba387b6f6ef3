/*
 * Reply to a heartbeat, carrying three time stamps as strings in fields 1 to 3. requestTimeStamp
 * has the same string type as NetHeartBeat.timeStamp, so that value can be copied across
 * unchanged. No time arithmetic is done in this type.
 */
using ProtoBuf;
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"NetHeartBeatFeedback")]
    public class NetHeartBeatFeedback : global::ProtoBuf.IExtensible
    {

        private string _requestTimeStamp;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"requestTimeStamp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string requestTimeStamp
        {
            get { return _requestTimeStamp; }
            set { _requestTimeStamp = value; }
        }
        private string _responseTimeStamp;
        /// <summary>
        /// The three fields can be told apart only by their field numbers; swapping two numbers
        /// would swap the values on the receiving side without any error.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"responseTimeStamp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string responseTimeStamp
        {
            get { return _responseTimeStamp; }
            set { _responseTimeStamp = value; }
        }
        private string _returnTimeStamp;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"returnTimeStamp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string returnTimeStamp
        {
            get { return _returnTimeStamp; }
            set { _returnTimeStamp = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Asks for messages to be resent by giving a sender context guid, the last serial number received
 * and its MessageType. Unlike the two last-send contracts, the number here is receive-side, but it
 * sits in the same field 2 with the same types, so all three messages share one wire layout.
 */
using ProtoBuf;
using System;
using NetMessageCommon;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RequestRepairSendMessage")]
    public class RequestRepairSendMessage : global::ProtoBuf.IExtensible
    {

        private string _sendNetContextGuid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"sendNetContextGuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sendNetContextGuid
        {
            get { return _sendNetContextGuid; }
            set { _sendNetContextGuid = value; }
        }
        private int _lastReceiveSerialNumber;
        /// <summary>
        /// Because the field is required, a serial of 0 is still written and can be told apart from
        /// an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"lastReceiveSerialNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastReceiveSerialNumber
        {
            get { return _lastReceiveSerialNumber; }
            set { _lastReceiveSerialNumber = value; }
        }
        private MessageType _lastReceiveMessageType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"lastReceiveMessageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MessageType lastReceiveMessageType
        {
            get { return _lastReceiveMessageType; }
            set { _lastReceiveMessageType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

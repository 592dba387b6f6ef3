/*
 * Pairs a sender context guid with a last-sent serial number and the MessageType of that message.
 * SyncLastSendSerialNumber has the same three fields, numbers and types, so the bytes of one
 * decode cleanly as the other; only the type the caller chooses keeps them apart.
 */
using ProtoBuf;
using System;
using NetMessageCommon;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ValidateLastSendSerialNumber")]
    public class ValidateLastSendSerialNumber : global::ProtoBuf.IExtensible
    {

        private string _sendNetContextGuid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"sendNetContextGuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sendNetContextGuid
        {
            get { return _sendNetContextGuid; }
            set { _sendNetContextGuid = value; }
        }
        private int _lastSendSerialNumber;
        /// <summary>
        /// This is an int field, so values outside the int range cannot be carried; a negative
        /// number is legal but costs 10 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"lastSendSerialNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastSendSerialNumber
        {
            get { return _lastSendSerialNumber; }
            set { _lastSendSerialNumber = value; }
        }
        private MessageType _lastSendMessageType;
        /// <summary>
        /// The enum is sent as its integer value; a number that no member of MessageType names
        /// still decodes into the field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"lastSendMessageType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MessageType lastSendMessageType
        {
            get { return _lastSendMessageType; }
            set { _lastSendMessageType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

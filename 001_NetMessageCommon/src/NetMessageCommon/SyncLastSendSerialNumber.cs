/*
 * Carries a sender context guid, its last-sent serial number and the MessageType of that message,
 * all required. The wire layout matches ValidateLastSendSerialNumber field for field, so the
 * meaning comes entirely from which contract the receiver decodes into.
 */
using ProtoBuf;
using System;
using NetMessageCommon;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"SyncLastSendSerialNumber")]
    public class SyncLastSendSerialNumber : global::ProtoBuf.IExtensible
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
        /// An int varint: a serial of 1000 takes 2 bytes, while a negative one takes 10.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"lastSendSerialNumber", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int lastSendSerialNumber
        {
            get { return _lastSendSerialNumber; }
            set { _lastSendSerialNumber = value; }
        }
        private MessageType _lastSendMessageType;
        /// <summary>
        /// The enum is written as its underlying int, so renumbering MessageType members changes
        /// what peers read.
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

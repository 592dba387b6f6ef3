/*
 * Notice contract holding two texts, a string id for a user-facing message and a free-form
 * technical message, plus the reporting server's int id and a time held as a string. All four are
 * required, so each is written even when empty or zero.
 */
using ProtoBuf;
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ServerExceptionNotify")]
    public class ServerExceptionNotify : global::ProtoBuf.IExtensible
    {

        private string _messageForUserStringId;
        /// <summary>
        /// Holds an id rather than the displayed text; this type does no lookup of that id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"messageForUserStringId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string messageForUserStringId
        {
            get { return _messageForUserStringId; }
            set { _messageForUserStringId = value; }
        }
        private string _messageForTech;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"messageForTech", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string messageForTech
        {
            get { return _messageForTech; }
            set { _messageForTech = value; }
        }
        private int _serverId;
        /// <summary>
        /// Uses the same int type and varint encoding as RegisterProxyServerClient.serverId, so the
        /// values can be compared directly.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int serverId
        {
            get { return _serverId; }
            set { _serverId = value; }
        }
        private string _time;
        /// <summary>
        /// The time is an unformatted string; nothing here parses or checks it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string time
        {
            get { return _time; }
            set { _time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

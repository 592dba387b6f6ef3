/*
 * Notice contract made of a notification type, a title, body text, two flags and a user id. All
 * six are required, so every field is written even when false, zero or empty.
 */
using ProtoBuf;
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SystemNotification")]
    public class SystemNotification : global::ProtoBuf.IExtensible
    {
        
        private NetMessageCommon.SystemNotificationType _systemNotificationType;
        /// <summary>
        /// The enum is sent as its integer value, so the member numbers of SystemNotificationType
        /// are part of the wire format.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"systemNotificationType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public NetMessageCommon.SystemNotificationType systemNotificationType
        {
            get { return _systemNotificationType; }
            set { _systemNotificationType = value; }
        }
        private string _title;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }
        private string _context;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string context
        {
            get { return _context; }
            set { _context = value; }
        }
        private bool _broadcast;
        /// <summary>
        /// broadcast and userId are independent fields; userId is written even when broadcast is
        /// true, and nothing here checks that they agree.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"broadcast", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool broadcast
        {
            get { return _broadcast; }
            set { _broadcast = value; }
        }
        private bool _forceRelogin;
        /// <summary>
        /// This is only a flag on the wire; this type takes no action on it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"forceRelogin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool forceRelogin
        {
            get { return _forceRelogin; }
            set { _forceRelogin = value; }
        }
        private long _userId;
        /// <summary>
        /// A negative userId would take 10 bytes under TwosComplement; 0 is still written because
        /// the field is required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

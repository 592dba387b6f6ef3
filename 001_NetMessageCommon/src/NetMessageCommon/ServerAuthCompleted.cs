/*
 * Reports the outcome of a server authentication step: a context guid, a success flag, a reconnect
 * flag and an older client context guid. All four are required. The guids travel as plain strings,
 * so no format check is applied to them here.
 */
using ProtoBuf;
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"ServerAuthCompleted")]
    public class ServerAuthCompleted : global::ProtoBuf.IExtensible
    {

        private string _serverNetContextGuid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"serverNetContextGuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string serverNetContextGuid
        {
            get { return _serverNetContextGuid; }
            set { _serverNetContextGuid = value; }
        }
        private bool _result;
        /// <summary>
        /// A false result is still written, because a required bool is always encoded as 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private bool _isReconnect;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"isReconnect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isReconnect
        {
            get { return _isReconnect; }
            set { _isReconnect = value; }
        }
        private string _oldClientNetContextGuid;
        /// <summary>
        /// This field is written regardless of isReconnect; nothing in the type ties the two
        /// together, so a receiver must check isReconnect before relying on this guid.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"oldClientNetContextGuid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string oldClientNetContextGuid
        {
            get { return _oldClientNetContextGuid; }
            set { _oldClientNetContextGuid = value; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Reply to CWGetMissionReward: the result and the reason text when it failed.
 */
using System;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCGetMissionReward")]
    public class WCGetMissionReward : global::ProtoBuf.IExtensible
    {
        private bool _result;
        /// <summary>
        /// The reply does not echo missionTemplateId. With several claims in flight, a client
        /// cannot match a reply to its request from this message alone.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }
        private string _failReason;
        /// <summary>
        /// failReason is required and written even on success, but it means something only when
        /// result is false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"failReason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string failReason
        {
            get { return _failReason; }
            set { _failReason = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

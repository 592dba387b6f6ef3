/*
 * Claims the reward of a completed mission; answered with WCGetMissionReward.
 */
using System;

namespace NetMessageCommon
{
    /// <summary>
    /// Tag 1 identifies this field on the wire. IsRequired makes protobuf-net write it even when
    /// the id is 0. TwosComplement is a plain varint, so an id of 5 is sent as the two bytes 0x08
    /// 0x05.
    /// </summary>
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWGetMissionReward")]
    public class CWGetMissionReward : global::ProtoBuf.IExtensible
    {
        private int _missionTemplateId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"missionTemplateId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int missionTemplateId
        {
            get { return _missionTemplateId; }
            set { _missionTemplateId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

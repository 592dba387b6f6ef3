/*
 * Report contract made of an MtaReporterType, an event id string and a list of string key-value
 * parameters.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using NetMessageCommon;

namespace NetMessageCommon
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MtaServerReporter")]
    public class MtaServerReporter : global::ProtoBuf.IExtensible
    {

        private MtaReporterType _mtaReporterType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"mtaReporterType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MtaReporterType mtaReporterType
        {
            get { return _mtaReporterType; }
            set { _mtaReporterType = value; }
        }
        private string _eventId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"eventId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string eventId
        {
            get { return _eventId; }
            set { _eventId = value; }
        }
        /// <summary>
        /// This is a list rather than a dictionary, so entries keep their order, and two entries
        /// with the same key both travel without being merged or rejected.
        /// </summary>
        private readonly global::System.Collections.Generic.List<StringStringKeyValue> _paramsKv = new global::System.Collections.Generic.List<StringStringKeyValue>();
        [global::ProtoBuf.ProtoMember(3, Name = @"paramsKv", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<StringStringKeyValue> paramsKv
        {
            get { return _paramsKv; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

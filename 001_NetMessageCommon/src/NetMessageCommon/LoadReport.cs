/*
 * Carries one required int load figure in a contract whose wire name is LoadReport; the value is
 * written as a varint even when 0, and a negative load would take 10 bytes.
 */
using ProtoBuf;
using System;
using NetMessageCommon;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"LoadReport")]
    public class LoadReport : global::ProtoBuf.IExtensible
    {

        private int _load;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"load", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int load
        {
            get { return _load; }
            set { _load = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

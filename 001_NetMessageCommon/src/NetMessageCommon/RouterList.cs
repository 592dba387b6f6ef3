/*
 * The routes a client posts along: one RouterUnit (channel and context mark) per channel, sent by
 * the server after authing and kept by the client's router.
 */
namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"RouterList")]
    public partial class RouterList : global::ProtoBuf.IExtensible
    {
        private readonly global::System.Collections.Generic.List<RouterUnit> _units = new global::System.Collections.Generic.List<RouterUnit>();

        [global::ProtoBuf.ProtoMember(1, Name = @"units", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<RouterUnit> units
        {
            get { return _units; }
        }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * Asks for the player's arena progress in one arena config; answered with WCArenaInfo.
 */
using System;

namespace NetMessageCommon
{
    /// <summary>
    /// Encodes as one tag byte plus a varint. A gameConfigId of 100 gives the two bytes 0x08 0x64,
    /// while 300 needs three bytes in all, because each varint byte carries seven bits.
    /// </summary>
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWArenaInfo")]
    public class CWArenaInfo : global::ProtoBuf.IExtensible
    {
        private int _gameConfigId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gameConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

/*
 * The player's arena progress, one entry per arena config.
 */
using System;
using System.Collections.Generic;

namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"WCArenaInfo")]
    public class WCArenaInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The list exists from construction and has no setter, so protobuf-net appends read
        /// entries into it. An empty list on the wire reads back as empty, not null.
        /// </summary>
        private readonly List<ArenaInfo> _arenaInfo = new List<ArenaInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"arenaInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<ArenaInfo> arenaInfo
        {
            get { return _arenaInfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

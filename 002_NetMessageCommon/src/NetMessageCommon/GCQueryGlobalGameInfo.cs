/*
 * Protobuf-net message that carries a user id, two int lists at tags 2 and 3, and two required
 * counts at tags 4 and 5. The lists are optional and omitted when empty. The scalars are always
 * written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCQueryGlobalGameInfo")]
    public class GCQueryGlobalGameInfo : global::ProtoBuf.IExtensible
    {
        public GCQueryGlobalGameInfo() {}
        private long _userId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Readonly and initialised, so it is never null. protobuf-net fills it in place because
        /// the property has no setter. Without IsPacked, each element is written as its own
        /// tag-and-varint pair: three ids cost three tag bytes plus their values.
        /// </summary>
        private readonly List<int> _gameConfigIds = new List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"gameConfigIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> gameConfigIds
        {
            get { return _gameConfigIds; }
        }

        private readonly List<int> _playerCountOfGameRooms = new List<int>();
        /// <summary>
        /// Filled independently of gameConfigIds. Nothing here keeps the two lists the same length,
        /// so code that reads them by matching index must check the lengths itself.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name=@"playerCountOfGameRooms", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> playerCountOfGameRooms
        {
            get { return _playerCountOfGameRooms; }
        }

        private int _idlePlayerCount;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"idlePlayerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int idlePlayerCount
        {
            get { return _idlePlayerCount; }
            set { _idlePlayerCount = value; }
        }
        private int _offLienPlayerCount;
        /// <summary>
        /// Uses the name offLienPlayerCount as it stands, both on the property and as the contract
        /// name. Renaming it would change only the C# side, since the wire uses tag 5.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"offLienPlayerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int offLienPlayerCount
        {
            get { return _offLienPlayerCount; }
            set { _offLienPlayerCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Lazily created holder for unrecognised fields.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Protobuf-net message that reports one user's outcome for a game config. It carries a ranking, a
 * weeded-out flag, a match score, the current game number, whether a next round exists and how
 * many players that round needs, plus a list of bonus attribute entries. Every scalar uses tags 1
 * to 9 except tag 5 and is required, so it is always written. Only the list at tag 5 is optional,
 * and it is omitted when empty. Any new field needs an unused tag, because reusing one would make
 * existing peers misread it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCCompetitionResult")]
    public class GCCompetitionResult : global::ProtoBuf.IExtensible
    {
        public GCCompetitionResult() {}
        private long _userId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        private int _gameConfigId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gameConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameConfigId
        {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private int _ranking;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ranking", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ranking
        {
            get { return _ranking; }
            set { _ranking = value; }
        }
        private bool _isWeedOut;
        /// <summary>
        /// A bool travels as a varint 0 or 1. Being required, false is written as well, so the
        /// receiver always sees an explicit value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isWeedOut", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isWeedOut
        {
            get { return _isWeedOut; }
            set { _isWeedOut = value; }
        }
        /// <summary>
        /// Created up front and readonly, so the property is never null and has no setter.
        /// protobuf-net therefore adds decoded entries into this same list. Decoding into an object
        /// that already holds entries appends to them rather than replacing them. Each entry is
        /// written under tag 5 as its own length-delimited sub-message.
        /// </summary>
        private readonly List<PlayerAttributeKeyValue> _bonusPlayerAttributeKeyValues = new List<PlayerAttributeKeyValue>();
        [global::ProtoBuf.ProtoMember(5, Name=@"bonusPlayerAttributeKeyValues", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<PlayerAttributeKeyValue> bonusPlayerAttributeKeyValues
        {
            get { return _bonusPlayerAttributeKeyValues; }
        }

        private long _matchScore;
        /// <summary>
        /// A long score as a varint: 1000 takes two bytes, while any negative score takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"matchScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long matchScore
        {
            get { return _matchScore; }
            set { _matchScore = value; }
        }
        private int _currentNumberOfGame;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"currentNumberOfGame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int currentNumberOfGame
        {
            get { return _currentNumberOfGame; }
            set { _currentNumberOfGame = value; }
        }
        private bool _hasNextRound;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"hasNextRound", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool hasNextRound
        {
            get { return _hasNextRound; }
            set { _hasNextRound = value; }
        }
        private int _playerCountNeedForNextRound;
        /// <summary>
        /// Nothing in this class ties this count to hasNextRound. Both are set and written
        /// independently, so the sender must keep them consistent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"playerCountNeedForNextRound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int playerCountNeedForNextRound
        {
            get { return _playerCountNeedForNextRound; }
            set { _playerCountNeedForNextRound = value; }
        }
        /// <summary>
        /// Holds unknown fields so they survive re-encoding.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

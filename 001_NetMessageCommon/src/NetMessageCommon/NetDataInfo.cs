/*
 * Holds three protobuf-net contracts: a player's ranking snapshot with a list of ranking entries,
 * the live counters of one game configuration, and a small id-and-nickname record for another
 * player. Each class is a passive data holder. The code that builds a message sets its values, and
 * they are read back after protobuf-net decodes it. Only the ranking snapshot contains nested
 * messages; the other two are flat scalar records, so every one of their members is written on
 * each message.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace NetMessageCommon {
    /// <summary>
    /// A stored ranking row. Its RankingKeyValue entries use the same type that AccountInfo uses
    /// for its ranks and yesterdayRanks lists.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"RankingInfo")]
    [global::System.Serializable]
    public class RankingInfo : global::ProtoBuf.IExtensible {
        private long _Id;
        //主键Id
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long Id {
            get { return _Id; }
            set { _Id = value; }
        }
        private long _UserId;
        //玩家Id
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long UserId {
            get { return _UserId; }
            set { _UserId = value; }
        }
        /// <summary>
        /// The snapshot time is kept as a string, so nothing here parses it or compares it with
        /// other times.
        /// </summary>
        private string _LastSnapshotTime;
        //上次快照时间
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"LastSnapshotTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string LastSnapshotTime {
            get { return _LastSnapshotTime; }
            set { _LastSnapshotTime = value; }
        }
        /// <summary>
        /// Each RankingKeyValue is written as its own length-prefixed sub-message under number 4.
        /// The list has no setter, so it can only be filled or cleared, never replaced, and
        /// decoding adds entries to it.
        /// </summary>
        private readonly List<RankingKeyValue> _rankingKeyValues = new List<RankingKeyValue>();
        //排行值
        [global::ProtoBuf.ProtoMember(4, Name = @"rankingKeyValues", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<RankingKeyValue> rankingKeyValues {
            get { return _rankingKeyValues; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Runtime counters for one game configuration. All five fields are required scalars, so a zero
    /// count and a false enableEnter are still written out.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"GameConfigRunTimeInfo")]
    [global::System.Serializable]
    public class GameConfigRunTimeInfo : global::ProtoBuf.IExtensible {
        private int _gameConfigId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"gameConfigId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameConfigId {
            get { return _gameConfigId; }
            set { _gameConfigId = value; }
        }
        private int _wantToMatchPlayerCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"wantToMatchPlayerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int wantToMatchPlayerCount {
            get { return _wantToMatchPlayerCount; }
            set { _wantToMatchPlayerCount = value; }
        }
        private int _playingPlayerCount;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"playingPlayerCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int playingPlayerCount {
            get { return _playingPlayerCount; }
            set { _playingPlayerCount = value; }
        }
        /// <summary>
        /// A bool goes on the wire as a varint holding 0 or 1.
        /// </summary>
        private bool _enableEnter;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"enableEnter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool enableEnter {
            get { return _enableEnter; }
            set { _enableEnter = value; }
        }
        private int _gameCompletedCount;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"gameCompletedCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int gameCompletedCount {
            get { return _gameCompletedCount; }
            set { _gameCompletedCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries only a user id and a nickname, a much smaller record than AccountInfo.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"OtherAccountInfo")]
    [global::System.Serializable]
    public class OtherAccountInfo : global::ProtoBuf.IExtensible {
        private long _UserId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long UserId {
            get { return _UserId; }
            set { _UserId = value; }
        }
        private string _NickName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string NickName {
            get { return _NickName; }
            set { _NickName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

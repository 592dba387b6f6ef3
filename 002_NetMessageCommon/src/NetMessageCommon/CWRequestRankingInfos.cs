/*
 * Asks for a slice of one ranking: rankingType picks the ranking, startIndex the first position
 * and needCount how many entries. All four fields are always written as varints under tags 1 to 4.
 */
using System;
namespace NetMessageCommon
{
    [Serializable, global::ProtoBuf.ProtoContract(Name=@"CWRequestRankingInfos")]
    public class CWRequestRankingInfos : global::ProtoBuf.IExtensible
    {
        
        private long _userId;
        private RankingKey _rankingType;
        private int _startIndex;
        private int _needCount;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rankingType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public RankingKey rankingType
        {
            get { return _rankingType; }
            set { _rankingType = value; }
        }
        /// <summary>
        /// Because the field is required, a start of 0 is still sent, as the two bytes 0x18 0x00,
        /// rather than being dropped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"startIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int startIndex
        {
            get { return _startIndex; }
            set { _startIndex = value; }
        }
        /// <summary>
        /// Sent as given, with no range check in this class. For example, 20 encodes as 0x20 0x14,
        /// and a negative value would take ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"needCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int needCount
        {
            get { return _needCount; }
            set { _needCount = value; }
        }
        /// <summary>
        /// Lazily created store for fields with undeclared tags.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

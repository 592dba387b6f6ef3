/*
 * Protobuf-net message that describes a card effect for a seat. It carries a card transfer id, an
 * effect name string, a card position type and an allSee flag. All five fields, tags 1 to 5, are
 * required, so each is written on every serialization.
 */
using System;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCPlayCardEffect")]
    public class GCPlayCardEffect : global::ProtoBuf.IExtensible
    {
        public GCPlayCardEffect() {}


        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private int _cardTransferId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"cardTransferId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cardTransferId
        {
            get { return _cardTransferId; }
            set { _cardTransferId = value; }
        }
        private string _effectname;
        /// <summary>
        /// Sent as a length-prefixed UTF-8 string under tag 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"effectname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string effectname
        {
            get { return _effectname; }
            set { _effectname = value; }
        }
        private CardPositionType _cardPositionType;
        /// <summary>
        /// The enum travels as its numeric value under varint encoding. Both ends must therefore
        /// agree on each CardPositionType member's number, and reordering members with implicit
        /// values would change what a given number means.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"cardPositionType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public CardPositionType cardPositionType
        {
            get { return _cardPositionType; }
            set { _cardPositionType = value; }
        }
        private bool _allSee;
        /// <summary>
        /// Required bool, written as 0 or 1 even when false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"allSee", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool allSee
        {
            get { return _allSee; }
            set { _allSee = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Extension store that keeps unknown tags across a decode and re-encode.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

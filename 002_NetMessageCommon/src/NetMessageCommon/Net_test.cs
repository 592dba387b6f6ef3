#pragma warning disable CS1591, CS0612, CS3021
namespace NetMessageCommon
{

    /// <summary>
    /// Name sets the message name recorded for this contract, separate from the C# class name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CGTest")]
    [global::System.Serializable]
    public class CGTest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Tag 1. IsRequired makes protobuf-net write the field even when it holds its default
        /// value, and the Default format encodes a string as length-prefixed UTF-8.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"request", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string request { get; set; }

        /// <summary>
        /// Holds fields read from the wire that this class does not declare.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        /// <summary>
        /// Explicit IExtensible implementation; Extensible.GetExtensionObject creates the store on
        /// first use only when createIfMissing is true.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::ProtoBuf.ProtoContract(Name = @"GCTest")]
    [global::System.Serializable]
    public class GCTest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same layout as CGTest, with a response string at tag 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"response", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string response { get; set; }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::ProtoBuf.ProtoContract(Name = @"CGEnterRoom")]
    [global::System.Serializable]
    public class CGEnterRoom : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// TwosComplement writes the long as a plain varint, so a negative userId takes ten bytes
        /// on the wire, unlike a ZigZag encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId { get; set; }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string token { get; set; }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::ProtoBuf.ProtoContract(Name = @"GCEnterRoom")]
    [global::System.Serializable]
    public class GCEnterRoom : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"isSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isSuccess { get; set; }
        /// <summary>
        /// A nested contract type, written as a length-prefixed embedded message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"targetPosition", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public AccountPosition targetPosition { get; set; }
        /// <summary>
        /// A repeated field without IsRequired, so an empty list writes nothing. The list is
        /// created with the object and has no setter, so decoded values are added to this same
        /// instance.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"tableIndexList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> tableIndexList { get; } = new global::System.Collections.Generic.List<int>();

        /// <summary>
        /// Tags only need to be unique within a message; tags 4 and 5 follow the list at tag 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"isReloginToGame", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isReloginToGame { get; set; }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string reason { get; set; }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::ProtoBuf.ProtoContract(Name = @"GCPrompt")]
    [global::System.Serializable]
    public class GCPrompt : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An int32 with TwosComplement, so a negative seatIndex would also encode as ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex { get; set; }
        /// <summary>
        /// StringTF is another contract type, written as an embedded message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"stringTF", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public StringTF stringTF { get; set; }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::ProtoBuf.ProtoContract(Name = @"GCPromptBox")]
    [global::System.Serializable]
    public class GCPromptBox : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex { get; set; }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"stringTF", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public StringTF stringTF { get; set; }
        /// <summary>
        /// An enum field; its integer value is written as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"responseType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public PromptResponseType responseType { get; set; }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries a single required string at tag 1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CGPromptBoxConfirm")]
    [global::System.Serializable]
    public class CGPromptBoxConfirm : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"promptString", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string promptString { get; set; }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::ProtoBuf.ProtoContract(Name = @"GCAsk")]
    [global::System.Serializable]
    public class GCAsk : global::ProtoBuf.IExtensible
    {
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex { get; set; }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"stringTF", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public StringTF stringTF { get; set; }
        /// <summary>
        /// GCAsk has the largest shape here: seat, text, two enum kinds and two integer prices, all
        /// required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"askMsgType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public AskMessegeType askMsgType { get; set; }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"msgBlockType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public MessageBlockType msgBlockType { get; set; }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"price1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int price1 { get; set; }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"price2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int price2 { get; set; }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    [global::ProtoBuf.ProtoContract(Name = @"GCActionDecided")]
    [global::System.Serializable]
    public class GCActionDecided : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Only the seat index is sent, at tag 1 like the other seatIndex fields.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex { get; set; }

        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

#pragma warning restore CS1591, CS0612, CS3021

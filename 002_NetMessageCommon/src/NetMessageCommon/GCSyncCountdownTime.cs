/*
 * Protobuf-net message that syncs a countdown for one seat. It carries two doubles, timeSetting
 * and remainTime, an isRunning flag and a play counter, all required at tags 1 to 5. The play
 * counter also appears in CGTimeOut, there at tag 2 and here at tag 5.
 */
using System;
using ProtoBuf;

namespace NetMessageCommon
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GCSyncCountdownTime")]
    public class GCSyncCountdownTime : global::ProtoBuf.IExtensible
    {
        public GCSyncCountdownTime() {}


        private int _seatIndex;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"seatIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int seatIndex
        {
            get { return _seatIndex; }
            set { _seatIndex = value; }
        }
        private double _timeSetting;
        /// <summary>
        /// Holds the countdown's configured length as a double.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"timeSetting", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double timeSetting
        {
            get { return _timeSetting; }
            set { _timeSetting = value; }
        }
        private double _remainTime;
        /// <summary>
        /// Nothing in this class checks remainTime against timeSetting. A remaining time larger
        /// than the setting, or below zero, passes through unchanged.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public double remainTime
        {
            get { return _remainTime; }
            set { _remainTime = value; }
        }
        private bool _isRunning;
        /// <summary>
        /// Required bool, sent as 0 or 1 even when the timer is stopped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isRunning", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isRunning
        {
            get { return _isRunning; }
            set { _isRunning = value; }
        }
        private int _playCounter;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"playCounter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int playCounter
        {
            get { return _playCounter; }
            set { _playCounter = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Extension store for fields not declared here.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Holds one routed message in either of two forms: a live protobuf object for sending, or raw
 * content bytes plus a ProbuffRegister for receiving. It converts between the two on demand. The
 * bytes form is turned into an object the first time ProbuffObject is read, and that result is
 * cached. Alongside the payload it carries the header values NetTools writes to and reads from the
 * wire: type, serial number, Guid, generation time, and the source and target channel/mark pairs.
 * Source and target can each be assigned once, and a mark of ConstantUtil.IntInvalid means
 * unassigned.
 */
using System;
using System.Diagnostics;
using NetMessageCommon;

namespace ClientServerCommon
{
    //网络消息类
    public class NetMessage
    {
        /// <summary>
        /// Each constructor sets at most one of m_probuffObject and m_messageContentBuff; the other
        /// is filled later by the conversion methods or the ProbuffObject getter and then kept.
        /// </summary>
        protected MessageType m_messageId;
        protected object m_probuffObject;
        protected byte[] m_messageContentBuff;
        protected ProbuffRegister m_probuffRegister;

        private int m_serialNumber;
        /// <summary>
        /// A fresh Guid per instance; GetNetMessage overwrites it through SetGuid, so a decoded
        /// message carries the Guid it was encoded with.
        /// </summary>
        private Guid m_guid = Guid.NewGuid();
        private NetChannel m_sourceNetChannel;
        /// <summary>
        /// IntInvalid is the "no source" marker tested by HasAppointSource; the target mark below
        /// uses the same marker.
        /// </summary>
        private long m_sourceNetContextMark = ConstantUtil.IntInvalid;
        private NetChannel m_targetNetChannel;
        private long m_targetNetContextMark = ConstantUtil.IntInvalid;
        /// <summary>
        /// Stamped at construction; GetNetMessage replaces it with the sender's time, converted
        /// back to local time.
        /// </summary>
        private DateTime m_generateTime = TimeUtil.NowDateTime();

        /// <summary>
        /// Timing stamps stay at DateTime.MinValue until their setters are called; nothing in this
        /// class reads them.
        /// </summary>
        private DateTime m_loadTestSocketRecvTime = DateTime.MinValue;
        private DateTime m_loadTestLogicSendTime = DateTime.MinValue;

        private bool m_sendSuccessed = false;

        /// <summary>
        /// Outbound form: the payload object is kept as is and serialized later by
        /// SerializeToMessageContentBuff or by the NetTools encoders.
        /// </summary>
        public NetMessage(MessageType messageId, object probuffObject, int serialNumber = 0)
        {
            m_messageId = messageId;
            m_serialNumber = serialNumber;

            m_probuffObject = probuffObject;
        }

        /// <summary>
        /// Inbound form: raw payload bytes plus the register that the ProbuffObject getter uses to
        /// deserialize them on first access.
        /// </summary>
        public NetMessage(MessageType messageId, byte[] messageContentBuff, ProbuffRegister probuffRegister, int serialNumber = 0)
        {
            m_messageId = messageId;
            m_serialNumber = serialNumber;

            m_messageContentBuff = messageContentBuff;
            m_probuffRegister = probuffRegister;
        }

        public byte[] MessageContentBuff
        {
            get { return m_messageContentBuff; }
        }

        public MessageType MessageId
        {
            get { return m_messageId; }
        }

        public object ProbuffObject
        {
            get
            {
                if (m_probuffObject != null)
                {
                    return m_probuffObject;
                }
                // Lazy path, reached only when no object is cached. It checks
                // HasProbuffDeserializer first, so a type with no registered deserializer yields
                // null without the error log that getProbuffDeserializer would write.
                if (m_probuffRegister != null)
                {
                    if (m_probuffRegister.HasProbuffDeserializer(MessageId))
                    {
                        var probuffDeserializer = m_probuffRegister.getProbuffDeserializer(MessageId);
                        m_probuffObject = probuffDeserializer.deserialize(MessageContentBuff);

                        // ToStringDetail reads the fields rather than this getter, so logging here
                        // cannot re-enter deserialization.
                        if (LogUtilServer.LogLevelSetting == LogLevel.Debug)
                        {
                            LogUtilServer.All.Debug("NetMessage Deserialize. " + ToStringDetail());
                        }
                    }
                }
                return m_probuffObject;
            }
        }

        public bool SendSuccessed
        {
            get { return m_sendSuccessed; }
            set { m_sendSuccessed = value; }
        }

        public int SerialNumber
        {
            get { return m_serialNumber; }
            set { m_serialNumber = value; }
        }

        public Guid Guid
        {
            get { return m_guid; }
        }

        public NetChannel SourceNetChannel
        {
            get { return m_sourceNetChannel; }
        }

        public long SourceNetContextMark
        {
            get { return m_sourceNetContextMark; }
        }

        public NetChannel TargetNetChannel
        {
            get { return m_targetNetChannel; }
        }

        public long TargetNetContextMark
        {
            get { return m_targetNetContextMark; }
        }

        public DateTime GenerateTime
        {
            get { return m_generateTime; }
        }

        public DateTime LoadTestSocketRecvTime
        {
            get { return m_loadTestSocketRecvTime; }
        }

        public DateTime LoadTestLogicSendTime
        {
            get { return m_loadTestLogicSendTime; }
        }

        /// <summary>
        /// Guid's byte-array constructor needs exactly 16 bytes and throws otherwise; GetNetMessage
        /// passes the wire bytes straight in.
        /// </summary>
        public void SetGuid(byte[] guidBytes)
        {
            m_guid = new Guid(guidBytes);
        }

        public void SetGenerateTime(DateTime dateTime)
        {
            m_generateTime = dateTime;
        }

        /// <summary>
        /// Set-once: a second call throws while a valid mark is stored. Passing
        /// ConstantUtil.IntInvalid as the mark leaves the message unassigned, so a later call still
        /// succeeds.
        /// </summary>
        public void SetSource(NetChannel sourceNetChannel, long sourceNetContextMark)
        {
            if (HasAppointSource)
            {
                throw new Exception("Already has appointed source. " + ToStringDetail());
            }

            m_sourceNetChannel = sourceNetChannel;
            m_sourceNetContextMark = sourceNetContextMark;
        }

        /// <summary>
        /// Same set-once rule as SetSource, applied to the target end.
        /// </summary>
        public void SetTarget(NetChannel targetNetChannel, long targetNetContextMark)
        {
            if (HasAppointTarget)
            {
                throw new Exception("Already has appointed target. " + ToStringDetail());
            }

            m_targetNetChannel = targetNetChannel;
            m_targetNetContextMark = targetNetContextMark;
        }

        public void SetLoadTestSocketRecvTime(DateTime dateTime)
        {
            m_loadTestSocketRecvTime = dateTime;
        }

        public void SetLoadTestLogicSendTime(DateTime dateTime)
        {
            m_loadTestLogicSendTime = dateTime;
        }

        public bool HasAppointSource
        {
            get { return SourceNetContextMark != ConstantUtil.IntInvalid; }
        }

        public bool HasAppointTarget
        {
            get { return TargetNetContextMark != ConstantUtil.IntInvalid; }
        }

        /// <summary>
        /// Caches the serialized payload in m_messageContentBuff. It does nothing when bytes
        /// already exist or when there is no object to serialize.
        /// </summary>
        public void SerializeToMessageContentBuff(ProbuffRegister probuffRegister)
        {
            if (MessageContentBuff == null)
            {
                if (ProbuffObject != null)
                {
                    var probuffSerializer = probuffRegister.getProbuffSerializer(MessageId);
                    m_messageContentBuff = probuffSerializer.serialize(ProbuffObject);
                }
            }
        }

        /// <summary>
        /// Because the condition reads the ProbuffObject property, a message built with a register
        /// is usually deserialized by that check itself, and this body then does nothing.
        /// </summary>
        public void DeserializeFromMessageContentBuff(ProbuffRegister probuffRegister)
        {
            if (ProbuffObject == null)
            {
                if (MessageContentBuff != null)
                {
                    var probuffDeserializer = probuffRegister.getProbuffDeserializer(MessageId);
                    m_probuffObject = probuffDeserializer.deserialize(MessageContentBuff);
                }
            }
        }

        /// <summary>
        /// Example output for a message with neither end assigned:
        /// [Type][SN:3][guid][time][[UnAppoint] -&gt; [DefaultToLocal]].
        /// </summary>
        private string GetBaseInfo()
        {
            return "["
                   + MessageId + "]["
                   + "SN:" + SerialNumber + "]["
                   + Guid + "]["
                   + GenerateTime + "]["
                   + (!HasAppointSource ? "[UnAppoint]" : "[" + SourceNetChannel + ":" + SourceNetContextMark + "]")
                   + " -> "
                   + (!HasAppointTarget ? "[DefaultToLocal]" : "[" + TargetNetChannel + ":" + TargetNetContextMark + "]")
                   + "]";
        }

        public override string ToString()
        {
            return GetBaseInfo();
        }

        /// <summary>
        /// Appends the payload: the object's property dump if deserialized, otherwise only the byte
        /// count such as [BYTES:42], or [BYTES:NULL] when neither is set.
        /// </summary>
        public string ToStringDetail()
        {
            string detailString;
            if (m_probuffObject != null)
            {
                detailString = CommonUtil.GetObjectPropertyValueToString(ProbuffObject);
            }
            else if (m_messageContentBuff != null)
            {
                detailString = "[BYTES:" + m_messageContentBuff.Length + "]";
            }
            else
            {
                detailString = "[BYTES:NULL]";
            }
            return GetBaseInfo() + " " + detailString;
        }
    }
}

/*
 * Keeps one NetChannelUnit per NetChannel, each holding that channel's receive and send
 * MessageRegister. Add initializes both registers, registers the same fixed set of common
 * framework messages on each, then stores the unit. ConvertProtobuffMsgToNetMessage later uses a
 * channel's send register to find a message's type and serialize it. The Guid-based Flag labels
 * the instance in logs.
 */
using System;
using System.Collections.Generic;
using ClientServerCommon;
using NetMessageCommon;

namespace ServerCommon
{
    public class NetChannelManager : RegisterManager<NetChannel, NetChannelUnit>
    {
        /// <summary>
        /// Built lazily on first use from the Guid, which is fixed in the constructor.
        /// </summary>
        private string m_flag = null;
        private Guid m_guid;

        public Guid Guid
        {
            get { return m_guid; }
        }

        public string Flag
        {
            get
            {
                if (m_flag == null)
                {
                    m_flag = "[NetChannelManager][" + Guid.ToString() + "]";
                }
                return m_flag;
            }
        }

        public NetChannelManager()
        {
            m_guid = Guid.NewGuid();
        }

        public void Add(NetChannel netChannel, MessageRegister recevier, MessageRegister sender)
        {
            // A duplicate channel is logged and ignored, leaving the first unit and its registers
            // in place.
            if (HasKey(netChannel))
            {
                LogUtilServer.All.Error("NetChannelManager add duplicate. netChannel = " + netChannel);
                return;
            }

            NetChannelUnit unit = new NetChannelUnit();
            unit.Init(netChannel, recevier, sender);

            // Both registers are initialized before the common messages are registered on them.
            recevier.Init();
            sender.Init();

            RegistCommonMessage(recevier);
            RegistCommonMessage(sender);

            Register(netChannel, unit);

            LogUtilServer.All.Info("Add NetChannel. netChannel = " + netChannel);
            LogUtilServer.All.Info(recevier.ToString());
            LogUtilServer.All.Info(sender.ToString());
        }

        public NetMessage ConvertProtobuffMsgToNetMessage(NetChannel targetNetChannel, Object msg)
        {
            // The channel must have been added, because its unit and send register are used
            // directly. The type lookup and the serialization both go through the sender register,
            // so msg must be of a type registered on that side.
            NetChannelUnit netChannelUnit = GetByKey(targetNetChannel);
            NetMessageCommon.MessageType messageType = netChannelUnit.SenderMessageRegister.getMessageType(msg);
            NetMessage netMessage = new NetMessage(messageType, msg, 0);
            netMessage.SerializeToMessageContentBuff(netChannelUnit.SenderMessageRegister.ProbuffRegister);
            return netMessage;
        }

        private void RegistCommonMessage(MessageRegister register)
        {
            // Each added channel gets these twelve types on both its receiver register and its
            // sender register.
            register.Register<NetHeartBeat>(MessageType.NET_HEART_BEAT);
            register.Register<NetHeartBeatFeedback>(MessageType.NET_HEART_BEAT_FEEDBACK);
            register.Register<RequestRepairSendMessage>(MessageType.REQUEST_REPAIR_SEND_MESSAGE);
            register.Register<SyncLastSendSerialNumber>(MessageType.SYNC_LAST_SEND_SERIAL_NUMBER);
            register.Register<ValidateLastSendSerialNumber>(MessageType.VALIDATE_LAST_SEND_SERIAL_NUMBER);
            register.Register<ServerAuthCompleted>(MessageType.SERVER_AUTH_COMPLETED);
            register.Register<RegisterProxyServerClient>(MessageType.REGISTER_PROXY_SERVER_CLIENT);
            register.Register<RegisterProxyServerClientCallBack>(MessageType.REGISTER_PROXY_SERVER_CLIENT_CALL_BACK);
            register.Register<ServerExceptionNotify>(MessageType.SERVER_EXCEPTION_NOTIFY);
            register.Register<SystemNotification>(MessageType.SYSTEM_NOTIFICATION);
            register.Register<MtaServerReporter>(MessageType.MTA_SERVER_REPORTER);
            register.Register<RouterList>(MessageType.ROUTER_LIST);
        }

        public override string ToString()
        {
            string logString = Flag + "\n";

            // Builds the text as the Flag header, then one line per registered unit from its
            // ToString.
            foreach (KeyValuePair<NetChannel, NetChannelUnit> kv in GetAll())
            {
                logString += kv.Value.ToString() + "\n";
            }

            return logString;
        }
    }

    public class NetChannelUnit
    {
        private bool m_inited = false;
        private NetChannel m_netChannel;
        private MessageRegister m_senderMessageRegister = null;
        private MessageRegister m_receiverMessageRegister = null;

        public bool Inited
        {
            get { return m_inited; }
        }

        public NetChannel NetChannel
        {
            get { return m_netChannel; }
        }

        public MessageRegister SenderMessageRegister
        {
            get { return m_senderMessageRegister; }
        }

        public MessageRegister ReceiverMessageRegister
        {
            get { return m_receiverMessageRegister; }
        }

        public NetChannelUnit()
        {
        }

        public void Init(NetChannel netChannel, MessageRegister recevier, MessageRegister sender)
        {
            // Init takes effect once. Later calls only log a warning and keep the first channel
            // and registers.
            if (m_inited == true)
            {
                LogUtilServer.All.Warning("NetChannelUnit had Inited. ");
                return;
            }

            m_netChannel = netChannel;
            m_receiverMessageRegister = recevier;
            m_senderMessageRegister = sender;

            LogUtilServer.All.Debug("NetChannelUnit. Inited. netChannel = " + netChannel);
            m_inited = true;
        }
    }
}

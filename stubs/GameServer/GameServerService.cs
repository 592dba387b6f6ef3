// Stands in for the game's servers on 127.0.0.1: the library's SocketListenService accepts the
// client, a logic thread drains each socket, binds the first (login) message to a session and
// answers each request from the state it keeps in memory. The client's three channels
// (Public, Game, Watch) are served by this one process, with the client's registers turned round.
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;

namespace GameServer
{
    public partial class GameServerService : IDisposable
    {
        private readonly SocketListenService m_listen = new SocketListenService();
        private readonly NetChannelManager m_netChannelManager = new NetChannelManager();
        private readonly Dictionary<MessageType, Action<PlayerNetContext, object>> m_handlers = new Dictionary<MessageType, Action<PlayerNetContext, object>>();
        private readonly object m_stateLock = new object();
        private volatile bool m_running = true;
        private Thread m_thread;

        public int Port { get; private set; }

        public SocketListenService Listen
        {
            get { return m_listen; }
        }

        public void Start(int port)
        {
            Port = port;
            m_netChannelManager.Add(NetChannel.Public, new CPMessageRegister(), new PCMessageRegister());
            m_netChannelManager.Add(NetChannel.Game, new ClientServerCommon.CGMessageRegister(), new ClientServerCommon.GCMessageRegister());
            m_netChannelManager.Add(NetChannel.Watch, new CWMessageRegister(), new WCMessageRegister());
            NetChannelUnit publicUnit = m_netChannelManager.GetByKey(NetChannel.Public);

            RegisterHandlers();

            m_listen.SetListenIpAndPort(IPAddress.Loopback, port);
            m_listen.SetMessageRegister(publicUnit.ReceiverMessageRegister, publicUnit.SenderMessageRegister);
            m_listen.SetNetChannel(NetChannel.Public);
            m_listen.SetBufferSize(1 << 20, 1 << 20);
            if (!m_listen.Start())
            {
                throw new Exception("Can't listen on 127.0.0.1:" + port);
            }
            m_thread = new Thread(Run) { IsBackground = true, Name = "GameServerLogic" };
            m_thread.Start();
            Log("listening on 127.0.0.1:" + port);
        }

        protected void On<T>(MessageType messageType, Action<PlayerNetContext, T> handler)
        {
            m_handlers[messageType] = (context, msg) => handler(context, (T)msg);
        }

        private void Run()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            m_listen.SocketInfoManager.RegisterThread(threadId);
            while (m_running)
            {
                foreach (SocketInfo socketInfo in m_listen.SocketInfoManager.NewSelect(SocketInfoSelectorType.LogicProcesser, threadId))
                {
                    try
                    {
                        foreach (NetMessage netMessage in socketInfo.ReceiveMessageQ.DequeueList())
                        {
                            Handle(socketInfo, netMessage);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log("error: " + ex);
                    }
                    lock (m_stateLock)
                    {
                        socketInfo.CheckNetContextWaitSendMessage();
                    }
                    socketInfo.UnOccupied();
                }
                lock (m_stateLock)
                {
                    OnTick(DateTime.Now);
                }
                Thread.Sleep(5);
            }
        }

        /// <summary>
        /// A message whose id the socket's (Public) register doesn't know is read with the register
        /// of the channel that knows it.
        /// </summary>
        private object Decode(NetMessage netMessage)
        {
            object msg = netMessage.ProbuffObject;
            if (msg != null)
            {
                return msg;
            }
            foreach (KeyValuePair<NetChannel, NetChannelUnit> kv in m_netChannelManager.GetAll())
            {
                ProbuffRegister register = kv.Value.ReceiverMessageRegister.ProbuffRegister;
                if (register.HasProbuffDeserializer(netMessage.MessageId))
                {
                    netMessage.DeserializeFromMessageContentBuff(register);
                    return netMessage.ProbuffObject;
                }
            }
            return null;
        }

        private void Handle(SocketInfo socketInfo, NetMessage netMessage)
        {
            object msg = Decode(netMessage);
            if (msg == null)
            {
                Log("unknown message " + netMessage.MessageId);
                return;
            }
            if (netMessage.MessageId == MessageType.NET_HEART_BEAT && socketInfo.NetContext != null)
            {
                NetHeartBeatFeedback feedback = new NetHeartBeatFeedback();
                feedback.requestTimeStamp = ((NetHeartBeat)msg).timeStamp;
                feedback.responseTimeStamp = TimeUtil.DateTimeToString(TimeUtil.NowDateTime());
                socketInfo.NetContext.sendMessage(feedback);
                return;
            }
            Action<PlayerNetContext, object> handler;
            if (!m_handlers.TryGetValue(netMessage.MessageId, out handler))
            {
                Log("no handler for " + netMessage.MessageId);
                return;
            }
            Log("recv " + netMessage.MessageId);
            lock (m_stateLock)
            {
                if (socketInfo.NetContext == null)
                {
                    OnAuth(socketInfo, netMessage.MessageId, msg);
                    return;
                }
                handler((PlayerNetContext)socketInfo.NetContext, msg);
            }
        }

        /// <summary>
        /// Binds the socket to a session of that mark (resuming it on a reconnect) and marks it
        /// authed; false when the library refuses the bind.
        /// </summary>
        protected PlayerNetContext Bind(SocketInfo socketInfo, string mark, bool isReconnect)
        {
            NetContext bound;
            if (!m_listen.NetContextManager.Bind(new PlayerNetContext(mark), socketInfo, true, isReconnect, out bound))
            {
                return null;
            }
            bound.SetInAuthingCompleted();
            PlayerNetContext context = (PlayerNetContext)bound;
            RouterList routerList = new RouterList();
            foreach (NetChannel channel in new[] { NetChannel.Public, NetChannel.Game, NetChannel.Watch })
            {
                RouterUnit unit = new RouterUnit();
                unit.netChannel = channel;
                unit.netContextMark = (long)channel;
                routerList.units.Add(unit);
            }
            Send(context, routerList);
            return context;
        }

        /// <summary>
        /// Serialises with the sender register of the channel whose family the message is, and
        /// queues it on the session. Under the state lock, so any thread may push.
        /// </summary>
        public void Send(PlayerNetContext context, object msg)
        {
            lock (m_stateLock)
            {
                SendLocked(context, msg);
            }
        }

        private void SendLocked(PlayerNetContext context, object msg)
        {
            if (context == null)
            {
                return;
            }
            foreach (KeyValuePair<NetChannel, NetChannelUnit> kv in m_netChannelManager.GetAll())
            {
                if (kv.Value.SenderMessageRegister.getMessageType(msg) != MessageType.UNDEFINE)
                {
                    NetMessage netMessage = m_netChannelManager.ConvertProtobuffMsgToNetMessage(kv.Key, msg);
                    netMessage.SetSource(kv.Key, (long)kv.Key);
                    context.sendNetMessage(netMessage, false);
                    Log("send " + netMessage.MessageId + " to " + context.GetNetContextMark());
                    if (context.SocketInfo != null)
                    {
                        context.SocketInfo.CheckNetContextWaitSendMessage();
                    }
                    return;
                }
            }
            Log("no register knows " + msg.GetType().Name);
        }

        public static void Log(string text)
        {
            Console.WriteLine("[server] " + text);
        }

        public void Dispose()
        {
            m_running = false;
            if (m_thread != null)
            {
                m_thread.Join();
            }
            m_listen.Stop();
        }
    }
}

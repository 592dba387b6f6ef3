// Test helper: the server side of the library on 127.0.0.1 (SocketListenService plus a small logic
// loop and NetContext), and a client through SocketConnectorService.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;

namespace NetMessageCommon.Tests
{
    /// <summary>
    /// Message-id to type table shared by both ends of the loopback pair; it lists only the
    /// heartbeat, send-repair, serial-number sync, auth, router and exception messages, so any
    /// other message id is not mapped by this register.
    /// </summary>
    public class TestMessageRegister : MessageRegister
    {
        public override void Init()
        {
            Register<NetHeartBeat>(MessageType.NET_HEART_BEAT);
            Register<NetHeartBeatFeedback>(MessageType.NET_HEART_BEAT_FEEDBACK);
            Register<RequestRepairSendMessage>(MessageType.REQUEST_REPAIR_SEND_MESSAGE);
            Register<SyncLastSendSerialNumber>(MessageType.SYNC_LAST_SEND_SERIAL_NUMBER);
            Register<ValidateLastSendSerialNumber>(MessageType.VALIDATE_LAST_SEND_SERIAL_NUMBER);
            Register<ServerAuthCompleted>(MessageType.SERVER_AUTH_COMPLETED);
            Register<RouterList>(MessageType.ROUTER_LIST);
            Register<TestRouter>(MessageType.TEST_ROUTER);
            Register<ServerExceptionNotify>(MessageType.SERVER_EXCEPTION_NOTIFY);
        }

        /// <summary>
        /// Init must run before the register is handed to a service; each SetMessageRegister call
        /// below takes two fresh instances instead of sharing one.
        /// </summary>
        public static TestMessageRegister Create()
        {
            TestMessageRegister register = new TestMessageRegister();
            register.Init();
            return register;
        }
    }

    /// <summary>
    /// Server-side context whose mark is the user name from the first TestRouter, and which treats
    /// TEST_ROUTER as the authenticating message, matching the client's AddAuthingMessageType.
    /// </summary>
    public class TestServerNetContext : NetContext
    {
        private readonly string m_mark;
        public TestServerNetContext(string mark) { m_mark = mark; }
        public override void OnInit() { }
        public override string OnGetNetContextMark() { return m_mark; }
        public override bool OnIsAuthNetMessage(NetMessage msg) { return msg.MessageId == MessageType.TEST_ROUTER; }
        public override void OnBeforeCheckNetContextWaitSendMessage() { }
    }

    /// <summary>
    /// Listens on loopback at a free port and drives a background logic thread that binds contexts,
    /// answers heartbeats and records TestRouter messages; the test thread reads Received or hooks
    /// OnMessage while the loop runs.
    /// </summary>
    public sealed class LoopbackServer : IDisposable
    {
        public readonly SocketListenService Listen = new SocketListenService();
        /// <summary>
        /// Field initializers run before the constructor body, so Port is already chosen when
        /// SetListenIpAndPort uses it.
        /// </summary>
        public readonly int Port = FreePort();
        public readonly List<TestRouter> Received = new List<TestRouter>();
        public Action<NetContext, TestRouter> OnMessage;
        private volatile bool m_running = true;
        private readonly Thread m_thread;

        public LoopbackServer()
        {
            Listen.SetListenIpAndPort(IPAddress.Loopback, Port);
            Listen.SetMessageRegister(TestMessageRegister.Create(), TestMessageRegister.Create());
            Listen.SetNetChannel(NetChannel.Public);
            Listen.SetBufferSize(1 << 20, 1 << 20);
            Listen.Start();
            m_thread = new Thread(Run) { IsBackground = true };
            m_thread.Start();
        }

        /// <summary>
        /// Binding port 0 lets the OS pick an unused port, which is read back from the endpoint
        /// before the listener is released.
        /// </summary>
        public static int FreePort()
        {
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// Each pass takes the sockets selected for this thread, handles every queued message,
        /// flushes sends that were waiting, then releases the socket so it can be selected again;
        /// the 5 ms sleep keeps the loop from spinning.
        /// </summary>
        private void Run()
        {
            int threadId = Thread.CurrentThread.ManagedThreadId;
            Listen.SocketInfoManager.RegisterThread(threadId);
            while (m_running)
            {
                foreach (SocketInfo socketInfo in Listen.SocketInfoManager.NewSelect(SocketInfoSelectorType.LogicProcesser, threadId))
                {
                    foreach (NetMessage msg in socketInfo.ReceiveMessageQ.DequeueList())
                    {
                        Handle(socketInfo, msg);
                    }
                    socketInfo.CheckNetContextWaitSendMessage();
                    socketInfo.UnOccupied();
                }
                Thread.Sleep(5);
            }
        }

        private void Handle(SocketInfo socketInfo, NetMessage msg)
        {
            TestRouter router = msg.ProbuffObject as TestRouter;
            // A socket with no context yet is authenticated by its first TestRouter; that message
            // is consumed here and never reaches Received or OnMessage.
            if (socketInfo.NetContext == null && router != null)
            {
                // The first message authenticates: userId 1 asks to resume the session of that name.
                NetContext bound;
                // The fourth argument is true only when userId is 1, which is how a client asks to
                // resume the context of the same name; auth is marked complete only when Bind
                // succeeds.
                if (Listen.NetContextManager.Bind(new TestServerNetContext(router.userName), socketInfo, true, router.userId == 1, out bound))
                {
                    bound.SetInAuthingCompleted();
                }
                return;
            }
            if (msg.MessageId == MessageType.NET_HEART_BEAT)
            {
                // The reply echoes the client's timestamp next to the server's current time, so
                // the client can pair request and response.
                NetHeartBeatFeedback feedback = new NetHeartBeatFeedback();
                feedback.requestTimeStamp = ((NetHeartBeat)msg.ProbuffObject).timeStamp;
                feedback.responseTimeStamp = TimeUtil.DateTimeToString(TimeUtil.NowDateTime());
                socketInfo.NetContext.sendMessage(feedback);
                return;
            }
            if (router != null)
            {
                // Received is filled on the server thread while tests read it on their own thread,
                // so both sides must lock it.
                lock (Received)
                {
                    Received.Add(router);
                }
                if (OnMessage != null)
                {
                    // OnMessage runs on the server thread, after the message is already recorded.
                    OnMessage(socketInfo.NetContext, router);
                }
            }
        }

        public void Dispose()
        {
            // Clearing the flag and joining lets the loop finish its current pass before the
            // listener is stopped under it.
            m_running = false;
            m_thread.Join();
            Listen.Stop();
        }
    }

    /// <summary>
    /// Client end that connects to a LoopbackServer port and authenticates with a TestRouter whose
    /// userName is the mark.
    /// </summary>
    public sealed class LoopbackClient : IDisposable
    {
        public readonly SocketConnectorService Connector = new SocketConnectorService();
        public readonly string Mark;

        public LoopbackClient(string mark, int port, bool resume = false)
        {
            Mark = mark;
            Connector.SetMessageRegister(TestMessageRegister.Create(), TestMessageRegister.Create());
            Connector.SetNetChannel(NetChannel.Public);
            Connector.SetBufferSize(1 << 20, 1 << 20);
            Connector.AddAuthingMessageType(MessageType.TEST_ROUTER);
            Connector.Start();
            TestRouter auth = new TestRouter();
            auth.userName = mark;
            // userId 1 is the value the server reads as a resume request; 0 starts a new context.
            auth.userId = resume ? 1 : 0;
            auth.testContent = "auth";
            Connector.AddConnect(mark, "127.0.0.1", port, true, auth);
        }

        public NetContextSocketConnector Context
        {
            // Stays null until the connector has created a context for this mark, which is why
            // Authed checks for null first.
            get { return Connector.GetNetContext(Mark); }
        }

        public bool Authed
        {
            get { return Context != null && Context.NetContextStatus == NetContextStatus.Authed; }
        }

        public void Send(object msg)
        {
            Context.sendMessage(msg);
            // Flushing right away puts the message on the socket now instead of waiting for a
            // later check.
            Context.SocketInfo.CheckNetContextWaitSendMessage();
        }

        /// <summary>
        /// Returns an empty list while no socket exists; otherwise it flushes pending sends and
        /// takes everything received so far.
        /// </summary>
        public List<NetMessage> Drain()
        {
            SocketInfo socketInfo = Context == null ? null : Context.SocketInfo;
            if (socketInfo == null)
            {
                return new List<NetMessage>();
            }
            socketInfo.CheckNetContextWaitSendMessage();
            return socketInfo.ReceiveMessageQ.DequeueList();
        }

        /// <summary>
        /// Polls every 10 ms, then checks once more after the deadline, so a condition that turns
        /// true at the very end still returns true.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(10);
            }
            return condition();
        }

        public void Dispose()
        {
            Connector.Stop();
        }
    }
}

/*
 * Runs a TCP listening service in one of two modes chosen by SocketConstant.SocketModuleType. In
 * Select mode it binds its own blocking listen socket and accepts one client per OnRun pass. In
 * AsyncEvent mode it hands listening to an IOCP controller. The setters (buffer sizes, IP and
 * port, message registers, net channel, heartbeat interval) only take effect if called before
 * OnStart, because OnStart and OnAcceptSocket read them then. OnStart shares one SocketInfoManager
 * with three worker services (release, receiver, sender) and starts them. Each accepted socket is
 * wrapped in a SocketInfo and added to that manager, and OnStop shuts the pieces down in reverse.
 */
using System;
using System.Linq;

using System.Net;
using System.Net.Sockets;

using ServerCommon;
using NetMessageCommon;

namespace ClientServerCommon
{
    public class SocketListenService : XService
    {
        /// <summary>
        /// Listen backlog used only by the Select-mode Listen call; the IOCP path passes its own
        /// value.
        /// </summary>
        int m_maxBackLog = 10;
        private IPAddress m_ip;
        private int m_listenPort;
        /// <summary>
        /// Static, so every SocketListenService instance reads and overwrites the same listen
        /// socket.
        /// </summary>
        static private Socket m_listenSocket;

        private MessageRegister messageRegisterRecevier;
        private MessageRegister messageRegisterSender;

        private IOCP.Server.AsyncIOCPController m_iocpServer;

        SocketReceiver socketRecevier = new SocketReceiver();
        SocketSender socketSender = new SocketSender();
        SocketRelease socketRelease = new SocketRelease();

        /// <summary>
        /// Defaults of 1024 from SocketParam, replaced by SetBufferSize and applied to each socket
        /// in OnAcceptSocket.
        /// </summary>
        int m_receiveBufferSize = SocketParam.RECEIVE_BUFF_LEN;
        int m_sendBufferSize = SocketParam.SEND_BUFF_LEN;

        public int ReceiveBufferSize
        {
            get { return m_receiveBufferSize; }
        }
        public int SendBufferSize
        {
            get { return m_sendBufferSize; }
        }

        NetChannel m_netChannel;

        public NetChannel NetChannel
        {
            get { return m_netChannel; }
        }

        SocketInfoManager m_socketInfoManager = new SocketInfoManager();

        public SocketInfoManager SocketInfoManager
        {
            get { return m_socketInfoManager; }
        }

        NetContextManager m_netContextManager = new NetContextManager();
        public NetContextManager NetContextManager
        {
            get { return m_netContextManager; }
        }

        /// <summary>
        /// Copied into the receiver at OnStart and into each SocketInfo at accept, so a later
        /// change does not reach sockets or workers already set up.
        /// </summary>
        double m_heartBeatIntervalTime = SocketConstant.HeartBeatIntervalTime;
        public double HeartBeatIntervalTime
        {
            get { return m_heartBeatIntervalTime; }
        }
        int m_occupiedIntervalTime = SocketConstant.OccupiedIntervalTime;
        public int OccupiedIntervalTime
        {
            get { return m_occupiedIntervalTime; }
        }

        /// <summary>
        /// Only sockets accepted after this call get the new sizes.
        /// </summary>
        public void SetBufferSize(int receive, int send)
        {
            this.m_receiveBufferSize = receive;
            this.m_sendBufferSize = send;
        }

        public void SetListenIpAndPort(IPAddress ip, int port)
        {
            this.m_ip = ip;
            this.m_listenPort = port;
        }
        public void SetMessageRegister(MessageRegister recevier, MessageRegister sender)
        {
            this.messageRegisterRecevier = recevier;
            this.messageRegisterSender = sender;
        }
        public void SetNetChannel(NetChannel netChannel)
        {
            this.m_netChannel = netChannel;
        }

        /// <summary>
        /// The counts reach the sender and receiver before OnStart starts them.
        /// </summary>
        public void InitWorkThreadCountForSenderAndReceiver(int countOfSender, int countOfReceiver)
        {
            socketSender.InitWorkThreadCount(countOfSender);
            socketRecevier.InitWorkThreadCount(countOfReceiver);
        }

        public override bool OnStart()
        {
            LogUtilServer.All.Info(">>> SocketServer Starting");
            try
            {
                // Gives the socket manager the context manager before any socket can be accepted
                // or selected.
                SocketInfoManager.NetContextManagerRef = this.NetContextManager;
                LogUtilServer.All.Info("Socket Bind. IP = " + m_ip + " PORT = " + m_listenPort);

                if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.Select)
                {
                    m_listenSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

                    m_listenSocket.Bind(new IPEndPoint(m_ip, m_listenPort));

                    // SOCKET_TIME_OUT is 10000, which the Socket timeout properties read as
                    // milliseconds, so 10 seconds.
                    m_listenSocket.ReceiveTimeout = SocketParam.SOCKET_TIME_OUT;
                    // Linger on with 10 seconds: Close may block up to 10 seconds while unsent
                    // data is flushed.
                    LingerOption lingeroption = new LingerOption(true, 10);
                    m_listenSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, lingeroption);

                    m_listenSocket.Listen(m_maxBackLog);
                }
                else if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.AsyncEvent)
                {
                    // In this mode the controller owns the listen socket. Its socket is copied
                    // below so the log line and the cleanup in the catch can reach it.
                    m_iocpServer = new IOCP.Server.AsyncIOCPController(SocketInfoType.Server);
                    m_iocpServer.InitServer(this,m_ip, m_listenPort, 1024);
                    m_iocpServer.StartServer();
                    m_listenSocket = m_iocpServer.m_listenSocket;
                }
                LogUtilServer.All.Info("Binding success. " + m_listenSocket.LocalEndPoint.ToString());
            }
            catch (Exception ex)
            {
                LogUtilServer.All.Error("SocketServer.Init() error", ex);
                // Shutdown throws on a socket that was never connected, such as a listen socket,
                // so that error is swallowed before Close. Returning false here means no worker is
                // started.
                if (m_listenSocket != null)
                {
                    try { m_listenSocket.Shutdown(SocketShutdown.Both); }
                    catch (SocketException) { }
                    m_listenSocket.Close();
                }
                return false;
            }

            // Release starts first and unconditionally. The receiver and sender start only if they
            // are not already running, so repeated starts do not launch them twice.
            socketRelease.Set(SocketInfoManager);
            socketRelease.SetSleepTime(this.SleepTime);
            socketRelease.SetSteppingCount(this.SteppingCount);
            socketRelease.Start();

            socketRecevier.Set(SocketInfoManager);
            // The receiver keeps its own copy of the heartbeat interval for its server-side
            // timeout check.
            socketRecevier.SetHeartBeatIntervalTime(HeartBeatIntervalTime);
            socketRecevier.Set(messageRegisterRecevier);
            if (!socketRecevier.IsRunning())
            {
                socketRecevier.SetSleepTime(this.SleepTime);
                socketRecevier.SetSteppingCount(this.SteppingCount);
                socketRecevier.Start();
            }

            socketSender.Set(SocketInfoManager);
            socketSender.Set(messageRegisterSender);
            if (!socketSender.IsRunning())
            {
                socketSender.SetSleepTime(this.SleepTime);
                socketSender.SetSteppingCount(this.SteppingCount);
                socketSender.Start();
            }

            LogUtilServer.All.Info(">>> SocketServer Started");
            return true;
        }

        /// <summary>
        /// Listening stops first so no new socket is added. Receiver and sender stop before
        /// CloseAll so they are not reading or writing sockets as they close. Release stops last.
        /// </summary>
        public override void OnStop()
        {
            LogUtilServer.All.Info(">>> SocketServer Stop...");
            LogUtilServer.All.Info(">>> SocketServer listen socket Force Stop  ...");
            if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.Select)
            {
                m_listenSocket.Close();
                // Nulling the socket makes OnRun's null check return instead of calling Accept on
                // a closed socket.
                m_listenSocket = null;
            }
            else
                if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.AsyncEvent)
            {
                m_iocpServer.Stop();
            }
            LogUtilServer.All.Info(">>> SocketServer listen socket Force Stoped listen socket");

            LogUtilServer.All.Info(">>> SocketServer all client Stop ... ");

            socketRecevier.Stop();
            socketSender.Stop();
            SocketInfoManager.CloseAll();

            SocketInfoManager.OnStop();
            LogUtilServer.All.Info(">>> SocketServer all client Stoped");

            socketRelease.Stop();
        }
        /// <summary>
        /// Only Select mode does work here. Accept blocks until a client arrives, so each pass
        /// registers at most one connection. In AsyncEvent mode the pass does nothing.
        /// </summary>
        public override void OnRun()
        {
            if (SocketConstant.SocketModuleType == ServerCommon.SocketModuleType.Select)
            {
                if (m_listenSocket == null)
                {
                    LogUtilServer.All.Info("SocketListenService.m_listenSocket == null");
                    return;
                }
                try
                {
                    Socket clientSocket = m_listenSocket.Accept();
                    OnAcceptSocket(clientSocket);
                }
                catch (Exception ex)
                {
                    // An accept failure is only logged; the service stays up for the next pass.
                    LogUtilServer.All.Error("socket accept error. ", ex);
                }
            }
        }

        public override XServiceType GetServiceType()
        {
            return XServiceType.SocketListenService;
        }
        public void SetHeartBeatIntervalTime(double heartBeatIntervalTime)
        {
            this.m_heartBeatIntervalTime = heartBeatIntervalTime;
        }
        public void SetOccupiedIntervalTime(int occupiedIntervalTime)
        {
            this.m_occupiedIntervalTime = occupiedIntervalTime;
            // Unlike the heartbeat interval, this value is pushed to the manager at once as well
            // as being stored for later sockets.
            SocketInfoManager.SetOccupiedIntervalTime(OccupiedIntervalTime);
        }

        public override void OnNewWorkThread(int threadId)
        {
            
        }

        /// <summary>
        /// Configures an accepted socket, wraps it in a SocketInfo tied to the shared manager,
        /// registers and intervals, then adds it to the manager. From the manager the worker
        /// services select it. The new SocketInfo is also returned to the caller.
        /// </summary>
        public SocketInfo OnAcceptSocket(Socket clientSocket)
        {
            clientSocket.ReceiveTimeout = SocketParam.SOCKET_TIME_OUT;
            clientSocket.ReceiveBufferSize = this.ReceiveBufferSize;

            clientSocket.SendTimeout = SocketParam.SOCKET_TIME_OUT;
            clientSocket.SendBufferSize = this.SendBufferSize;
            // Non-blocking mode is why the receiver checks Available and Poll before calling
            // Receive.
            clientSocket.Blocking = false;

            SocketInfo socketInfo = new SocketInfo();
            socketInfo.SocketInfoManagerRef = SocketInfoManager;
            socketInfo.socket = clientSocket;
            socketInfo.connectTime = TimeUtil.NowDateTime();
            socketInfo.NetChannel = this.NetChannel;
            socketInfo.MessageRegisterRecevier = messageRegisterRecevier;
            socketInfo.MessageRegisterSender = messageRegisterSender;

            socketInfo.SetHeartBeatIntervalTime(HeartBeatIntervalTime);
            socketInfo.SetOccupiedIntervalTime(OccupiedIntervalTime);

            LogUtilServer.All.Info(socketInfo.flag + "====> socket accept. " + clientSocket.AddressFamily);

            // Adding last means the SocketInfo is fully filled before any worker can select it.
            SocketInfoManager.Add(socketInfo);

            return socketInfo;

        }
    }

    public class SocketParam{
	    public static readonly int MESSAGE_FLAG_LEN_LEN = 1;
	    public static readonly int MESSAGE_ID_LEN = 2;
	    public static readonly int MESSAGE_CONTENT_LEN_LEN = 4;
	    /// <summary>
	    /// Used as the send and receive timeout in milliseconds on every accepted socket and on the
	    /// listen socket.
	    /// </summary>
	    public static readonly int SOCKET_TIME_OUT = 10000;
	    public static readonly int MAX_MESSAGE_LEN = 102400;
	    /// <summary>
	    /// Default per-socket buffer sizes; in Select mode the receiver allocates one read buffer
	    /// of the socket's ReceiveBufferSize per read.
	    /// </summary>
	    public static readonly int RECEIVE_BUFF_LEN = 1024;
	    public static readonly int SEND_BUFF_LEN = 1024;

        public static readonly int SEND_SAFE_VALUE = 10;
    }
}

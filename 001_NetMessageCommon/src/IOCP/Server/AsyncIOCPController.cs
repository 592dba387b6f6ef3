/*
 * Drives TCP traffic through SocketAsyncEventArgs in one of two modes fixed at construction: as a
 * server it binds, listens and runs an accept loop, and as a client it opens outbound connections.
 * InitServer or InitClient must run first, because each fills a pool of AsyncUserToken objects
 * whose receive and send event args are wired to OnIOCompleted. Each established socket takes a
 * token from the pool. On the server side the listen service then builds the SocketInfo for that
 * socket. The socket then loops on ReceiveAsync, appending incoming bytes to the token's receive
 * buffer. A socket error or a zero-byte receive leads to CloseClientSocket, which shuts the socket
 * down, frees an accept slot and returns the token to the pool.
 */
using ClientServerCommon;
using ServerCommon;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace IOCP.Server
{
    /// <summary>
    /// 控制器
    /// </summary>
    public class AsyncIOCPController
    {
        #region 字段
        /// <summary>
        /// 服务端 || 客户端
        /// </summary>
        private SocketInfoType m_socketInfoType;
        /// <summary>
        /// IP地址
        /// </summary>
        private IPAddress listenIPAddress = null;

        public IPAddress ListenIpAddress
        {
            get => listenIPAddress; private set => listenIPAddress = value;
        }
         /// <summary>
         /// 端口
         /// </summary>
        private int listienPort;

        public int ListienPort
        {
            get => listienPort;
            private set => listienPort = value;
        }

        /// <summary>
        /// 监听Socket
        /// <para>
        /// Server用
        /// </para>
        /// </summary>
        public Socket m_listenSocket;
        /// <summary>
        /// 监听类
        /// </summary>
        private SocketListenService m_socketListenServiceRef;
        public SocketListenService SocketListenServiceRef
        {
            get
            {
                return m_socketListenServiceRef;
            }
        }

        /// <summary>
        /// 连接类
        /// <para>
        /// Client用
        /// </para>
        /// </summary>
        private SocketConnectorService m_socketConnectorServiceRef;
        /// <summary>
        /// 最大客户端数
        /// </summary>
        private int m_maxClient;
        /// <summary>
        /// 当前客户端数
        /// </summary>
        private int _clientCount;
        /// <summary>
        /// 可接受的最大客户端数
        /// </summary>
        private Semaphore _maxAcceptedClients;
        /// <summary>
        /// 用户令牌池子
        /// </summary>
        private AsyncUserTokenPool m_userTokenPool;

        /// <summary>
        /// 是否运行
        /// </summary>
        private bool isRunning;

        #endregion

        #region 属性
        /// <summary>
        /// 服务端 || 客户端
        /// </summary>
        public SocketInfoType SocketInfoType
        {
            get { return m_socketInfoType; }
        }
        /// <summary>
        /// 连接类
        /// </summary>
        public SocketConnectorService SocketConnectorServiceRef
        {
            get
            {
                return m_socketConnectorServiceRef;
            }
        }

        /// <summary>
        /// 是否运行
        /// </summary>
        public bool IsRunning
        {
            get => isRunning; private set => isRunning = value;
        }
        /// <summary>
        /// 发送BufferSize
        /// </summary>
        public int BufferSize
        {
            get
            {
                return _bufferSize;
            }
            set
            {
                _bufferSize = value;
            }
        }
        /// <summary>
        /// Read only when InitUserTokenPool builds each token, so a new BufferSize must be set
        /// before InitServer or InitClient to affect the pool.
        /// </summary>
        private int _bufferSize = SocketParam.SEND_BUFF_LEN;
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="socketInfoType">服务端 || 客户端</param>
        public AsyncIOCPController(SocketInfoType socketInfoType)
        {
            // Only the mode is fixed here; sockets, pool and semaphore are created by InitServer
            // or InitClient, so no other member is usable until one of them has run.
            m_socketInfoType = socketInfoType;
        }

        /// <summary>
        /// 检查是否服务端
        /// </summary>
        public void MustBeServer()
        {
            // Server-only entry points call this so that a client-mode controller, whose listen
            // socket and semaphore stay null, fails at once with a plain exception.
            if (SocketInfoType != SocketInfoType.Server)
            {
                throw new Exception("MustBeServer");
            }
        }
        /// <summary>
        /// 初始化IP和端口
        /// <para>
        /// Server用
        /// </para>
        /// </summary>
        /// <param name="listenIPAddress"></param>
        /// <param name="listenPort"></param>
        public void InitServer(SocketListenService socketListenService,IPAddress listenIPAddress, int listenPort, int maxClient)
        {
            MustBeServer();

            m_socketListenServiceRef = socketListenService;
            this.ListenIpAddress = listenIPAddress;
            this.ListienPort = listenPort;
            m_maxClient = maxClient;
            // StartServer creates a new listen socket before binding, so the one created here is
            // never bound.
            m_listenSocket = new Socket(listenIPAddress.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            // Initial and maximum count are both maxClient: StartAccept takes one slot before each
            // accept and CloseClientSocket gives one back, so with maxClient 100 the accept after
            // the hundredth open connection waits until one closes.
            _maxAcceptedClients = new Semaphore(m_maxClient, m_maxClient);
            // Runs last so the pool is sized from m_maxClient set above.
            InitUserTokenPool();
        }
        /// <summary>
        /// 检查是否客户端
        /// </summary>
        public void MustBeClient()
        {
            if (SocketInfoType != SocketInfoType.Client)
            {
                throw new Exception("MustBeClient");
            }
        }
        /// <summary>
        /// 初始化
        /// <para>
        /// Client用
        /// </para>
        /// </summary>
        /// <param name="maxClient"></param>
        public void InitClient(SocketConnectorService socketConnectorService, int maxClient)
        {
            MustBeClient();
            m_socketConnectorServiceRef = socketConnectorService;
            m_maxClient = maxClient;
            // Client mode gets the pool but no semaphore and no listen socket.
            InitUserTokenPool();
        }
        /// <summary>
        /// 初始化用户调派池
        /// </summary>
        private void InitUserTokenPool()
        {
            m_userTokenPool = new AsyncUserTokenPool(m_maxClient);
            // Exactly m_maxClient tokens exist; every connection pops one and only
            // CloseClientSocket pushes it back, so the pool size is the hard limit on open
            // connections.
            for (int i = 0; i < m_maxClient; i++)
            {
                AsyncUserToken userToken = new AsyncUserToken(_bufferSize);
                // Receive and send args share one completion handler, which picks the processing
                // step from LastOperation.
                userToken.ReceiveEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(OnIOCompleted);
                userToken.SendEventArgs.Completed += new EventHandler<SocketAsyncEventArgs>(OnIOCompleted);
                m_userTokenPool.Push(userToken);
            }
        }

        /// <summary>
        /// 启动服务器
        /// </summary>
        public void StartServer()
        {
            // A second StartServer while running does nothing.
            if (!IsRunning)
            {
                IsRunning = true;
                IPEndPoint localEndPoint = new IPEndPoint(ListenIpAddress, ListienPort);
                // A fresh socket is built on every start, so a restart after Stop, which closed
                // the old socket, can bind again.
                m_listenSocket = new Socket(localEndPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
                // An IPv6 address makes a dual-mode socket: with IPv6Only off and bound to IPv6Any
                // on the same port, it accepts IPv4 and IPv6 clients alike and ignores the
                // specific address given.
                if (localEndPoint.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    m_listenSocket.SetSocketOption(SocketOptionLevel.IPv6, SocketOptionName.IPv6Only, false);
                    m_listenSocket.Bind(new IPEndPoint(IPAddress.IPv6Any, localEndPoint.Port));
                }
                else
                {
                    m_listenSocket.Bind(localEndPoint);
                }

                // The pending-connection backlog equals the client limit.
                m_listenSocket.Listen(m_maxClient);
                // Passing null makes StartAccept create the one SocketAsyncEventArgs that every
                // later accept reuses.
                this.StartAccept(null);
            }
        }

        /// <summary>
        /// 关闭服务器
        /// </summary>
        public void Stop()
        {
            // Only the listen socket is closed; connections already accepted keep their sockets
            // and tokens.
            if (IsRunning)
            {
                IsRunning = false;
                m_listenSocket.Close();
            }
        }

        /// <summary>
        /// 开始接受请求
        /// <para>
        /// Server用
        /// </para>
        /// </summary>
        /// <param name="asyniar"></param>
        private void StartAccept(SocketAsyncEventArgs asyniar)
        {
            MustBeServer();
            if (asyniar == null)
            {
                // Created once and subscribed to OnAcceptCompleted; later calls arrive with this
                // same object.
                asyniar = new SocketAsyncEventArgs();
                asyniar.Completed += new EventHandler<SocketAsyncEventArgs>(OnAcceptCompleted);
            }
            else
            {
                // AcceptAsync needs AcceptSocket null or an unused socket, so the previous
                // connection's socket is cleared from the reused args.
                asyniar.AcceptSocket = null;
            }
            // Blocks the calling thread, which can be an I/O completion thread, until a connection
            // slot is free.
            _maxAcceptedClients.WaitOne();
            // A false return means the accept finished synchronously and no Completed event will
            // fire, so the result is processed inline; every ReceiveAsync, SendAsync and
            // ConnectAsync call below follows the same rule.
            if (!m_listenSocket.AcceptAsync(asyniar))
            {
                ProcessAccept(asyniar);
            }
        }
        /// <summary>
        /// 处理接受事件回调
        /// <para>
        /// Server用
        /// </para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnAcceptCompleted(object sender, SocketAsyncEventArgs e)
        {
            ProcessAccept(e);
        }

        /// <summary>
        /// 处理接受后的逻辑
        /// <para>
        /// Server用
        /// </para>
        /// </summary>
        /// <param name="e"></param>
        private void ProcessAccept(SocketAsyncEventArgs e)
        {
            if (e.SocketError == SocketError.Success)
            {
                Socket connectSocket = e.AcceptSocket;
                if (connectSocket.Connected)
                {
                    // The token is fully wired before the first receive: its socket, the
                    // SocketInfo from the listen service and the controller are stored, and the
                    // token is set on the SocketInfo, because receive and close paths read all of
                    // them back.
                    try
                    {
                        //计数句柄 ++
                        Interlocked.Increment(ref _clientCount);

                        //获取
                        AsyncUserToken userToken = m_userTokenPool.Pop();

                        //存储Socket
                        userToken.ConnectSocket = connectSocket;

                        //Server->Create-> 创建会话对象
                        SocketInfo socketInfo = this.SocketListenServiceRef.OnAcceptSocket(connectSocket);

                        //储存会话类
                        userToken.SetSocketInfo(socketInfo);

                        //储存调度器引用
                        userToken.SetAsyncIOCPServer(this);

                        //AsyncUserToken + SocketInfo
                        socketInfo.SetAsyncUserToken(userToken);

                        // Starting the first receive here begins the per-connection receive loop
                        // that ProcessReceive keeps going.
                        if (!connectSocket.ReceiveAsync(userToken.ReceiveEventArgs))
                        {
                            ProcessReceive(userToken.ReceiveEventArgs);
                        }
                    }
                    catch (SocketException ex)
                    {
                        // A SocketException while setting up this connection is logged, and the
                        // loop still moves on to the next accept.
                        LogUtilServer.All.Error(ex.Message, ex);
                    }
                    // Reuses the same args object; the semaphore wait inside StartAccept throttles
                    // this loop.
                    this.StartAccept(e);
                }
            }
            else
            {
                // A failed accept (a peer reset, say) gives its slot back and the listener goes on
                // accepting, unless Stop closed it.
                _maxAcceptedClients.Release();
                if (IsRunning)
                {
                    this.StartAccept(e);
                }
            }
        }

        /// <summary>
        /// 连接到远程IP
        /// <para>
        /// Client用
        /// </para>
        /// </summary>
        /// <param name="remoteEndPoint"></param>
        public void Connect(IPEndPoint remoteEndPoint, string netContextMark,string ip,int port)
        {
            MustBeClient();

            // Each connect gets its own args object, with a ConnectInfo as UserToken so the mark,
            // ip and port reach the completion.
            SocketAsyncEventArgs asyniar = new SocketAsyncEventArgs();

            ConnectInfo connectInfo = new ConnectInfo();
            connectInfo.netContextMark = netContextMark;
            connectInfo.ip = ip;
            connectInfo.port = port;

            asyniar.UserToken = connectInfo;

            // The socket is always IPv4, whatever the family of remoteEndPoint.
            Socket connectSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            asyniar.RemoteEndPoint = remoteEndPoint;
            // Asynchronous completions go to OnIOCompleted, which sends a Connect result on to
            // ProcessConnected.
            asyniar.Completed += new EventHandler<SocketAsyncEventArgs>(OnIOCompleted);
            if (!connectSocket.ConnectAsync(asyniar))
            {
                ProcessConnected(asyniar);
            }
        }
        /// <summary>
        /// 连接类
        /// </summary>
        public class ConnectInfo
        {
            /// <summary>
            /// Filled by Connect and carried in UserToken to ProcessConnected, which passes it to
            /// SetConnectedSocketAsyncEvent.
            /// </summary>
            public string netContextMark;
            public string ip;
            public int port;
        }

        public void SetConnectedSocketAsyncEvent(Socket socketConnected,ConnectInfo connectInfo,bool isReconnect)
        {
            MustBeClient();
            // Client counterpart of the wiring in ProcessAccept: a pooled token receives the
            // connected socket and the controller, and the receive loop is started.
            try
            {
                //计数句柄 ++
                Interlocked.Increment(ref _clientCount);

                //获取
                AsyncUserToken userToken = m_userTokenPool.Pop();

                //存储Socket
                userToken.ConnectSocket = socketConnected;

                //Client->Create-> 创建会话对象
                SocketInfo socketInfo = this.SocketConnectorServiceRef.OnConnectSocket(socketConnected, this.SocketConnectorServiceRef.GetNetContext(connectInfo.netContextMark), connectInfo.ip, connectInfo.port);

                //储存会话类
                userToken.SetSocketInfo(socketInfo);

                //储存调度器引用
                userToken.SetAsyncIOCPServer(this);

                //AsyncUserToken + SocketInfo
                socketInfo.SetAsyncUserToken(userToken);

                if (!socketConnected.ReceiveAsync(userToken.ReceiveEventArgs))
                {
                    ProcessReceive(userToken.ReceiveEventArgs);
                }
            }
            catch (SocketException ex)
            {
                LogUtilServer.All.Error(ex.Message, ex);
            }
        }
        /// <summary>
        /// 响应连接成功后的操作
        /// </summary>
        /// <param name="e"></param>
        private void ProcessConnected(SocketAsyncEventArgs e)
        {
            MustBeClient();
            // A failed connect, or a socket that is not connected, ends here with no further
            // action.
            if (e.SocketError == SocketError.Success)
            {
                Socket connectedSocket = e.ConnectSocket;
                if (connectedSocket.Connected)
                {
                    // Recovers the ConnectInfo stored by Connect.
                    ConnectInfo connectInfo = e.UserToken as ConnectInfo;
                    SetConnectedSocketAsyncEvent(connectedSocket, connectInfo,false);
                }
            }
        }

        /// <summary>
        /// 发送
        /// </summary>
        /// <param name="e"></param>
        /// <param name="data"></param>
        public void Send(SocketAsyncEventArgs e, byte[] data)
        {
            // e.UserToken must be an AsyncUserToken; locking its send buffer serializes concurrent
            // Send calls on one connection.
            AsyncUserToken userToken = e.UserToken as AsyncUserToken;
            lock (userToken.SendBuffer)
            {
                userToken.SendBuffer.WriteBuffer(data, 0, data.Length);
                // The SocketError left on SendEventArgs by the previous send decides whether this
                // send goes ahead or the connection is closed.
                if (userToken.SendEventArgs.SocketError == System.Net.Sockets.SocketError.Success)
                {
                    if (userToken.ConnectSocket.Connected)
                    {
                        // A send still in flight owns SendEventArgs until ProcessSend gives it back.
                        userToken.SendSemaphore.WaitOne();
                        // data must fit in e.Buffer from e.Offset onward, or Array.Copy throws
                        // ArgumentException. The send covers exactly the copied bytes.
                        System.Array.Copy(data, 0, e.Buffer, e.Offset, data.Length);
                        userToken.SendEventArgs.SetBuffer(e.Buffer, e.Offset, data.Length);
                        if (!userToken.ConnectSocket.SendAsync(userToken.SendEventArgs))
                        {
                            ProcessSend(userToken.SendEventArgs);
                        }
                        // Emptied once SendAsync has started, so the send buffer holds data only
                        // for the duration of this locked call.
                        userToken.SendBuffer.Clear();
                    }
                    else
                    {
                        this.CloseClientSocket(userToken, "Send() userToken.ConnectSocket.Connected == false");
                    }
                }
                else
                {
                    this.CloseClientSocket(userToken, "Send() userToken.SendEventArgs.SocketError != SocketError.Success");
                }
            }
        }
        /// <summary>
        /// 处理发送请求
        /// <para>
        /// Socket->发送送请求
        /// </para>
        /// </summary>
        /// <param name="e"></param>
        private void ProcessSend(SocketAsyncEventArgs e)
        {
            // A successful send is only logged; any socket error closes the connection. Either
            // way SendEventArgs is free for the next Send.
            AsyncUserToken userToken = e.UserToken as AsyncUserToken;
            userToken.SendSemaphore.Release();
            if (userToken.SendEventArgs.SocketError == System.Net.Sockets.SocketError.Success)
            {
                LogUtilServer.All.Info("Send completed. " + userToken.SocketInfoRef.flag + " ");
            }
            else
            {
                this.CloseClientSocket(userToken, "ProcessSend() userToken.SendEventArgs.SocketError != SocketError.Success");
            }
        }

        /// <summary>
        /// 处理接受到的数据
        /// </summary>
        /// <param name="e"></param>
        private void ProcessReceive(SocketAsyncEventArgs e)
        {
            AsyncUserToken userToken = e.UserToken as AsyncUserToken;
            // A receive of zero bytes with Success means the peer has closed its side, so it goes
            // to the close branch along with any socket error.
            if (userToken.ReceiveEventArgs.BytesTransferred > 0 && userToken.ReceiveEventArgs.SocketError == System.Net.Sockets.SocketError.Success)
            {
                Socket socketReceive = userToken.ConnectSocket;
                // The append happens under a lock on the receive buffer object, so other code that
                // locks the same object never sees a half-finished write.
                lock (userToken.ReceiveBuffer)
                {
                    //写入接收到的数据
                    userToken.ReceiveBuffer.WriteBuffer(e.Buffer, e.Offset, e.BytesTransferred);
                }
                // The receive is re-armed at once; a synchronous completion recurses straight back
                // into this method.
                if (!socketReceive.ReceiveAsync(userToken.ReceiveEventArgs))
                {
                    ProcessReceive(userToken.ReceiveEventArgs);
                }
            }
            else
            {
                this.CloseClientSocket(userToken, "ProcessReceive() !(userToken.ReceiveEventArgs.BytesTransferred > 0 && userToken.ReceiveEventArgs.SocketError == SocketError.Success)");
            }
        }

        /// <summary>
        /// 处理Socket已完成的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnIOCompleted(object sender, SocketAsyncEventArgs e)
        {
            // All token event args complete here; locking on the token keeps one connection's
            // completions from being processed at the same time. A connect's args carry its
            // ConnectInfo instead, which is locked in the same way.
            object userToken = e.UserToken;
            
            lock (userToken)
            {
                // Accept completions arrive through OnAcceptCompleted, because the accept args
                // subscribe to that handler.
                switch (e.LastOperation)
                {
                    // 服务端接受
                    case SocketAsyncOperation.Accept:
                        {
                            ProcessAccept(e);
                        }break;
                    // 客户端连接
                    case SocketAsyncOperation.Connect:
                        {
                            ProcessConnected(e);
                        } break;
                    // 从客户端接收请求
                    case SocketAsyncOperation.Receive:
                        {
                            ProcessReceive(e);
                        } break;
                    // 向客户端发送请求
                    case SocketAsyncOperation.Send:
                        {
                            ProcessSend(e);
                        } break;
                }
            }
        }

        /// <summary>
        /// 关闭客户端Socket
        /// </summary>
        /// <param name="userToken"></param>
        /// <param name="reason"></param>
        private void CloseClientSocket(AsyncUserToken userToken, string reason)
        {
            // A null socket marks a token that is already closed and back in the pool, so a
            // repeated close for it returns early.
            if (userToken.ConnectSocket == null)
                return;

            // Shutting down the send side lets the peer read the data already sent before Close;
            // any error is logged, and Close still runs in the finally.
            try
            {
                try
                {
                    LogUtilServer.All.Info(userToken.SocketInfoRef.flag + " [Shutdown...] reason = " + reason);
                    userToken.ConnectSocket.Shutdown(System.Net.Sockets.SocketShutdown.Send);
                }
                catch (Exception exs)
                {
                    LogUtilServer.All.Error(exs.Message, exs);
                }
            }
            finally
            {
                userToken.ConnectSocket.Close();
            }
            //计数--
            Interlocked.Decrement(ref _clientCount);
            // Cleared before the push so that the early-return check above works and a reused
            // token never carries an old socket.
            userToken.ConnectSocket = null;
            //释放一个信号量 (client mode has none)
            if (_maxAcceptedClients != null)
            {
                _maxAcceptedClients.Release();
            }

            // The SocketInfo is told of the failure and lets go of the token before the token goes
            // back to the pool: the next accept may take it at once, and the bytes it then receives
            // belong to the new connection alone.
            userToken.SocketInfoRef.SetFailed();
            userToken.SocketInfoRef.SetAsyncUserToken(null);
            lock (userToken.ReceiveBuffer)
            {
                userToken.ReceiveBuffer.Clear();
            }

            // The token becomes available to the next accept or connect, and the semaphore release
            // just above lets a waiting StartAccept go on.
            m_userTokenPool.Push(userToken);
        }


        #region IDisposable Members
        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // The protected overload does the work once, guarded by the disposed flag.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 清除资源
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    try
                    {
                        // A SocketException from Stop is swallowed, so disposal always reaches the
                        // point where it marks itself disposed.
                        this.Stop();
                        if (m_listenSocket != null)
                            m_listenSocket = null;
                    }
                    catch (SocketException) { }
                }
                disposed = true;
            }
        }
        #endregion
        private bool disposed = false;
    }
}

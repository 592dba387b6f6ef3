/*
 * Manages outgoing TCP links that the service opens itself. AddConnect queues a connector in the
 * waiting list. Each OnRun tick then resolves its host and tries every address under a timeout. On
 * success it queues the first auth message on the new SocketInfo. RebindThenConnectCompleted later
 * moves the connector into NetContextManager. OnRun also puts closed or failed contexts that want
 * auto-reconnect back on the waiting list. The receiver, sender and release workers share one
 * SocketInfoManager, so SetMessageRegister, SetNetChannel and the buffer or heartbeat setters must
 * be called before OnStart or before connects to take effect.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Net.NetworkInformation;

using ServerCommon;
using NetMessageCommon;

namespace ClientServerCommon
{
    public class SocketConnectorService : XService
    {
        public const string SOCKET_CONNECT_SUCESS = "SOCKET_CONNECT_SUCESS";
        public const string SOCKET_CONNECT_FAILED = "SOCKET_CONNECT_FAILED";

        /// <summary>
        /// The process-wide service that holds the client's connections, one per mark.
        /// </summary>
        public static SocketConnectorService Instance
        {
            get { return Singleton<SocketConnectorService>.getSingleton(); }
        }

        public static void ForceDestory()
        {
            Singleton<SocketConnectorService>.ForceDestory();
        }

        private IOCP.Server.AsyncIOCPController m_asyncIOCPController = null;

        // Receiver
        private SocketReceiver socketRecevier = new SocketReceiver();
        private MessageRegister messageRegisterRecevier = null;
        public SocketReceiver SocketRecevier
        {
            get { return socketRecevier; }
        }

        // Sender
        private SocketSender socketSender = new SocketSender();
        private MessageRegister messageRegisterSender = null;
        public SocketSender SocketSender
        {
            get { return socketSender; }
        }

        // Release
        private SocketRelease socketRelease = new SocketRelease();
        
        private int m_receiveBufferSize = SocketParam.RECEIVE_BUFF_LEN;
        public int ReceiveBufferSize
        {
            get { return m_receiveBufferSize; }
        }

        private int m_sendBufferSize = SocketParam.SEND_BUFF_LEN;
        public int SendBufferSize
        {
            get { return m_sendBufferSize; }
        }

        private NetChannel m_netChannel;
        public NetChannel NetChannel
        {
            get { return m_netChannel; }
        }

        private NetContextSocketConnector m_netContextSocketConnector = null;
        public NetContextSocketConnector NetContextSocketConnector
        {
            get { return m_netContextSocketConnector; }
        }

        /// <summary>
        /// Copied into each connector when AddConnect creates it, so types added later do not reach
        /// connectors already queued.
        /// </summary>
        private List<MessageType> m_authingMessageTypesForNetContextSocketConnector = new List<MessageType>();

        private SocketInfoManager m_socketInfoManager = new SocketInfoManager();
        public SocketInfoManager SocketInfoManager
        {
            get { return m_socketInfoManager; }
        }

        private NetContextManager m_netContextManager = new NetContextManager();
        public NetContextManager NetContextManager
        {
            get { return m_netContextManager; }
        }

        private double m_heartBeatIntervalTime = SocketConstant.HeartBeatIntervalTime;
        public double HeartBeatIntervalTime
        {
            get { return m_heartBeatIntervalTime; }
        }

        private int m_occupiedIntervalTime = SocketConstant.OccupiedIntervalTime;
        public int OccupiedIntervalTime
        {
            get { return m_occupiedIntervalTime; }
        }

        /// <summary>
        /// Holds connectors that are queued, connecting or authenticating and are not yet bound in
        /// NetContextManager; the field and the property expose the same list.
        /// </summary>
        public List<NetContext> m_waitAuthingNetContextList = new List<NetContext>();
        public List<NetContext> WaitAuthingNetContextList
        {
            get { return m_waitAuthingNetContextList; }
        }

        // Error
        private string m_lastError = null;

        /// <summary>
        /// Read-and-clear: a second call returns null until ConnectByIp sets a value again. Only a
        /// thrown exception or a full success sets it; a timeout or refused connect leaves the
        /// earlier value.
        /// </summary>
        public string GetLastError()
        {
            string tmp = m_lastError;
            m_lastError = null;
            return tmp;
        }

        public void SetBufferSize(int receive, int send)
        {
            m_receiveBufferSize = receive;
            m_sendBufferSize = send;
        }

        public void SetMessageRegister(MessageRegister recevier, MessageRegister sender)
        {
            messageRegisterRecevier = recevier;
            messageRegisterSender = sender;
        }

        public void SetNetChannel(NetChannel netChannel)
        {
            m_netChannel = netChannel;
        }

        public void SetNetContextSocketConnector(NetContextSocketConnector netContextSocketConnector)
        {
            m_netContextSocketConnector = netContextSocketConnector;
        }

        public void AddAuthingMessageType(MessageType messageType)
        {
            m_authingMessageTypesForNetContextSocketConnector.Add(messageType);
        }

        /// <summary>
        /// Duplicates are detected by mark only, and only against the waiting list, so repeated
        /// calls from OnRun for the same dead link queue it once. The new connector is not
        /// connected here; OnRun tries it on a later tick.
        /// </summary>
        public void AddConnect(string netContextMark, string domain, int port, bool needAutoReconnect, object firstMessage)
        {
            NetContext findOne;
            lock (WaitAuthingNetContextList)
            {
                findOne = WaitAuthingNetContextList.Find(p => p.GetNetContextMark().Equals(netContextMark));
            }
            if (findOne != null)
            {
                LogUtilServer.All.Info("Has in WaitAuthingNetContextList. " + findOne.Flag);
            }
            else
            {
                NetContextSocketConnector netContext = new NetContextSocketConnector();
                netContext.SetClientMark(netContextMark);
                netContext.SetServerDomainAndPort(domain, port);
                netContext.SetNeedAutoReconnect(needAutoReconnect);
                netContext.SetFirstAuthMessage(firstMessage);

                foreach (var addInfo in m_authingMessageTypesForNetContextSocketConnector)
                {
                    netContext.AddAuthingMessageType(addInfo);
                }

                lock (WaitAuthingNetContextList)
                {
                    WaitAuthingNetContextList.Add(netContext);
                }

                LogUtilServer.All.Info("AddConnect. " + netContextMark + " domain = " + domain + " port = " + port + " needAutoReconnect = " + needAutoReconnect);
            }
        }

        /// <summary>
        /// On success the SocketInfo is registered with the manager and the stored first auth
        /// message is queued with id 0. The connector is marked as authenticating and its failure
        /// count reset. On failure the connector is flagged for removal unless it auto-reconnects.
        /// The failure count and LastConnectTime are updated in both cases, so OnRun waits
        /// ReconnectIntervalLimit seconds before the next try.
        /// </summary>
        private bool Connect(NetContextSocketConnector netContext)
        {
            SocketInfo socketInfo;
            if (Connect(netContext, netContext.Domain, netContext.ServerPort, out socketInfo))
            {
                SocketInfoManager.Add(socketInfo);

                MessageType messageType = netContext.GetMessageType(netContext.FirstAuthMessage);
                NetMessage netMessage = new NetMessage(messageType, netContext.FirstAuthMessage, 0);
                socketInfo.SendMessageQEnqueue(netMessage);
                netContext.SetInAuthingStart();
                netContext.ResetReconnectFailedCount();

                return true;
            }
            else
            {
                if (!netContext.NeedAutoReconnect)
                {
                    netContext.WantToRemove(SOCKET_CONNECT_FAILED);
                }
                netContext.IncreaseReconnectFailedCount();
                netContext.LastConnectTime = TimeUtil.NowDateTime();

                return false;
            }
        }

        /// <summary>
        /// Addresses are tried in the order returned and the first success wins. For example, if
        /// two addresses resolve and the first times out, the call blocks about 5 seconds before
        /// the second is tried. An empty resolve result fails at once.
        /// </summary>
        private bool Connect(NetContextSocketConnector netContext, string domain, int port, out SocketInfo socketInfo)
        {
            socketInfo = null;

            // DNS parse
            IPAddress[] aryIPAddress = CommonUtil.GetHostAddresses(domain);
            if (aryIPAddress.Length <= 0)
            {
                LogUtilServer.All.Error("DNS parse failed. " + domain);
                return false;
            }

            LogUtilServer.All.Info("DNS parse : " + domain);
            foreach (var item in aryIPAddress)
            {
                LogUtilServer.All.Info("  ip = " + item.ToString());
            }

            foreach (var ipAddress in aryIPAddress)
            {
                LogUtilServer.All.Info("  try to connect ip = " + ipAddress.ToString());
                if (ConnectByIp(netContext, ipAddress, port, out socketInfo))
                {
                    LogUtilServer.All.Info("  connect success. ip = " + ipAddress.ToString());
                    return true;
                }
                else
                {
                    LogUtilServer.All.Info("  connect failed. ip = " + ipAddress.ToString());
                }
            }

            LogUtilServer.All.Info("Connect failed. domain = " + domain);
            return false;
        }

        /// <summary>
        /// Runs when BeginConnect completes. The success flag is written before the wait handle is
        /// signalled in finally, so the thread waiting in ConnectByIp is woken whether EndConnect
        /// succeeded or threw, and it reads a settled flag.
        /// </summary>
        private void CallBackMethod(IAsyncResult asyncresult)
        {
            SocketInfo socketInfo = null;
            try
            {
                socketInfo = asyncresult.AsyncState as SocketInfo;
                socketInfo.socket.EndConnect(asyncresult);
                socketInfo.SocketConnectSuccess = true;
            }
            catch (Exception e)
            {
                socketInfo.SocketConnectSuccess = false;
                LogUtilServer.All.Error("", e);
            }
            finally
            {
                socketInfo.SocketConnectTimeoutObject.Set();
            }
        }

        /// <summary>
        /// Per-address connect wait in milliseconds; with several addresses the worst case is this
        /// value times the address count.
        /// </summary>
        private int timeoutMSec = 5000;
        /// <summary>
        /// The socket family follows the address, so IPv6 and IPv4 results both work. The
        /// SocketInfo is bound to the connector before BeginConnect because the lines after it
        /// reach the socket and wait handle through netContext.SocketInfo; CallBackMethod gets the
        /// same SocketInfo as its state. The handle is reset first so a signal left from an earlier
        /// attempt is not taken as completion. The calling thread blocks for up to timeoutMSec.
        /// Failure or timeout closes the socket.
        /// </summary>
        private bool ConnectByIp(NetContextSocketConnector netContext, IPAddress ipAddress, int port, out SocketInfo socketInfo)
        {
            socketInfo = null;
            Socket socket = null;
            try
            {
                if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }

                string s = "Socket Connect IP[" + ipAddress.ToString() + "] PORT[" + port.ToString() + "] AddressFamily[" + ipAddress.AddressFamily.ToString() + "]";
                LogUtilServer.All.Info(s);

                socketInfo = OnConnectSocket(socket, netContext, ipAddress.ToString(), port);
                socketInfo.BindNetContext(netContext, false, "New NetContext for new SocketInfo");

                netContext.SocketInfo.SocketConnectTimeoutObject.Reset();
                netContext.SocketInfo.SocketConnectSuccess = false;

                socket.BeginConnect(ipAddress, port, CallBackMethod, socketInfo);
                if (netContext.SocketInfo.SocketConnectTimeoutObject.WaitOne(timeoutMSec, false))
                {
                    if (netContext.SocketInfo.SocketConnectSuccess)
                    {
                        LogUtilServer.All.Info("====> connect success. [" + ipAddress.ToString() + "] PORT[" + port.ToString() + "] AddressFamily[" + ipAddress.AddressFamily.ToString() + "]");
                    }
                    else
                    {
                        LogUtilServer.All.Info("====> connect failed. [" + ipAddress.ToString() + "] PORT[" + port.ToString() + "] AddressFamily[" + ipAddress.AddressFamily.ToString() + "]");
                        socket.Close();

                        return false;
                    }
                }
                else
                {
                    LogUtilServer.All.Error("Socket Connect TimeOut. [" + ipAddress.ToString() + "] PORT[" + port.ToString() + "] AddressFamily[" + ipAddress.AddressFamily.ToString() + "]");
                    socket.Close();

                    return false;
                }
            }
            catch (Exception e)
            {
                LogUtilServer.All.Error("socket connect failed. ", e);
                if (socket != null)
                {
                    socket.Close();
                }

                m_lastError = SOCKET_CONNECT_FAILED;
                return false;
            }

            m_lastError = SOCKET_CONNECT_SUCESS;
            return true;
        }

        /// <summary>
        /// Unlike Disconnect, this leaves NeedAutoReconnect as it is. OnRun may therefore queue the
        /// link again once its SocketInfo reports Closed or Failed.
        /// </summary>
        public void CloseSocket(string netContextMark)
        {
            NetContext netContext = GetNetContext(netContextMark);
            if (netContext != null)
            {
                if (netContext.SocketInfo != null)
                {
                    netContext.SocketInfo.WantToClose("SocketConnectorService.CloseSocket(). " + netContext.Flag);
                }
            }
            else
            {
                LogUtilServer.All.Info("Didn't find for Disconnect. " + netContextMark);
            }
        }

        /// <summary>
        /// Auto-reconnect is switched off first so that OnRun does not queue the link again after
        /// its socket closes. The context is then dropped from both the manager and the waiting
        /// list.
        /// </summary>
        public void Disconnect(string netContextMark)
        {
            NetContextSocketConnector netContext = GetNetContext(netContextMark);
            if (netContext != null)
            {
                netContext.SetNeedAutoReconnect(false);
                if (netContext.SocketInfo != null)
                {
                    netContext.SocketInfo.WantToClose("SocketConnectorService.Disconnect(). " + netContext.Flag);
                }
                NetContextManager.WantToRemoveNetContext(netContext, "SocketConnectorService.Disconnect(). " + netContext.Flag);
                lock (WaitAuthingNetContextList)
                {
                    WaitAuthingNetContextList.Remove(netContext);
                }
            }
            else
            {
                LogUtilServer.All.Info("Didn't find for Disconnect. " + netContextMark);
            }
        }

        /// <summary>
        /// Looks only in NetContextManager, so a connector still in the waiting list is not found
        /// here.
        /// </summary>
        public void SetAuthCompleted(string netContextMark)
        {
            NetContextSocketConnector netContext = (NetContextSocketConnector)NetContextManager.GetNetContext(netContextMark);
            netContext.SetInAuthingCompleted();
        }

        /// <summary>
        /// Takes effect on the next connect attempt, because Connect and the reconnect path in
        /// OnRun both read FirstAuthMessage at that time.
        /// </summary>
        public void SetFirstAuthNetMessage(string netContextMark, object authMessage)
        {
            NetContextSocketConnector netContext = (NetContextSocketConnector)NetContextManager.GetNetContext(netContextMark);
            netContext.SetFirstAuthMessage(authMessage);
        }

        /// <summary>
        /// True only for the Working status; New, Closed, Failed and any other status count as not
        /// connected.
        /// </summary>
        public bool HasConnectServer(string netContextMark)
        {
            SocketInfoStatus status = ConnectStatus(netContextMark);
            return status == SocketInfoStatus.Working;
        }

        /// <summary>
        /// An unknown mark, or a context with no SocketInfo yet, reports New rather than failing.
        /// </summary>
        public SocketInfoStatus ConnectStatus(string netContextMark)
        {
            NetContext netContext = GetNetContext(netContextMark);
            if (netContext != null && 
                netContext.SocketInfo != null)
            {
                return netContext.SocketInfo.SocketInfoStatus;
            }

            return SocketInfoStatus.New;
        }

        /// <summary>
        /// Searches bound contexts in NetContextManager first, then the waiting list. With justNew
        /// set, only the waiting list is searched. A context that is not a
        /// NetContextSocketConnector yields null from the manager lookup.
        /// </summary>
        public NetContextSocketConnector GetNetContext(string netContextMark, bool justNew = false)
        {
            NetContextSocketConnector netContext = null;

            if (!justNew)
            {
                netContext = NetContextManager.GetNetContext(netContextMark) as NetContextSocketConnector;
            }

            if (netContext != null)
            {
                return netContext;
            }

            lock (WaitAuthingNetContextList)
            {
                netContext = WaitAuthingNetContextList.Find(p => p.GetNetContextMark().Equals(netContextMark)) as NetContextSocketConnector;
            }
            if (netContext != null)
            {
                return netContext;
            }

            return null;
        }

        /// <summary>
        /// A context with no SocketInfo counts as already disconnected, as does one whose
        /// SocketInfo reports Closed.
        /// </summary>
        private bool HasDisconnectCompleted(string netContextMark)
        {
            NetContext netContext = NetContextManager.GetNetContext(netContextMark);
            if (netContext.SocketInfo == null ||
                netContext.SocketInfo.SocketInfoStatus == SocketInfoStatus.Closed)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The manager is linked to NetContextManager before any worker starts. Receiver, sender
        /// and release all share the same SocketInfoManager and use the service's sleep time and
        /// stepping count. The message registers passed here are the ones stored by
        /// SetMessageRegister, so that call must come first.
        /// </summary>
        public override bool OnStart()
        {
            LogUtilServer.All.Info(">>> SocketClient Starting");

            this.SocketInfoManager.NetContextManagerRef = this.NetContextManager;

            // start receiver
            socketRecevier.Set(this.SocketInfoManager);
            socketRecevier.Set(this.messageRegisterRecevier);
            socketRecevier.SetHeartBeatIntervalTime(this.HeartBeatIntervalTime);
            socketRecevier.SetSleepTime(this.SleepTime);
            socketRecevier.SetSteppingCount(this.SteppingCount);
            socketRecevier.Start();

            // start sender
            socketSender.Set(this.SocketInfoManager);
            socketSender.Set(this.messageRegisterSender);
            socketSender.SetSleepTime(this.SleepTime);
            socketSender.SetSteppingCount(this.SteppingCount);
            socketSender.Start();

            // start release
            socketRelease.Set(this.SocketInfoManager);
            socketRelease.SetSleepTime(this.SleepTime);
            socketRelease.SetSteppingCount(this.SteppingCount);
            socketRelease.Start();

            // async iocp
            m_asyncIOCPController = new IOCP.Server.AsyncIOCPController(SocketInfoType.Client);
            m_asyncIOCPController.InitClient(this, 1);

            LogUtilServer.All.Info(">>> SocketClient Started");
            return true;
        }

        /// <summary>
        /// Receiver and sender stop before sockets are closed, so no read or write runs on a
        /// closing socket. Release stops last so it can still handle the sockets CloseAll just
        /// closed.
        /// </summary>
        public override void OnStop()
        {// Order Close --> Stop

            LogUtilServer.All.Info(">>> SocketClient Closing");

            // Receive/Send try to stop
            socketRecevier.Stop();
            socketSender.Stop();

            // SocketInfoManager close all client
            SocketInfoManager.CloseAll();
            SocketInfoManager.OnStop();
            LogUtilServer.All.Info(">>> SocketServer all client Stoped");

            // Force Stop Release
            socketRelease.Stop();

            LogUtilServer.All.Info(">>> SocketClient Close");
        }

        /// <summary>
        /// Each tick has three steps. First, waiting connectors still in New status are connected
        /// once their retry interval has passed. For example, with a limit of 10 seconds, a last
        /// try 12 seconds ago connects now and one 8 seconds ago waits. Second, entries marked
        /// WaitRemove are dropped. Third, bound contexts whose socket is missing, closed or failed
        /// and that auto-reconnect are queued again. Connect blocks, so a tick can take several
        /// seconds.
        /// </summary>
        public override void OnRun()
        {
            // The list is shared with the threads that add, bind and disconnect connectors (a
            // load test adds several at once), so a copy is walked.
            NetContext[] waitAuthingNetContexts;
            lock (WaitAuthingNetContextList)
            {
                waitAuthingNetContexts = WaitAuthingNetContextList.ToArray();
            }
            foreach (var item in waitAuthingNetContexts)
            {
                NetContextSocketConnector netContext = (NetContextSocketConnector)item;

                if (netContext.NetContextStatus == NetContextStatus.New)
                {
                    if (TimeUtil.TimeSpanInSecond(netContext.LastConnectTime, TimeUtil.NowDateTime()) > netContext.ReconnectIntervalLimit)
                    {
                        Connect(netContext);
                    }
                }
            }

            // Done after the connect loop, so connectors that fail there without auto-reconnect
            // are dropped in the same tick.
            lock (WaitAuthingNetContextList)
            {
                WaitAuthingNetContextList.RemoveAll(p => p.NetContextStatus == NetContextStatus.WaitRemove);
            }

            foreach (var item in NetContextManager.NetContextMap)
            {
                NetContextSocketConnector netContext = item.Value as NetContextSocketConnector;

                if (netContext.SocketInfo == null ||
                    netContext.SocketInfo.SocketInfoStatus == SocketInfoStatus.Closed ||
                    netContext.SocketInfo.SocketInfoStatus == SocketInfoStatus.Failed)
                {
                    if (netContext.NeedAutoReconnect)
                    {
                        // Goes through AddConnect, so a fresh connector is built from the old
                        // one's domain, port and auth message, and a mark already waiting is not
                        // added twice.
                        AddConnect(netContext.GetNetContextMark(), netContext.Domain, netContext.ServerPort, netContext.NeedAutoReconnect, netContext.FirstAuthMessage);
                    }
                }
            }
        }

        public override XServiceType GetServiceType()
        {
            return XServiceType.SocketConnector;
        }

        public void SetHeartBeatIntervalTime(double heartBeatIntervalTime)
        {
            m_heartBeatIntervalTime = heartBeatIntervalTime;
        }

        /// <summary>
        /// Unlike the heartbeat setter, this is also pushed straight to the SocketInfoManager; both
        /// values are copied into each SocketInfo only when it is created.
        /// </summary>
        public void SetOccupiedIntervalTime(int occupiedIntervalTime)
        {
            m_occupiedIntervalTime = occupiedIntervalTime;
            SocketInfoManager.SetOccupiedIntervalTime(this.OccupiedIntervalTime);
        }

        public override string ToString()
        {
            return CommonUtil.GetObjectPropertyValueToString(this);
        }

        public override void OnNewWorkThread(int threadId)
        {
        }

        /// <summary>
        /// Puts the socket in blocking mode with fixed send and receive timeouts and the service's
        /// current buffer sizes. It then builds a SocketInfo that shares this service's manager,
        /// channel, message registers and heartbeat and occupied intervals.
        /// </summary>
        public SocketInfo OnConnectSocket(Socket clientSocket, NetContextSocketConnector netContext, string ip, int port)
        {
            clientSocket.ReceiveTimeout = SocketParam.SOCKET_TIME_OUT;       //接收超时时间
            clientSocket.ReceiveBufferSize = this.ReceiveBufferSize;
            clientSocket.SendTimeout = SocketParam.SOCKET_TIME_OUT;          //发送超时时间
            clientSocket.SendBufferSize = this.SendBufferSize;
            clientSocket.Blocking = true;

            SocketInfo socketInfo = new SocketInfo();

            socketInfo.SocketInfoManagerRef = this.SocketInfoManager;
            socketInfo.SocketConnectorServiceRef = this;

            socketInfo.socket = clientSocket;

            socketInfo.NetChannel = m_netChannel;
            socketInfo.MessageRegisterSender = this.messageRegisterSender;
            socketInfo.MessageRegisterRecevier = this.messageRegisterRecevier;

            socketInfo.SetHeartBeatIntervalTime(this.HeartBeatIntervalTime);
            socketInfo.SetOccupiedIntervalTime(this.OccupiedIntervalTime);

            return socketInfo;
        }

        /// <summary>
        /// Called when authentication finishes. The connector leaves the waiting list once the
        /// bind is done, whether it succeeded or not: until then OnRun, which sees the old context
        /// still on its failed socket, must find the mark waiting and not connect it again. On
        /// success the context returned by Bind, which may differ from netContextNew on a
        /// reconnect, is the one marked as authenticated.
        /// </summary>
        public bool RebindThenConnectCompleted(NetContextSocketConnector netContextNew, bool isReconnect)
        {
            NetContext netContextBind = null;

            bool bound = NetContextManager.Bind(netContextNew, netContextNew.SocketInfo, false, isReconnect, out netContextBind);
            lock (WaitAuthingNetContextList)
            {
                WaitAuthingNetContextList.Remove(netContextNew);
            }
            if (bound)
            {
                LogUtilServer.All.Info("RebindThenConnectCompleted. netContextNew = [" + netContextNew.Flag + "] ,netContextBind = [" + netContextBind.Flag + "] + isReconnect = " + isReconnect);

                netContextBind.SetInAuthingCompleted();
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}

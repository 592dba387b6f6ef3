/*
 * Holds one connection's state: the socket, receive buffers, send and receive queues, the bound
 * NetContext, heartbeat times and the bookkeeping SocketInfoManager uses to give the connection to
 * one worker thread at a time. The manager's select calls Selected and then Occupied under its
 * list lock, and the worker later calls UnOccupied, which stamps a per-selector release time that
 * select and NewSelect compare against a cool-down interval. Status starts New, BindNetContext
 * moves it to Working, WantToClose sets WaitClose or SetFailed sets Failed, and close shuts the
 * socket down and sets Closed. Incoming bytes pass through the static OnReceiveBuffToNetMessages,
 * which builds messages and updates heartbeat state; outgoing messages enter SendMessageQ through
 * SendMessageQEnqueue, including those drained from the NetContext's wait list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

using NetMessageCommon;
using ClientServerCommon;

using IOCP.Server;


namespace ServerCommon
{
    public class SocketInfo
    {
        private SocketInfoManager m_socketInfoManagerRef;

        private SocketConnectorService m_socketConnectorServiceRef;

        public SocketInfoManager SocketInfoManagerRef
        {
            get
            {
                return m_socketInfoManagerRef;
            }
            set
            {
                m_socketInfoManagerRef = value;
            }
        }

        /// <summary>
        /// 只在非发现者那端不为空
        /// </summary>
        public SocketConnectorService SocketConnectorServiceRef
        {
            get
            {
                return m_socketConnectorServiceRef;
            }
            set
            {
                m_socketConnectorServiceRef = value;
            }
        }

        public Socket socket;

        #region ASYNC_USE_TOKEN_IOCP_MODULE

        /// <summary>
        /// Set only through SetAsyncUserToken; in AsyncEvent mode the Receiver selector refuses a
        /// client connection while this is null.
        /// </summary>
        private AsyncUserToken m_asyncUserTokenRef = null;

        public AsyncUserToken AsyncUserTokenRef
        {
            get
            {
                return m_asyncUserTokenRef;
            }
        }

        #endregion 

        /// <summary>
        /// Moves New -&gt; Working in BindNetContext, to WaitClose in WantToClose, to Failed in
        /// SetFailed and to Closed in close; the selectors in SocketInfoManager read it to decide
        /// which selector type may pick this connection.
        /// </summary>
        private SocketInfoStatus m_socketInfoStatus = SocketInfoStatus.New;

        public SocketInfoStatus SocketInfoStatus
        {
            get
            {
                return m_socketInfoStatus;
            }
        }

        /// <summary>
        /// True between Occupied and UnOccupied; select skips the connection while it is set, and
        /// NewSelect reads the int mirror IsOccupiedFastOnlyRead instead.
        /// </summary>
        private bool occupied = false;

        private DateTime m_startOccupiedTime;

        public bool IsOccupied
        {
            get
            {
                return occupied;
            }
        }

        /// <summary>
        /// 新增，为了PrintOccupiedStatus可用
        /// </summary>
        public int IsOccupiedFastOnlyRead = 0;

        private SocketInfoSelectorType m_lastOccupiedSocketInfoSelectorType = SocketInfoSelectorType.LogicProcesser;

        public SocketInfoSelectorType LastOccupiedSocketInfoSelectorType
        {
            get
            {
                return m_lastOccupiedSocketInfoSelectorType;
            }
        }

        /// <summary>
        /// Stays -1 until the first Occupied call.
        /// </summary>
        private int m_lastOccupiedThreadId = -1;

        public int LastOccupiedThreadId
        {
            get
            {
                return m_lastOccupiedThreadId;
            }
        }

        /// <summary>
        /// 这里取名应该更新下，现实含义就是选中之后，被某个角色占有， 不能被其他线程选到，直到解除占有
        /// </summary>
        public void Occupied(SocketInfoSelectorType t, int threadId)
        {
            // The selector type and thread recorded here let select spot a thread picking a
            // connection it already holds, and tell UnOccupied which release slot to stamp.
            m_startOccupiedTime = TimeUtil.NowDateTimeFastOnlyRead;

            m_lastOccupiedSocketInfoSelectorType = t;

            m_lastOccupiedThreadId = threadId;

            occupied = true;

            // Kept equal to occupied as 1 or 0 on every change, because NewSelect tests this int
            // rather than IsOccupied.
            IsOccupiedFastOnlyRead = (occupied ? 1 : 0);
        }

        /// <summary>
        /// One slot per SocketInfoSelectorType, indexed by the enum value cast to int, holding the
        /// TimeUtil.NowMilliSecondsFast value of the last release by that type; the constructor
        /// sizes it from the enum, so enum values must run 0..n-1.
        /// </summary>
        private long[] m_lastUnoccupiedTimeTicks;

        /// <summary>
        /// 被选中之后不能马上又被选中
        /// </summary>
        public void UnOccupied()
        {
            occupied = false;

            // Only the slot of the type that held the connection is stamped, so the cool-down
            // blocks only that type: if OccupiedIntervalTime is 5 and the Sender releases at 1000
            // ms, select skips it for Sender until 1005 ms, but a Receiver can take it at once.
            m_lastUnoccupiedTimeTicks[(int)m_lastOccupiedSocketInfoSelectorType] = TimeUtil.NowMilliSecondsFast;

            IsOccupiedFastOnlyRead = (occupied ? 1 : 0);
        }

        private string m_flag;

        public string flag
        {
            get
            {
                // The endpoint text is cached only once the socket is connected; before that a
                // placeholder is built on each call and not stored, so a later call after
                // connecting still gets the real addresses. After close nulls the socket, a cached
                // value is still returned.
                if (m_flag == null)
                {
                    if (socket != null && socket.Connected)
                    {
                        m_flag = string.Format("[ socket L:{0}({1}) <-> R:{2}({3}) ] ", socket.LocalEndPoint.ToString(), "C", socket.RemoteEndPoint.ToString(), "S");
                        return m_flag;
                    }
                    else
                    {
                        return string.Format("[ socket L:{0}({1}) <-> R:{2}({3}) ] ", "?", "C", "?", "S");
                    }
                }
                else
                {
                    return m_flag;
                }
            }
        }

        /// <summary>
        /// 当前发送线程改socketInfo 被选中总计次数
        /// </summary>
        public int[] m_selectorCount = new int[Enum.GetNames(typeof(SocketInfoSelectorType)).Length];

        /// <summary>
        /// 用于压力测试统计。现在还不精确
        /// 2015-10-30
        /// </summary>
        public long receiveTotalLength = 0;

        /// <summary>
        /// 用于压力测试统计。现在还不精确
        /// 2015-10-30
        /// </summary>
        public long sendTotalLength = 0;

        /// <summary>
        /// Assigned on each receive in OnReceiveBuffToNetMessages to the buffer the caller passed
        /// in.
        /// </summary>
        public byte[] m_receiveBuffForSocket;

        /// <summary>
        /// Passed by ref to NetTools.writeTempReceiveBuff, so that call can replace it between
        /// receives; close sets it to null.
        /// </summary>
        public MemoryStream tempReceiveStream;

        public int wantToRecevieBodyLength = 0;

        public SocketInfoType socketInfoType;

        #region 心跳相关

        /// <summary>
        /// Cleared when a NET_HEART_BEAT_FEEDBACK message arrives in OnReceiveBuffToNetMessages.
        /// </summary>
        public bool waitLastHeartBeatReturn = false;

        public DateTime connectTime;

        /// <summary>
        /// Set to now in the constructor and on each received NET_HEART_BEAT. For a client
        /// connection with an empty send queue, the manager's Sender selector waits until
        /// HeartBeatIntervalTime has passed since this time.
        /// </summary>
        public DateTime lastHeartBeatTime;

        #endregion

        /// <summary>
        /// Time each selector type last selected this connection, written in Selected and read by
        /// SelectorCheckByLastCheckTime.
        /// </summary>
        public DateTime[] m_lastSelectorCheckTime = new DateTime[Enum.GetNames(typeof(SocketInfoSelectorType)).Length];

        /// <summary>
        /// 隔离的socket不应该关闭吧 所以先赋值却有为true
        /// </summary>
        public bool needCheckLastTime = true;

        /// <summary>
        /// Selected adds one to every slot and zeroes the chosen type's slot, so a slot counts
        /// selections made since that type was last chosen; SelectorCheckByTypeCounter favours the
        /// largest slot.
        /// </summary>
        private int[] m_socketSelectorTypeCounter = new int[Enum.GetNames(typeof(SocketInfoSelectorType)).Length];

        /// <summary>
        /// Cap of twice the number of selector types, for example 8 if the enum has four values.
        /// </summary>
        public readonly int SOCKET_SELECTOR_TYPE_COUNTER_MAX_VALUE = Enum.GetNames(typeof(SocketInfoSelectorType)).Length*2;

        /// <summary>
        /// This count and m_accumulativeIntervalTime feed the average-interval debug log in
        /// Selected and are both reset after more than 300000 selections.
        /// </summary>
        private int m_selectedCount = 0;

        private double m_accumulativeIntervalTime = 0;

        /// <summary>
        /// Set by WantToClose; isOverCloseDelayTime measures from it.
        /// </summary>
        public DateTime wantToCloseTime;

        public string wantToCloseReason;

        public SocketInfo()
        {
            // Every selector type starts with now as its last check time and a zero counter.
            for (int i = 0; i < m_lastSelectorCheckTime.Length; i++)
            {
                m_lastSelectorCheckTime[i] = TimeUtil.NowDateTimeFast;
                m_socketSelectorTypeCounter[i] = 0;
            }

            // Starting at now means a new client connection with nothing to send is not picked by
            // the Sender selector until a full heartbeat interval has passed.
            lastHeartBeatTime = TimeUtil.NowDateTimeFast;

            // Adds a statistics entry for every enum value, because the NetMessageStatistics
            // methods index the dictionary directly and would throw on a missing key.
            foreach (SocketInfoSelectorType socketInfoSelectorType in Enum.GetValues(typeof(SocketInfoSelectorType)))
            {
                m_netMessageStatistics.Add(socketInfoSelectorType, new NetMessageStatistics());
            }

            // Before any UnOccupied call, select and NewSelect compare the clock against this
            // starting value from TimeUtil.MinValue.
            m_lastUnoccupiedTimeTicks = new long[Enum.GetValues(typeof(SocketInfoSelectorType)).Length];
            for (int i = 0; i < Enum.GetValues(typeof(SocketInfoSelectorType)).Length; i++)
            {
                m_lastUnoccupiedTimeTicks[i] = TimeUtil.MinValue.Ticks;
            }
        }

        /// <summary>
        /// Assigned once per instance; WantToClose logs it next to flag to tell connections apart.
        /// </summary>
        private Guid m_guid = System.Guid.NewGuid();
        public Guid Guid
        {
            get
            {
                return m_guid;
            }
        }

        /// <summary>
        /// Filled in BindNetContext and refreshed by ResetBindNetContextMarkCache; UnBindNetContext
        /// does not clear it, so the last bound mark stays readable after unbinding.
        /// </summary>
        private string m_bindNetContextMarkCache = null;

        public string BindNetContextMarkCache 
        {
            get
            {
                return m_bindNetContextMarkCache;
            }
        }

        /// <summary>
        /// Written only in the server branch of UnBindNetContext, and only when a context was
        /// bound.
        /// </summary>
        private bool m_UnBindByReconnect = false;

        public bool UnBindByReconnect
        {
            get
            {
                return m_UnBindByReconnect;
            }
        }

        /// <summary>
        /// 从这到的数据还没进行message的重建
        /// </summary>
        private LockQueue<NetMessage> m_receiveMessageQ = new LockQueue<NetMessage>();

        public LockQueue<NetMessage> ReceiveMessageQ
        {
            get
            {
                return m_receiveMessageQ;
            }
        }

        /// <summary>
        /// Filled through SendMessageQEnqueue; the Sender selector checks its Count to decide
        /// whether the connection has work.
        /// </summary>
        private LockQueue<NetMessage> m_sendMessageQ = new LockQueue<NetMessage>();

        public LockQueue<NetMessage> SendMessageQ
        {
            get
            {
                return m_sendMessageQ;
            }
        }

        private NetMessageCommon.NetChannel m_netChannel;

        public NetMessageCommon.NetChannel NetChannel
        {
            get
            {
                return m_netChannel;
            }
            set
            {
                m_netChannel = value;
            }
        }

        /// <summary>
        /// Set only by BindNetContext and cleared by UnBindNetContext and close.
        /// </summary>
        private NetContext m_netContext;

        public NetContext NetContext
        {
            get
            {
                return m_netContext;
            }
        }

        private MessageRegister m_messageRegisterRecevier;

        public MessageRegister MessageRegisterRecevier
        {
            get
            {
                return m_messageRegisterRecevier;
            }
            set
            {
                m_messageRegisterRecevier = value;
            }
        }

        private MessageRegister m_messageRegisterSender;

        public MessageRegister MessageRegisterSender
        {
            get
            {
                return m_messageRegisterSender;
            }
            set
            {
                m_messageRegisterSender = value;
            }
        }
    
        /// <summary>
        /// Defaults to SocketConstant.HeartBeatIntervalTime until SetHeartBeatIntervalTime is
        /// called; it is measured in seconds, because CanSelected compares it with
        /// TimeUtil.TimeSpanInSecond.
        /// </summary>
        private double m_heartBeatIntervalTime = SocketConstant.HeartBeatIntervalTime;

        public double HeartBeatIntervalTime
        {
            get
            {
                return m_heartBeatIntervalTime;
            }
        }

        public System.Threading.ManualResetEvent SocketConnectTimeoutObject = new System.Threading.ManualResetEvent(false);

        public bool SocketConnectSuccess = false;

        public string DetailFlag
        {
            get
            {
                // Appends the channel and the bound context's mark to flag, or "Unknown" when no
                // context is bound or its mark is null.
                string tempFlag = flag;
                tempFlag += "[C:";
                tempFlag += NetChannel;
                tempFlag += " M:";
                if (this.NetContext != null && this.NetContext.GetNetContextMark() != null)
                {
                    tempFlag += this.NetContext.GetNetContextMark();
                }
                else 
                {
                    tempFlag += "Unknown";
                }
                tempFlag += "]";
                return tempFlag;
            }
        }

        /// <summary>
        /// Returns the live array rather than a copy, so select and NewSelect read the same slots
        /// that UnOccupied writes.
        /// </summary>
        public long[] LastUnoccupiedTimeTicks
        {
            get
            {
                return m_lastUnoccupiedTimeTicks;
            }
        }

        /// <summary>
        /// Stays 0 until SetOccupiedIntervalTime is called; with 0, the check in select (now -
        /// release &lt; 0) never skips, so there is no cool-down.
        /// </summary>
        private int m_occupiedIntervalTime;

        public int OccupiedIntervalTime
        {
            get 
            {
                return m_occupiedIntervalTime;
            }
        }

        public void SetFailed()
        {
            // A Failed connection is skipped by the Sender selector, picked by the Release
            // selector, and makes later WantToClose calls do nothing.
            m_socketInfoStatus = ServerCommon.SocketInfoStatus.Failed;
        }

        public void WantToClose(string _wantToCloseReason)
        {
            // Only the first request from a live state records the time and reason; later ones
            // just log, so wantToCloseTime is never pushed back.
            if (this.SocketInfoStatus == ServerCommon.SocketInfoStatus.WaitClose || this.SocketInfoStatus == ServerCommon.SocketInfoStatus.Closed || this.SocketInfoStatus == ServerCommon.SocketInfoStatus.Failed)
            {
                LogUtilServer.All.Info(flag + " " + Guid + " WantToClose reason = " + _wantToCloseReason + ". but socket already want to close or closed before.");
                return;
            }
            else
            {
                m_socketInfoStatus = ServerCommon.SocketInfoStatus.WaitClose;
                wantToCloseTime = TimeUtil.NowDateTimeFast;
                wantToCloseReason = _wantToCloseReason;
                LogUtilServer.All.Info(flag + " " + Guid + " WantToClose reason = " + _wantToCloseReason);
            }
        }

        public bool isOverCloseDelayTime()
        {
            // True once more than 10 seconds have passed since WantToClose, for example 10.5 s
            // later. If WantToClose was never called, wantToCloseTime still holds
            // DateTime.MinValue, so the result is true.
            if ((TimeUtil.NowDateTimeFast - wantToCloseTime).TotalSeconds > 10)
            {
                return true;
            }
            return false;
        }

        public void close()
        {
            try
            {
                try
                {
                    // Shutdown is attempted only on a connected socket, but Close runs either way;
                    // any exception is logged and not rethrown.
                    if (socket.Connected)
                    {
                        socket.Shutdown(SocketShutdown.Both);
                    }
                    else
                    {
                        LogUtilServer.All.Info(flag + "socket has been shutdown. can't shutdown again.");
                    }
                    socket.Close();
                }
                catch (Exception ex)
                {
                    LogUtilServer.All.Error("Throw on close socket : " + ex.Message, ex);
                }
            }
            finally
            {
                // These run even if shutdown threw, so the instance always ends in Closed with no
                // socket or context. Unlike UnBindNetContext, this does not call
                // SetSocketInfo(null) on the context.
                socket = null;
                m_socketInfoStatus = ServerCommon.SocketInfoStatus.Closed;
                m_netContext = null;
            }
            tempReceiveStream = null;

            LogUtilServer.All.Info(flag + "<==== shutdown socket. real. ");
        }

        public void BindNetContext(NetContext netContext, bool isServer, string reason)
        {
            // Links both directions and caches the mark, so netContext must not be null. Only the
            // New status is promoted to Working; a WaitClose or Failed connection keeps its
            // status.
            m_netContext = netContext;
            m_netContext.SetSocketInfo(this);
            m_netContext.SetIsServer(isServer);
            m_bindNetContextMarkCache = m_netContext.GetNetContextMark();

            if (isServer)
            {
                socketInfoType = SocketInfoType.Server;
            }
            else
            {
                socketInfoType = SocketInfoType.Client;
            }
            if (this.SocketInfoStatus == ServerCommon.SocketInfoStatus.New)
            {
                m_socketInfoStatus = ServerCommon.SocketInfoStatus.Working;
            }

            LogUtilServer.All.Info(" BindNetContext flag = " + flag + " netContext = " + m_netContext.ToString() + " reason = " + reason);
        }

        public void UnBindNetContext(bool unBindByReconnect)
        {
            // For a client, the link is cleared if present, the log line is written every time and
            // unBindByReconnect is ignored; for a server, nothing happens unless a context is
            // bound.
            if (socketInfoType == SocketInfoType.Client)
            {
                if (this.NetContext != null)
                {
                    m_netContext.SetSocketInfo(null);
                    m_netContext = null;
                }
                LogUtilServer.All.Info(flag + " UnBindNetContext netContext = null. socketType == SocketType.Client");
            }
            else 
            { 
                if (m_netContext != null)
                {
                    LogUtilServer.All.Info(flag + " UnBindNetContext netContext = " + m_netContext.ToString());
                    m_netContext.SetSocketInfo(null);
                    m_netContext = null;
                    m_UnBindByReconnect = unBindByReconnect;
                }
            }
        }

        public void ResetBindNetContextMarkCache()
        {
            // When no context is bound, the previous cached mark is kept.
            if (this.NetContext != null)
            {
                m_bindNetContextMarkCache = this.NetContext.GetNetContextMark();
            }
        }

        /// <summary>
        /// 获取远端的IP地址
        /// </summary>
        /// <returns>IP地址</returns>
        public System.Net.IPAddress GetRemoteIPAddress()
        {
            // Needs a live socket with an IP endpoint; after close sets socket to null, this and
            // GetRemotePort throw NullReferenceException.
            return ((System.Net.IPEndPoint)socket.RemoteEndPoint).Address;
        }

        public int GetRemotePort()
        {
            return ((System.Net.IPEndPoint)socket.RemoteEndPoint).Port;
        }

        /// <summary>
        /// 解决某个socketInfo对应了两个线程， 
        /// 一个线程是接收网络消息的。 另一个线程运行AIServer的情况。
        /// 此时用arisenSelectorIntervalTime过滤一下。
        /// 如果同socketInfo频繁被两个线程访问， 会用CPU浪费严重。
        /// 但是如果时间限制设置太多 也会导致发送包不及时等等问题。
        /// 最好减少一个socketInfo同时使用两个线程。
        /// </summary>
        public bool SelectorCheckByLastCheckTime(SocketInfoSelectorType socketSelectorType)
        {
            // Always true when needCheckLastTime is off; otherwise true only if more than 0.001 s
            // has passed since this type was last selected, so a check 0.5 ms after Selected
            // returns false.
            if (!needCheckLastTime)
            {
                return true;
            }

            if (TimeUtil.TimeSpanInSecond(m_lastSelectorCheckTime[(int)socketSelectorType], TimeUtil.NowDateTimeFast) > 0.001f)
            {
                return true;
            }
            return false;
        }

        public int[] SocketSelectorTypeCounter
        {
            get
            {
                return m_socketSelectorTypeCounter;
            }
        }

        public bool SelectorCheckByTypeCounter(SocketInfoSelectorType socketSelectorType)
        {
            int theCounterMaxValue = -1;
            int theCounterMaxValueIndex = 0;

            #region 简单粗暴的调试代码
            // Finds the slot with the largest counter; because the comparison is strict, ties go
            // to the lowest index.
            for (int i = 0; i < m_socketSelectorTypeCounter.Length; i++)
            {
                if (m_socketSelectorTypeCounter[i] > theCounterMaxValue)
                {
                    theCounterMaxValue = m_socketSelectorTypeCounter[i];

                    theCounterMaxValueIndex = i;
                }
            }

            // Counters [3,1,0,0] asked for type 0 return true. Asked for type 1, the slot becomes
            // 2 and the call returns false; the leading slot is then clamped to the cap if it went
            // past it.
            if (theCounterMaxValueIndex == (int)socketSelectorType)
            {
                return true;
            }

            m_socketSelectorTypeCounter[(int)socketSelectorType] ++;

            if (m_socketSelectorTypeCounter[theCounterMaxValueIndex] > SOCKET_SELECTOR_TYPE_COUNTER_MAX_VALUE)
            {
                m_socketSelectorTypeCounter[theCounterMaxValueIndex] = SOCKET_SELECTOR_TYPE_COUNTER_MAX_VALUE;
            }

            #endregion

            return false;
        }

        public void Selected(SocketInfoSelectorType socketSelectorType)
        {
            // From [0,0], Selected(type 0) gives [0,1] and then Selected(type 1) gives [1,0], so
            // each slot counts selections since that type was last chosen.
            for (int i = 0; i < m_socketSelectorTypeCounter.Length; i++)
            {
                m_socketSelectorTypeCounter[i]++;
            }
            m_socketSelectorTypeCounter[(int)socketSelectorType] = 0;

            DateTime thePrevTime = m_lastSelectorCheckTime[(int)socketSelectorType];
            DateTime nowTime = TimeUtil.NowDateTimeFast;
            // Gap in seconds since this type was last selected; it is added to the running total
            // that is logged in milliseconds as an average.
            double theInterval = TimeUtil.TimeSpanInSecond(thePrevTime, nowTime);
            m_lastSelectorCheckTime[(int)socketSelectorType] = nowTime;

            m_selectedCount++;
            m_accumulativeIntervalTime += theInterval;
            if (m_selectedCount > 300000)
            {
                LogUtilServer.All.Debug("SocketInfo Selected. " + flag + " socketSelectorType = " + socketSelectorType + " avgIntervalTime = " + (m_accumulativeIntervalTime * 1000) / m_selectedCount);
                m_selectedCount = 0;
                m_accumulativeIntervalTime = 0;
            }
        }

        public void SetSelectorCounterValue(SocketInfoSelectorType socketSelectorType, int counterValue)
        {
            m_socketSelectorTypeCounter[(int)socketSelectorType] = counterValue;
        }


        /// <summary>
        /// 检查是否有WaitSendMessage
        /// </summary>
        public void CheckNetContextWaitSendMessage()
        {
            // Returns without doing anything when no context is bound; only client connections log
            // the reason.
            if (socketInfoType == SocketInfoType.Client && this.NetContext == null)
            {
                LogUtilServer.All.Info("socketType == SocketType.Client && NetContext == null.  CheckNetContextWaitSendMessage no useful. ");
                return;
            }

            if (this.NetContext == null)
            {
                return;
            }

            // Moves the context's pending messages into SendMessageQ in list order and then
            // empties the context's list, so each message is queued once.
            if (this.NetContext.WaitSendMessage.Count > 0)
            {
                // 本身Clone了一个原messageList， 所以这里不需要加锁
                this.NetContext.OnBeforeCheckNetContextWaitSendMessage();
                foreach (NetMessage msg in this.NetContext.WaitSendMessage)
                {
                    SendMessageQEnqueue(msg);
                    LogUtilServer.All.DeepDebug(flag + " add NetContext.WaitSendMessage to socketInfo.SendMessageQ. msg.MessageId = " + msg.MessageId + " " + msg.Guid);
                }
                this.NetContext.WaitSendMessage.Clear();
            }
        }


        /// <summary>
        /// 发包通过管理socket开
        /// 2015-10-30 旧的通过netcontext进行管理， 一个netcontext只能在一个socket上收发消息， 可以避免发到旧的包到新的socket上。 但服务器之间需要给自己给自己起名字。 命名冲突存在问题。 还是要把命名规则交给应用层去完成。
        /// 以属于正确的思路
        /// </summary>
        /// <param name="msg"></param>
        public void SendMessageQEnqueue(NetMessage msg)
        {
            // The send time is stamped only while it is still DateTime.MinValue, so a message
            // queued again keeps its first stamp.
            if (msg.LoadTestLogicSendTime == DateTime.MinValue)
            {
                msg.SetLoadTestLogicSendTime(TimeUtil.NowDateTimeFast);
            }
            SendMessageQ.Enqueue(msg);
        }

        public void SetHeartBeatIntervalTime(double heartBeatIntervalTime)
        {
            m_heartBeatIntervalTime = heartBeatIntervalTime;
        }

        public void SetOccupiedIntervalTime(int occupiedIntervalTime)
        {
            m_occupiedIntervalTime = occupiedIntervalTime;
        }

        public void SetAsyncUserToken(AsyncUserToken asyncUserToken)
        {
            m_asyncUserTokenRef = asyncUserToken;
        }

        private static int m_receiveMessageCount = 0;
        private static long m_receiveMessageSize = 0;
        public static List<NetMessage> OnReceiveBuffToNetMessages(SocketInfo socketInfo, byte[] receiveBuffForSocket, int receiveNumber, MessageRegister messageRegister)
        {
            // Keeps a reference to the caller's buffer and adds the byte count to the running
            // total before the bytes are parsed.
            socketInfo.m_receiveBuffForSocket = receiveBuffForSocket;
            socketInfo.receiveTotalLength += receiveNumber;
            LogUtilServer.All.Debug(socketInfo.flag + " receive ... size " + receiveNumber);
            // writeTempReceiveBuff receives tempReceiveStream by ref and returns only the messages
            // it finished; the returned list is what this method hands back.
            List<NetMessage> finishedNetMessageList = NetTools.writeTempReceiveBuff(socketInfo.m_receiveBuffForSocket, receiveNumber, ref socketInfo.tempReceiveStream,
                socketInfo.flag, messageRegister.ProbuffRegister);
            string logStr;

            // One receive time is taken for the whole batch, so every message parsed from this
            // read gets the same stamp.
            DateTime socketRecvTime = TimeUtil.NowDateTimeFast;
            foreach (NetMessage netMessage in finishedNetMessageList)
            {
                netMessage.SetLoadTestSocketRecvTime(socketRecvTime);
                // The log line is built only at Debug or DeepDebug, so other levels skip building
                // the message text.
                if (LogUtilServer.LogLevelSetting == LogLevel.DeepDebug || LogUtilServer.LogLevelSetting == LogLevel.Debug)
                {
                    logStr = "RECV MSG. " + socketInfo.DetailFlag + " " + netMessage.ToString();
                    LogUtilServer.All.Debug(logStr);
                }
                // A received heartbeat resets lastHeartBeatTime, which pushes back the time when
                // the Sender selector picks an idle client connection.
                if (netMessage.MessageId == MessageType.NET_HEART_BEAT)
                {
                    socketInfo.lastHeartBeatTime = TimeUtil.NowDateTimeFast;
                }
                if (netMessage.MessageId == MessageType.NET_HEART_BEAT_FEEDBACK)
                {
                    // Writes the batch receive time into the feedback object as its return
                    // timestamp and clears waitLastHeartBeatReturn.
                    NetHeartBeatFeedback netHeartBeatFeedback = netMessage.ProbuffObject as NetHeartBeatFeedback;
                    netHeartBeatFeedback.returnTimeStamp = TimeUtil.DateTimeToString(socketRecvTime);
                    socketInfo.waitLastHeartBeatReturn = false;
                }
            }
            return finishedNetMessageList;
        }

        public static void OnAcceptSocket(SocketInfo socketInfo, SocketListenService socketListenService, Socket clientSocket)
        {
            socketListenService.OnAcceptSocket(clientSocket);
        }

        //对于具体某个SocketInfo来说 RECEIVER 和 SENDER 及 LogicProcesser各维护一份独立的统计数据
        public Dictionary<SocketInfoSelectorType, NetMessageStatistics> m_netMessageStatistics = new Dictionary<SocketInfoSelectorType, NetMessageStatistics>();
        
        public void NetMessageStatisticsRecord(SocketInfoSelectorType socketInfoSelectorType, NetMessageCommon.MessageType messageType)
        {
            // Each selector type has its own statistics object; the constructor guarantees that
            // the key exists.
            m_netMessageStatistics[socketInfoSelectorType].Record(messageType);
        }

        public int NetMessageStatisticsCountInSecond(SocketInfoSelectorType socketInfoSelectorType, NetMessageCommon.MessageType messageType)
        {
            return m_netMessageStatistics[socketInfoSelectorType].CountInSecond(messageType);
        }

        public bool NetMessageStatisticsHasOverReceiveFrequencyLimit(int limit, out NetMessageCommon.MessageType messageType)
        {
            // Only the Receiver statistics are checked against the limit; the offending message
            // type comes back through messageType.
            return m_netMessageStatistics[SocketInfoSelectorType.Receiver].HasOverReceiveFrequencyLimit(limit, out messageType);
        }

        public bool hasForceSendRemain = false;
    }
}

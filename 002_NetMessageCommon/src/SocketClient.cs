/*
 * The client's end of one connection, keyed by its mark ("0" for the game's own client, the unit
 * id for each load-test unit). It sits on the process-wide SocketConnectorService: Connect sends
 * the login message as the socket's first (auth) message, PostMessage routes a message to a
 * channel through PlayerClientNetContextRouter, and Update (called each frame by
 * SocketClientComponent) drains the received messages and dispatches each under its MessageType
 * number to this client's EventSystem. Heartbeats are sent by the service's sender; their
 * feedback arrives here like any other message. Reconnecting is the data modules' job: a drop
 * that the client did not ask for raises EventId.OnDisconnected, and AccountDataModule then logs
 * in again with its token while AutoReconnect is on.
 */
using System.Collections.Generic;
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;

public class SocketClient
{
    private string m_clientNetContextMark;
    private SocketClientComponent m_socketClientComponent;
    private PlayerClientNetContextRouter m_playerClientNetContextRouter;
    private EventSystem m_specificEventSystem = null;

    private string m_domain;
    private int m_port;
    private int m_serverId;

    private bool m_autoReconnect = false;
    private bool m_clientWantToDisconnect = false;
    private bool m_blockReciveDispatch = false;
    private bool m_isSyncCachedMessage = false;
    private double m_heartBeatDelayTime = 0;

    // A connect is in progress or the link is up; a drop in either state is reported once.
    private bool m_connecting = false;
    private bool m_connected = false;
    private bool m_isReconnect = false;
    private int m_lostFrames = 0;
    private System.DateTime m_connectTime;

    // A failed connect is reported no sooner than this after it began, as the connector service
    // spaces its own retries, so the reconnect attempts are not all spent within a few frames.
    private static readonly double CONNECT_FAILED_REPORT_SECOND = 1.0;

    private long m_totalSendLength = 0;
    private long m_totalReceiveLength = 0;

    // Messages taken from the socket but held while BlockReciveDispatch is on.
    private List<NetMessage> m_receivedMessages = new List<NetMessage>();

    public SocketClient(string clientNetContextMark, SocketClientComponent socketClientComponent)
    {
        m_clientNetContextMark = clientNetContextMark;
        m_socketClientComponent = socketClientComponent;
        long localMark;
        long.TryParse(clientNetContextMark, out localMark);
        m_playerClientNetContextRouter = new PlayerClientNetContextRouter(NetChannel.Public, localMark);
        m_playerClientNetContextRouter.SetSocketClient(this);
    }

    public string ClientNetContextMark
    {
        get { return m_clientNetContextMark; }
    }

    public PlayerClientNetContextRouter PlayerClientNetContextRouter
    {
        get { return m_playerClientNetContextRouter; }
    }

    /// <summary>
    /// The event system this client's messages go to: a load-test unit's own, else the global one.
    /// </summary>
    public EventSystem SpecificEventSystem
    {
        get
        {
            if (m_specificEventSystem == null)
            {
                return Singleton<EventSystem>.getSingleton();
            }
            return m_specificEventSystem;
        }
    }

    public void SetSpecificEventSystem(EventSystem eventSystem)
    {
        m_specificEventSystem = eventSystem;
    }

    public int ServerId
    {
        get { return m_serverId; }
    }

    public bool AutoReconnect
    {
        get { return m_autoReconnect; }
    }

    public void SetAutoReconnect(bool autoReconnect)
    {
        m_autoReconnect = autoReconnect;
    }

    public bool ClientWantToDisconnect
    {
        get { return m_clientWantToDisconnect; }
    }

    public bool BlockReciveDispatch
    {
        get { return m_blockReciveDispatch; }
        set { m_blockReciveDispatch = value; }
    }

    public bool IsSyncCachedMessage
    {
        get { return m_isSyncCachedMessage; }
        set { m_isSyncCachedMessage = value; }
    }

    /// <summary>
    /// Seconds between the last heartbeat's request and return time stamps.
    /// </summary>
    public double HeartBeatDelayTime
    {
        get { return m_heartBeatDelayTime; }
        set { m_heartBeatDelayTime = value; }
    }

    public long TotalSendLength
    {
        get { return m_totalSendLength; }
    }

    public long TotalReceiveLength
    {
        get { return m_totalReceiveLength; }
    }

    private SocketConnectorService Service
    {
        get { return SocketConnectorService.Instance; }
    }

    public void SetDomainAndPort(string domain, int port, int serverId)
    {
        m_domain = domain;
        m_port = port;
        m_serverId = serverId;
    }

    /// <summary>
    /// Opens a new link and sends firstAuthMessage as its first message. A reconnect keeps the
    /// old session (its serial numbers and unsent messages), which the server's reply then binds
    /// to the new socket; a new connect first drops any earlier link of this client.
    /// </summary>
    public void Connect(bool isReconnect, object firstAuthMessage)
    {
        if (!isReconnect && Service.GetNetContext(m_clientNetContextMark) != null)
        {
            Service.Disconnect(m_clientNetContextMark);
        }
        m_clientWantToDisconnect = false;
        m_isReconnect = isReconnect;
        m_connected = false;
        m_connecting = true;
        m_lostFrames = 0;
        m_connectTime = TimeUtil.NowDateTime();
        LogUtil.Info("SocketClient.Connect. mark = " + m_clientNetContextMark + " domain = " + m_domain + " port = " + m_port + " isReconnect = " + isReconnect);
        Service.AddConnect(m_clientNetContextMark, m_domain, m_port, false, firstAuthMessage);
    }

    public void Disconnect(bool autoReconnect, bool clientWantToDisconnect)
    {
        LogUtil.Info("SocketClient.Disconnect. mark = " + m_clientNetContextMark + " autoReconnect = " + autoReconnect + " clientWantToDisconnect = " + clientWantToDisconnect);
        m_autoReconnect = autoReconnect;
        m_clientWantToDisconnect = clientWantToDisconnect;
        m_connecting = false;
        m_connected = false;
        m_receivedMessages.Clear();
        Service.Disconnect(m_clientNetContextMark);
        DispatchEvent((int)LocalEventType.LocalEventType_SocketReseted, this, SpecificEventSystem);
    }

    /// <summary>
    /// The socket is up.
    /// </summary>
    public bool HasConnectServer()
    {
        return Service.HasConnectServer(m_clientNetContextMark);
    }

    /// <summary>
    /// A connect is under way or its session is established, so another login must wait.
    /// </summary>
    public bool HasConnected()
    {
        return m_connecting || m_connected;
    }

    public void SetAuthCompleted()
    {
        if (Service.NetContextManager.GetNetContext(m_clientNetContextMark) != null)
        {
            Service.SetAuthCompleted(m_clientNetContextMark);
        }
    }

    /// <summary>
    /// Sends by the channel whose sender register knows the message.
    /// </summary>
    public void SendMessage(object msg)
    {
        foreach (KeyValuePair<NetChannel, NetChannelUnit> kv in m_socketClientComponent.NetChannelManager.GetAll())
        {
            if (kv.Value.SenderMessageRegister.getMessageType(msg) != MessageType.UNDEFINE)
            {
                PostMessage(kv.Key, msg);
                return;
            }
        }
        LogUtil.Error("SocketClient.SendMessage. No channel registers " + msg.GetType().Name);
    }

    /// <summary>
    /// Routes by the router list the server sent (ROUTER_LIST); before one arrives, straight to
    /// the server this client connected to.
    /// </summary>
    public void PostMessage(NetChannel netChannel, object msg)
    {
        if (m_playerClientNetContextRouter.SelfFixedPostRouterList != null)
        {
            m_playerClientNetContextRouter.Post(netChannel, m_serverId, msg);
        }
        else
        {
            m_playerClientNetContextRouter.PostDirectly(netChannel, m_serverId, msg);
        }
    }

    /// <summary>
    /// Queues an already serialised message on this client's session (which numbers it) and
    /// sends what is waiting.
    /// </summary>
    public void SendNetMessageReally(NetMessage netMessage)
    {
        NetContextSocketConnector netContext = Service.GetNetContext(m_clientNetContextMark);
        if (netContext == null)
        {
            LogUtil.Warning("SocketClient didn't connect. Message dropped. mark = " + m_clientNetContextMark + " " + netMessage.MessageId);
            return;
        }
        netContext.sendNetMessage(netMessage, false);
        m_totalSendLength += MessageLength(netMessage);
        if (netContext.SocketInfo != null)
        {
            netContext.SocketInfo.CheckNetContextWaitSendMessage();
        }
    }

    public void DispatchEvent(int eventId, object eventData, EventSystem eventSystem)
    {
        if (eventSystem == null)
        {
            eventSystem = Singleton<EventSystem>.getSingleton();
        }
        eventSystem.dispatchEvent(new EventObject(eventId, eventData));
    }

    /// <summary>
    /// Called once a frame.
    /// </summary>
    public void Update()
    {
        // While a connect is under way its connector waits in the service; once the server has
        // authenticated it, the session is bound in the NetContextManager.
        NetContextSocketConnector waiting = Service.GetNetContext(m_clientNetContextMark, true);
        NetContextSocketConnector bound = Service.NetContextManager.GetNetContext(m_clientNetContextMark) as NetContextSocketConnector;

        ReceiveMessages(bound);
        if (waiting != null && waiting != bound)
        {
            ReceiveMessages(waiting);
        }

        // Dispatch stops as soon as a handler blocks it; the rest waits for a later frame.
        while (m_receivedMessages.Count > 0 && !m_blockReciveDispatch)
        {
            NetMessage netMessage = m_receivedMessages[0];
            m_receivedMessages.RemoveAt(0);
            DispatchEvent((int)netMessage.MessageId, GetProbuffObject(netMessage), SpecificEventSystem);
        }

        CheckConnectStatus(waiting, bound);
        DispatchEvent((int)LocalEventType.LocalEventType_SocketRecvDispatch, this, SpecificEventSystem);
    }

    private void ReceiveMessages(NetContextSocketConnector netContext)
    {
        if (netContext == null || netContext.SocketInfo == null)
        {
            return;
        }
        netContext.SocketInfo.CheckNetContextWaitSendMessage();
        foreach (NetMessage netMessage in netContext.SocketInfo.ReceiveMessageQ.DequeueList())
        {
            m_totalReceiveLength += MessageLength(netMessage);
            m_receivedMessages.Add(netMessage);
        }
    }

    private void CheckConnectStatus(NetContextSocketConnector waiting, NetContextSocketConnector bound)
    {
        bool working = bound != null && bound.NetContextStatus == NetContextStatus.Authed &&
                       bound.SocketInfo != null && bound.SocketInfo.SocketInfoStatus == SocketInfoStatus.Working;
        bool stillConnecting = waiting != null && waiting.NetContextStatus != NetContextStatus.WaitRemove;

        if (m_connecting && !stillConnecting && working)
        {
            m_connecting = false;
            m_connected = true;
            m_lostFrames = 0;
            LogUtil.Info("SocketClient connected. mark = " + m_clientNetContextMark + " isReconnect = " + m_isReconnect);
            DispatchEvent((int)GameLogicEventType.GameLogicEventType_ConnectedServer, this, SpecificEventSystem);
            if (m_isReconnect)
            {
                DispatchEvent(EventId.ReconnectServerSucceed, this, SpecificEventSystem);
            }
            return;
        }

        // A failed connect leaves no connector waiting and no working session; a dropped link
        // leaves a closed socket. The service moves a connector to the session on its own thread,
        // so a loss counts only when seen on two frames running.
        bool connectFailed = m_connecting && !stillConnecting && !working &&
                             TimeUtil.TimeSpanInSecond(m_connectTime, TimeUtil.NowDateTime()) > CONNECT_FAILED_REPORT_SECOND;
        if (connectFailed || (m_connected && !working))
        {
            m_lostFrames++;
            if (m_lostFrames >= 2)
            {
                m_connecting = false;
                m_connected = false;
                m_lostFrames = 0;
                LogUtil.Info("SocketClient disconnected. mark = " + m_clientNetContextMark);
                DispatchEvent(EventId.OnDisconnected, this, SpecificEventSystem);
            }
        }
        else
        {
            m_lostFrames = 0;
        }
    }

    /// <summary>
    /// The socket's own register knows only the Public channel's messages; the others are read
    /// with the receiver register of the channel that knows their id.
    /// </summary>
    private object GetProbuffObject(NetMessage netMessage)
    {
        object probuffObject = netMessage.ProbuffObject;
        if (probuffObject != null)
        {
            return probuffObject;
        }
        foreach (KeyValuePair<NetChannel, NetChannelUnit> kv in m_socketClientComponent.NetChannelManager.GetAll())
        {
            ProbuffRegister probuffRegister = kv.Value.ReceiverMessageRegister.ProbuffRegister;
            if (probuffRegister.HasProbuffDeserializer(netMessage.MessageId))
            {
                netMessage.DeserializeFromMessageContentBuff(probuffRegister);
                return netMessage.ProbuffObject;
            }
        }
        LogUtil.Warning("SocketClient received an unregistered message. " + netMessage.MessageId);
        return null;
    }

    private static long MessageLength(NetMessage netMessage)
    {
        return netMessage.MessageContentBuff == null ? 0 : netMessage.MessageContentBuff.Length;
    }
}

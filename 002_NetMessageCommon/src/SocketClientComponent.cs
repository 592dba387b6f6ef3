/*
 * Lives on the GameLauncher object. It owns the channel registers (NetChannelManager) and the
 * process-wide SocketConnectorService, keeps one SocketClient per key ("0" is the game's own
 * client, a load-test unit uses its id) and updates every client once a frame.
 */
using System.Collections.Generic;
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;
using UnityEngine;

public class SocketClientComponent : MonoBehaviour
{
    private NetChannelManager m_netChannelManager = new NetChannelManager();
    private Dictionary<string, SocketClient> m_socketClients = new Dictionary<string, SocketClient>();

    public NetChannelManager NetChannelManager
    {
        get { return m_netChannelManager; }
    }

    /// <summary>
    /// Starts the connector service with the Public channel's registers, which type the login
    /// messages that authenticate a socket. The channels must be registered first.
    /// </summary>
    public void InitSocketConnectorService()
    {
        NetChannelUnit publicUnit = m_netChannelManager.GetByKey(NetChannel.Public);
        SocketConnectorService socketConnectorService = SocketConnectorService.Instance;
        socketConnectorService.SetBufferSize(1 << 20, 1 << 20);
        socketConnectorService.SetMessageRegister(publicUnit.ReceiverMessageRegister, publicUnit.SenderMessageRegister);
        socketConnectorService.SetNetChannel(NetChannel.Public);
        socketConnectorService.AddAuthingMessageType(MessageType.CP_LOGIN);
        socketConnectorService.AddAuthingMessageType(MessageType.CP_TOKEN_LOGIN);
        socketConnectorService.AddAuthingMessageType(MessageType.CP_REGISTER);
        socketConnectorService.AddAuthingMessageType(MessageType.CP_LOGIN_TORRETOR);
        socketConnectorService.Start();
    }

    public SocketClient GetOrCreateSocketClient(string key)
    {
        SocketClient socketClient;
        if (!m_socketClients.TryGetValue(key, out socketClient))
        {
            socketClient = new SocketClient(key, this);
            m_socketClients.Add(key, socketClient);
        }
        return socketClient;
    }

    void Update()
    {
        // A handler may create a client (a load-test unit), so the clients are copied first.
        List<SocketClient> socketClients = new List<SocketClient>(m_socketClients.Values);
        foreach (SocketClient socketClient in socketClients)
        {
            socketClient.Update();
        }
    }
}

/*
 * Overrides OnIsAuthNetMessage to answer true for five message ids (server time, enter game, the
 * two friend or group requests, and the heartbeat) and false for every other id.
 */
using System.Security.Cryptography;
using ClientServerCommon;
using ServerCommon;
using NetMessageCommon;

public class NetContextSocketConnectorPlayerClient : NetContextSocketConnector
{
    public override bool OnIsAuthNetMessage(NetMessage msg)
    {
        // PlayerClient消息重放攻击预防
        if ((int)msg.MessageId == (int)MessageType.RequestGetServerTime)
        {
            return true;
        }
        else if ((int)msg.MessageId == (int)MessageType.RequestEnterGame)
        {
            return true;
        }
        else if ((int)msg.MessageId == (int)MessageType.RequestHandleFriendOrGroupInvite)
        {
            return true;
        }
        else if ((int)msg.MessageId == (int)MessageType.RequestJoinFriendOrGroup)
        {
            return true;
        }
        else if ((int)msg.MessageId == (int)MessageType.NET_HEART_BEAT)
        {
            return true;
        }

        return false;
    }
}

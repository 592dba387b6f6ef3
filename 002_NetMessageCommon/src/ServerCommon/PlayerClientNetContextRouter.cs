/*
 * Client-side router that supports only posting. OnDeliverForPost turns a message object into a
 * NetMessage through the app's socket client NetChannelManager, stamps it and sends it over the
 * SocketClient given by SetSocketClient. The transmit override and the target-mark override both
 * throw.
 */
using System;
using NetMessageCommon;
using ClientServerCommon;

namespace ServerCommon
{
    public class PlayerClientNetContextRouter : NetContextRouter
    {
        private SocketClient m_socketClient;

        public PlayerClientNetContextRouter(NetChannel netChannel, long localRouterNetContextMark) : base(netChannel, localRouterNetContextMark)
        {
        }

        public void SetSocketClient(SocketClient socketClient)
        {
            m_socketClient = socketClient;
        }

        protected override void OnDeliverForTransmit(NetMessage netMessage, NetChannel nextTransferNetChannel, long nextTransferNetContextMark)
        {
            throw new Exception("Don't run here");
        }

        protected override NetMessage OnDeliverForPost(NetChannel netChannel, long netContextMark, object msg, NetChannel nextTransferNetChannel, long nextTransferNetContextMark)
        {
            // Conversion uses the target channel's sender register, so msg must be registered for
            // that channel.
            NetMessage netMessage = Singleton<FiveGameApp>.getSingleton().SocketClientComponent.NetChannelManager.ConvertProtobuffMsgToNetMessage(netChannel, msg);            
            netMessage.SetLoadTestLogicSendTime(TimeUtil.NowDateTime()); // 压测发送接口
            // The source is this router's local channel and mark and the target is the requested
            // channel and mark, both set before sending.
            netMessage.SetSource(LocalRouterNetChannel, LocalRouterNetContextMark);
            netMessage.SetTarget(netChannel, netContextMark);
            // SetSocketClient must have been called first. The send happens here, and the same
            // NetMessage is returned to the caller.
            m_socketClient.SendNetMessageReally(netMessage);
            return netMessage;
        }

        protected override long OnGetTargetNetContextMark(NetChannel self, NetChannel target, long userId)
        {
            throw new Exception("Client can't running here");
        }
    }
}

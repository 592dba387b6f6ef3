// Stands in for the game server's session: one NetContext per connected client, marked by the
// account it logged in with, so a reconnect by token finds the session it left.
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;

namespace GameServer
{
    public class PlayerNetContext : NetContext
    {
        private readonly string m_mark;

        public PlayerNetContext(string mark)
        {
            m_mark = mark;
        }

        public Account Account { get; set; }

        public override void OnInit()
        {
        }

        public override string OnGetNetContextMark()
        {
            return m_mark;
        }

        public override bool OnIsAuthNetMessage(NetMessage msg)
        {
            return msg.MessageId == MessageType.CP_LOGIN || msg.MessageId == MessageType.CP_TOKEN_LOGIN
                || msg.MessageId == MessageType.CP_REGISTER || msg.MessageId == MessageType.CP_LOGIN_TORRETOR;
        }

        public override void OnBeforeCheckNetContextWaitSendMessage()
        {
        }
    }
}

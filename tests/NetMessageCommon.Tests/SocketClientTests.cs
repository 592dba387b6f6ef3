/*
 * A game-client test, run with ClientFixture in the Client collection, of how SocketClient holds
 * incoming messages while BlockReciveDispatch is set: the server pushes an account change, its
 * bytes are counted as received, but the account module keeps the old nickname until dispatch is
 * released. It saves the stored user name and password around its own register-and-login, puts
 * them back, and logs out so the next test starts again from the login panel.
 */
using GameServer;
using Xunit;

namespace NetMessageCommon.Tests
{
    [Collection("Client")]
    public class SocketClientTests
    {
        private readonly ClientFixture m_client;

        public SocketClientTests(ClientFixture client)
        {
            m_client = client;
            // Each test waits until client init has completed and the login button is showing.
            Assert.True(m_client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        [Fact]
        public void PushedMessageWaitsWhileDispatchIsBlockedThenReachesItsDataModule()
        {
            GameSetting setting = Singleton<GameSetting>.getSingleton();
            string savedUserName = setting.UserName;
            string savedPassword = setting.Password;
            string name = m_client.RegisterAndLogIn("push");
            Account account = m_client.Server.FindAccount(name);
            SocketClient socketClient = GameUtil.GetSocketClient();
            string nickName = GameUtil.getAccountDataModule().NickName;
            // A prompt holds dispatch too, and frees it when it ends.
            Assert.True(m_client.RunUntil(() => ClientFixture.PromptText() == null, 2000));
            try
            {
                // Set inside try and cleared in finally, so a failed assertion does not leave
                // dispatch blocked for later tests on the same client.
                socketClient.BlockReciveDispatch = true;
                long received = socketClient.TotalReceiveLength;
                account.Info.nickName = "Pushed";
                m_client.Server.SyncAccount(account);
                // A larger TotalReceiveLength shows the push arrived; after a short further run
                // the nickname must still be the old one.
                Assert.True(m_client.RunUntil(() => socketClient.TotalReceiveLength > received, 2000));
                m_client.RunUntil(() => false, 40);
                Assert.Equal(nickName, GameUtil.getAccountDataModule().NickName);
            }
            finally
            {
                socketClient.BlockReciveDispatch = false;
            }
            // Once dispatch is released, the held message reaches the account module.
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().NickName == "Pushed", 2000));
            // The login panel offers the visitor login again only to a player with no saved name.
            setting.UserName = savedUserName;
            setting.Password = savedPassword;
            setting.SaveGameSetting();
            m_client.LogOut();
        }
    }
}

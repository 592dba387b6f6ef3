/*
 * Drives the game client through ClientFixture, clicking and typing into objects by name and
 * waiting with RunUntil, against the test server exposed as m_client.Server. It covers the login
 * panel, registering and logging in, refusals with their reasons, binding a visitor to a named
 * account, and logging in again after the connection drops. Each test takes its account name from
 * NewName with its own prefix, and the tests that reach the hall log out at the end, so the next
 * constructor again finds the login button it waits for.
 */
using System;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace NetMessageCommon.Tests
{
    [Collection("Client")]
    public class StartAndAccountTests
    {
        private readonly ClientFixture m_client;

        public StartAndAccountTests(ClientFixture client)
        {
            m_client = client;
            Assert.True(m_client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        [Fact]
        public void StartReachesTheLoginPanelWithItsButtonsOn()
        {
            Assert.True(GameObject.Find("PG_ButtonLogin").GetComponent<Button>().enabled);
            // The version label's text is expected to begin with a fixed prefix.
            Assert.StartsWith("版本", ClientFixture.Text("PG_BanShuInfoText"));
        }

        [Fact]
        public void RegisteredAccountLogsInToTheHall()
        {
            string name = ClientFixture.NewName("reg");
            m_client.Register(name, "pw1");
            // Register returns before the server acts, so the test waits for the account to exist
            // and for the login panel to come back.
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && ClientFixture.Active("PG_ButtonLogin")));
            m_client.LogIn(name, "pw1");
            Assert.True(m_client.RunUntil(() => m_client.InHall(name)));
            // The client's user id must equal the one the server holds for the account.
            Assert.Equal(m_client.Server.FindAccount(name).UserId, GameUtil.getAccountDataModule().UserId);
            // A successful login stores the name in GameSetting.
            Assert.Equal(name, Singleton<GameSetting>.getSingleton().UserName);
            m_client.LogOut();
        }

        [Fact]
        public void WrongPasswordAndTakenNameAreRefusedWithTheirReason()
        {
            string name = ClientFixture.NewName("ref");
            m_client.Register(name, "right");
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && ClientFixture.Active("PG_ButtonLogin")));

            // A wrong password shows its localized prompt, the account module does not take the
            // name, and the login button stays on.
            m_client.LogIn(name, "wrong");
            string expected = GameUtil.GetLocalString("LoginFailedWrongPassword");
            Assert.True(m_client.RunUntil(() => ClientFixture.PromptText() == expected));
            Assert.NotEqual(name, GameUtil.getAccountDataModule().UserName);
            Assert.True(ClientFixture.Active("PG_ButtonLogin"));

            // Registering the same name again is refused, and the stored password stays "right".
            m_client.Register(name, "other");
            string taken = GameUtil.GetLocalString("RegisterFailedUserNameTaken");
            Assert.True(m_client.RunUntil(() => ClientFixture.PromptText() == taken));
            Assert.Equal("right", m_client.Server.FindAccount(name).Password);
            // A non-numeric referee id gets its own prompt on the same register panel.
            m_client.Do("type PG_RefereeUserIdInputField abc");
            m_client.Do("click PG_RegisterButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.PromptText() == "推荐人ID格式无效"));
            // Cancelling returns to the login panel, which the next test's constructor waits for.
            m_client.Do("click PG_CancelButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ButtonLogin")));
        }

        [Fact]
        public void VisitorLogsInThenBindsANamedAccount()
        {
            // The visitor account's name must begin with "visitor", and the wait also needs
            // PG_UpSettingBtn to be active.
            m_client.Do("click PG_VisitorLoginButton");
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().UserName != null
                && GameUtil.getAccountDataModule().UserName.StartsWith("visitor") && ClientFixture.Active("PG_UpSettingBtn")));
            string visitor = GameUtil.getAccountDataModule().UserName;
            Assert.True(m_client.Server.FindAccount(visitor).Info.isVisitor);

            string name = ClientFixture.NewName("bind");
            // The bind panel is reached from the head icon through the visitor bind button.
            m_client.Do("click PG_HeadIcon");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_VisitorBindButton")));
            m_client.Do("click PG_VisitorBindButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_BindButton")));
            m_client.Do("type PG_UserNameInputField " + name);
            m_client.Do("type PG_PasswordInputField pw2");
            m_client.Do("type PG_NickNameInputField Bound");
            m_client.Do("click PG_BindButton");
            // After binding, the named account exists and is no longer a visitor, the visitor
            // account is gone, and the new credentials are saved in GameSetting.
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && Singleton<GameSetting>.getSingleton().UserName == name));
            Assert.False(m_client.Server.FindAccount(name).Info.isVisitor);
            Assert.Null(m_client.Server.FindAccount(visitor));
            Assert.Equal("pw2", Singleton<GameSetting>.getSingleton().Password);
            m_client.Do("click PG_ReturnBtn");
            m_client.LogOut();
        }

        [Fact]
        public void DroppedConnectionLogsInAgainByToken()
        {
            string name = ClientFixture.NewName("tok");
            m_client.Register(name, "pw3");
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && ClientFixture.Active("PG_ButtonLogin")));
            m_client.LogIn(name, "pw3");
            Assert.True(m_client.RunUntil(() => m_client.InHall(name)));
            Account account = m_client.Server.FindAccount(name);
            // Kept so the socket after the reconnect can be told apart from this one.
            ServerCommon.SocketInfo first = account.Context.SocketInfo;

            // After the server fails this socket, the server's context must get a different socket
            // and be authed again without the test typing a password.
            first.SetFailed();
            Assert.True(m_client.RunUntil(() => account.Context.SocketInfo != null && account.Context.SocketInfo != first
                && account.Context.NetContextStatus == ServerCommon.NetContextStatus.Authed, 1500));
            Assert.True(m_client.RunUntil(() => GameUtil.GetSocketClient().HasConnectServer()));
            // The client is back in the hall under the same name.
            Assert.True(m_client.InHall(name));
            m_client.LogOut();
        }
    }
}

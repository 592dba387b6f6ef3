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

        private static string NewName(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        private void Register(string userName, string password)
        {
            m_client.Do("click PG_ButtonRigist");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_RegisterButton")));
            m_client.Do("type PG_UserNameInputField " + userName);
            m_client.Do("type PG_PasswordInputField " + password);
            m_client.Do("type PG_NickNameInputField N" + userName);
            m_client.Do("click PG_RegisterButton");
        }

        private void LogIn(string userName, string password)
        {
            m_client.Do("type PG_InputFieldUserName " + userName);
            m_client.Do("type PG_InputFieldPassword " + password);
            m_client.Do("click PG_ButtonLogin");
        }

        private bool InHall(string userName)
        {
            return GameUtil.getAccountDataModule().UserName == userName && ClientFixture.Active("PG_UpSettingBtn");
        }

        private void LogOut()
        {
            m_client.Do("click PG_UpSettingBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_Logout")));
            m_client.Do("click PG_Logout");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ButtonLogin")));
        }

        private static string PromptText()
        {
            GameObject prompt = GameObject.Find("PromptPanel(Clone)");
            return prompt == null ? null : prompt.transform.Find("PG_TextMessage").GetComponent<Text>().text;
        }

        [Fact]
        public void StartReachesTheLoginPanelWithItsButtonsOn()
        {
            Assert.True(GameObject.Find("PG_ButtonLogin").GetComponent<Button>().enabled);
            Assert.StartsWith("版本", ClientFixture.Text("PG_BanShuInfoText"));
        }

        [Fact]
        public void RegisteredAccountLogsInToTheHall()
        {
            string name = NewName("reg");
            Register(name, "pw1");
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && ClientFixture.Active("PG_ButtonLogin")));
            LogIn(name, "pw1");
            Assert.True(m_client.RunUntil(() => InHall(name)));
            Assert.Equal(m_client.Server.FindAccount(name).UserId, GameUtil.getAccountDataModule().UserId);
            Assert.Equal(name, Singleton<GameSetting>.getSingleton().UserName);
            LogOut();
        }

        [Fact]
        public void WrongPasswordAndTakenNameAreRefusedWithTheirReason()
        {
            string name = NewName("ref");
            Register(name, "right");
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && ClientFixture.Active("PG_ButtonLogin")));

            LogIn(name, "wrong");
            string expected = GameUtil.GetLocalString("LoginFailedWrongPassword");
            Assert.True(m_client.RunUntil(() => PromptText() == expected));
            Assert.NotEqual(name, GameUtil.getAccountDataModule().UserName);
            Assert.True(ClientFixture.Active("PG_ButtonLogin"));

            Register(name, "other");
            string taken = GameUtil.GetLocalString("RegisterFailedUserNameTaken");
            Assert.True(m_client.RunUntil(() => PromptText() == taken));
            Assert.Equal("right", m_client.Server.FindAccount(name).Password);
            m_client.Do("click PG_CancelButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ButtonLogin")));
        }

        [Fact]
        public void VisitorLogsInThenBindsANamedAccount()
        {
            m_client.Do("click PG_VisitorLoginButton");
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().UserName != null
                && GameUtil.getAccountDataModule().UserName.StartsWith("visitor") && ClientFixture.Active("PG_UpSettingBtn")));
            string visitor = GameUtil.getAccountDataModule().UserName;
            Assert.True(m_client.Server.FindAccount(visitor).Info.isVisitor);

            string name = NewName("bind");
            m_client.Do("click PG_HeadIcon");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_VisitorBindButton")));
            m_client.Do("click PG_VisitorBindButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_BindButton")));
            m_client.Do("type PG_UserNameInputField " + name);
            m_client.Do("type PG_PasswordInputField pw2");
            m_client.Do("type PG_NickNameInputField Bound");
            m_client.Do("click PG_BindButton");
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && Singleton<GameSetting>.getSingleton().UserName == name));
            Assert.False(m_client.Server.FindAccount(name).Info.isVisitor);
            Assert.Null(m_client.Server.FindAccount(visitor));
            Assert.Equal("pw2", Singleton<GameSetting>.getSingleton().Password);
            m_client.Do("click PG_ReturnBtn");
            LogOut();
        }

        [Fact]
        public void DroppedConnectionLogsInAgainByToken()
        {
            string name = NewName("tok");
            Register(name, "pw3");
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && ClientFixture.Active("PG_ButtonLogin")));
            LogIn(name, "pw3");
            Assert.True(m_client.RunUntil(() => InHall(name)));
            Account account = m_client.Server.FindAccount(name);
            ServerCommon.SocketInfo first = account.Context.SocketInfo;

            first.SetFailed();
            Assert.True(m_client.RunUntil(() => account.Context.SocketInfo != null && account.Context.SocketInfo != first
                && account.Context.NetContextStatus == ServerCommon.NetContextStatus.Authed, 1500));
            Assert.True(m_client.RunUntil(() => GameUtil.GetSocketClient().HasConnectServer()));
            Assert.True(InHall(name));
            LogOut();
        }
    }
}

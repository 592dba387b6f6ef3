using System.Collections.Generic;
using GameServer;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace NetMessageCommon.Tests
{
    [Collection("Client")]
    public class ViewRuleTests
    {
        private readonly ClientFixture m_client;

        public ViewRuleTests(ClientFixture client)
        {
            m_client = client;
            Assert.True(m_client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        [Fact]
        public void RegisterPanelRefusesAnEmptyOrTooLongNameBeforeSending()
        {
            string savedUserName = Singleton<GameSetting>.getSingleton().UserName;
            m_client.Do("click PG_ButtonRigist");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_RegisterButton"), 2000));

            m_client.Do("type PG_UserNameInputField ");
            m_client.Do("type PG_PasswordInputField pw");
            m_client.Do("type PG_NickNameInputField Nick");
            m_client.Do("click PG_RegisterButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.PromptText() == "输入用户名格式无效", 2000));

            // Five Chinese characters count as ten letters, over the nickname's eight.
            string name = ClientFixture.NewName("long");
            m_client.Do("type PG_UserNameInputField " + name);
            m_client.Do("type PG_NickNameInputField 诸葛孔明公");
            m_client.Do("click PG_RegisterButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.PromptText() == "昵称长度不能超过8个英文或4个中文", 2000));

            // The credentials are saved just before a request goes out: neither click got there.
            m_client.RunUntil(() => false, 40);
            Assert.Null(m_client.Server.FindAccount(name));
            Assert.Equal(savedUserName, Singleton<GameSetting>.getSingleton().UserName);

            m_client.Do("click PG_CancelButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ButtonLogin"), 2000));
        }

        private static List<string> ShownNames()
        {
            List<string> names = new List<string>();
            Transform container = GameObject.Find("PG_ListContainer").transform;
            for (int i = 0; i < container.childCount; i++)
            {
                names.Add(container.GetChild(i).Find("PG_Value3").GetComponent<Text>().text);
            }
            return names;
        }

        [Fact]
        public void RankingPanelPagesThroughTheListSixRowsAPage()
        {
            GameSetting setting = Singleton<GameSetting>.getSingleton();
            string savedUserName = setting.UserName;
            string savedPassword = setting.Password;
            string name = m_client.RegisterAndLogIn("rank");
            Account account = m_client.Server.FindAccount(name);
            m_client.Do("click PG_HeroBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ListContainer"), 2000));

            // The server stand-in hosts no ranking yet; the list comes as its reply would.
            WCSortedAccountList reply = new WCSortedAccountList();
            reply.userId = account.UserId;
            reply.rankingType = RankingKey.Score;
            for (int i = 0; i < 13; i++)
            {
                AccountInfoForPublish row = new AccountInfoForPublish();
                row.userId = 900000 + i;
                row.nickName = "R" + i;
                row.score = 1000 - i;
                reply.accountInfos.Add(row);
            }
            m_client.Server.Send(account.Context, reply);

            // 13 rows and our own appended make 3 pages.
            Assert.True(m_client.RunUntil(() => ShownNames().Count == 6 && ShownNames()[0] == "R0", 2000));
            Assert.False(ClientFixture.Active("PG_PrevButton"));
            m_client.Do("click PG_NextButton");
            Assert.True(m_client.RunUntil(() => ShownNames().Count == 6 && ShownNames()[0] == "R6", 2000));
            m_client.Do("click PG_NextButton");
            Assert.True(m_client.RunUntil(() => ShownNames().Count == 2, 2000));
            Assert.Equal(new[] { "R12", GameUtil.getAccountDataModule().NickName }, ShownNames());
            Assert.False(ClientFixture.Active("PG_NextButton"));
            m_client.Do("click PG_PrevButton");
            Assert.True(m_client.RunUntil(() => ShownNames().Count == 6 && ShownNames()[0] == "R6", 2000));
            Assert.True(ClientFixture.Active("PG_NextButton"));

            m_client.Do("click PG_ReturnBtn");
            // The login panel offers the visitor login again only to a player with no saved name.
            setting.UserName = savedUserName;
            setting.Password = savedPassword;
            setting.SaveGameSetting();
            m_client.LogOut();
        }
    }
}

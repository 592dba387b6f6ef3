/*
 * Checks in the running client that the register panel refuses an empty user name and an over-long
 * nickname on its own, with a prompt, without creating an account or saving the typed name. Like
 * the other Client tests it waits for the login panel in its constructor, and it cancels back to
 * that panel at the end.
 */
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

            // Nothing after the object name leaves the user name field empty.
            m_client.Do("type PG_UserNameInputField ");
            m_client.Do("type PG_PasswordInputField pw");
            m_client.Do("type PG_NickNameInputField Nick");
            m_client.Do("click PG_RegisterButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.PromptText() == "输入用户名格式无效", 2000));

            // Five Chinese characters count as ten letters, over the nickname's eight.
            string name = ClientFixture.NewName("long");
            // The name is valid here, so only the nickname breaks a rule.
            m_client.Do("type PG_UserNameInputField " + name);
            m_client.Do("type PG_NickNameInputField 诸葛孔明公");
            m_client.Do("click PG_RegisterButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.PromptText() == "昵称长度不能超过8个英文或4个中文", 2000));

            // The credentials are saved just before a request goes out: neither click got there.
            m_client.RunUntil(() => false, 40);
            Assert.Null(m_client.Server.FindAccount(name));
            // The stored user name is still the one saved before the test.
            Assert.Equal(savedUserName, Singleton<GameSetting>.getSingleton().UserName);

            m_client.Do("click PG_CancelButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ButtonLogin"), 2000));
        }
    }
}

using System;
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
            Assert.StartsWith("版本", ClientFixture.Text("PG_BanShuInfoText"));
        }
    }
}

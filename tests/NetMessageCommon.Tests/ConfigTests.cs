/*
 * Tests the client's configuration readers against handwritten XML: the game config file, the
 * version list with its choice of sale channel, the server list and its defaults, random and
 * ping-based server choice, and what follows a failed template download. The shared singletons are
 * loaded with test data and, where the test restores them, put back in finally blocks. The running
 * client from ClientFixture supplies the frame loop that the ping and download tests wait on. The
 * constructor waits for start-up and the login screen, so each test begins from a started client.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ServerCommon;
using Xunit;

namespace NetMessageCommon.Tests
{
    // GameConfig, VersionListConfig and SaleChannelConfig are the running client's singletons: each
    // test puts back what it changed, and runs beside the client tests, not at the same time.
    [Collection("Client")]
    public class ConfigTests
    {
        private readonly ClientFixture m_client;

        /// <summary>
        /// xUnit builds a new instance for each test, so this wait of up to 1200 frames for
        /// ClientInitCompleted and the login button runs before every test.
        /// </summary>
        public ConfigTests(ClientFixture client)
        {
            m_client = client;
            Assert.True(m_client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        /// <summary>
        /// Each call gets its own folder, named with a fresh GUID, so the caller deletes the whole
        /// folder rather than the file alone.
        /// </summary>
        private static string WriteTemp(string name, string text)
        {
            string dir = Path.Combine(Path.GetTempPath(), "config_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// Replaces the sale-channel singleton's data by loading XML built from the two values;
        /// they go in as they are, so they must not contain markup.
        /// </summary>
        private static void LoadSaleChannel(string channel, string proxy)
        {
            Singleton<SaleChannelConfig>.getSingleton().Load(Encoding.UTF8.GetBytes("<SaleChannelConfig><SaleChannel>" + channel
                + "</SaleChannel><SaleChannelProxy>" + proxy + "</SaleChannelProxy></SaleChannelConfig>"));
        }

        [Fact]
        public void GameConfigFileIsLoadedIntoTheSharedSettings()
        {
            string path = WriteTemp("gameconfig.xml", "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<GameConfig>\n"
                + "  <GameConfigId>1201</GameConfigId>\n  <DebugDealerForceOn>true</DebugDealerForceOn>\n"
                + "  <VersionListConfigUrl>http://127.0.0.1:1/VersionListConfig.xml</VersionListConfigUrl>\n"
                + "  <LogLevel>Warning</LogLevel>\n  <GameTableCount>4</GameTableCount>\n</GameConfig>");
            try
            {
                // Each element of the file lands in its own setting; LogLevel is read by name into
                // the enum.
                GameConfig.Instance.loadGameConfig(path);
                Assert.Equal(1201, GameConfig.Instance.GameConfigId);
                Assert.True(GameConfig.Instance.DebugDealerForceOn);
                Assert.Equal("http://127.0.0.1:1/VersionListConfig.xml", GameConfig.Instance.VersionListConfigUrl);
                Assert.Equal(LogLevel.Warning, GameConfig.Instance.LogLevel);
                Assert.Equal(4, GameConfig.Instance.GameTableCount);

                // A file that can't be read leaves the settings as they are.
                GameConfig.Instance.loadGameConfig(path + ".missing");
                Assert.Equal(1201, GameConfig.Instance.GameConfigId);
            }
            finally
            {
                GameConfig.Instance.loadGameConfig();
                Directory.Delete(Path.GetDirectoryName(path), true);
            }
            Assert.StartsWith("http://127.0.0.1:", GameConfig.Instance.VersionListConfigUrl);
        }

        [Fact]
        public void VersionListMatchesByMainVersionAndPicksTheChannel()
        {
            // XML comments sit between the versions, the channels and the urls, so the reader has
            // to skip them at every level.
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<List>\n  <!-- versions -->\n"
                + "  <Version mainVersion=\"7.3.1\" gameTemplateDatasUrl=\"http://127.0.0.1:1/datas\" mtaReportDebug=\"True\">\n"
                + "    <!-- channels -->\n"
                + "    <ChannelConfig channel=\"default\"><!-- urls --><serverListConfigUrl>http://127.0.0.1:1/a.xml</serverListConfigUrl>"
                + "<single_Upgrade>False</single_Upgrade></ChannelConfig>\n"
                + "    <ChannelConfig channel=\"proxy7\"><serverListConfigUrl>http://127.0.0.1:1/b.xml</serverListConfigUrl>"
                + "<lowKey>True</lowKey><single_Upgrade>True</single_Upgrade></ChannelConfig>\n"
                + "  </Version>\n</List>";
            VersionListConfig list = Singleton<VersionListConfig>.getSingleton();
            Assert.True(list.LoadConfigFromXml(Encoding.UTF8.GetBytes(xml)));

            // 7.3.1.2026121801 matches the 7.3.1 entry, while 7.3.2.2026121801 has no entry and
            // gives null.
            VersionConfig version = list.MatchVersionConfig("7.3.1.2026121801");
            Assert.NotNull(version);
            Assert.Equal("http://127.0.0.1:1/datas", version.gameTemplateDatasUrl);
            Assert.True(version.mtaReportDebug);
            Assert.Null(list.MatchVersionConfig("7.3.2.2026121801"));

            // The current channel is saved so that the finally block can load it back.
            string saleChannel = Singleton<SaleChannelConfig>.getSingleton().SaleChannel;
            try
            {
                // An unknown channel with no proxy falls back to the ChannelConfig named default,
                // so a.xml and single_Upgrade False.
                LoadSaleChannel("unknown", "");
                Assert.Equal("http://127.0.0.1:1/a.xml", version.GetServerListConfigUrl());
                Assert.False(version.GetSingleUpgrade());

                // With proxy proxy7, the entry named by the proxy wins even though the channel
                // itself is unknown, giving b.xml and lowKey True.
                LoadSaleChannel("unknown", "proxy7");
                Assert.Equal("http://127.0.0.1:1/b.xml", version.GetServerListConfigUrl());
                Assert.True(version.GetChannelConfig().lowKey);
            }
            finally
            {
                // Loads the saved channel back, with an empty proxy.
                LoadSaleChannel(saleChannel, "");
            }
        }

        /// <summary>
        /// A module that records the data of every event handed to it; the test subscribes it to
        /// GameTemplateLoaded on the global EventSystem singleton.
        /// </summary>
        private class TemplateLoadedProbe : Module
        {
            public readonly List<object> Results = new List<object>();
            public override string OnGetModuleName() { return "TemplateLoadedProbe"; }
            public override void OnSubscribeEvents(EventSystem eventSystem) { }
            public override void OnHandleEvent(EventObject eventObject) { Results.Add(eventObject.m_eventData); }
        }

        [Fact]
        public void FailedTemplateDownloadGoesOnWithTheLocalData()
        {
            // The module listens on its own EventSystem, so the failure event reaches only it,
            // while its GameTemplateLoaded result goes out on the global singleton, where the
            // probe listens.
            GameTemplateDownloadDataModule module = new GameTemplateDownloadDataModule();
            EventSystem events = new EventSystem();
            module.OnSubscribeEvents(events);
            TemplateLoadedProbe probe = new TemplateLoadedProbe();
            Singleton<EventSystem>.getSingleton().subscribeEvent(EventId.GameTemplateLoaded, probe);
            HttpFileLoaderModule.HttpFileLoaderInfo info = new HttpFileLoaderModule.HttpFileLoaderInfo(HttpFileLoaderModule.HttpFileLoaderInfoType.GameTemplateData, "http://127.0.0.1:1/datas/md5.xml", "md5.xml", 1);
            events.dispatchEvent(new EventObject((int)LocalMessageType.HttpFileLoaderFailed, info));
            // The probe is unsubscribed right after the dispatch, so it sees only a
            // GameTemplateLoaded raised during dispatchEvent itself.
            Singleton<EventSystem>.getSingleton().unsubscribeEvent(EventId.GameTemplateLoaded, probe);

            // Exactly one result, false: the template load is reported as failed, once.
            Assert.Equal(new object[] { false }, probe.Results);
            // After the failure the client must still finish start-up and show the login screen.
            Assert.True(m_client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        [Fact]
        public void ServerListIsReadWithItsDefaults()
        {
            // Server 2 leaves out enable, load and loadlimit, so it is read with defaults, and an
            // XML comment lies between the two entries.
            string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<ServerListConfig>\n"
                + "  <Server serverId=\"1\" externalDomain=\"127.0.0.1\" port=\"9001\" enable=\"True\" load=\"10\" loadlimit=\"100\"/>\n"
                + "  <!-- retired -->\n"
                + "  <Server serverId=\"2\" externalDomain=\"127.0.0.2\" port=\"9002\"/>\n"
                + "</ServerListConfig>";
            ServerListConfig list = new ServerListConfig();
            Assert.True(list.LoadConfigFromXml(Encoding.UTF8.GetBytes(xml)));

            // Both servers count as proxy addresses, the one with defaults too.
            Assert.Equal(2, list.GetAllProxyServerIP().Count);
            ServerUnitConfig first = list.ServerUnitConfigs[0];
            Assert.Equal(1, first.serverId);
            Assert.Equal("127.0.0.1", first.externalDomain);
            Assert.Equal(9001, first.port);
            Assert.Equal(10, first.load);
            Assert.Equal(100, first.loadlimit);
            Assert.Equal(2, list.ServerUnitConfigs[1].serverId);
            // A missing loadlimit reads as int.MaxValue, so such a server is never treated as
            // full.
            Assert.Equal(int.MaxValue, list.ServerUnitConfigs[1].loadlimit);
        }

        private static ServerListConfig Servers(string servers)
        {
            // Wraps the given Server elements in the root element; the load result is not checked.
            ServerListConfig list = new ServerListConfig();
            list.LoadConfigFromXml(Encoding.UTF8.GetBytes("<ServerListConfig>" + servers + "</ServerListConfig>"));
            return list;
        }

        [Fact]
        public void RandomServerIsAlwaysAnEnabledOne()
        {
            // Only server 2 is enabled (an entry without enable counts as enabled here), so all 30
            // draws must return it. A list with no enabled server gives null.
            ServerListConfig list = Servers("<Server serverId=\"1\" externalDomain=\"127.0.0.1\" port=\"1\" enable=\"False\"/>"
                + "<Server serverId=\"2\" externalDomain=\"127.0.0.1\" port=\"2\"/>"
                + "<Server serverId=\"3\" externalDomain=\"127.0.0.1\" port=\"3\" enable=\"False\"/>");
            for (int i = 0; i < 30; i++)
            {
                Assert.Equal(2, list.GetRandomOne().serverId);
            }
            Assert.Null(Servers("<Server serverId=\"1\" externalDomain=\"127.0.0.1\" port=\"1\" enable=\"False\"/>").GetRandomOne());
        }

        [Fact]
        public void FullVersionEntryWinsOverItsMainAndDuplicatesMatchNothing()
        {
            string xml = "<List>"
                + "<Version mainVersion=\"7.4.0\" gameTemplateDatasUrl=\"main\"/>"
                + "<Version mainVersion=\"7.4.0.5\" gameTemplateDatasUrl=\"full\"/>"
                + "<Version mainVersion=\"7.5.0\"/><Version mainVersion=\"7.5.0\"/>"
                + "</List>";
            VersionListConfig list = Singleton<VersionListConfig>.getSingleton();
            list.LoadConfigFromXml(Encoding.UTF8.GetBytes(xml));

            Assert.Equal("full", list.MatchVersionConfig("7.4.0.5").gameTemplateDatasUrl);
            Assert.Equal("main", list.MatchVersionConfig("7.4.0.6").gameTemplateDatasUrl);
            Assert.Null(list.MatchVersionConfig("7.5.0.1"));
        }

        [Fact]
        public void PingChoiceTakesTheLeastLoadedServerWithRoom()
        {
            // Server 1 has load 5 of 10, server 2 load 1 of 10, server 3 a limit of 0 and so no
            // room, and server 4 is disabled; the least loaded server with room is therefore 2.
            ServerListConfig list = Servers("<Server serverId=\"1\" externalDomain=\"127.0.0.1\" port=\"1\" load=\"5\" loadlimit=\"10\"/>"
                + "<Server serverId=\"2\" externalDomain=\"127.0.0.2\" port=\"2\" load=\"1\" loadlimit=\"10\"/>"
                + "<Server serverId=\"3\" externalDomain=\"127.0.0.3\" port=\"3\" load=\"0\" loadlimit=\"0\"/>"
                + "<Server serverId=\"4\" externalDomain=\"127.0.0.4\" port=\"4\" load=\"0\" enable=\"False\"/>");
            UnityEngine.GameObject host = new UnityEngine.GameObject("PingTest");
            // PingManager runs as a component on a fresh GameObject, which the finally block
            // destroys.
            PingManager pings = host.AddComponent<PingManager>();
            try
            {
                pings.AddPings("cdn-test", list.GetAllProxyServerIP(), 3);
                Assert.True(m_client.RunUntil(() => pings.FindFastestAddress("cdn-test", false) != null, 2000));
                // Runs exactly five more frames, since this condition never holds.
                m_client.RunUntil(() => false, 5);
                for (int i = 0; i < 10; i++)
                {
                    // Every reply is 0 ms, inside the 0 to 30 range, so only the load, room and
                    // enable rules decide, and they must pick server 2 on each of ten draws.
                    Assert.Equal(2, pings.FindAddressByTimeRangeAndRandom("cdn-test", false, 0, 30).serverUnitConfig.serverId);
                }
            }
            finally
            {
                UnityEngine.Object.Destroy(host);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace NetMessageCommon.Tests
{
    /// <summary>
    /// Load-test runs started from the debug GUI's load-test tab, as a person does with the player's
    /// typed lines, against the game server stand-in.
    /// </summary>
    [Collection("Client")]
    public class LoadTestTests
    {
        private readonly ClientFixture m_client;

        public LoadTestTests(ClientFixture client)
        {
            m_client = client;
            Assert.True(m_client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        /// <summary>Opens the debug GUI (a long press on the login panel) and starts a run on its load-test tab.</summary>
        private List<LoadTestUnit> StartRun(string test, int count, string firstUserName)
        {
            m_client.Do("hold PG_OpenDebugGUIButton 3");
            Assert.True(GameSetting.Instance.OpenDebugGUI);
            m_client.Do("gui " + test);
            m_client.Do("guitype Count " + count);
            m_client.Do("guitype FirstUserName " + firstUserName);
            m_client.Do("gui Start");
            Assert.True(m_client.RunUntil(() => LoadTestController.Instance.Running, 20));
            return LoadTestController.Instance.LoadTestUnitManager.GetAll().ToList();
        }

        /// <summary>Runs frames until the condition holds, each armed unit acting at once rather than after its wait.</summary>
        private bool RunUnits(List<LoadTestUnit> units, Func<bool> condition, int maxFrames)
        {
            return m_client.RunUntil(() =>
            {
                foreach (LoadTestUnit unit in units)
                {
                    if (unit.NextExcuteDoActionTime != DateTime.MaxValue)
                    {
                        unit.SetNextExcuteDoActionTime(DateTime.MinValue);
                    }
                }
                return condition();
            }, maxFrames);
        }

        /// <summary>Ends the run (the units' sockets closed, a new controller) and closes the debug GUI.</summary>
        private void EndRun(List<LoadTestUnit> units)
        {
            foreach (LoadTestUnit unit in units)
            {
                unit.SocketClient.Disconnect(false, true);
            }
            Singleton<LoadTestController>.ForceDestory();
            m_client.Do("hold PG_OpenDebugGUIButton 3");
            Assert.False(GameSetting.Instance.OpenDebugGUI);
        }

        [Fact]
        public void RegisterRunRegistersItsUnit()
        {
            string first = ClientFixture.NewName("LT") + "x0";
            List<LoadTestUnit> units = StartRun("Regist", 1, first);
            try
            {
                Assert.Equal(first, units.Single().UserName);
                Assert.True(RunUnits(units, () => m_client.Server.FindAccount(first) != null && !units[0].SocketClient.HasConnected(), 2000));
                Assert.Equal("1", m_client.Server.FindAccount(first).Password);
                Assert.Equal(LoadTestStep.Register, units[0].CurrentStep);
                Assert.Contains(GUIStandIn.Drawn, line => line.Contains("UserName = " + first + ", CurrentStep = Register"));
            }
            finally
            {
                EndRun(units);
            }
        }

        [Fact]
        public void CompetitionRunOfTwoUnitsPlaysAndComesBackToMatching()
        {
            string first = ClientFixture.NewName("LT") + "x0";
            List<LoadTestUnit> units = StartRun("Regist", 2, first);
            try
            {
                Assert.True(RunUnits(units, () => units.All(u => m_client.Server.FindAccount(u.UserName) != null && !u.SocketClient.HasConnected()), 2000));
            }
            finally
            {
                EndRun(units);
            }

            units = StartRun("Competition", 2, first);
            try
            {
                LoadTestActionManager manager = LoadTestController.Instance.LoadTestActionManager;
                Assert.IsType<CompetitionLoadTestActionManager>(manager);
                // Each unit plays a game, ends it, asks rankings and shop items, and matches again.
                Assert.True(RunUnits(units, () => manager.GetByKey(LoadTestStep.MatchGame).ExecuteCount >= 4, 6000));
                Assert.Equal(2, manager.GetByKey(LoadTestStep.RequestShopItems).ExecuteCount);
                Assert.True(RunUnits(units, () => m_client.Server.FindAccount(units[1].UserName).GetAttribute(PlayerAttributeKey.EnergyCurrent) == 1, 2000));
            }
            finally
            {
                EndRun(units);
            }
        }
    }
}

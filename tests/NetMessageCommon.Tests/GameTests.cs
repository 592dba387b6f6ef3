using System.Collections.Generic;
using System.Linq;
using GameLogic;
using GameServer;
using Xunit;

namespace NetMessageCommon.Tests
{
    [Collection("Client")]
    public class GameTests
    {
        private readonly ClientFixture m_client;

        public GameTests(ClientFixture client)
        {
            m_client = client;
            Assert.True(m_client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        private static Game ClientGame
        {
            get { return GameUtil.getGameDataModule().Game; }
        }

        private static GameLogic.Player Self
        {
            get { return GameUtil.getGameDataModule().getSelf(); }
        }

        private static int[] Templates(List<Card> cards)
        {
            return cards.Select(p => p.TemplateId).ToArray();
        }

        /// <summary>Practice from the hall: matched, seated at the table, dealt, and our turn offered.</summary>
        private ServerGame StartPractice(string name)
        {
            Assert.True(m_client.RunUntil(() => GameUtil.getHallDataModule().GameConfigRunTimeInfos.Count > 0));
            m_client.Do("click PG_MainBtn_Practice");
            Account account = m_client.Server.FindAccount(name);
            Assert.True(m_client.RunUntil(() => m_client.Server.FindGame(account) != null && m_client.Server.FindGame(account).Started
                && ClientGame != null && ClientGame.CurGameStatus == GameStatus.GS_Play && Self.AllowSelectCards, 1500));
            return m_client.Server.FindGame(account);
        }

        /// <summary>Quits by the in-battle settings and waits for the game's end to bring the hall back.</summary>
        private void QuitToHall(string name)
        {
            m_client.Do("click PG_SettingButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_QuitGameBtn")));
            m_client.Do("click PG_QuitGameBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ButtonOk")));
            m_client.Do("click PG_ButtonOk");
            Assert.True(m_client.RunUntil(() => ClientGame.CurGameStatus == GameStatus.GS_End && m_client.InHall(name), 1500));
        }

        [Fact]
        public void MatchedPracticeStartsAtTheTableAndTheClientMirrorsTheDeal()
        {
            string name = m_client.RegisterAndLogIn("game");
            ServerGame game = StartPractice(name);

            Assert.Equal(1101, GameUtil.getGameDataModule().GameConfigId);
            Assert.Equal(0, Self.SeatIndex);
            Assert.True(ClientFixture.Active("PG_EndTurnButtonMyTurnMyAction"));
            Assert.Equal(Templates(game.Game.PlayerList[0].CardsInHand), Templates(Self.CardsInHand));
            Assert.All(ClientGame.PlayerList[1].CardsInHand, p => Assert.Equal(-1, p.TemplateId));
            Assert.Equal(game.Game.CardDealer.remainCount(), GameUtil.getGameDataModule().CardDealerCount);
            QuitToHall(name);
            m_client.LogOut();
        }

        [Fact]
        public void DiscardIsAnsweredAndTheTurnComesBackMirrored()
        {
            string name = m_client.RegisterAndLogIn("disc");
            ServerGame game = StartPractice(name);
            Card card = Self.CardsInHand[0];

            GameUtil.SelectOneCard2Server(card.TransferId, ActionType.Discard);
            Assert.True(m_client.RunUntil(() => ClientGame.RoundNumber == 2 && Self.AllowSelectCards, 1500));
            Assert.Equal(0, game.Game.CurPlayerIndex);
            Assert.Contains(game.Game.CardsRubbish, p => p.TransferId == card.TransferId);
            Assert.Contains(ClientGame.CardsRubbish, p => p.TransferId == card.TransferId);
            Assert.DoesNotContain(Self.CardsInHand, p => p.TransferId == card.TransferId);
            Assert.Equal(Templates(game.Game.PlayerList[0].CardsInHand), Templates(Self.CardsInHand));
            QuitToHall(name);
            m_client.LogOut();
        }

        [Fact]
        public void QuittingEndsTheGameWithTheSettlementAppliedToTheAccount()
        {
            string name = m_client.RegisterAndLogIn("quit");
            Account account = m_client.Server.FindAccount(name);
            account.SetAttribute(PlayerAttributeKey.Gold, 100);
            StartPractice(name);

            QuitToHall(name);
            Assert.True(m_client.RunUntil(() => GameUtil.getAccountDataModule().PlayerAttribute[PlayerAttributeKey.Gold] == 90));
            Assert.Null(m_client.Server.FindGame(account));
            Assert.Equal(90, account.GetAttribute(PlayerAttributeKey.Gold));
            WCGameEnd end = Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>(DataModuleName.SettlementDataModule).MsgGameEnd;
            Assert.Equal(1, end.winnerSeatIndex);
            Assert.Equal(GameResultStatus.GRS_Lose, end.gameResultStatus);
            Assert.Equal(-10, end.bounds[0].value);
            m_client.LogOut();
        }

        [Fact]
        public void ReconnectMidGameRebuildsTheTableFromTheServersSnapshot()
        {
            string name = m_client.RegisterAndLogIn("back");
            ServerGame game = StartPractice(name);
            Account account = m_client.Server.FindAccount(name);
            Game before = ClientGame;

            account.Context.SocketInfo.SetFailed();
            Assert.True(m_client.RunUntil(() => ClientGame != before && ClientGame.CurGameStatus == GameStatus.GS_Play && Self.AllowSelectCards, 1500));
            Assert.Equal(1101, GameUtil.getGameDataModule().GameConfigId);
            Assert.Equal(game.Game.RoundNumber, ClientGame.RoundNumber);
            Assert.Equal(Templates(game.Game.PlayerList[0].CardsInHand), Templates(Self.CardsInHand));
            Assert.Equal(game.Game.PlayerList[1].CardsInHand.Count, ClientGame.PlayerList[1].CardsInHand.Count);
            Assert.Equal(game.Game.CardDealer.remainCount(), GameUtil.getGameDataModule().CardDealerCount);
            QuitToHall(name);
            m_client.LogOut();
        }
    }
}

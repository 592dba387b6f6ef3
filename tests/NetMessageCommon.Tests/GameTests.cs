/*
 * Drives the running client end to end against the server the fixture hosts. Each test registers a
 * fresh account, starts a practice game from the hall, acts through clicks or dispatched events,
 * and compares the client's mirrored game with the server's ServerGame. The client side is read
 * through GameUtil's data modules and the server side through m_client.Server; both move only
 * while RunUntil runs frames, so every check after an action waits for its condition. The usual
 * order is RegisterAndLogIn, StartPractice, the action, QuitToHall and then LogOut, which leaves
 * the login button up for the next test's constructor.
 */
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
            // Each test starts at the login screen, where the previous test's LogOut left the
            // client.
            Assert.True(m_client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        private static Game ClientGame
        {
            // This is read anew on each use, since a reconnect replaces the client's Game
            // instance.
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

        /// <summary>
        /// A fresh account in the hall, as ClientFixture.RegisterAndLogIn, but logging in only once
        /// the register connection has had its frames to close, and past the newcomer's guide,
        /// which would take the hall over while a match waits.
        /// </summary>
        private string RegisterAndLogIn(string prefix)
        {
            string name = ClientFixture.NewName(prefix);
            m_client.Register(name, "pw");
            // Login waits until the server holds the account and the login button is up again.
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && ClientFixture.Active("PG_ButtonLogin")));
            // Setting this record on the server account before the first login skips the
            // newcomer's guide; the guide test leaves it unset and gets the guide.
            m_client.Server.AddActionRecord(m_client.Server.FindAccount(name), ActionRecordKey.FinishUnlockMainMenuStage, 1);
            m_client.Do("frames 30");
            m_client.LogIn(name, "pw");
            Assert.True(m_client.RunUntil(() => m_client.InHall(name)));
            return name;
        }

        /// <summary>Practice from the hall: matched, seated at the table, dealt, and our turn offered.</summary>
        private ServerGame StartPractice(string name)
        {
            // Practice is clicked only once the hall has received at least one game config.
            Assert.True(m_client.RunUntil(() => GameUtil.getHallDataModule().GameConfigRunTimeInfos.Count > 0));
            m_client.Do("click PG_MainBtn_Practice");
            Account account = m_client.Server.FindAccount(name);
            // Waits up to 3000 frames for the server game to start and for the client to reach
            // GS_Play with seat 0 allowed to select, which means our turn is offered.
            Assert.True(m_client.RunUntil(() => m_client.Server.FindGame(account) != null && m_client.Server.FindGame(account).Started
                && ClientGame != null && ClientGame.CurGameStatus == GameStatus.GS_Play && Self.AllowSelectCards, 3000));
            return m_client.Server.FindGame(account);
        }

        /// <summary>
        /// Runs frames until the condition holds, answering an attack on us, as a person does, by
        /// clicking our first card that can defend.
        /// </summary>
        private bool RunDefending(ServerGame game, System.Func<bool> condition, int maxFrames)
        {
            return m_client.RunUntil(() =>
            {
                // It answers only when the server holds a pending attack, the turn is not ours and
                // the client lets us select; a card is clicked on each such frame until the server
                // clears the attack.
                if (game.PendingAttack != null && !GameUtil.getGameDataModule().IsMyTurn() && Self.AllowSelectCards)
                {
                    // Takes the first hand card whose CanActionTypes has the Attack bit; if no
                    // card has it, nothing is clicked and frames run on until the condition holds
                    // or maxFrames is reached.
                    Card defence = Self.CardsInHand.FirstOrDefault(p => (p.CanActionTypes & (int)ActionType.Attack) != 0);
                    if (defence != null)
                    {
                        GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_CLICK_CARD, defence.TransferId);
                    }
                }
                return condition();
            }, maxFrames);
        }

        /// <summary>Energy enough on the server for each seat to attack or answer with any card.</summary>
        private static void GiveEnergy(ServerGame game)
        {
            foreach (GameLogic.Player player in game.Game.PlayerList)
            {
                // Every seat of the server's game is set to one below the limit; the client's copy
                // is not touched here.
                player.PlayerAttribute[PlayerAttributeKey.Energy] = GameConstant.MAX_PLAY_ENERGY_LIMIT - 1;
            }
        }

        /// <summary>Quits by the in-battle settings and waits for the game's end to bring the hall back.</summary>
        private void QuitToHall(string name)
        {
            QuitUntil(() => m_client.InHall(name));
        }

        private void QuitUntil(System.Func<bool> back)
        {
            // Goes through settings, quit and then the confirm dialog, and each click waits for
            // the next button to appear.
            m_client.Do("click PG_SettingButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_QuitGameBtn")));
            m_client.Do("click PG_QuitGameBtn");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ButtonOk")));
            m_client.Do("click PG_ButtonOk");
            // Waits up to 1500 frames for the client to reach GS_End and for the caller's screen
            // to come back: the hall, or the guide stages after the guide game.
            Assert.True(m_client.RunUntil(() => ClientGame.CurGameStatus == GameStatus.GS_End && back(), 1500));
        }

        [Fact]
        public void MatchedPracticeStartsAtTheTableAndTheClientMirrorsTheDeal()
        {
            string name = RegisterAndLogIn("game");
            ServerGame game = StartPractice(name);

            // This is the practice config; the guide test expects 1001 instead.
            Assert.Equal(1101, GameUtil.getGameDataModule().GameConfigId);
            Assert.Equal(0, Self.SeatIndex);
            Assert.False(ClientFixture.Active("MatchGamePanel(Clone)"));
            Assert.True(ClientFixture.Active("PG_EndTurnButtonMyTurnMyAction"));
            Assert.Equal(Templates(game.Game.PlayerList[0].CardsInHand), Templates(Self.CardsInHand));
            // The opponent's hand is mirrored with template id -1 on every card, so only its size
            // is known to the client.
            Assert.All(ClientGame.PlayerList[1].CardsInHand, p => Assert.Equal(-1, p.TemplateId));
            Assert.Equal(game.Game.CardDealer.remainCount(), GameUtil.getGameDataModule().CardDealerCount);
            // The heads show the gold brought to the table and the energy GameLogic gave.
            Assert.Equal(m_client.Server.FindAccount(name).GetAttribute(PlayerAttributeKey.Gold).ToString(), ClientFixture.Text("PlayerHeadPanel00(Clone)/PG_GoldText"));
            // Energy is shown as a sprite whose name is the energy number.
            Assert.Equal(game.Game.PlayerList[0].Energy.ToString(), UnityEngine.GameObject.Find("PlayerHeadPanel00(Clone)/PG_EnergyImgText").GetComponent<UnityEngine.UI.Image>().sprite.name);
            QuitToHall(name);
            m_client.LogOut();
        }

        [Fact]
        public void NewcomerIsLedIntoTheGuideGameWhoseTalkHoldsTheTableUntilRead()
        {
            string name = ClientFixture.NewName("guide");
            m_client.Register(name, "pw");
            Assert.True(m_client.RunUntil(() => m_client.Server.FindAccount(name) != null && ClientFixture.Active("PG_ButtonLogin")));
            m_client.Do("frames 30");
            m_client.LogIn(name, "pw");
            // Because the action record is not set, login shows the guide's lead with its next
            // button.
            Assert.True(m_client.RunUntil(() => m_client.InHall(name) && ClientFixture.Active("PG_ShowNextButton")));

            // The lead's pictures, then the guide game's match and its opening talk.
            for (int i = 0; i < 3; i++)
            {
                m_client.Do("click PG_ShowNextButton");
                m_client.Do("frames 5");
            }
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("GuideTalkPanel(Clone)"), 3000));
            Assert.Equal(1001, GameUtil.getGameDataModule().GameConfigId);
            m_client.Do("frames 100");
            // After 100 frames the talk panel still holds the table, so selection stays off until
            // its OK is clicked.
            Assert.False(Self.AllowSelectCards);
            m_client.Do("click GuideTalkPanel(Clone)/PG_ButtonOk");
            Assert.True(m_client.RunUntil(() => !ClientFixture.Active("GuideTalkPanel(Clone)") && Self.AllowSelectCards, 1500));

            // The guide game ends back at the guide stages, which return to the hall.
            QuitUntil(() => ClientFixture.Active("GuideStageHallPanel(Clone)"));
            m_client.Do("click PG_ReturnBtn");
            Assert.True(m_client.RunUntil(() => m_client.InHall(name)));
            // Finishing the guide sets the record to 1 on the client's account, the same value
            // RegisterAndLogIn writes on the server.
            Assert.Equal(1, GameUtil.getAccountDataModule().ActionRecord[ActionRecordKey.FinishUnlockMainMenuStage]);

            // The guide done, the next login stays in the hall.
            m_client.LogOut();
            m_client.Do("frames 30");
            m_client.LogIn(name, "pw");
            Assert.True(m_client.RunUntil(() => m_client.InHall(name)));
            m_client.Do("frames 100");
            // After 100 frames the lead's next button still has not shown, so the guide is not
            // offered again.
            Assert.False(ClientFixture.Active("PG_ShowNextButton"));
            m_client.LogOut();
        }

        [Fact]
        public void MatchCancelledWhileWaitingLeavesNoTableAndTheHallOpen()
        {
            string name = RegisterAndLogIn("cancel");
            Account account = m_client.Server.FindAccount(name);
            Assert.True(m_client.RunUntil(() => GameUtil.getHallDataModule().GameConfigRunTimeInfos.Count > 0));
            m_client.Do("click PG_MainBtn_Practice");
            // The server already holds a game for the account while the match waits, and the
            // cancel must remove it.
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_CancelButton") && m_client.Server.FindGame(account) != null));

            m_client.Do("click PG_CancelButton");
            Assert.True(m_client.RunUntil(() => !ClientFixture.Active("MatchGamePanel(Clone)")));
            Assert.Null(m_client.Server.FindGame(account));
            m_client.Do("frames 200");
            Assert.True(m_client.InHall(name));
            // 200 frames later the hall is still up and the account's target position is not in
            // use.
            Assert.False(GameUtil.getAccountDataModule().TargetPosition.inUse);
            m_client.LogOut();
        }

        [Fact]
        public void DiscardIsAnsweredAndTheTurnComesBackMirrored()
        {
            string name = RegisterAndLogIn("disc");
            ServerGame game = StartPractice(name);
            Card card = Self.CardsInHand[0];

            // The discard is sent straight to the server, not by a click. RoundNumber 2 with our
            // turn again means the opponent's turn has passed, and RunDefending answers its attack
            // if it makes one.
            GameUtil.SelectOneCard2Server(card.TransferId, ActionType.Discard);
            Assert.True(RunDefending(game, () => ClientGame.RoundNumber == 2 && GameUtil.getGameDataModule().IsMyTurn() && Self.AllowSelectCards, 4000));
            Assert.Equal(0, game.Game.CurPlayerIndex);
            Assert.Contains(game.Game.CardsRubbish, p => p.TransferId == card.TransferId);
            Assert.Contains(ClientGame.CardsRubbish, p => p.TransferId == card.TransferId);
            Assert.DoesNotContain(Self.CardsInHand, p => p.TransferId == card.TransferId);
            // The hands are compared in order by template id.
            Assert.Equal(Templates(game.Game.PlayerList[0].CardsInHand), Templates(Self.CardsInHand));
            QuitToHall(name);
            m_client.LogOut();
        }

        [Fact]
        public void AttackIsRevealedOnTheTableAndItsCardsLandWhereTheServerPutThem()
        {
            string name = RegisterAndLogIn("atk");
            ServerGame game = StartPractice(name);
            Card card = Self.CardsInHand.First(p => (p.CanActionTypes & (int)ActionType.Attack) != 0);
            GiveEnergy(game);
            // Kept so that, after the turn, the test can show that the table holds a new attack
            // result rather than this one.
            NormalAttackResultInfo battle = GameUtil.GetGameTableInScene().NormalAttackResultInfo;

            // A click on a card that can attack chooses the attack.
            GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_CLICK_CARD, card.TransferId);
            // The battle's animation holds the dispatch until it ends; the next turn comes after it.
            Assert.True(RunDefending(game, () => ClientGame.RoundNumber == 2 && GameUtil.getGameDataModule().IsMyTurn() && Self.AllowSelectCards, 4000));
            Assert.NotSame(battle, GameUtil.GetGameTableInScene().NormalAttackResultInfo);
            Assert.DoesNotContain(Self.CardsInHand, p => p.TransferId == card.TransferId);
            // Rubbish is compared as sorted transfer ids, so only which cards it holds counts; the
            // captures below must also match in order.
            Assert.Equal(game.Game.CardsRubbish.Select(p => p.TransferId).OrderBy(p => p), ClientGame.CardsRubbish.Select(p => p.TransferId).OrderBy(p => p));
            Assert.Equal(game.Game.PlayerList[0].CardsCapture.Select(p => p.TransferId), Self.CardsCapture.Select(p => p.TransferId));
            // After the battle no attacker card remains and card faces are not hidden.
            Assert.Empty(ClientGame.AttackerCard);
            Assert.False(GameUtil.getGameDataModule().HideCardFaceWhenNormalAttack);
            QuitToHall(name);
            m_client.LogOut();
        }

        [Fact]
        public void AttackedSeatPicksItsDefenceByClickingACard()
        {
            string name = RegisterAndLogIn("defend");
            ServerGame game = StartPractice(name);
            GiveEnergy(game);

            GameUtil.SelectOneCard2Server(Self.CardsInHand[0].TransferId, ActionType.Discard);
            // Our discard ends the turn; this waits for the server to hold an attack on us during
            // seat 1's turn, with selection offered.
            Assert.True(m_client.RunUntil(() => game.PendingAttack != null && ClientGame.CurPlayerIndex == 1 && Self.AllowSelectCards, 4000));
            Card defence = Self.CardsInHand.First(p => (p.CanActionTypes & (int)ActionType.Attack) != 0);
            GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_CLICK_CARD, defence.TransferId);
            Assert.True(m_client.RunUntil(() => game.PendingAttack == null && ClientGame.CurPlayerIndex == 0 && Self.AllowSelectCards, 4000));
            // The right-hand avatar of the last attack result holds the card we clicked, which
            // shows that the defence came from our click.
            Assert.Equal(defence.TransferId, GameUtil.GetGameTableInScene().NormalAttackResultInfo.cardAvatarAssetRight.CardInfo.cardTransferId);
            Assert.Equal(Templates(game.Game.PlayerList[0].CardsInHand), Templates(Self.CardsInHand));
            Assert.Equal(game.Game.CardsRubbish.Select(p => p.TransferId).OrderBy(p => p), ClientGame.CardsRubbish.Select(p => p.TransferId).OrderBy(p => p));
            QuitToHall(name);
            m_client.LogOut();
        }

        [Fact]
        public void TrustedSeatIsPlayedByTheAiUntilTheTrustIsCancelled()
        {
            string name = RegisterAndLogIn("trust");
            ServerGame game = StartPractice(name);

            m_client.Do("click PG_SettingButton");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_TrustBtn")));
            m_client.Do("click PG_TrustBtn");
            // The AI plays this turn and, the seat still trusted, the next one.
            Assert.True(m_client.RunUntil(() => game.Game.RoundNumber >= 3, 8000));
            Assert.True(m_client.RunUntil(() => Self.TrustAiRunning && ClientFixture.Active("PG_TrustCancelButton"), 6000));
            m_client.Do("click PG_TrustCancelButton");
            // RunDefending answers any attack made while control switches back, and the server's
            // seat 0 must also have stopped trusting.
            Assert.True(RunDefending(game, () => !Self.TrustAiRunning && GameUtil.getGameDataModule().IsMyTurn() && Self.AllowSelectCards && ClientFixture.Active("PG_EndTurnButtonMyTurnMyAction"), 6000));
            Assert.False(game.Game.PlayerList[0].TrustAiRunning);
            QuitToHall(name);
            m_client.LogOut();
        }

        [Fact]
        public void QuickChatLineIsShownAtTheSendersHead()
        {
            string name = RegisterAndLogIn("chat");
            StartPractice(name);
            // There is no chat bubble at our head before sending.
            Assert.False(ClientFixture.Active("PlayerHeadPanel00(Clone)/PG_QuickChatShortBack"));

            m_client.Do("click PlayerHeadPanel00(Clone)/PG_ShowQuickChat");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PG_ChatTextGroup/QuickChatMsg(Clone)")));
            // Clicking the first quick line sends it, and it must show at seat 0's head but not at
            // seat 1's.
            m_client.Do("click PG_ChatTextGroup/QuickChatMsg(Clone)");
            Assert.True(m_client.RunUntil(() => ClientFixture.Active("PlayerHeadPanel00(Clone)/PG_QuickChatShortBack")));
            Assert.False(ClientFixture.Active("PlayerHeadPanel01(Clone)/PG_QuickChatShortBack"));
            QuitToHall(name);
            m_client.LogOut();
        }

        [Fact]
        public void QuittingEndsTheGameWithTheSettlementAppliedToTheAccount()
        {
            string name = RegisterAndLogIn("quit");
            Account account = m_client.Server.FindAccount(name);
            account.SetAttribute(PlayerAttributeKey.Gold, 100);
            StartPractice(name);

            QuitToHall(name);
            // Quitting loses the game: gold 100 becomes 90 on both client and server, with the
            // settlement's first bound at -10 and seat 1 as winner.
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
            string name = RegisterAndLogIn("back");
            ServerGame game = StartPractice(name);
            Account account = m_client.Server.FindAccount(name);
            Game before = ClientGame;

            // Marking the server socket failed drops the connection; the client reconnects and
            // builds a new Game, so the wait compares against the reference taken before.
            account.Context.SocketInfo.SetFailed();
            Assert.True(m_client.RunUntil(() => ClientGame != before && ClientGame.CurGameStatus == GameStatus.GS_Play && Self.AllowSelectCards, 1500));
            Assert.Equal(1101, GameUtil.getGameDataModule().GameConfigId);
            Assert.Equal(game.Game.RoundNumber, ClientGame.RoundNumber);
            Assert.Equal(Templates(game.Game.PlayerList[0].CardsInHand), Templates(Self.CardsInHand));
            // The opponent's hand is compared only by count, since its cards are hidden from the
            // client.
            Assert.Equal(game.Game.PlayerList[1].CardsInHand.Count, ClientGame.PlayerList[1].CardsInHand.Count);
            Assert.Equal(game.Game.CardDealer.remainCount(), GameUtil.getGameDataModule().CardDealerCount);
            QuitToHall(name);
            m_client.LogOut();
        }

        /// <summary>
        /// Stacks the server's deal so that seat 0 holds captures of Shu and Wu and, beside the
        /// card it keeps to play, a Wei king with three Wei cards.
        /// </summary>
        private static void StackWinningHand(ServerGame game, Card keep)
        {
            GameLogic.Player player = game.Game.PlayerList[0];
            // The three zones searched are the server's deck, seat 1's hand and seat 0's hand, in
            // that order.
            List<List<Card>> zones = new List<List<Card>> { game.Game.CardDealer.CardList, game.Game.PlayerList[1].CardsInHand, player.CardsInHand };
            // The Shu and Wu captures come only from the deck, and First throws if the deck has
            // none. The Wei king and three Wei cards may come from any zone but are never keep.
            Card shu = zones[0].First(p => p.Template.Camp == (int)CampType.Shu);
            Card wu = zones[0].First(p => p.Template.Camp == (int)CampType.Wu);
            Card king = zones.SelectMany(p => p).First(p => p.Template.Camp == (int)CampType.Wei && p.Template.Class == (int)ClassType.King && p != keep);
            List<Card> wei = zones.SelectMany(p => p).Where(p => p.Template.Camp == (int)CampType.Wei && p != king && p != keep).Take(3).ToList();
            List<Card> moved = new List<Card> { shu, wu, king }.Concat(wei).ToList();
            // Seat 0's other hand cards go back to the deck, so the hand ends as keep, the king
            // and the three Wei cards.
            List<Card> returned = player.CardsInHand.Where(p => p != keep && !moved.Contains(p)).ToList();
            foreach (List<Card> zone in zones)
            {
                // Every moved or returned card is taken out of whichever zone holds it before
                // being placed, so no card sits in two zones. With a hand of five, keep first and
                // no Wei cards, four go back to the deck and the hand ends with five again.
                zone.RemoveAll(p => moved.Contains(p) || returned.Contains(p));
            }
            zones[0].AddRange(returned);
            player.CardsCapture.AddRange(new[] { shu, wu });
            player.CardsInHand.AddRange(new[] { king }.Concat(wei));
        }

        [Fact]
        public void WinningPlayEndsTheGameThroughTheReportsBackToTheHall()
        {
            string name = RegisterAndLogIn("win");
            Account account = m_client.Server.FindAccount(name);
            account.SetAttribute(PlayerAttributeKey.Gold, 100);
            ServerGame game = StartPractice(name);
            Card keep = Self.CardsInHand[0];
            // StackWinningHand matches keep by reference, so the server's own Card with the same
            // transfer id is passed, not the client's copy.
            StackWinningHand(game, game.Game.PlayerList[0].CardsInHand.First(p => p.TransferId == keep.TransferId));

            // The test expects this discard to end the game at once with seat 0 as the winner,
            // taking gold from 100 to 110.
            GameUtil.SelectOneCard2Server(keep.TransferId, ActionType.Discard);
            Assert.True(m_client.RunUntil(() => ClientGame.CurGameStatus == GameStatus.GS_End && ClientFixture.Active("ReportPanel(Clone)"), 1500));
            Assert.Equal(110, account.GetAttribute(PlayerAttributeKey.Gold));
            WCGameEnd end = Singleton<DataModuleManager>.getSingleton().getDataModule<SettlementDataModule>(DataModuleName.SettlementDataModule).MsgGameEnd;
            Assert.Equal(0, end.winnerSeatIndex);
            Assert.Equal(GameResultStatus.GRS_Win, end.gameResultStatus);
            // The reports one after another, each closed, until the hall is back.
            List<string> seen = new List<string>();
            // Runs at most 10 rounds; each closes the first listed panel that is active and then
            // waits up to 100 frames for the hall.
            for (int i = 0; i < 10 && !m_client.InHall(name); i++)
            {
                string panel = new[] { "GuessRewardsPanel(Clone)", "SettlePanel(Clone)", "StreakWinReportPanel(Clone)", "ReportPanel(Clone)" }.FirstOrDefault(ClientFixture.Active);
                if (panel != null)
                {
                    seen.Add(panel);
                    // The settlement panel is closed by its return button, the others by their
                    // close button.
                    m_client.Do("click " + (panel == "SettlePanel(Clone)" ? "PG_ReturnButton" : "PG_CloseButton"));
                }
                m_client.RunUntil(() => m_client.InHall(name), 100);
            }
            Assert.True(m_client.InHall(name));
            // Only the report and then the settlement must appear, in that order.
            Assert.Equal(new[] { "ReportPanel(Clone)", "SettlePanel(Clone)" }, seen);
            m_client.LogOut();
        }
    }
}

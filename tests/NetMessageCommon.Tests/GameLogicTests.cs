/*
 * Checks the game rules and client data code directly, without a server: card table lookups, the
 * client's card-selection check against a server grant, the win rule, the winning-hand split, the
 * deck shuffle and timed ATK buffs. Helpers build cards from template ids, a two-seat Game whose
 * first player the win tests fill, and hand-made server messages fed to a fresh GameDataModule.
 * Non-public members and types named by string are reached by reflection, so renaming them breaks
 * the tests at run time, not at build. The tables they read are loaded by the started client,
 * which the constructor waits for.
 */
using System.Collections.Generic;
using System.Reflection;
using GameLogic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;
using Xunit;

namespace NetMessageCommon.Tests
{
    // The tables and the client's game mirror are process-wide: these run in the started client,
    // beside the client tests and not at the same time as them.
    [Collection("Client")]
    public class GameLogicTests
    {
        /// <summary>
        /// Waits up to 1200 frames for the client to finish init and show the login button; the
        /// tables come from it, and a failed wait fails the test before it runs.
        /// </summary>
        public GameLogicTests(ClientFixture client)
        {
            Assert.True(client.RunUntil(() => Singleton<FiveGameApp>.getSingleton().ClientInitCompleted && ClientFixture.Active("PG_ButtonLogin"), 1200));
        }

        /// <summary>
        /// Builds the card entry a GCMoveCards carries; ATK is copied from the card table, so
        /// templateId must exist there, since an unknown id gives a null row and this throws.
        /// </summary>
        private static CommonCardInfo Info(int templateId, int transferId, ActionType canActive, bool done = false)
        {
            CommonCardInfo info = new CommonCardInfo();
            info.cardTemplateId = templateId;
            info.cardTransferId = transferId;
            info.canActiveTypes = (int)canActive;
            info.done = done;
            Card_Card row = LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(templateId);
            info.ATK = row.ATK;
            return info;
        }

        private static Card NewCard(int templateId)
        {
            Card card = new Card();
            card.TemplateId = templateId;
            return card;
        }

        private static GameLogic.Player NewPlayer()
        {
            Game game = new Game();
            game.SetPlayerCount(2);
            // Two seats are set before Init, with config 1101 and the client's GameLogic bridge;
            // the other arguments are passed as -1.
            game.Init(GameLogicBridge.Instance, -1, -1, 1101, -1);
            return game.PlayerList[0];
        }

        private static bool IsWin(GameLogic.Player player)
        {
            // IsWin is non-public on Player, so it is found by name and called by reflection; if
            // it is renamed, GetMethod returns null and this throws.
            return (bool)typeof(GameLogic.Player).GetMethod("IsWin", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(player, null);
        }

        [Fact]
        public void CardRowIsReadBackByIdWithItsStrategyCost()
        {
            Card_Card row = LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(10036);
            Assert.Equal("鲁肃", row.Name);
            Assert.Equal((int)CampType.Wu, row.Camp);
            Assert.Equal((int)ClassType.General, row.Class);
            Assert.Equal(9, row.ATK);
            Assert.Equal(3, row.StrategyId);
            // An id absent from the table gives null rather than throwing.
            Assert.Null(LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(99999));

            // A card's stats join its row with the strategy row it names.
            Assert.Equal(LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById(3).StrategyCost,
                NewCard(10036).Template.StrategyCost);
        }

        [Fact]
        public void SelectionAllowsOnlyCardsMatchingTheServersGrant()
        {
            GameDataModule gameData = new GameDataModule();
            gameData.InitGame(2);
            gameData.setSelfSeatIndex(0);

            GCMoveCards deal = new GCMoveCards();
            deal.seatIndex = 0;
            deal.positionFrom = CardPositionType.None;
            deal.positionTo = CardPositionType.InHand;
            // Transfer ids 1 to 3 go into seat 0's hand, with id 3 marked done; id 4 is never
            // dealt.
            deal.cardInfoList.Add(Info(10001, 1, ActionType.Attack | ActionType.Discard));
            deal.cardInfoList.Add(Info(10019, 2, ActionType.Attack | ActionType.Discard));
            deal.cardInfoList.Add(Info(10049, 3, ActionType.Attack | ActionType.Discard, true));
            gameData.OnHandleEvent(new EventObject(EventId.GC_MOVE_CARDS, deal));

            GCAllowActionsForSelectCards allow = new GCAllowActionsForSelectCards();
            allow.cardPositionType = CardPositionType.InHand;
            allow.actionTypes = (int)ActionType.Attack;
            allow.campTypes = (int)(CampType.Wei | CampType.Han);
            allow.ATK_min = 0;
            allow.ATK_max = 9;
            allow.classTypes = (int)(ClassType.General | ClassType.King);
            allow.strategyCost_min = 0;
            allow.strategyCost_max = 9;
            allow.selectCardByCardActionTypes = (int)ActionType.Attack;
            // The grant allows only Attack, only Wei or Han cards, ATK and strategy cost from 0 to
            // 9, and the General or King class.
            gameData.OnHandleEvent(new EventObject(EventId.GC_ALLOW_ACTIONS_FOR_SELECT_CARDS, allow));

            int actionTypes;
            Dictionary<ActionType, string> failReasons;
            // CanSelectCard returns 1 with the allowed actions when the card passes, and 0 with a
            // reason keyed by action when it fails. Card 2 fails on camp, card 3 because its done
            // flag is set, and id 4, which is not in the hand, gets the unknown reason under
            // NotGiven rather than Attack.
            Assert.Equal(1, gameData.CanSelectCard(1, out actionTypes, out failReasons));
            Assert.Equal((int)ActionType.Attack, actionTypes);

            Assert.Equal(0, gameData.CanSelectCard(2, out actionTypes, out failReasons));
            Assert.Equal("SelectCardFailReasonNotAllowCamps", failReasons[ActionType.Attack]);
            Assert.Equal(0, gameData.CanSelectCard(3, out actionTypes, out failReasons));
            Assert.Equal("SelectCardFailReasonCardHasAttacked", failReasons[ActionType.Attack]);
            Assert.Equal(0, gameData.CanSelectCard(4, out actionTypes, out failReasons));
            Assert.Equal("SelectCardFailReasonUnknown", failReasons[ActionType.NotGiven]);
            // Each reason the player may be shown has its text.
            Assert.Equal("势力不符", GameUtil.GetLocalString("SelectCardFailReasonNotAllowCamps"));
        }

        [Fact]
        public void WinNeedsFourOfAnUncapturedCampWithAKing()
        {
            // With Wei and Wu captured, the hand counts as four of the uncaptured camp with its
            // king, so IsWin holds. Replacing the king at index 0 with a non-king card of the same
            // camp makes it fail.
            GameLogic.Player player = NewPlayer();
            player.EnableWinCheck = true;
            player.CardsCapture.Add(NewCard(10003));   // 魏
            player.CardsCapture.Add(NewCard(10037));   // 吴
            player.CardsInHand.Add(NewCard(10017));    // 蜀 君主
            player.CardsInHand.Add(NewCard(10019));
            player.CardsInHand.Add(NewCard(10021));
            player.CardsInHand.Add(NewCard(10049));    // 群, counts for any camp
            Assert.True(IsWin(player));

            player.CardsInHand[0] = NewCard(10022);    // 蜀, no king left
            Assert.False(IsWin(player));
        }

        [Fact]
        public void FourOfACapturedCampDoNotWin()
        {
            // This is the same hand shape as above, but the camp its four cards belong to is now
            // among the captures, so they no longer win.
            GameLogic.Player player = NewPlayer();
            player.EnableWinCheck = true;
            player.CardsCapture.Add(NewCard(10003));   // 魏
            player.CardsCapture.Add(NewCard(10019));   // 蜀
            player.CardsInHand.Add(NewCard(10017));    // 蜀 君主
            player.CardsInHand.Add(NewCard(10021));
            player.CardsInHand.Add(NewCard(10022));
            player.CardsInHand.Add(NewCard(10049));
            Assert.False(IsWin(player));
        }

        [Fact]
        public void WinningHandIsShownAsItsKingAndTheCardsOfItsCamp()
        {
            List<Card> captures = new List<Card> { NewCard(10003), NewCard(10037) };   // 魏, 吴
            List<Card> hand = new List<Card> { NewCard(10019), NewCard(10017), NewCard(10049), NewCard(10021), NewCard(10038) };
            List<Card> kings = new List<Card>();
            List<Card> others = new List<Card>();
            // As the report panel rebuilds the winning hand at game end.
            typeof(Card).Assembly.GetType("GameLogic.GameLogicUtil").GetMethod("CalculateWinCardCompose")
                .Invoke(null, new object[] { captures, hand, kings, others });

            Assert.Equal(10017, Assert.Single(kings).TemplateId);
            Assert.Equal(new HashSet<int> { 10019, 10021, 10049 }, new HashSet<int>(others.ConvertAll(p => p.TemplateId)));
        }

        [Fact]
        public void ShuffledDeckHoldsEveryCardOnceUnderItsFormerIndex()
        {
            List<Card> deck = new List<Card>();
            // Every table row becomes one card, in table order, which order records for the checks
            // below.
            foreach (Card_Card row in LocalModelManager.Instance.GetCard_CardModelInstance().GetAllElements())
            {
                deck.Add(NewCard(row.Id));
            }
            List<int> order = deck.ConvertAll(p => p.TemplateId);

            CardTransfer transfer = new CardTransfer();
            transfer.Init(deck);
            // The table holds 52 cards, and each gets a distinct transfer id. Id i maps back to
            // the template at index i of the deck passed to Init, even though Cards itself is
            // reordered, as the last assert requires.
            Assert.Equal(52, transfer.Cards.Count);
            Assert.Equal(52, new HashSet<int>(transfer.Cards.ConvertAll(p => p.TransferId)).Count);
            for (int i = 0; i < 52; i++)
            {
                Assert.Equal(order[i], transfer.TransferId2TemplateId(i));
            }
            Assert.NotEqual(order, transfer.Cards.ConvertAll(p => p.TemplateId));
        }

        [Fact]
        public void AtkBuffIsClampedAndUndoneWhenItsTurnsRunOut()
        {
            Card card = NewCard(10003);
            Assert.Equal(6, card.Template.ATK);

            // Adding 5 to an ATK of 6 would give 11, but Template reads 9; OriginalTemplate keeps
            // 6, and the card is marked dirty.
            card.CardBuffManager.AddBuff(CardBuffType.ChangeATKCardBuffType, 5, 1);
            Assert.Equal(9, card.Template.ATK);
            Assert.True(card.IsDirty());
            Assert.Equal(6, card.OriginalTemplate.ATK);

            card.ClearDirtyFlag();
            // The flag is cleared first so that the dirty check after UpdateTurn shows the buff's
            // expiry marking the card again. With one turn given, this update removes the buff,
            // and ATK is back to 6.
            card.UpdateTurn();
            Assert.Equal(6, card.Template.ATK);
            Assert.True(card.IsDirty());
        }
    }
}

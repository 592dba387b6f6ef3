// Stands in for one table of the game server: GameLogic's Game with the accounts in its seats (a
// seat without an account is the stand-in opponent) and the plain flow the stand-in runs on it.
using System;
using System.Collections.Generic;
using GameLogic;
using LocalModels;
using LocalModels.Bean;
using NetMessageCommon;

namespace GameServer
{
    public class ServerGame
    {
        public static readonly int HandCount = GameConstant.MAX_CARD_COUNT_IN_HAND;

        public readonly Game Game = new Game();
        public readonly Account[] Seats;
        public readonly GameConfig_GameConfig Config;
        public readonly string Guid = System.Guid.NewGuid().ToString();
        public readonly int TableIndex;
        /// <summary>When the stand-in opponents take the empty seats and the match is made.</summary>
        public readonly DateTime NpcJoinsAt;
        public bool Matched;
        public bool Started;
        /// <summary>When the seat whose turn it is acts by AI; MaxValue while a person has the turn.</summary>
        public DateTime AiActsAt = DateTime.MaxValue;
        /// <summary>When the clients will have shown all they were sent, a step (a card moved, a battle's turn) taking the config's ServerTimerDelay.</summary>
        public DateTime ShownAt = DateTime.MinValue;
        /// <summary>The attack card waiting for a person's defence; null while none waits.</summary>
        public Card PendingAttack;
        private readonly GameServerService m_service;

        public ServerGame(GameServerService service, GameConfig_GameConfig config, int tableIndex, int inviteId)
        {
            m_service = service;
            Config = config;
            TableIndex = tableIndex;
            Seats = new Account[Math.Max(2, config.PlayerCount)];
            NpcJoinsAt = DateTime.Now.AddSeconds(config.DelayTimeForAutoMatchNpc + RandomUtil.Random(0, 100) / 100.0 * config.DelayTimeForAutoMatchNpcRandomOffset);
            Game.SetPlayerCount(Seats.Length);
            Game.Init(new ServerGameBridge(this), 1, tableIndex, config.Id, inviteId);
            Game.InitGuid(new System.Guid(Guid));
            Game.GuideOnOff = config.GameType == (int)GameType.Guide;
            Game.QuitGameAllow = new GCQuitGameAllow();
            Game.QuitGameAllow.allow = true;
            foreach (Player player in Game.PlayerList)
            {
                player.EnableWinCheck = true;
            }
        }

        /// <summary>
        /// The player whose choice the table waits for: the defender of a waiting attack, else the
        /// seat whose turn it is.
        /// </summary>
        public Player Acting
        {
            get
            {
                Player current = Game.PlayerList[Game.CurPlayerIndex];
                return PendingAttack != null ? current.NextPlayer : current;
            }
        }

        /// <summary>When the clients will have shown what they were sent so far, or now if they have.</summary>
        private DateTime Shown
        {
            get { return ShownAt > DateTime.Now ? ShownAt : DateTime.Now; }
        }

        public void Shows(int steps)
        {
            ShownAt = Shown.AddSeconds(steps * Config.ServerTimerDelay);
        }

        public IEnumerable<int> HumanSeats()
        {
            for (int i = 0; i < Seats.Length; i++)
            {
                if (Seats[i] != null)
                {
                    yield return i;
                }
            }
        }

        public int SeatOf(Account account)
        {
            return Array.IndexOf(Seats, account);
        }

        public void SendTo(int seatIndex, object msg)
        {
            if (Seats[seatIndex] != null)
            {
                m_service.Send(Seats[seatIndex].Context, msg);
            }
        }

        public void SendToAll(object msg)
        {
            foreach (int seat in HumanSeats())
            {
                SendTo(seat, msg);
            }
        }

        /// <summary>
        /// The deck of the 52 cards shuffled by GameLogic's transfer and dealer, sent face down,
        /// then each seat's hand dealt from it.
        /// </summary>
        public void Start()
        {
            Started = true;
            GameLogicUtil.SetCurServerGameConfigId(Game.GameConfigId);
            Game.StartGame("all clients ready");
            foreach (int seat in HumanSeats())
            {
                Game.SetOnline(seat, true);
            }
            // The start and the deal go between the cache marks, as a reconnect's replay does:
            // the first mark takes the client to the table.
            SendToAll(CacheMark(true));
            GCGameStart start = new GCGameStart();
            start.gameType = (GameType)Config.GameType;
            start.gameConfigId = Config.Id;
            start.gameGuid = Guid;
            SendToAll(start);
            foreach (int seat in HumanSeats())
            {
                // Only a guide game sends it: the client's guide opens on it.
                Game.PlayerList[seat].Trigger(TriggerType.TriggerTypeGameStart);
            }
            for (int i = 0; i < Seats.Length; i++)
            {
                Game.PlayerList[i].SetNickName(Seats[i] != null ? Seats[i].Info.nickName : "NPC" + i);
            }
            // The heads show what each person brings of the attribute the game is played for.
            PlayerAttributeKey key = (PlayerAttributeKey)Config.PlayerAttributeKeyUseInGame;
            foreach (int seat in HumanSeats())
            {
                Game.PlayerList[seat].PlayerAttribute[key] = Seats[seat].GetAttribute(key);
                Game.PlayerList[seat].SyncAttribute(key);
            }

            List<Card> cards = new List<Card>();
            foreach (Card_Card row in LocalModelManager.Instance.GetCard_CardModelInstance().GetAllElements())
            {
                Card card = new Card();
                card.TemplateId = row.Id;
                cards.Add(card);
            }
            Game.CardTransfer.Init(cards);
            Game.CardDealer.Init(Game);
            GCGameDealerComplete dealer = new GCGameDealerComplete();
            foreach (Card card in Game.CardDealer.CardList)
            {
                CommonCardInfo info = Game.ConvertCard2CommonCardInfo(card);
                info.cardTemplateId = -1;
                dealer.dealerCardList.Add(info);
            }
            SendToAll(dealer);
            foreach (Player player in Game.PlayerList)
            {
                player.MoveCards(CardPositionType.Dealer, CardPositionType.InHand, HandCount);
            }
            SendToAll(CacheMark(false));
            StartTurn(0);
        }

        public GCSyncCachedMessage CacheMark(bool flag)
        {
            GCSyncCachedMessage mark = new GCSyncCachedMessage();
            mark.flag = flag;
            mark.playerCount = Seats.Length;
            return mark;
        }

        /// <summary>
        /// The seat draws a card and gains a point of energy; a person is offered its hand to attack
        /// or discard with, the stand-in opponent (or a seat on trust AI) acts after a pause.
        /// </summary>
        public void StartTurn(int seatIndex)
        {
            GameLogicUtil.SetCurServerGameConfigId(Game.GameConfigId);
            Game.CurPlayerIndex = seatIndex;
            if (seatIndex == 0)
            {
                GCRoundNumber round = new GCRoundNumber();
                round.roundNumber = Game.RoundNumber;
                SendToAll(round);
            }
            GCCurPlayer cur = new GCCurPlayer();
            cur.curSeatIndex = seatIndex;
            cur.turnNextPlayer = true;
            SendToAll(cur);
            foreach (int seat in HumanSeats())
            {
                if (seat != seatIndex)
                {
                    // A seat waiting for its turn has no end turn to offer.
                    Game.PlayerList[seat].ShowButton(ButtonType.ButtonTypeEndTurn, false);
                }
            }

            Player player = Game.PlayerList[seatIndex];
            if (Game.CardDealer.remainCount() == 0)
            {
                Game.RefillCardDealer();
            }
            if (Game.CardDealer.remainCount() == 0)
            {
                End(null, false);
                return;
            }
            player.MoveCards(CardPositionType.Dealer, CardPositionType.InHand, 1);
            if (player.Energy < GameConstant.MAX_PLAY_ENERGY_LIMIT)
            {
                player.ChangeEnergy(1, true);
            }
            player.CheckActiveCardsInHand();
            if (Seats[seatIndex] == null || player.TrustAiRunning)
            {
                // The service's tick lets the AI act once the clients have shown the table and the
                // config's pause has passed, so a person's trust cancelled takes effect at its next turn.
                AiActsAt = Shown.AddSeconds(Config.PauseAiTimeBeginTurn);
                return;
            }
            // A person attacks with a card it can pay for; the rules ask for a discard only when it
            // has none and its hand is over the limit.
            player.AllowActionsForSelectCards(CardPositionType.InHand, (int)ActionType.Attack);
            if (!player.CheckHasCardsMatchAllowActionsForSelectCards() && player.CardsInHand.Count > HandCount)
            {
                player.AllowActionsForSelectCards(CardPositionType.InHand, (int)ActionType.Discard);
            }
            player.ShowButton(ButtonType.ButtonTypeEndTurn, true);
            player.StartMyTurnCountDownTimer();
        }

        /// <summary>
        /// GameLogic's pickers choose: the costliest card it can attack with (or defend a waiting
        /// attack with), else a card to discard when the hand is over its limit, else it passes.
        /// </summary>
        public void ActByAi(Player player)
        {
            if (PendingAttack != null)
            {
                player.AtkBiggestSelectCardsAndActionMatchAllowActionsForSelectCards();
                Act(player, player.RandomSelectCardsMatchAllowActionsForSelectCards[0].TransferId, ActionType.OnlySelect);
                return;
            }
            player.AllowActionsForSelectCards(CardPositionType.InHand, (int)ActionType.Attack);
            if (player.CheckHasCardsMatchAllowActionsForSelectCards())
            {
                player.AtkBiggestSelectCardsAndActionMatchAllowActionsForSelectCards();
                Act(player, player.RandomSelectCardsMatchAllowActionsForSelectCards[0].TransferId, ActionType.Attack);
                return;
            }
            player.AllowActionsForSelectCards(CardPositionType.InHand, (int)ActionType.Discard);
            if (player.CardsInHand.Count > HandCount && player.CheckHasCardsMatchAllowActionsForSelectCards())
            {
                player.RandomDecideSelectCardsAndActionMatchAllowActionsForSelectCards();
                Act(player, player.RandomSelectCardsMatchAllowActionsForSelectCards[0].TransferId, ActionType.Discard);
                return;
            }
            EndTurn(player);
        }

        /// <summary>
        /// One card action of the seat whose turn it is, or the defence of a waiting attack (a plain
        /// selection of a card the defender was offered); false when the card or action isn't offered.
        /// </summary>
        public bool Act(Player player, int cardTransferId, ActionType actionType)
        {
            Card card = player.CardsInHand.Find(p => p.TransferId == cardTransferId);
            if (PendingAttack != null)
            {
                if (player != Acting || actionType != ActionType.OnlySelect || !player.CardsMatchAllowActionsForSelectCards.Contains(card))
                {
                    return false;
                }
                GameLogicUtil.SetCurServerGameConfigId(Game.GameConfigId);
                Defend(player, card);
                return true;
            }
            if (actionType == ActionType.OnlySelect && player.AllowSelectCardsActionTypes == (int)ActionType.Attack)
            {
                // The client sends a card clicked under an attack-only offer as a plain selection.
                actionType = ActionType.Attack;
            }
            if (!player.IsMyTurn() || card == null || (actionType != ActionType.Attack && actionType != ActionType.Discard)
                || (card.CanActionTypes & (int)actionType) == 0)
            {
                return false;
            }
            GameLogicUtil.SetCurServerGameConfigId(Game.GameConfigId);
            player.AllowSelectCards = false;
            player.ShowButton(ButtonType.ButtonTypeEndTurn, false);
            if (actionType == ActionType.Discard)
            {
                player.MoveOneCard(CardPositionType.InHand, CardPositionType.Rubbish, card);
                Finish(player);
            }
            else
            {
                // The attack's answer finishes the action.
                Attack(player, card);
            }
            return true;
        }

        private void Finish(Player player)
        {
            if (player.IsWin())
            {
                End(player, false);
                return;
            }
            EndTurn(player);
        }

        /// <summary>
        /// The attacker pays the card's cost and lays it down face down; the defender may answer
        /// with a card it could attack with. A person picks it (the countdown moves to it and the
        /// table waits), the stand-in opponent or a trusted seat picks by AI at once.
        /// </summary>
        private void Attack(Player attacker, Card card)
        {
            attacker.ChangeEnergy(-card.Template.AttackCost, false);
            attacker.MoveOneCard(CardPositionType.InHand, CardPositionType.BattleFieldAttacker, card);
            attacker.NormalAttackStart(card);
            Player defender = attacker.NextPlayer;
            defender.CheckActiveCardsInHand();
            defender.AllowActionsForSelectCards(CardPositionType.InHand, (int)ActionType.Attack);
            bool canDefend = defender.CheckHasCardsMatchAllowActionsForSelectCards();
            PendingAttack = card;
            if (!canDefend)
            {
                Defend(defender, null);
            }
            else if (Seats[defender.SeatIndex] == null || defender.TrustAiRunning)
            {
                ActByAi(defender);
            }
            else
            {
                // The offer goes out again now that the table waits on the defender.
                defender.AllowActionsForSelectCards(CardPositionType.InHand, (int)ActionType.Attack);
                if (attacker.CountdownTimer.IsRunning)
                {
                    attacker.StopCountdownTimer();
                }
                defender.SetAndPlayCountdownTimer();
            }
        }

        /// <summary>
        /// The waiting attack is answered with that card (null: none), paid as an attack is, and
        /// revealed, and the attacker's action finishes. A higher ATK wins: the attacker's card
        /// becomes its capture (while it has room) and the defence is discarded; otherwise the
        /// attack is discarded and the defence goes back to hand.
        /// </summary>
        private void Defend(Player defender, Card defence)
        {
            Card card = PendingAttack;
            Player attacker = Game.PlayerList[Game.CurPlayerIndex];
            PendingAttack = null;
            defender.AllowSelectCards = false;
            if (defender.CountdownTimer.IsRunning)
            {
                defender.StopCountdownTimer();
            }
            if (defence != null)
            {
                defender.ChangeEnergy(-defence.Template.AttackCost, false);
                defender.MoveOneCard(CardPositionType.InHand, CardPositionType.BattleFieldOpponent, defence);
            }
            bool won = defence == null || card.Template.ATK > defence.Template.ATK;
            // No card uses a passive skill here; the card captured is named before the reveal,
            // which the client plays as the battle when there is a defence.
            attacker.AttackSkillCardId(null, won && attacker.CardsCapture.Count < GameConstant.MAX_CARD_COUNT_IN_CAPTURE ? card : null);
            attacker.NormalAttackEnd(defence != null);
            if (won)
            {
                attacker.MoveOneCard(CardPositionType.BattleFieldAttacker,
                    attacker.CardsCapture.Count < GameConstant.MAX_CARD_COUNT_IN_CAPTURE ? CardPositionType.Capture : CardPositionType.Rubbish, card);
                if (defence != null)
                {
                    defender.MoveOneCard(CardPositionType.BattleFieldOpponent, CardPositionType.Rubbish, defence);
                }
            }
            else
            {
                attacker.MoveOneCard(CardPositionType.BattleFieldAttacker, CardPositionType.Rubbish, card);
                defender.MoveOneCard(CardPositionType.BattleFieldOpponent, CardPositionType.InHand, defence);
            }
            Finish(attacker);
        }

        public void EndTurn(Player player)
        {
            if (Game.CurGameStatus != GameStatus.GS_Play || !player.IsMyTurn() || PendingAttack != null)
            {
                return;
            }
            if (player.CardsInHand.Count > HandCount)
            {
                // A hand over the limit is cut down to it by a discard before the turn ends.
                player.AllowActionsForSelectCards(CardPositionType.InHand, (int)ActionType.Discard);
                return;
            }
            player.AllowSelectCards = false;
            if (player.CountdownTimer.IsRunning)
            {
                player.StopCountdownTimer();
            }
            // A round ends when the turn comes back to the first seat.
            if (player.NextPlayer.SeatIndex == 0)
            {
                Game.RoundNumber += 1;
            }
            StartTurn(player.NextPlayer.SeatIndex);
        }

        /// <summary>
        /// Ends the game with that winner (null: a draw) and hands it to the service to settle.
        /// </summary>
        public void End(Player winner, bool abort)
        {
            Game.WinPlayer = winner;
            Game.EndGame(winner == null, abort ? "quit" : "end");
            m_service.SettleGame(this, abort);
        }
    }
}

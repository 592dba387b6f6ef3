/*
 * Holds the server-side state of one seat in a card game and carries out the seat's actions. It
 * keeps the seat's own piles, reaches the shared piles (dealer, the three battlefield slots and
 * the discard pile) through Game, and reports every change to the client through
 * Game.GameLogicInterface. Init must run before anything that reads Game or attributes. Card
 * selection runs in a fixed order: AllowActionsForSelectCards writes the Allow* filter,
 * CheckHasCardsMatchAllowActionsForSelectCards or CheckOpponeHasCapturesCanSelect fills
 * CardsMatchAllowActionsForSelectCards, and an AI picker stores one card in
 * RandomSelectCardsMatchAllowActionsForSelectCards. CardCanSelectedByAllow checks a client's
 * choice against the same filter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetMessageCommon;

namespace GameLogic
{
    public class Player
    {
        /// <summary>
        /// A new random Guid is made when the Player is constructed. It has no setter and is
        /// independent of the seat.
        /// </summary>
        Guid guid = System.Guid.NewGuid();
        public Guid Guid { get { return guid; } }

        // Tracking this player's seat (client UI)
        public int SeatIndex
        {
            get { return m_seatIndex; }
            set { m_seatIndex = value;}
        }
        /// <summary>
        /// This seat number is the player's index into Game.PlayerList, as CurrentExcecutePlayer
        /// uses it. It is also the first argument of almost every GameLogicInterface call, so it
        /// decides which client a notification refers to.
        /// </summary>
        int m_seatIndex;

        /// <summary>
        /// 在游戏中随机加入的牌。
        /// 在Server游戏正式开始前初始化，游戏开始后不能改变内容。
        /// </summary>
        public List<Card> PrivateCardTemplateIds
        {
            get { return m_privateCardTemplateIds; }
        }
        List<Card> m_privateCardTemplateIds = new List<Card>();

        public bool TrustAiRunning
        {
            get { return m_trustAiRunning; }
        }

        /// <summary>
        /// While this flag is true, SetAndPlayCountdownTimer, SetAndPlayCountdownTimerToSelf,
        /// PlayCountdownTimer and GiveLittleTimeToFinishOpetion leave the countdown alone.
        /// SetCountdownTimer, PauseCountdownTimer and the Stop methods do not check it.
        /// </summary>
        public void SetTrustAiRunning(bool running)
        {
            m_trustAiRunning = running;
        }
        bool m_trustAiRunning = false;
        DateTime m_pauseAiEndTime = TimeUtil.MinValue ;
        public DateTime PauseAiEndTime { get { return m_pauseAiEndTime; } }
        bool m_enablePauseAi = true;
        public bool EnablePauseAi { get { return m_enablePauseAi; } }

        private bool m_guideOnOff = false;
        public bool GuideOnOff
        {
            get { return m_guideOnOff; }
            set { m_guideOnOff = value; }
        }

        /// <summary>
        /// Only IncreaseIdleUpdateExecuteCount changes this counter, and nothing in this class
        /// resets it, so it counts up for the player's whole lifetime.
        /// </summary>
        int m_idleUpdateExecuteCount = 0;

        readonly int UPDATE_EXECUTE_MAX_COUNT = 30;
        readonly int IDLE_UPDATE_EXECUTE_MAX_COUNT = 1;

        public int IdleUpdateExecuteCount { get { return m_idleUpdateExecuteCount; } }
        public void IncreaseIdleUpdateExecuteCount() { m_idleUpdateExecuteCount++; }

        /// <summary>
        /// Goes through the CheckWinCount property, which has no lower bound, so repeated calls can
        /// take the count below zero.
        /// </summary>
        public void DecreaseCheckWinCount() { CheckWinCount--; }

        /// <summary>
        /// resetPutCardTimes and countUpPutCardTimes change this counter and push the new value to
        /// the client. Writing through the PutCardTimes setter changes it without any notification.
        /// </summary>
        int m_putCardTimes = 0;
        public int PutCardTimes { get { return m_putCardTimes; } set { m_putCardTimes = value; } }
        // Game of this player
        Game m_game;
        /// <summary>
        /// Set by Init. Nearly every member that notifies a client or touches a shared pile
        /// dereferences it, so it must be assigned before those members run.
        /// </summary>
        public Game Game { get { return m_game;} set { m_game = value; } }

        PlayerType m_playerType;
        public PlayerType PlayerType { get { return m_playerType; } set { m_playerType = value; } }

        /// <summary>
        /// Every Prompt, PromptBox, Ask, OtherPrompt and ThirdPrompt call overwrites this value.
        /// ResonseAsk_Ok and ResonseAsk_Cancel therefore reply about whichever text was sent last,
        /// even if that was a prompt rather than an ask.
        /// </summary>
        string m_curAskStringId = null; // 当前的询问字符串ID
        public string CurAskStringId { get { return m_curAskStringId; } }

        //手牌
        List<Card> m_cardsInHand = new List<Card>();
        public List<Card> CardsInHand { get { return m_cardsInHand; } }
        //新兵区
        List<Card> m_cardsWaitingRecruit = new List<Card>();
        public List<Card> CardsWaitingRecruit { get { return m_cardsWaitingRecruit; } }
        //弃牌堆
        List<Card> m_cardsRubbish = new List<Card>();
        /// <summary>
        /// Returns Game's discard list instead of a per-player list, so the Rubbish position of
        /// every player and Game.CardsRubbish are one shared list.
        /// </summary>
        public List<Card> CardsRubbish { get { return this.Game.CardsRubbish; } }
        // 允许匹配型状态下的匹配的牌
        List<Card> m_cardsMatchAllowActionsForSelectCards = new List<Card>();
        /// <summary>
        /// Candidate list shared by the selection helpers.
        /// CheckHasCardsMatchAllowActionsForSelectCards and CheckOpponeHasCapturesCanSelect clear
        /// and refill it. Several AI pickers then sort it in place, which also changes the order
        /// other readers see.
        /// </summary>
        public List<Card> CardsMatchAllowActionsForSelectCards { get { return m_cardsMatchAllowActionsForSelectCards; } set { m_cardsMatchAllowActionsForSelectCards = value; } }
        // 允许匹配型状态下的匹配的并且被随机选中的牌
        List<Card> m_randomSelectCardsMatchAllowActionsForSelectCards = new List<Card>();
        /// <summary>
        /// Holds at most the AI's single pick. setToRandomSelectCardsMatchAllowActionsWithCheck
        /// clears it and adds one card, and GetOpponentSelectedCaptureSeatIndex reads element 0.
        /// </summary>
        public List<Card> RandomSelectCardsMatchAllowActionsForSelectCards { get { return m_randomSelectCardsMatchAllowActionsForSelectCards; } set { m_randomSelectCardsMatchAllowActionsForSelectCards = value; } }
        //游戏状态置入时被选中的牌，用完需要删除
        List<Card> m_cardsSelected = new List<Card>();
        //被选中的一些牌
        public List<Card> CardsSelected { get { return m_cardsSelected; } set { m_cardsSelected = value; } }
        /// <summary>
        /// This field and m_cardWantToUse start as blank Card objects rather than null, so a read
        /// before any assignment gets an empty card instead of a null reference.
        /// </summary>
        Card m_captureSelected = new Card();
        //被选中的资源牌
        public Card CaptureSelected { get { return m_captureSelected; } set { m_captureSelected = value; } }
        Card m_cardWantToUse = new Card();
        //主动使用的牌
        public Card CardWantToUse { get { return m_cardWantToUse; } set { m_cardWantToUse = value; } }

        CampType m_campSelected = CampType.CampTypeUnknown;
        public CampType CampSelected { get { return m_campSelected; } set { m_campSelected = value; } }
        /// <summary>
        /// MoveCards and MoveOneCard replace the contents, not append to them, each time cards go
        /// from WaitRecruit to InHand. Every other move leaves the list as it was.
        /// </summary>
        List<Card> m_cardLastRecruit = new List<Card>();
        public List<Card> CardLastRecruit { get { return m_cardLastRecruit; } set { m_cardLastRecruit = value; } }

        Card m_OpponentSelectCapture = null;
        public Card OpponentSelectCapture { get { return m_OpponentSelectCapture; } set { m_OpponentSelectCapture = value; } }

        // Current card in play
        public Card AttackCardInBattleField { get { return this.Game.AttackerCard[0]; } }
        /// <summary>
        /// Like AttackCardInBattleField, these read element 0 of a Game battlefield list. If that
        /// slot is empty, the List indexer throws ArgumentOutOfRangeException.
        /// </summary>
        public Card DefendCardInBattleField { get { return this.Game.OpponentCard[0]; } }
        public Card StrategyCardInBattleField { get { return this.Game.StrategyCard[0]; } }
        //反击区
        List<Card> m_cardsCapture = new List<Card>();
        public List<Card> CardsCapture { get { return m_cardsCapture; } set { m_cardsCapture = value; } }

        //对手
        private Player m_opponent = null;
        /// <summary>
        /// Assigned from outside, and also overwritten by randomSelectOtherCaptureExceptCampType
        /// with whoever holds the chosen capture. OpponentMoveCards, OpponentMoveOneCard and most
        /// strategy prompts dereference it.
        /// </summary>
        public Player Opponent { get { return m_opponent; } set { m_opponent = value; } }

        private Player m_attacker = null;
        public Player Attacker { get { return m_attacker; } set { m_attacker = value; } }

        private bool m_enableWinCheck;
        public bool EnableWinCheck { get { return m_enableWinCheck; } set { m_enableWinCheck = value; } }

        private bool m_isSecondShipo = false;
        public bool IsSecondShipo { get { return m_isSecondShipo; } set { m_isSecondShipo = value; } }
        
        private Player m_theThirdPlayer = null;
        public Player TheThirdPlayer { get { return m_theThirdPlayer; } set { m_theThirdPlayer = value; } }

        private bool m_winInAttack = false;
        public bool WinInAttack { get { return m_winInAttack; } set { m_winInAttack = value; } }

        private Card m_winInAttackCard = null;
        public Card WinInAttackCard { get { return m_winInAttackCard; } set { m_winInAttackCard = value; } }

        private Card m_trophyCardInAttack = null;
        public Card TrophyCardInAttack { get { return m_trophyCardInAttack; } set { m_trophyCardInAttack = value; } }

        private CardPositionType m_trophyCardPositionTypeInAttack;
        public CardPositionType TrophyCardPositionTypeInAttack { get { return m_trophyCardPositionTypeInAttack; } set { m_trophyCardPositionTypeInAttack = value; } }


        //5个阶段执行的玩家数
        int m_hasExecutePlayerCount = 0;
        /// <summary>
        /// The rotation starts at this player's own seat and steps by m_hasExecutePlayerCount,
        /// wrapping around. For example, with seat 2 among 3 players and a count of 1, it gives (2
        /// + 1) % 3 = 0, the player at index 0.
        /// </summary>
        public Player CurrentExcecutePlayer { get { return Game.PlayerList[(this.SeatIndex + m_hasExecutePlayerCount) % Game.PlayerList.Count]; } }
        public Player NextPlayer { get { return Game.nextPlayer(this); } }
        public Player PreviousPlayer { get { return Game.previousPlayer(this); } }


        int m_checkWinCount = 0;
        public int CheckWinCount { get { return m_checkWinCount; } set { m_checkWinCount = value; } }


        #region 子状态上下文以及相关数据

        /// <summary>
        /// The Allow* fields below are the current selection filter. AllowActionsForSelectCards
        /// writes all of them together and sends them to the client.
        /// CheckHasCardsMatchAllowActionsForSelectCards and CardCanSelectedByAllow then test cards
        /// against these same values.
        /// </summary>
        CardPositionType m_allowCardPositionType;
        public CardPositionType AllowCardPositionType { get { return m_allowCardPositionType; } set { m_allowCardPositionType = value; } }

        /// <summary>
        /// A bit mask of ActionType values; each check tests (int)action &amp; mask. When the mask
        /// equals exactly Selectable or exactly Strategy, the scans also accept cards that are
        /// Done.
        /// </summary>
        int m_AllowSelectCardsActionTypes;
        public int AllowSelectCardsActionTypes { get { return m_AllowSelectCardsActionTypes; } set { m_AllowSelectCardsActionTypes = value; } }

        int m_allowCampsForSelectCards;
        public int AllowCampsForSelectCards { get { return m_allowCampsForSelectCards; } set { m_allowCampsForSelectCards = value; } }

        StrategyType m_allowStrategyTypeForSelectCards = StrategyType.StrategNONE;
        public StrategyType AllowStrategyTypeForSelectCards { get { return m_allowStrategyTypeForSelectCards; } set { m_allowStrategyTypeForSelectCards = value; } }

        bool m_allowStrategyTypeEnableForSelectCards;  // 是否允许或者拒绝选择当前策略类型。
        public bool AllowStrategyTypeEnableForSelectCards { get { return m_allowStrategyTypeEnableForSelectCards; } set { m_allowStrategyTypeEnableForSelectCards = value; } }

        bool m_allowSelectCards = false;
        public bool AllowSelectCards { get { return m_allowSelectCards; } set { m_allowSelectCards = value; } }

        /// <summary>
        /// Both bounds are inclusive. Until AllowActionsForSelectCards runs, the two max fields are
        /// 0, so only cards with ATK or strategy cost 0 pass the range checks.
        /// </summary>
        int m_allowATK_min = 0;
        int m_allowATK_max;
        public int AllowATK_min { get { return m_allowATK_min; } set { m_allowATK_min = value; } }
        public int AllowATK_max { get { return m_allowATK_max; } set { m_allowATK_max = value; } }
        int m_allowStrategyCost_min = 0;
        int m_allowStrategyCost_max;
        public int AllowStrategyCost_min { get { return m_allowStrategyCost_min; } set { m_allowStrategyCost_min = value; } }
        public int AllowStrategyCost_max { get { return m_allowStrategyCost_max; } set { m_allowStrategyCost_max = value; } }

        int m_allowSelectCardByCardActionTypes;//筛选可被选中牌的方式type: 1-攻击+反击，2-被动技能，4-策略，8-全部，0-都不允许
        public int AllowSelectCardByCardActionTypes { get { return m_allowSelectCardByCardActionTypes; } set { m_allowSelectCardByCardActionTypes = value; } }
        int m_allowClass;
        public int AllowClass { get { return m_allowClass; } set { m_allowClass = value; } }

        bool m_allowSelectOpponentCaptures = false;
        public bool AllowSelectOpponentCaptures { get { return m_allowSelectOpponentCaptures; } set { m_allowSelectOpponentCaptures = value; } }

        /// <summary>
        /// Sized to the number of ButtonType names. ShowButton indexes it by the enum's integer
        /// value, so ButtonType values must run from 0 up to one below that count.
        /// </summary>
        bool[] m_showButtonStatus = new bool[Enum.GetNames(typeof(ButtonType)).Length];
        public bool[] ShowButtonStatus { get { return m_showButtonStatus; } set { m_showButtonStatus = value; } }

        GCAsk m_lastGCAsk = null;
        public GCAsk LastGCAsk { get { return m_lastGCAsk; } set { m_lastGCAsk = value; } }

        GCPromptBox m_lastGCPromptBox = null;
        public GCPromptBox LastGCPromptBox { get { return m_lastGCPromptBox; } set { m_lastGCPromptBox = value; } }

        GCAllowActionsForSelectCards m_lastGCAllowActionsForSelectCards = null;
        public GCAllowActionsForSelectCards LastGCAllowActionsForSelectCards { get { return m_lastGCAllowActionsForSelectCards; } set { m_lastGCAllowActionsForSelectCards = value; } }
        GCAllowSelectOpponentCaptures m_lastGCAllowSelectOpponentCaptures = null;
        public GCAllowSelectOpponentCaptures LastGCAllowSelectOpponentCaptures { get { return m_lastGCAllowSelectOpponentCaptures; } set { m_lastGCAllowSelectOpponentCaptures = value; } }
        GCShowSelectCampPanel m_lastGCShowSelectCampPanel = null;
        public GCShowSelectCampPanel LastGCShowSelectCampPanel { get { return m_lastGCShowSelectCampPanel; } set { m_lastGCShowSelectCampPanel = value; } }


        #endregion

        bool m_hasClientReady = false;
        public bool HasClientReady { get { return m_hasClientReady; } }
        public void SetClientReady(bool ready)
        {
            m_hasClientReady = ready;
        }

        bool m_online;
        public bool Online { get { return m_online; } }
        public void SetOnline(bool online)
        {
            m_online = online;
        }

        /// <summary>
        /// Init binds CountdownTimer to this player, and it drives the turn clock that the
        /// Set/Play/Pause/Stop methods below control. TriggerTimer is only changed through
        /// SetAndPlayTriggerTimer and StopTriggerTimer.
        /// </summary>
        CountdownTimer m_countdownTimer = new CountdownTimer();
        public CountdownTimer CountdownTimer { get { return m_countdownTimer; } }
        CountdownTimer m_triggerTimer = new CountdownTimer();
        public CountdownTimer TriggerTimer { get { return m_triggerTimer; } }
        /// <summary>
        /// Read by StartMyTurnCountDownTimer, where each recorded timeout cuts five seconds from
        /// the next turn's time.
        /// </summary>
        int m_TimeoutCount = 0;
        public int TimeoutCount { get { return m_TimeoutCount; } set { m_TimeoutCount = value; } }

        #region AI判定相关

        public int NeedCountOfCardInHandSelf;
        public int NeedCountOfCardInHandOpponent;
        public int NeedCountOfCardsCaptureSelf;
        public int NeedCountOfCardsCaptureOpponent;
        public int OpponentNeedCountOfHandCardAfter2ndShipo;
        public int SelfNeedCountOfHandCardAfter2ndShipo;
        public bool NeedCanAttackCardInHandOpponent;

        /// <summary>
        /// Only the first hand card of the requested strategy type is checked against Energy. If
        /// that card costs more than the current Energy, the result is false even when a cheaper
        /// card of the same type is further back in the hand.
        /// </summary>
        public bool HasCardInHandStrategyIs(StrategyType findType)
        {
            Card findCard = m_cardsInHand.Find(delegate(Card p) { return p.IsStrategyType(findType); });
            if (findCard != null)
            {
                if (Energy >= findCard.Template.StrategyCost)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns true at the first hand card for which Card.IsCanActiveBy(Attack) holds for this
        /// seat. No energy test is made in this method itself.
        /// </summary>
        public bool HasCardAndEnoughEnergyInHandCanAttack()
        {
            foreach (Card i in this.CardsInHand)
            {
                if (i.IsCanActiveBy(ActionType.Attack, this.Game, this.SeatIndex))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Counts every hand card whose IsStrategyType matches; Done state and cost play no part.
        /// </summary>
        public int CountOfCardInHandStrategyIs(StrategyType findType)
        {
            List<Card> findCard = m_cardsInHand.FindAll(delegate(Card p) { return p.IsStrategyType(findType); });
            return findCard.Count;
        }

        /// <summary>
        /// Takes the captures that are neither expCampType nor Han, and uses the camp of the first
        /// of them as a second excluded camp. For example, with expCampType Wei and a Shu capture,
        /// it counts hand cards that are not Wei, Shu or Han. It returns 0 when no such capture
        /// exists.
        /// </summary>
        public int CountOfCardInHandCaptureforWinNeed(CampType expCampType)
        {
            List<Card> captureFindCards = m_cardsCapture.FindAll(delegate(Card p) { return ((p.Template.Camp != (int)expCampType) && (p.Template.Camp != (int)CampType.Han)); });
            if (captureFindCards.Count == 0)
            {
                return 0; // 不存在
            }
            List<Card> findCard = m_cardsInHand.FindAll(delegate(Card p) { return ((p.Template.Camp != (int)expCampType) && (p.Template.Camp != captureFindCards[0].Template.Camp) && (p.Template.Camp != (int)CampType.Han)); });
            return findCard.Count;
        }
        // 反击区中除主势力和中立势力外的牌是否只差一种势力
        public bool CheckCaptureInSoonWinState(CampType mainKingCampType)
        {
            // Cases for captures outside the main camp and Han: none gives false; one gives true;
            // two give true only if both share a camp; three or more fall through to false.
            List<Card> captureFindCard = m_cardsCapture.FindAll(delegate(Card p) { return ((p.Template.Camp != (int)mainKingCampType) && (p.Template.Camp != (int)CampType.Han)); });
            switch (captureFindCard.Count)
            {
                case 0:
                    return false;
                case 1:
                    return true;
                case 2:
                    if (captureFindCard[0].Template.Camp != captureFindCard[1].Template.Camp)
                        return false;
                    return true;
            }
            return false;
        }
        //中立势力置外，剩下两个势力中对键玩家不需要的阵营
        public CampType getNeedCaptureCampTypeInSoonWinState(CampType mainKingCampType)
        {
            // Returns CampTypeUnknown when there is no qualifying capture, or when there are two
            // qualifying captures of different camps. Otherwise the first qualifying capture's
            // camp is the one excluded below.
            List<Card> captureFindCard = m_cardsCapture.FindAll(delegate(Card p) { return ((p.Template.Camp != (int)mainKingCampType) && (p.Template.Camp != (int)CampType.Han)); });
            if (captureFindCard.Count == 0)
                return CampType.CampTypeUnknown;
            else if ((captureFindCard.Count == 2) && (captureFindCard[0].Template.Camp != captureFindCard[1].Template.Camp))
                return CampType.CampTypeUnknown;
            // Every enum value other than that capture camp, the main camp, Han, All and
            // CampTypeUnknown overwrites needCamp, so the last such value in enum order wins. If
            // Wei, Shu and Wu are the only other values, main Wei with a Shu capture yields Wu.
            CampType needCamp = CampType.CampTypeUnknown;
            foreach (CampType e in System.Enum.GetValues(typeof(CampType)))
            {
                if (e == (CampType)(captureFindCard[0].Template.Camp))
                    continue;
                if (e == mainKingCampType)
                    continue;
                if (e == CampType.Han || e == CampType.All || e == CampType.CampTypeUnknown)
                    continue;
                needCamp = e;
            }
            return needCamp;
        }

        /// <summary>
        /// Only the capture pile is read here. It counts captures whose camp is neither expCampType
        /// nor Han.
        /// </summary>
        public int CountOfCardInCaptureExpCampTypeExpCard(CampType expCampType)
        {
            List<Card> captureFindCards = m_cardsCapture.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)expCampType) && (p.Template.Camp != (int)CampType.Han)); });
            return captureFindCards.Count;
        }

        /// <summary>
        /// Cards are excluded by TemplateId, so every hand card sharing expCard's template is left
        /// out, not just expCard itself.
        /// </summary>
        public int CountOfCardInHandExpCampTypeExpCard(CampType expCampType,Card expCard)
        {
            List<Card> findCard = m_cardsInHand.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)expCampType) && (p.Template.Camp != (int)CampType.Han) && (p.TemplateId != expCard.TemplateId)); });
            return findCard.Count;
        }

        /// <summary>
        /// True when the first two capture cards are the two camps other than the main one, in
        /// either order. For example, main Shu with captures [Wu, Wei] gives true. Han or a
        /// repeated camp gives false, and a main camp outside Wei, Shu and Wu always gives false.
        /// </summary>
        public bool checkCapturesInWinState(CampType mainCampType)
        {
            // With fewer than two captures it is false at once. Captures after the second are
            // never looked at.
            List<Card> capturesInhand = GetCardsList(CardPositionType.Capture);
            if (capturesInhand.Count < 2)
                return false;
            if (mainCampType == CampType.Wei)
            {
                if ((capturesInhand[0].Template.Camp == (int)CampType.Shu) && (capturesInhand[1].Template.Camp == (int)CampType.Wu))
                    return true;
                else if ((capturesInhand[0].Template.Camp == (int)CampType.Wu) && (capturesInhand[1].Template.Camp == (int)CampType.Shu))
                    return true;
            }
            if (mainCampType == CampType.Shu)
            {
                if ((capturesInhand[0].Template.Camp == (int)CampType.Wei) && (capturesInhand[1].Template.Camp == (int)CampType.Wu))
                    return true;
                else if ((capturesInhand[0].Template.Camp == (int)CampType.Wu) && (capturesInhand[1].Template.Camp == (int)CampType.Wei))
                    return true;
            }
            if (mainCampType == CampType.Wu)
            {
                if ((capturesInhand[0].Template.Camp == (int)CampType.Shu) && (capturesInhand[1].Template.Camp == (int)CampType.Wei))
                    return true;
                else if ((capturesInhand[0].Template.Camp == (int)CampType.Wei) && (capturesInhand[1].Template.Camp == (int)CampType.Shu))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Only the inclusive ATK range is tested here; Done cards are counted too. Compare
        /// CountOfCardInHandATKRangeOf, which skips Done cards.
        /// </summary>
        public int CountOfCardInHandNotDoneCheckATKRangeOf(int minATK, int maxATK)
        {
            List<Card> findCard = m_cardsInHand.FindAll(delegate(Card p) { return ((p.Template.ATK >= minATK) && (p.Template.ATK <= maxATK)); });

            return findCard.Count;
        }
        /// <summary>
        /// Done is not tested. The exclusion compares TemplateId, so all copies of except's
        /// template drop out of the count.
        /// </summary>
        public int CountOfCardInHandNotDoneCheckATKRangeOfExcept(int minATK, int maxATK, Card except)
        {
            List<Card> findCard = m_cardsInHand.FindAll(delegate(Card p) { return ((p.Template.ATK >= minATK) && (p.Template.ATK <= maxATK) && (p.TemplateId != except.TemplateId)); });

                return findCard.Count;
             }
        /// <summary>
        /// Camp is matched as a bit mask. With wantCampTypes set to Wei | Shu, a card passes when
        /// its Camp shares any bit with that mask.
        /// </summary>
        public int CountOfCardInHandNotDoneInCampTypeCheckATKRangeOfExcept(int minATK, int maxATK, Card except, int wantCampTypes)
        {//手牌是否有可以攻击的常规牌
            List<Card> findCard = m_cardsInHand.FindAll(delegate(Card p)
            {
                return ((p.Template.ATK >= minATK) && (p.Template.ATK <= maxATK) && (p.TemplateId != except.TemplateId) && (p.Template.Camp & wantCampTypes) != 0);
            });

            return findCard.Count;
        }
        /// <summary>
        /// Uses the same filter shape as the ATK version but on StrategyCost, again with inclusive
        /// bounds, TemplateId exclusion and a camp bit mask.
        /// </summary>
        public int CountOfCardInHandNotDoneInCampTypeCheckStrategyCostRangeOfExcept(int minStrategyCost, int maxStrategyCost, Card except, int wantCampTypes)
        {
            List<Card> findCard = m_cardsInHand.FindAll(delegate(Card p)
            {
                return ((p.Template.StrategyCost >= minStrategyCost) && (p.Template.StrategyCost <= maxStrategyCost) && (p.TemplateId != except.TemplateId) && (p.Template.Camp & wantCampTypes) != 0);
            });

            return findCard.Count;
        }

        /// <summary>
        /// The only ATK-range counter here that skips cards already marked Done.
        /// </summary>
        public int CountOfCardInHandATKRangeOf(int minATK, int maxATK)
        {
            List<Card> findCard = m_cardsInHand.FindAll(delegate(Card p) { return ((p.Template.ATK >= minATK) && (p.Template.ATK <= maxATK) && (!p.Done)); });

            return findCard.Count;
        }

        /// <summary>
        /// Excludes by TemplateId rather than by card instance, and skips Done cards.
        /// </summary>
        public int CountOfCardInHandNotDoneWithout(Card exceptCard)
        {
            List<Card> findCard = m_cardsInHand.FindAll(delegate(Card p) { return ((p.TemplateId != exceptCard.TemplateId) && (!p.Done)); });

            return findCard.Count;
        }

        /// <summary>
        /// Replaces the selection with the first hand card of the type. Done state, energy and
        /// allowed actions are not checked. When nothing matches, the selection is left empty.
        /// </summary>
        public bool SelectCardInHandStrategyIs(StrategyType findType)
        {
            CardsSelected.Clear();
            Card findCard = m_cardsInHand.Find(delegate(Card p) { return p.IsStrategyType(findType); });

            if (findCard != null)
            {
                CardsSelected.Add(findCard);
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Rebuilds CardsSelected from the given pile. A card must match the strategy type and pass
        /// IsCanActiveBy(Strategy). It is then added once for each allowed action bit that its
        /// CanActionTypes also has, so one card can appear several times.
        /// </summary>
        public bool selectCanActCardByStrategyType(CardPositionType positionType, StrategyType findType)
        {
            CardsSelected.Clear();
            List<Card> cardsInHand = GetCardsList(positionType);
            List<Card> cardsWantTo = cardsInHand.FindAll(delegate(Card p) { return p.IsStrategyType(findType);});
            if (cardsWantTo.Count > 0)
            {
                foreach (Card e in cardsWantTo)
                {
                    if (!e.IsCanActiveBy(ActionType.Strategy, this.Game, SeatIndex))
                        continue;
                    foreach (ActionType a in System.Enum.GetValues(typeof(ActionType)))
                    {
                        if (((int)a & AllowSelectCardsActionTypes) == 0)
                            continue;
                        // A Done card under any mask other than exactly Selectable or exactly
                        // Strategy ends the whole search with false at once. CardsSelected may
                        // still hold cards added before that point.
                        if (AllowSelectCardsActionTypes != (int)ActionType.Selectable && AllowSelectCardsActionTypes != (int)ActionType.Strategy && e.Done)  // 行动能力
                            return false;
                        if ((e.CanActionTypes & (int)a)!=0)
                        {
                            CardsSelected.Add(e);
                        }
                    }
                }
                // Duplicates from the loop above stay in the list when the random index is drawn.
                // A card added for two action bits is therefore twice as likely to be kept as one
                // added once.
                if (CardsSelected.Count > 1)//若找到出牌可选择中随机选取一张
                {
                    int index = RandomUtil.Random(0, CardsSelected.Count - 1);
                    Card temp = CardsSelected[index];
                    CardsSelected.Clear();
                    CardsSelected.Add(temp);
                }
                if (CardsSelected.Count > 0)
                    return true;
                else
                    return false;
            }
            else
            {
                return false;
            }

        }
        /// <summary>
        /// Both counter methods push the new value to the client right after changing it, so the
        /// client display follows every reset and increment.
        /// </summary>
        public void resetPutCardTimes()
        {
            m_putCardTimes = 0;
            m_game.GameLogicInterface.GCPutCardTimesS2C(m_seatIndex, m_putCardTimes);
        }
        public void countUpPutCardTimes()
        {
            m_putCardTimes++;
            m_game.GameLogicInterface.GCPutCardTimesS2C(m_seatIndex, m_putCardTimes);
        }

        //从我胜利的小号中移动希望的牌到我手上
        public void FindWantCardInAllGameToMy(Card wantToCard, CardPositionType targetPosition)
        {
            // Only BattleFieldOpponent is accepted as a target; any other target throws before any
            // search is made.
            if (targetPosition != CardPositionType.BattleFieldOpponent)
                throw new GameLogicException();

            // Players are asked in PlayerList order, and the first one that finds the card moves
            // it. BattleFieldOpponent is Game's shared list, so the card ends up in the same place
            // whichever player finds it. If nobody holds it, GameLogicException is thrown.
            foreach (Player p in this.Game.PlayerList)
            {
                if (p.FindWantCardToMy(wantToCard, targetPosition))
                    return;
            }

            throw new GameLogicException();
        }

        // wantAdjustCardTemplateIds 将顺序调整到列表“头”的卡牌，按照从尾部到头部的方式存储。
        public void AdjustCardsToHead(List<int> wantAdjustCardTemplateIds, CardPositionType sourcePosition)
        {
            // Reversing the ids and then inserting each found card at index 0 leaves them at the
            // head in the order first given. For example, ids [A, B, C] become [C, B, A], and the
            // inserts build A, B, C at the front. The reverse happens in place, so the caller's
            // list stays reversed afterwards.
            List<Card> cards = GetCardsList(sourcePosition);
            wantAdjustCardTemplateIds.Reverse(0, wantAdjustCardTemplateIds.Count);
            foreach (int templateId in wantAdjustCardTemplateIds)
            {
                Card c = cards.Find(delegate(Card p) { return p.TemplateId == templateId; });
                if (c != null)
                {
                    cards.Remove(c);
                    cards.Insert(0, c);
                }
                else
                {
                    LogUtilServer.GameLogic.Info(this.Game.GameTagForLog() + "AdjustCardsToHead Error. can't find card template id = " + templateId);
                }
            }
        }

        // 交换手上的卡牌
        public void ChangeHandInCard(int myCardTemplateId, int wantCardTemplateId)
        {
            // The player's own card is looked up first; if it is missing, the method only logs and
            // nothing moves. Otherwise other players are searched in PlayerList order, and only
            // the first one holding wantCardTemplateId takes part in the swap.
            List<Card> myCards = GetCardsList(CardPositionType.InHand);
            Card c = myCards.Find(p => p.TemplateId == myCardTemplateId);
            if (c == null)
            {
                LogUtilServer.GameLogic.Info(this.Game.GameTagForLog() + "ChangeHandInCard Error. can't find card in my hand. template id = " + myCardTemplateId);
                return;
            }
            bool exchan = false;
            foreach (Player p in this.Game.PlayerList)
            {
                if (p == this)
                    continue;

                List<Card> otherCards = p.GetCardsList(CardPositionType.InHand);
                Card wantcard = otherCards.Find(o => o.TemplateId == wantCardTemplateId);
                if (wantcard != null)
                {
                    // Each card is appended to the end of its new owner's hand. Both hands are
                    // then rechecked, so CanActionTypes is recomputed for the new owner and the
                    // client gets a sync for each seat.
                    exchan = true;
                    otherCards.Remove(wantcard);
                    myCards.Remove(c);
                    otherCards.Add(c);
                    myCards.Add(wantcard);
                    this.CheckActiveCardsInHand();
                    p.CheckActiveCardsInHand();
                    break;
                }
            }
            if (!exchan)
            {
                LogUtilServer.GameLogic.Info(this.Game.GameTagForLog() + "ChangeHandInCard Error. can't find card in other's hand. template id = " + wantCardTemplateId);
                return;
            }
        }

        // 交换手上的资源牌
        public void ChangeHandInCaptureCard(int myCardTemplateId, int wantCardTemplateId)
        {
            // Same swap as ChangeHandInCard, but between capture piles, with capture rechecks.
            // Cards are matched by TemplateId, so the first card with that template on each side
            // is the one moved.
            List<Card> myCards = GetCardsList(CardPositionType.Capture);
            Card c = myCards.Find(p => p.TemplateId == myCardTemplateId);
            if (c == null)
            {
                LogUtilServer.GameLogic.Info(this.Game.GameTagForLog() + "ChangeHandInCaptureCard Error. can't find card in my Capture. template id = " + myCardTemplateId);
                return;
            }
            bool exchan = false;
            foreach (Player p in this.Game.PlayerList)
            {
                if (p == this)
                    continue;
                List<Card> otherCards = p.GetCardsList(CardPositionType.Capture);
                Card wantcard = otherCards.Find(o => o.TemplateId == wantCardTemplateId);
                if (wantcard != null)
                {
                    exchan = true;
                    otherCards.Remove(wantcard);
                    myCards.Remove(c);
                    otherCards.Add(c);
                    myCards.Add(wantcard);
                    this.CheckActiveCardsInCapture();
                    p.CheckActiveCardsInCapture();
                    break;
                }
            }
            if (!exchan)
            {
                LogUtilServer.GameLogic.Info(this.Game.GameTagForLog() + "ChangeHandInCaptureCard Error. can't find card in other's hand. template id = " + wantCardTemplateId);
                return;
            }
        }

        /// <summary>
        /// Walks every CardPositionType through this player's GetCardsList. The shared Game piles
        /// are included, so the first player asked also finds cards in the dealer, battlefield or
        /// discard lists. The card found is moved to targetPosition as seen by this player.
        /// </summary>
        internal bool FindWantCardToMy(Card wantToCard, CardPositionType targetPosition)
        {
            // 在战斗牌堆中查找，如果找到直接移动目标牌到本人牌堆的目标位置，并返回true
            foreach (CardPositionType p in System.Enum.GetValues(typeof(CardPositionType)))
            {
                List<Card> cards = this.GetCardsList(p);
                if (cards.Find(delegate(Card c) { return c.TransferId == wantToCard.TransferId; }) != null)
                {
                    // The wantToCard object that was passed in is the one removed and inserted.
                    // The matched list element is used only to prove that the TransferId is
                    // present in this pile.
                    this.MoveOneCard(p, targetPosition, wantToCard);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region 状态配置阶段使用

        /// <summary>
        /// Completion is measured by m_hasExecutePlayerCount. In a 3-player game,
        /// IsSelfPlayerCompleteExecuted turns true after one MoveToNextExecutePlayer, and
        /// IsAllPlayerCompleteExecuted after three, until ResetCurrentExecutePlayer sets the count
        /// back to 0.
        /// </summary>
        public bool IsAllPlayerCompleteExecuted()
        {
            return (m_hasExecutePlayerCount >= Game.PlayerList.Count);
        }
        public bool IsSelfPlayerCompleteExecuted()
        {
            return (m_hasExecutePlayerCount >= 1);
        }
        public void MoveToNextExecutePlayer()
        {
            m_hasExecutePlayerCount++;
        }
        public void ResetCurrentExecutePlayer()
        {
            m_hasExecutePlayerCount = 0;
        }
        #endregion

        #region Player属性操作
        // 各种属性
        Dictionary<PlayerAttributeKey, long> m_playerAttribute;
        /// <summary>
        /// The dictionary is created and filled by PlayerAttributeUtil.InitDictionary on first
        /// access. Energy, Gold and every attribute change read it through this property.
        /// </summary>
        public Dictionary<PlayerAttributeKey, long> PlayerAttribute
        {
            get
            {
                if (m_playerAttribute == null)
                {
                    m_playerAttribute = new Dictionary<PlayerAttributeKey, long>();
                    PlayerAttributeUtil.InitDictionary(m_playerAttribute);
                }
                return m_playerAttribute;
            }
        }


        //策略费用扣取使用的能力值
        public PlayerAttributeKey PlayerAttributeKeyUseInGame
        {
            // Read from Game on every access, so all players in one game use the same key.
            get
            {
                return this.Game.PlayerAttributeKeyUseInGame;
            }
        }
        /// <summary>
        /// Read straight from the attribute dictionary. ChangeAttribute and ChangeEnergy clamp
        /// Energy at 0, but SetAttribute stores whatever value it is given.
        /// </summary>
        public long Energy
        {
            get
            {
                return PlayerAttribute[PlayerAttributeKey.Energy];
            }
        }
        public long Gold
        {
            get
            {
                return PlayerAttribute[PlayerAttributeKey.Gold];
            }
        }

        /// <summary>
        /// Init puts a zero here for every PlayerAttributeKey. Only ChangeAttribute adds to it;
        /// SetAttribute and ChangeEnergy leave it unchanged.
        /// </summary>
        Dictionary<PlayerAttributeKey, long> m_playerAttributeTotalChange = new Dictionary<PlayerAttributeKey, long>();
        //能力在整个游戏中总共增加或者减少了多少
        public Dictionary<PlayerAttributeKey, long> PlayerAttributeTotalChange
        {
            get
            {
                return m_playerAttributeTotalChange;
            }
            set
            {
                m_playerAttributeTotalChange = value;
            }
        }
        int m_headIconId = 0;  // 对手的头像Id
        public int HeadIconId { get { return m_headIconId; } }

        string m_nickName;  // 用户的昵称,对手的昵称
        public string NickName { get { return m_nickName; } set { m_nickName = value; } }
        #endregion

        /// <summary>
        /// Pairs a camp with the recruit-cost total of its cards, so that
        /// checkLowestCostCampTypeInHand can sort the camps with List.Sort. CompareTo orders by
        /// costSum only and throws ArgumentException for any other type.
        /// </summary>
        private class CampTypeCostSum : IComparable
        {
            public int costSum;
            public CampType camptype;

            public CampTypeCostSum(int cost, CampType type)
            {
                costSum = cost;
                camptype = type;
            }

            public int CompareTo(Object obj)
            {
                CampTypeCostSum temp = obj as CampTypeCostSum;
                if (temp == null)
                {
                    throw new ArgumentException();
                }
                return this.costSum.CompareTo(temp.costSum);
            }
        }

        #region 基础功能
        /// <summary>
        /// Must run once per player before use. It sets Game and binds the countdown timer. It then
        /// adds every attribute key to the running totals, and because Dictionary.Add throws on a
        /// key already present, a second Init on the same player throws.
        /// </summary>
        public void Init(Game game)
        {
            m_game = game;

            CountdownTimer.Init(this);

            foreach (PlayerAttributeKey e in System.Enum.GetValues(typeof(PlayerAttributeKey)))
            {
                this.PlayerAttributeTotalChange.Add(e, 0);
            }
        }

        /// <summary>
        /// All the prompt and ask methods below follow the same three steps. They build a StringTF
        /// from the id and its arguments, store the resolved text as the current ask string, and
        /// send the StringTF to this seat through the matching S2C call.
        /// </summary>
        internal void OtherPrompt(string stringId, params string[] param)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId, param);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.OtherPromptS2C(this.SeatIndex, stringTF);
        }
        internal void ThirdPrompt(string stringId, params string[] param)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId, param);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.ThirdPromptS2C(this.SeatIndex, stringTF);
        }
        /// <summary>
        /// The camp colour string goes in as the second format argument, after param1, so the
        /// localized text must expect it in that position.
        /// </summary>
        internal void PromptWithCampColor(string stringId, string param1, int campType)
        {
            string colorString = GetColorStringFromCampType(campType);
            StringTF stringTF = GameLocalString.getStringTF(stringId, param1, colorString);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.PromptS2C(this.SeatIndex, stringTF);            
        }
        /// <summary>
        /// The overloads differ only in the arguments passed to getStringTF; the int overload
        /// passes its number straight through.
        /// </summary>
        internal void Prompt(string stringId)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.PromptS2C(this.SeatIndex, stringTF);
        }

        internal void Prompt(string stringId, string param1)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId, param1);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.PromptS2C(this.SeatIndex, stringTF);
        }
        internal void Prompt(string stringId, int param1)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId, param1);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.PromptS2C(this.SeatIndex, stringTF);
        }

        /// <summary>
        /// PromptBox variants also send a PromptResponseType, which defaults to WithOut when the
        /// caller gives none.
        /// </summary>
        internal void PromptBoxWithCampColor(string stringId, string param1, int campType, PromptResponseType responseType = PromptResponseType.WithOut)
        {
            string colorString = GetColorStringFromCampType(campType);
            StringTF stringTF = GameLocalString.getStringTF(stringId, param1, colorString);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.PromptBoxS2C(this.SeatIndex, stringTF, responseType);
        }
        internal void PromptBox(string stringId, int param1, PromptResponseType responseType = PromptResponseType.WithOut)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId, param1);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.PromptBoxS2C(this.SeatIndex, stringTF, responseType);
        }
        internal void PromptBox(string stringId, string param1, PromptResponseType responseType = PromptResponseType.WithOut)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId, param1);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.PromptBoxS2C(this.SeatIndex, stringTF, responseType);
        }
        internal void PromptBox(string stringId, PromptResponseType responseType = PromptResponseType.WithOut)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.PromptBoxS2C(this.SeatIndex, stringTF, responseType);
        }

        internal bool CanRecruit()
        {
            return (false);
        }

        internal void ShowDiscardCaptureView()
        {
            this.Game.GameLogicInterface.ShowDiscardCaptureView(SeatIndex);
        }

        /// <summary>
        /// param is a params array placed after optional parameters. A caller who passes format
        /// arguments must therefore also give blockType, price1 and price2 in position. The shorter
        /// overload always sends Normal, Block, 0 and 0.
        /// </summary>
        internal void Ask(string stringId, AskMessegeType msgType, NetMessageCommon.MessageBlockType blockType = NetMessageCommon.MessageBlockType.Block, int price1 = 0, int price2 = 0, params string[] param)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId, param);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.AskS2C(this.SeatIndex, stringTF, msgType, blockType, price1, price2);
        }
        internal void Ask(string stringId, params string[] param)
        {
            StringTF stringTF = GameLocalString.getStringTF(stringId, param);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.AskS2C(this.SeatIndex, stringTF, AskMessegeType.Normal, NetMessageCommon.MessageBlockType.Block, 0, 0);
        }

        /// <summary>
        /// Any camp value outside the four cases keeps the initial default string, so unknown camps
        /// still produce a usable colour argument.
        /// </summary>
        internal string GetColorStringFromCampType(int campType)
        {
            string colorString = "blue";
            switch (campType)
            {
                case (int)CampType.Wei:
                    colorString = "#0a7cdfff"; //blue
                    break;
                case (int)CampType.Shu:
                    colorString = "#f01e1aff"; //red
                    break;
                case (int)CampType.Wu:
                    colorString = "#13d841ff"; //green
                    break;
                case (int)CampType.Han:
                    colorString = "#e08900ff"; //yellow
                    break;
            }
            return colorString;
        }
        internal void AskWithCampColor(string stringId, string param1, int campType)
        {
            string colorString = GetColorStringFromCampType(campType);
            StringTF stringTF = GameLocalString.getStringTF(stringId, param1, colorString);
            m_curAskStringId = GameLocalString.getStringFromStringTF(stringTF);
            m_game.GameLogicInterface.AskS2C(this.SeatIndex, stringTF, AskMessegeType.Normal, NetMessageCommon.MessageBlockType.Block, 0, 0);
        }
        /// <summary>
        /// Both replies name CurAskStringId, so they must come after the Ask they answer and before
        /// any other prompt replaces that value.
        /// </summary>
        internal void ResonseAsk_Ok()
        {
            m_game.GameLogicInterface.AskReplyC2S(this.SeatIndex, CurAskStringId, true); //同意
        }
        internal void ResonseAsk_Cancel()
        {
            m_game.GameLogicInterface.AskReplyC2S(this.SeatIndex, CurAskStringId, false); //拒绝
        }

        //卡牌处理
        internal int CountOfCardIn(CardPositionType cardPositionType)
        {
            return GetCardsList(cardPositionType).Count;
        }
        /// <summary>
        /// Removes from the front, one at a time. count must not exceed the list's length, or
        /// RemoveAt throws.
        /// </summary>
        internal void RemoveCardsFromList(List<Card> cardList, int count)
        {
            for (int i = 0; i < count; i++)
            {
                cardList.RemoveAt(0);
            }
        }
        /// <summary>
        /// Copies the first count cards and then removes them, so the pile's head is taken in
        /// order. For example, dealer [x, y, z] with count 2 returns [x, y] and leaves [z].
        /// </summary>
        internal List<Card> GetCardsFromList(List<Card> cardList, int count)
        {
            List<Card> ret = new List<Card>();

            for (int i = 0; i < count; i++)
            {
                ret.Add(cardList[i]);
            }
            RemoveCardsFromList(cardList, count);
            return ret;
        }
        /// <summary>
        /// Always returns a one-card list. If card is not in cardList, List.Remove just returns
        /// false and the pile is unchanged.
        /// </summary>
        internal List<Card> GetOneCardFromList(List<Card> cardList, Card card)
        {
            List<Card> ret = new List<Card>();
            ret.Add(card);
            cardList.Remove(card);
            return ret;
        }
        /// <summary>
        /// For each selected card, every pile entry with the same TransferId is collected, in
        /// selection order.
        /// </summary>
        internal List<Card> GetCardsFromListByTransferId(List<Card> cardList, List<Card> cardSelectList)
        {
            List<Card> ret = new List<Card>();
            foreach (Card selectCard in cardSelectList)
            {
                foreach (Card c in cardList)
                {
                    if (c.TransferId == selectCard.TransferId)
                    {
                        ret.Add(c);
                    }
                }
            }
            // Removal is done in a second loop because removing inside the foreach above would
            // change the list while it is being enumerated.
            foreach (Card r in ret)
            {
                cardList.Remove(r);
            }
            return ret;
        }

        public List<CommonCardInfo> GetWinCards(CardPositionType cardPositionType)
        {
            List<CommonCardInfo> outList = new List<CommonCardInfo>();
            List<Card> list = GetCardsList(cardPositionType);

            outList.AddRange(this.Game.ConvertCardList2CommonCardInfo(list));

            return outList;
        }
        internal void Update(DateTime now)
        {
        }
        internal void Log(string log)
        {
            LogUtilServer.All.Debug("[FSM LOG] " + log);
            LogUtilServer.GameLogic.Debug("[FSM LOG] " + log);
        }
        /// <summary>
        /// Matches by TemplateId, so any copy of the template counts as present.
        /// </summary>
        internal bool checkCardIsInPosition(CardPositionType position, int templateId)
        {
            List<Card> cardsList = GetCardsList(position);
            int findResultCount = cardsList.FindAll(delegate(Card p) { return p.TemplateId == templateId; }).Count;
            return findResultCount > 0;
        }

        /// <summary>
        /// Dealer and the three battlefield positions return lists owned by Game and shared by all
        /// players. The others belong to this player, except Rubbish, which comes from Game through
        /// CardsRubbish. None holds no card; unlisted positions throw.
        /// </summary>
        internal List<Card> GetCardsList(CardPositionType position)
        {
            switch (position)
            {
                case CardPositionType.Dealer:
                    return m_game.CardDealer.CardList;
                case CardPositionType.WaitRecruit:
                    return this.CardsWaitingRecruit;
                case CardPositionType.InHand:
                    return this.CardsInHand;
                case CardPositionType.Rubbish:
                    return this.CardsRubbish;
                case CardPositionType.BattleFieldAttacker:
                    return m_game.AttackerCard;
                case CardPositionType.BattleFieldOpponent:
                    return m_game.OpponentCard;
                case CardPositionType.BattleFieldStrategy:
                    return m_game.StrategyCard;
                case CardPositionType.Capture:
                    return this.CardsCapture;
                case CardPositionType.None:
                    return new List<Card>();
                default:
                    throw new GameLogicException();
            }
        }
        /// <summary>
        /// The count is clamped to the pile size, the cards are taken from the source head, and
        /// they are inserted at the destination head in the same order. The client is notified, and
        /// then Done is cleared where the rules below require it.
        /// </summary>
        internal void MoveCards(CardPositionType positionFrom, CardPositionType positionTo, int count)
        {
            List<Card> cards = GetCardsList(positionFrom);
            // The clamp turns an over-long request into a partial move. For example, asking for 3
            // from a 2-card dealer pile moves 2, and an empty pile moves nothing but still sends
            // the notification.
            int countToMove = Math.Min(count, cards.Count);
            List<Card> cardsRemoved = GetCardsFromList(cards, countToMove);

            List<Card> destCards = GetCardsList(positionTo);
            destCards.InsertRange(0, cardsRemoved);

            if (positionFrom == CardPositionType.WaitRecruit && positionTo == CardPositionType.InHand)
            {
                CardLastRecruit.Clear();
                CardLastRecruit.AddRange(cardsRemoved);
            }

            // The notification is sent after both lists have changed, so the remaining dealer
            // count it carries already reflects this move.
            m_game.GameLogicInterface.GetCardS2C(SeatIndex, cardsRemoved, m_game.CardDealer.remainCount(), positionFrom, positionTo);
            // 非当前玩家移动牌时，在战斗牌堆中的牌设置活动状态
            if (this.Game.CurPlayerIndex != this.SeatIndex)
            {
                if (positionTo == CardPositionType.InHand || positionTo == CardPositionType.Capture)
                {
                    // Cards reaching hand or capture have Done cleared only when this player is
                    // not the current one. On the current player's own turn, Done stays as it was.
                    foreach (Card card in cardsRemoved)
                    {
                        SetCardDone(card, false);
                    }
                }
            }
            // 移入弃牌时清除已执行状态
            if (positionTo == CardPositionType.Rubbish)
            {
                foreach (Card card in cardsRemoved)
                {
                    // Cards entering the discard pile always lose Done, whoever's turn it is.
                    SetCardDone(card, false);
                }
            }
        }
        /// <summary>
        /// Single-card form of MoveCards with the same head insert, recruit record, notification
        /// and Done rules. The card is removed by List.Remove and is not checked to be in the
        /// source first.
        /// </summary>
        internal void MoveOneCard(CardPositionType positionFrom, CardPositionType positionTo, Card card)
        {
            List<Card> cards = GetCardsList(positionFrom);
            List<Card> cardsRemoved = GetOneCardFromList(cards, card);

            List<Card> destCards = GetCardsList(positionTo);
            destCards.InsertRange(0, cardsRemoved);

            if (positionFrom == CardPositionType.WaitRecruit && positionTo == CardPositionType.InHand)
            {
                CardLastRecruit.Clear();
                CardLastRecruit.AddRange(cardsRemoved);
            }

            m_game.GameLogicInterface.GetCardS2C(SeatIndex, cardsRemoved, m_game.CardDealer.remainCount(), positionFrom, positionTo);

            // 非当前玩家移动牌时，在战斗牌堆中的牌设置活动状态
            if (this.Game.CurPlayerIndex != this.SeatIndex)
            {
                if (positionTo == CardPositionType.InHand || positionTo == CardPositionType.Capture)
                {
                    SetCardDone(card, false);
                }
            }
            // 移入弃牌时清除已执行状态
            if (positionTo == CardPositionType.Rubbish)
            {
                SetCardDone(card, false);
            }
        }
        /// <summary>
        /// Looks the card up by TransferId in the source pile only. A card that is not found is
        /// passed on as null.
        /// </summary>
        internal void MoveOneCard(CardPositionType positionFrom, CardPositionType positionTo, int cardTransferId)
        {
            List<Card> cards = GetCardsList(positionFrom);
            Card card = cards.Find(delegate(Card p) { return p.TransferId == cardTransferId; });
            MoveOneCard(positionFrom, positionTo, card);
        }
        /// <summary>
        /// These act through the Opponent's own GetCardsList. Shared piles such as dealer,
        /// battlefield and discard are the same lists, but hand, recruit and capture are the
        /// Opponent's, and the notification uses the Opponent's seat.
        /// </summary>
        internal void OpponentMoveCards(CardPositionType positionFrom, CardPositionType positionTo, int count)
        {
            Opponent.MoveCards(positionFrom, positionTo, count);
        }
        internal void OpponentMoveOneCard(CardPositionType positionFrom, CardPositionType positionTo, Card card)
        {
            Opponent.MoveOneCard(positionFrom, positionTo, card);
        }
        /// <summary>
        /// Moves the selected hand cards, matched by TransferId, to the target head. Unlike
        /// MoveCards it neither clears Done nor records CardLastRecruit. Selected cards that are
        /// not in hand are simply skipped.
        /// </summary>
        internal void MoveSelectedCardsInHandTo(CardPositionType cardPositionType)
        {
            if (cardPositionType == CardPositionType.InHand)
                throw new GameLogicException();
            List<Card> cards = GetCardsFromListByTransferId(CardsInHand, CardsSelected);
            GetCardsList(cardPositionType).InsertRange(0, cards);


            m_game.GameLogicInterface.GetCardS2C(
                SeatIndex,
                cards,
                m_game.CardDealer.remainCount(),
                CardPositionType.InHand,
                cardPositionType
                );
        }
        /// <summary>
        /// All selected cards must come from one pile, and that pile must differ from the target,
        /// or it throws. It also throws on an empty selection. As in MoveCards, the cards go to the
        /// front of the target.
        /// </summary>
        internal void MoveSelectedCardsTo(CardPositionType targetCardPositionType)
        {
            if (CardsSelected.Count == 0)
                throw new GameLogicException();
            // 检查所有的选中牌是不是只有一个来源
            CardPositionType sourcePosition = CardPositionType.InHand;
            // The InHand start value of sourcePosition is always replaced on the first pass.
            // checkCount only keeps the first card from being compared against that placeholder.
            int checkCount = 0;
            foreach (Card c in CardsSelected)
            {
                // GetCardInWhichPosition throws if a selected card is in none of this player's
                // piles, so a stale selection fails here before anything moves.
                CardPositionType t = GetCardInWhichPosition(c);
                if (checkCount > 0)
                {
                    if (sourcePosition != t)
                    {
                        throw new GameLogicException();
                    }
                }
                sourcePosition = t;
                checkCount++;
            }
            // 检查是不是要移动的牌位置相同
            if (sourcePosition == targetCardPositionType)
                throw new GameLogicException();


            {
                // The source pile is emptied of the selected cards before the target list is
                // written, so nothing is left in two piles when the client is notified.
                List<Card> candListSource = GetCardsList(sourcePosition);
                {
                    List<Card> cards = GetCardsFromListByTransferId(candListSource, CardsSelected);

                    this.GetCardsList(targetCardPositionType).InsertRange(0, cards);

                    m_game.GameLogicInterface.GetCardS2C(
                        this.SeatIndex,
                        cards,
                        m_game.CardDealer.remainCount(),
                        sourcePosition,
                        targetCardPositionType
                        );
                }
            }
        }
        /// <summary>
        /// Puts the card at the front of the target. A card not in hand results in an empty move
        /// that is still notified.
        /// </summary>
        internal void MoveSelectedOneCardInHandTo(Card cardSelected, CardPositionType cardPositionType)
        {
            if (cardPositionType == CardPositionType.InHand)
                throw new GameLogicException();
            List<Card> cardSelect = new List<Card>();
            cardSelect.Add(cardSelected);

            List<Card> cards = GetCardsFromListByTransferId(CardsInHand, cardSelect);//移入牌堆
            GetCardsList(cardPositionType).InsertRange(0, cards);

            m_game.GameLogicInterface.GetCardS2C(
                SeatIndex,
                cards,
                m_game.CardDealer.remainCount(),
                CardPositionType.InHand,
                cardPositionType
                );
        }
        internal void ShowOrDiscardCurrentStrategyCard()
        {
            // The strategy id selects the broadcast text and where the card on the strategy field
            // goes. Texts with the "IStartStrategyToOpponent" key also name the Opponent. Some ids
            // send the card to Rubbish, and the rest return it to hand.
            int strategyId = CardWantToUse.Template.StrategyId;
            // The start sound is played before the prompt and the move, for every id, including
            // ones that end in the default branch.
            playStrategyStartSounds();
            switch (strategyId)
            {
                case 1:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.Rubbish, 1);
                    break;
                case 2:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 3:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 5:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 4:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 6:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 7:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 8:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 9:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 12:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.Rubbish, 1);
                    break;
                case 20:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.Rubbish, 1);
                    break;
                case 13:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 15:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 18:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.Rubbish, 1);
                    break;
                // Only this case checks Opponent for null, and it falls back to the prompt without
                // an opponent name. The other cases that name Opponent need it to be set.
                case 19:
                    if (Opponent != null)
                        OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    else
                        OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.Rubbish, 1);
                    break;
                case 16:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.Rubbish, 1);
                    break;
                case 17:
                    OtherPrompt("IStartStrategyToOpponent", this.NickName, Opponent.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 21:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 22:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 23:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 24:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;
                case 25:
                    OtherPrompt("IWanttoStartStrategy", this.NickName, CardWantToUse.StrategyTemplate.Name);
                    MoveCards(CardPositionType.BattleFieldStrategy, CardPositionType.InHand, 1);
                    break;

                // An unknown id is only logged. The strategy card stays on the field, because no
                // MoveCards call is made.
                default:
                    LogUtilServer.All.Error("Unknown in ShowOrDiscardCurrentStrategyCard. curStrategyId = " + strategyId);
                    break;
            }
        }

        internal void playStrategyStartSounds()
        {
            int strategyId = CardWantToUse.Template.StrategyId;
            if ((strategyId == 13) || (strategyId == 22))//战法、倒戈 相关音效取消
                return;
            // The sound comes from the local strategy model for this id. A null or empty
            // StartSound plays nothing.
            string soundString = LocalModels.LocalModelManager.Instance.GetStrategy_StrategyModelInstance().GetElementById(strategyId).StartSound;
            if (soundString != null && soundString.Length > 0)
                PlaySound(soundString);
        }

        /// <summary>
        /// Looks up Game.LastRubbishCard by TransferId in the shared discard pile and moves it to
        /// the head of the target. If that card is no longer in the pile, an empty move is still
        /// sent to the client.
        /// </summary>
        internal void MoveLastCardInRubbishTo(CardPositionType cardPositionType)
        {
            if (cardPositionType == CardPositionType.Rubbish)
                throw new GameLogicException();

            List<Card> cardSelect = new List<Card>();
            cardSelect.Add(this.Game.LastRubbishCard);
            List<Card> cards = GetCardsFromListByTransferId(CardsRubbish, cardSelect);//移入牌堆
            GetCardsList(cardPositionType).InsertRange(0, cards);

            m_game.GameLogicInterface.GetCardS2C(
                SeatIndex,
                cards,
                m_game.CardDealer.remainCount(),
                CardPositionType.Rubbish,
                cardPositionType
                );
        }
        /// <summary>
        /// For Attack, a card needs the Attack bit and an AttackCost within Energy. Any other
        /// action type uses the Passive bit and StrategyCost instead. Done cards never count. For
        /// example, with Energy 2, a non-Done attack card costing 2 counts and one costing 3 does
        /// not.
        /// </summary>
        public int CountOfCardsAvailableForEnergy(ActionType actionType)
        {
            List<Card> findCard = CardsInHand.FindAll(delegate(Card p)
            {
                return ((actionType == ActionType.Attack ? ((p.CanActionTypes & (int)ActionType.Attack) != 0) : ((p.CanActionTypes & (int)ActionType.Passive) != 0)) && (!p.Done) && ((actionType == ActionType.Attack ? p.Template.AttackCost : p.Template.StrategyCost) <= Energy));  // 行动能力

            });
            return findCard.Count;
        }

        /// <summary>
        /// Counts King-class hand cards and excludes by TemplateId, so every copy of except's
        /// template is left out.
        /// </summary>
        public int CountOfCardsInHandForKing(Card except)
        {
            List<Card> findCard = CardsInHand.FindAll(delegate(Card p) { return ((p.Template.Class == (int)ClassType.King) && (p.TemplateId != except.TemplateId)); });

            return findCard.Count;
        }

        /// <summary>
        /// Han wins when the king list holds at least one Han card and the other cards hold three
        /// or more Han cards. Otherwise the camp of the first non-Han card in out_OtherInHandCards
        /// is returned, or CampTypeUnknown if there is none. Neither list is changed.
        /// </summary>
        public CampType calculateWinCampType(List<Card> out_KingList, List<Card> out_OtherInHandCards)
        {
            int kingCount = out_KingList.FindAll(delegate(Card p) { return ((p.Template.Camp == (int)CampType.Han)); }).Count;
            int cardCount = out_OtherInHandCards.FindAll(delegate(Card p) { return ((p.Template.Camp == (int)CampType.Han)); }).Count;
            if ((kingCount > 0) && (cardCount >= 3))
                return CampType.Han;
            List<Card> cardInhand = out_OtherInHandCards.FindAll(delegate(Card p) { return ((p.Template.Camp != (int)CampType.Han)); });
            if (cardInhand.Count > 0)
                return (CampType)cardInhand[0].Template.Camp;
            return CampType.CampTypeUnknown;
        }

        //手牌区选择的时候，系统为防止选择了已经完毕的牌，给一个条件过滤器
        internal void AllowActionsForSelectCards(CardPositionType cardpositionType, int actionTypes, int campTypes = (int)(CampType.All),
            StrategyType strategyType = StrategyType.StrategNONE, bool strategyTypeEnable = true,
            int ATK_min = 0, int ATK_max = int.MaxValue, int allowClassType = (int)(ClassType.King | ClassType.General), int strategyCost_min = 0, int strategyCost_max = 9, int selectCardByCardActionTypes=(int)(ActionType.Attack | ActionType.Passive | ActionType.Strategy))
        {
            // Every filter field is overwritten, including those the caller left at their
            // defaults, so a narrower earlier filter never carries over. AllowSelectCards is
            // switched on, and the same values are sent to the client.
            AllowCardPositionType = cardpositionType;
            AllowSelectCardsActionTypes = actionTypes;
            AllowCampsForSelectCards = campTypes;
            AllowStrategyTypeForSelectCards = strategyType;
            AllowStrategyTypeEnableForSelectCards = strategyTypeEnable;
            AllowSelectCards = true;
            AllowATK_min = ATK_min;
            AllowATK_max = ATK_max;
            AllowStrategyCost_min = strategyCost_min;
            AllowStrategyCost_max = strategyCost_max;
            AllowSelectCardByCardActionTypes = selectCardByCardActionTypes;
            AllowClass = allowClassType;
            m_game.GameLogicInterface.AllowActionsForSelectCardsS2C(this.SeatIndex, cardpositionType, actionTypes, campTypes, strategyType, strategyTypeEnable, ATK_min, ATK_max, allowClassType, strategyCost_min, strategyCost_max, selectCardByCardActionTypes);
        }
        /// <summary>
        /// Leaves every other filter at its default, including strategy cost 0 to 9 and the King or
        /// General classes.
        /// </summary>
        internal void AllowActionsForSelectCards(CardPositionType cardpositionType, int actionTypes, int ATK_min, int ATK_max)
        {
            AllowActionsForSelectCards(cardpositionType, actionTypes, (int)(CampType.All),
                StrategyType.StrategNONE, true, ATK_min, ATK_max);
        }

        /// <summary>
        /// Only the class mask differs from the defaults, and the ATK range is opened to 0 through
        /// int.MaxValue.
        /// </summary>
        internal void AllowActionsForSelectCardsForClass(CardPositionType cardpositionType, int actionTypes,  int allowClassType)
        {
            AllowActionsForSelectCards(cardpositionType, actionTypes, (int)(CampType.All),
                StrategyType.StrategNONE, true, 0, int.MaxValue, allowClassType);
        }
        /// <summary>
        /// Sets the flag locally and tells this seat's client in one step.
        /// </summary>
        internal void AllowSelectForOpponentCaptures(bool isAllow)
        {
            AllowSelectOpponentCaptures = isAllow;
            m_game.GameLogicInterface.AllowSelectOpponentCapturesS2C(this.SeatIndex, isAllow);
        }

        // 玩家中是否存在反击牌
        internal bool CheckOpponeHasCapturesCanSelect()
        {
            // Replaces the candidate list with the next player's captures followed by the previous
            // player's. It returns whether any were found, and the Allow* filter is not applied.
            CardsMatchAllowActionsForSelectCards.Clear();
            List<Card> CapturesNext = NextPlayer.GetCardsList(CardPositionType.Capture);
            List<Card> CapturesPre = PreviousPlayer.GetCardsList(CardPositionType.Capture);
            CardsMatchAllowActionsForSelectCards.AddRange(CapturesNext);
            CardsMatchAllowActionsForSelectCards.AddRange(CapturesPre);
            return CardsMatchAllowActionsForSelectCards.Count > 0;
        }
        // 根据消息状态的允许动作和成员变量，检查是不是有牌可以选择
        internal bool CheckHasCardsMatchAllowActionsForSelectCards()
        {
            // Every allowed action bit triggers a full pass over the filtered pile. A card passes
            // when it meets the camp, class, ATK, card-type and strategy-cost limits and has that
            // action bit in CanActionTypes. When AllowStrategyTypeForSelectCards is set, it must
            // also use exactly that strategy.
            CardsMatchAllowActionsForSelectCards.Clear();
            List<Card> cards = GetCardsList(AllowCardPositionType);
            foreach (ActionType a in System.Enum.GetValues(typeof(ActionType)))
            {
                if (((int)a & AllowSelectCardsActionTypes) == 0)
                    continue;
                foreach (Card card in cards)
                {
                    // Done cards are kept out unless the mask is exactly Selectable or exactly
                    // Strategy, the same exemption that selectCanActCardByStrategyType uses.
                    if ((AllowSelectCardsActionTypes != (int)ActionType.Selectable) && (AllowSelectCardsActionTypes != (int)ActionType.Strategy) && card.Done)  // 行动能力
                        continue;
                    if (AllowStrategyTypeForSelectCards != StrategyType.StrategNONE && card.Template.StrategyId != (int)AllowStrategyTypeForSelectCards)  // 限定使用该策略的牌扫描
                        continue;
                    if ((card.Template.Camp & AllowCampsForSelectCards) == 0)  // 满足势力匹配
                        continue;
                    if ((card.Template.Class & AllowClass) == 0)  // 满足兵种匹配
                        continue;
                    if (card.Template.ATK < AllowATK_min || card.Template.ATK > AllowATK_max)  // 满足攻击力限制
                        continue;
                    if (!CanSelectByAnyAllowSelectCardByCardActionTypes(card))  // 满足type限制
                        continue;
                    if (card.Template.StrategyCost < AllowStrategyCost_min || card.Template.StrategyCost > AllowStrategyCost_max)  // 满足策略加速度限制
                        continue;
                    if ((card.CanActionTypes & (int)a) != 0)  // 满足当前动作扫描(注意必须放在最后保证最优先显示),最后销定，(一张牌可以因为多种类型而被添加到列表里，比如判断被动技能和策略，被添加一次，再次添加看重复)
                    {
                        // A card can pass under several action bits, so the TransferId lookup
                        // keeps it in the candidate list only once.
                        if (CardsMatchAllowActionsForSelectCards.Find(delegate(Card p) { return p.TransferId == card.TransferId; }) == null)
                            CardsMatchAllowActionsForSelectCards.Add(card);
                    }

                }
            }
            return CardsMatchAllowActionsForSelectCards.Count > 0;
        }
        /// <summary>
        /// A Passive bit admits cards with a passive skill, and a Strategy bit admits cards with a
        /// strategy. An Attack bit admits any card at all. For example, with only Passive set, a
        /// card with PassiveSkillId 0 is rejected.
        /// </summary>
        internal bool CanSelectByAnyAllowSelectCardByCardActionTypes(Card card)
        {
            if ((AllowSelectCardByCardActionTypes & (int)(ActionType.Passive)) != 0)
            {
                if (card.Template.PassiveSkillId > 0)
                    return true;
            }
            if ((AllowSelectCardByCardActionTypes & (int)(ActionType.Strategy)) != 0)
            {
                if (card.Template.StrategyId > 0)
                    return true;
            }
            if ((AllowSelectCardByCardActionTypes & (int)(ActionType.Attack)) != 0)
            {
                return true;
            }
            return false;
        }
        // 让AI在可选择牌里面随机选一张牌
        internal void setToRandomSelectCardsMatchAllowActionsWithCheck(Card card)
        {
            // Callers choose a card; this only replaces the one-card result list with it.
            RandomSelectCardsMatchAllowActionsForSelectCards.Clear();
            RandomSelectCardsMatchAllowActionsForSelectCards.Add(card);
        }
        /// <summary>
        /// Picks uniformly among candidates within the inclusive ATK range, Done or not. It returns
        /// false and leaves the earlier pick when none qualify.
        /// </summary>
        public bool randomSelectAtkCardByRangeNoDoneCheck(int minATK, int maxATK) //随机选择的时候#不检查done#
        {
            List<Card> findCard = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.ATK >= minATK) && (p.Template.ATK <= maxATK)); });
            if (findCard.Count > 0)
            {
                int random = RandomUtil.Random(0, findCard.Count - 1);
                setToRandomSelectCardsMatchAllowActionsWithCheck(findCard[random]);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same as the version above, except that Done candidates are skipped.
        /// </summary>
        public bool randomSelectAtkCardByRange(int minATK, int maxATK) //随机选择的时候#检查done#
        {
            List<Card> findCard = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.ATK >= minATK) && (p.Template.ATK <= maxATK) && (!p.Done)); });
            if (findCard.Count > 0)
            {
                int random = RandomUtil.Random(0, findCard.Count - 1);
                setToRandomSelectCardsMatchAllowActionsWithCheck(findCard[random]);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Picks uniformly from the whole candidate list, which must not be empty.
        /// </summary>
        internal void RandomDecideSelectCardsAndActionMatchAllowActionsForSelectCards()
        {
            int index = RandomUtil.Random(0, CardsMatchAllowActionsForSelectCards.Count - 1);
            Card randomSelectCard = CardsMatchAllowActionsForSelectCards[index];
            setToRandomSelectCardsMatchAllowActionsWithCheck(randomSelectCard);
        }
        /// <summary>
        /// Sorts by AttackCost, not ATK, in ascending order, and takes the last entry, the
        /// highest-cost candidate. The shared candidate list stays in this new order.
        /// </summary>
        internal void AtkBiggestSelectCardsAndActionMatchAllowActionsForSelectCards()
        {
            CardsMatchAllowActionsForSelectCards.Sort(delegate(Card p, Card q) { return p.Template.AttackCost - q.Template.AttackCost; });

            setToRandomSelectCardsMatchAllowActionsWithCheck(CardsMatchAllowActionsForSelectCards[CardsMatchAllowActionsForSelectCards.Count - 1]);
        }

        /// <summary>
        /// Prefers candidates outside the main camp and Han, and falls back to every candidate when
        /// there are none. The pick within that set is uniform.
        /// </summary>
        internal void RandomDecideSelectCardsAndActionMatchAllowActionsExpCampType(CampType mainCampType)
        {
            List<Card> allowCard = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han)); });
            if (allowCard.Count == 0)
                allowCard = CardsMatchAllowActionsForSelectCards;

            int random = RandomUtil.Random(0, allowCard.Count - 1);
            Card randomSelectCard = allowCard[random];
            setToRandomSelectCardsMatchAllowActionsWithCheck(randomSelectCard);
        }


        /// <summary>
        /// If a capture outside the main camp and Han exists, candidates of the main camp, Han and
        /// that capture's camp are skipped, unless that leaves nothing. The final pick is random
        /// among the cheapest by RecuritCost.
        /// </summary>
        internal void RandomSelectCardsInHandNeedForZhengSu(CampType mainCampType)
        {
            List<Card> handCards = new List<Card>();
            List<Card> captures = m_cardsCapture.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han)); });
            if (captures.Count > 0)
            {
                handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han) && (p.Template.Camp != captures[0].Template.Camp)); });
                if (handCards.Count == 0)  //集中度光环buff开启时，再可选择的牌只剩一张主键势力时
                    handCards = CardsMatchAllowActionsForSelectCards;
            }
            else
            {
                handCards = CardsMatchAllowActionsForSelectCards;
            }
            // lowestcost starts at int.MaxValue, so any candidate lowers it. Every card tied at
            // that cost then stays in for the random draw.
            int lowestcost = int.MaxValue;
            foreach (Card card in handCards)
            {
                if (card.Template.RecuritCost < lowestcost)
                    lowestcost = card.Template.RecuritCost;
            }
            
            handCards = handCards.FindAll(delegate(Card p) {return p.Template.RecuritCost == lowestcost; });
            int random = RandomUtil.Random(0, handCards.Count - 1);
            setToRandomSelectCardsMatchAllowActionsWithCheck(handCards[random]);
        }
        /// <summary>
        /// Same lowest-recruit-cost draw as above, but only the main camp and Han are excluded.
        /// </summary>
        internal void RandomDecideSelectCardsAndActionMatchAllowActionsExpCampTypeLowestCost(CampType mainCampType)
        {
            List<Card> handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate(Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han)); });
            if (handCards.Count == 0)
                handCards = CardsMatchAllowActionsForSelectCards;

            int lowestcost = int.MaxValue;
            foreach (Card card in handCards)
            {
                if (card.Template.RecuritCost < lowestcost)
                    lowestcost = card.Template.RecuritCost;
            }
            handCards = handCards.FindAll(delegate (Card p) { return p.Template.RecuritCost == lowestcost; });
            int random = RandomUtil.Random(0, handCards.Count - 1);
            setToRandomSelectCardsMatchAllowActionsWithCheck(handCards[random]);
        }

        /// <summary>
        /// When cards outside the main camp and Han exist, the pick is among the lowest
        /// RecuritCost. Only in the fallback to all candidates is the highest ATK used. In both
        /// cases ties are broken at random.
        /// </summary>
        internal void RandomDecideSelectCardsAndActionMatchAllowActionsExpCampTypeBiggestAtk(CampType mainCampType)
        {
            bool atkIsAPriority = true;
            List<Card> handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han)); });
            if (handCards.Count == 0)
            {
                handCards = CardsMatchAllowActionsForSelectCards;
                atkIsAPriority = false;
            }
            int biggestatk = 0;
            int lowestcost = int.MaxValue;
            foreach (Card card in handCards)
            {
                if (atkIsAPriority)
                {
                    if (card.Template.RecuritCost < lowestcost)
                        lowestcost = card.Template.RecuritCost;
                }
                else
                {
                    if (card.Template.ATK > biggestatk)
                        biggestatk = card.Template.ATK;
                }
            }
            if(atkIsAPriority)
                handCards = handCards.FindAll(delegate (Card p) { return p.Template.RecuritCost == lowestcost; });
            else
                handCards = handCards.FindAll(delegate (Card p) { return p.Template.ATK == biggestatk; });
            int random = RandomUtil.Random(0, handCards.Count - 1);
            setToRandomSelectCardsMatchAllowActionsWithCheck(handCards[random]);
        }
        /// <summary>
        /// Sums RecuritCost by camp for Wei, Shu, Wu and Han and returns the camp with the smallest
        /// nonzero sum. For example, Wei 3, Shu 0, Wu 5 and Han 2 give Han. If every sum is zero,
        /// it throws.
        /// </summary>
        internal CampType checkLowestCostCampTypeInHand(List<Card> cardList)
        {
            CampTypeCostSum[] temp = new CampTypeCostSum[4];
            temp[0] = new CampTypeCostSum(0, CampType.Wei);
            temp[1] = new CampTypeCostSum(0, CampType.Shu);
            temp[2] = new CampTypeCostSum(0, CampType.Wu);
            temp[3] = new CampTypeCostSum(0, CampType.Han);
            List<Card> cardsInHand = cardList;
            foreach (Card card in cardsInHand)
            {
                if (card.Template.Camp == (int)CampType.Wei)
                    temp[0].costSum += card.Template.RecuritCost;
                if (card.Template.Camp == (int)CampType.Shu)
                    temp[1].costSum += card.Template.RecuritCost;
                if (card.Template.Camp == (int)CampType.Wu)
                    temp[2].costSum += card.Template.RecuritCost;
                if (card.Template.Camp == (int)CampType.Han)
                    temp[3].costSum += card.Template.RecuritCost;
            }
            List<CampTypeCostSum> sortList = new List<CampTypeCostSum>(temp);
            
            // A camp whose sum is zero is dropped. That includes a camp that has cards whose costs
            // are all 0, so such a camp can never be returned.
            sortList = sortList.FindAll(delegate(CampTypeCostSum p) { return p.costSum != 0; });
            sortList.Sort();
            if (sortList.Count == 0)
            {
                throw new GameLogicException("not enough card in hand for select by ai.");
            }
            return sortList[0].camptype;
        }
        /// <summary>
        /// 征税前法则
        /// </summary>
        /// <param name="mainCampType"></param>
        internal void RandomSelectCardsForDiscardForZhengSu(CampType mainCampType)
        {
            // handCards is chosen by the branches below, then sorted by RecuritCost, and the
            // cheapest is picked. Nothing here is random.
            List<Card> handCards = new List<Card>();

            // When mainCampType is known but no needed capture exists, cards outside the main camp
            // and Neutral are preferred, and otherwise any match is eligible.
            if (mainCampType != CampType.CampTypeUnknown) //只有两个势力存在时
            {
                // When a capture outside the main camp and Han exists, its camp is the target. The
                // first preference is hand cards of that same camp.
                List<Card> needCaptures = m_cardsCapture.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han)); });
                if (needCaptures.Count > 0) //有反击区
                {
                    handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han) && (p.Template.Camp == needCaptures[0].Template.Camp)); });
                    if (handCards.Count == 0)    //没有反击牌手牌有三种势力时，先弃牌换取反击牌
                    {
                        // With no card of the capture camp, cards of the remaining camp are tried.
                        // Several such cards keep only the first one. A single one switches to
                        // every candidate that lacks its TemplateId. None falls back to every
                        // candidate.
                        handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han) && (p.Template.Camp != needCaptures[0].Template.Camp)); });
                        if (handCards.Count > 1)//若有一张不满足反击条件的牌，就只剩这一张能弃
                        {
                            
                            Card temp = handCards[0];
                            handCards = new List<Card>();
                            handCards.Add(temp);
                        }
                        else if(handCards.Count == 1)//若弃牌后牌的张数不满足反击条件，就弃中立牌
                        {
                            handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return (p.TemplateId != handCards[0].TemplateId); });
                        }
                        else if(handCards.Count == 0)//若都不满足，就全弃
                            handCards = CardsMatchAllowActionsForSelectCards;
                    }

                }
                else
                {
                    handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han)); });
                    if (handCards.Count == 0)
                        handCards = CardsMatchAllowActionsForSelectCards;
                }
            }
            else //当三种势力都存在时
            {  //计算那种势力卡牌需要的解雇费最低，先弃绝选择势力
                // With no main camp, the camp with the lowest recruit total across the whole hand
                // is found, and then candidates of that camp are taken.
                CampType cmpType = checkLowestCostCampTypeInHand(GetCardsList(CardPositionType.InHand));
                handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate(Card p) { return (p.Template.Camp == (int)cmpType); });
            }
            // The sort puts the lowest RecuritCost first, so element 0 is the cheapest card left
            // after the branches above.
            handCards.Sort(delegate(Card p, Card q) { return p.Template.RecuritCost - q.Template.RecuritCost; });
            setToRandomSelectCardsMatchAllowActionsWithCheck(handCards[0]);
        }

        /// <summary>
        /// 征兵法则
        /// </summary>
        /// <param name="mainCampType"></param>
        internal void RandomSelectCardsForDiscardForHighAi(CampType mainCampType)
        {
            // With a main camp, off-camp candidates go through checkLowestCostCampTypeInHand to
            // choose a camp. Without off-camp candidates, the main camp and Han are used. With no
            // main camp, the lowest-cost camp of the whole hand is used. The cheapest card in the
            // result is picked.
            List<Card> handCards;
            if (mainCampType != CampType.CampTypeUnknown)//只有两种势力时
            {
                handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han)); });
                if (handCards.Count <= 0)
                    handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.Camp == (int)mainCampType) || (p.Template.Camp == (int)CampType.Han)); });
                else
                {
                    CampType cmpType = checkLowestCostCampTypeInHand(handCards);
                    handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate(Card p) { return (p.Template.Camp == (int)cmpType); });
                }
            }
            else//三种势力都存在时
            {
                CampType cmpType = checkLowestCostCampTypeInHand(GetCardsList(CardPositionType.InHand));
                handCards = CardsMatchAllowActionsForSelectCards.FindAll(delegate(Card p) { return (p.Template.Camp == (int)cmpType); });
            }
            handCards.Sort(delegate(Card p, Card q) { return p.Template.RecuritCost - q.Template.RecuritCost; });
            setToRandomSelectCardsMatchAllowActionsWithCheck(handCards[0]);
        }
        // 根据扫描结果随机选择一个允许选择的牌里面最低的费用的牌
        internal void RandomDecideLowCostSelectCardsAndActionMatchAllowActionsForSelectCards()
        {
            // Sorts the shared candidate list in place by RecuritCost, ascending, and reads its
            // first cost as the minimum. It then draws at random among all tied cards, so the list
            // must not be empty.
            CardsMatchAllowActionsForSelectCards.Sort(delegate(Card left, Card right)
                                                        {
                                                            if (left.Template.RecuritCost > right.Template.RecuritCost)
                                                                return 1;
                                                            else if (left.Template.RecuritCost == right.Template.RecuritCost)
                                                                return 0;
                                                            else
                                                                return -1;
                                                        }
                                                        );
            int LowestRecruitCost = CardsMatchAllowActionsForSelectCards[0].Template.RecuritCost;
            List<Card> LowestCostCardsMatchAllowActionsForSelectCards = new List<Card>();
            foreach (Card card in CardsMatchAllowActionsForSelectCards)
            {
                if (card.Template.RecuritCost == LowestRecruitCost)
                {
                    LowestCostCardsMatchAllowActionsForSelectCards.Add(card);
                }
            }
            int random = RandomUtil.Random(0, LowestCostCardsMatchAllowActionsForSelectCards.Count - 1);
            Card randomSelectCard = LowestCostCardsMatchAllowActionsForSelectCards[random];
            setToRandomSelectCardsMatchAllowActionsWithCheck(randomSelectCard);
        }

        //选择派系
        internal CampType SelectCampTypeForFanJian(CampType mainCampType)//反间
        {
            // Collects every enum value other than the main camp, Han and CampTypeUnknown, in enum
            // order. Only the first two entries are used afterwards.
            List<CampType> otherCamp = new List<CampType>();
            foreach (CampType e in System.Enum.GetValues(typeof(CampType)))
            {
                if (e == mainCampType)
                    continue;
                if (e == CampType.Han)
                    continue;
                if (e == CampType.CampTypeUnknown)
                    continue;
                otherCamp.Add(e);
            }
            //对方胜利时所需要的资源牌有哪些
            List<Card> targetCaps = GetCardsList(CardPositionType.Capture);
            bool camp01Capture = false;
            bool camp02Capture = false;
            foreach (Card c in targetCaps)
            {
                if (c.Template.Camp == (int)(otherCamp[0]))
                    camp01Capture = true;
                if (c.Template.Camp == (int)(otherCamp[1]))
                    camp02Capture = true;
            }
            // Returns the first of those two camps that is missing from this player's captures. If
            // both are missing, it picks one at random; if both are present, it returns the first.
            if (!camp01Capture && !camp02Capture)
            {
                int random = RandomUtil.Random(0, 1);
                return otherCamp[random];
            }
            else if (camp01Capture && (!camp02Capture))
                return otherCamp[1];
            else if ((!camp01Capture) && camp02Capture)
                return otherCamp[0];
            return otherCamp[0];
        }
        /// <summary>
        /// Draws 0, 1 or 2 and maps them to Wei, Shu and Wu. Any other draw throws.
        /// </summary>
        internal CampType RandomSelectCampType()
        {
            int random = RandomUtil.Random(0, 2);
            CampType ret;
            switch (random)
            {
                case 0:
                    ret = CampType.Wei;
                    break;

                case 1:
                    ret = CampType.Shu;
                    break;
                case 2:
                    ret = CampType.Wu;
                    break;

                default:
                    throw new GameLogicException();
            }
            return ret;
        }

        //做最贵的势力
        internal CampType CostBigestSelectCampType()
        {
            // Sums RecuritCost for Wei, Shu and Wu in hand and returns a camp with the highest
            // sum, choosing at random on ties. For example, Wei 4, Shu 4 and Wu 1 give Wei or Shu.
            // An empty hand ties all three at 0.
            int[] tempBuff = new int[3];

            List<Card> cardsInHand = m_cardsInHand;
            foreach (Card card in cardsInHand)
            {
                if (card.Template.Camp == (int)CampType.Wei)
                    tempBuff[0] += card.Template.RecuritCost;
                if (card.Template.Camp == (int)CampType.Shu)
                    tempBuff[1] += card.Template.RecuritCost;
                if (card.Template.Camp == (int)CampType.Wu)
                    tempBuff[2] += card.Template.RecuritCost;
            }

            List<int> tempList = new List<int>(tempBuff);
            tempList.Sort();
            int maxCost = tempList[tempList.Count - 1];

            List<int> maxCostCampTypeList = new List<int>();
            for (int i = 0; i < tempBuff.Length; i++)
            {
                if (tempBuff[i] == maxCost)
                    maxCostCampTypeList.Add(i);
            }
            int random = RandomUtil.Random(0, maxCostCampTypeList.Count - 1);
            switch (maxCostCampTypeList[random])
            {
                case 0:
                    return CampType.Wei;
                case 1:
                    return CampType.Shu;
                case 2:
                    return CampType.Wu;
                default:
                    throw new GameLogicException();
            }
        }

        /// <summary>
        /// Only Wei, Shu and Wu have names here; any other value throws with the enum name as the
        /// message.
        /// </summary>
        internal string GetCampChineseName(CampType type)
        {
            string campString = string.Empty;
            switch (type)
            {
                case CampType.Wei:
                    campString = "魏";
                    break;
                case CampType.Shu:
                    campString = "蜀";
                    break;
                case CampType.Wu:
                    campString = "吴";
                    break;
                default:
                    throw new GameLogicException(type.ToString());
            }
            return campString;
        }

        /// <summary>
        /// Prefers candidates whose camp equals the Attacker's CampSelected, and otherwise draws
        /// from every candidate. Attacker must be set.
        /// </summary>
        internal void RandomSelectTheCampSameCardOrSelectTheOtherCard()
        {
            List<Card> cardsMatchAllowActionsByCamp = CardsMatchAllowActionsForSelectCards.FindAll(delegate(Card p) { return p.Template.Camp == (int)(Attacker.CampSelected); });
            Card card;
            if (cardsMatchAllowActionsByCamp.Count > 0)
            {
                int random = RandomUtil.Random(0, cardsMatchAllowActionsByCamp.Count - 1);
                card = cardsMatchAllowActionsByCamp[random];
            }
            else
            {
                int random = RandomUtil.Random(0, CardsMatchAllowActionsForSelectCards.Count - 1);
                card = CardsMatchAllowActionsForSelectCards[random];
            }
            setToRandomSelectCardsMatchAllowActionsWithCheck(card);
        }
        /// <summary>
        /// Returns without picking when there are no candidates. Han captures are preferred, and
        /// otherwise any candidate is drawn at random.
        /// </summary>
        internal void RandomSelectCaptureForCaptureDiscard()
        {
            if (CardsMatchAllowActionsForSelectCards.Count == 0) //对面胜利势力没有反击区牌
            {
                return;
            }
            List<Card> cardsMatchAllowActionsByCamp = CardsMatchAllowActionsForSelectCards.FindAll(delegate(Card p) { return p.Template.Camp == (int)CampType.Han; });
            Card card;
            if (cardsMatchAllowActionsByCamp.Count > 0)
            {
                int random = RandomUtil.Random(0, cardsMatchAllowActionsByCamp.Count - 1);
                card = cardsMatchAllowActionsByCamp[random];
            }
            else
            {
                int random = RandomUtil.Random(0, CardsMatchAllowActionsForSelectCards.Count - 1);
                card = CardsMatchAllowActionsForSelectCards[random];
            }
            setToRandomSelectCardsMatchAllowActionsWithCheck(card);
        }

        /// <summary>
        /// Han captures go first. Next comes the largest camp group if it holds two or more.
        /// Failing that, a main-camp capture is chosen, or a random one if there is none or no main
        /// camp. It returns false only when there are no candidates at all.
        /// </summary>
        internal bool RandomSelectCaptureForCaptureDiscardForDifficlut(CampType mainCampType)
        {
            if (CardsMatchAllowActionsForSelectCards.Count == 0) //对面胜利势力没有反击区牌
            {
                return false;
            }
            List<Card> neutralCapture = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return p.Template.Camp == (int)CampType.Han; });
            Card card;
            if (neutralCapture.Count > 0)
            {
                int random = RandomUtil.Random(0, neutralCapture.Count - 1);
                card = neutralCapture[random];
                setToRandomSelectCardsMatchAllowActionsWithCheck(card);
                return true;
            }

            List<Card> weiCapture = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return p.Template.Camp == (int)CampType.Wei; });
            List<Card> shuCapture = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return p.Template.Camp == (int)CampType.Shu; });
            List<Card> wuCapture = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return p.Template.Camp == (int)CampType.Wu; });
            // Ties favour Shu over Wei, and Wu wins only with a strictly larger count. For
            // example, Wei 2, Shu 2 and Wu 1 select Shu, while Wei 2, Shu 1 and Wu 2 select Wei.
            int maxNum = weiCapture.Count > shuCapture.Count ? weiCapture.Count : shuCapture.Count;

            int maxCampType = (weiCapture.Count > shuCapture.Count) ? (int)CampType.Wei : (int)CampType.Shu;
            maxCampType = wuCapture.Count > maxNum ? (int)CampType.Wu : maxCampType;
            maxNum = wuCapture.Count > maxNum ? wuCapture.Count : maxNum;
            if (maxNum > 1) //优先反击自己有多的势力
            {
                List<Card> maxNumCapture = weiCapture;
                switch (maxCampType)
                {
                    case (int)CampType.Wei:
                        maxNumCapture = weiCapture;
                        break;
                    case (int)CampType.Shu:
                        maxNumCapture = shuCapture;
                        break;
                    case (int)CampType.Wu:
                        maxNumCapture = wuCapture;
                        break;
                }
                int random = RandomUtil.Random(0, maxNumCapture.Count - 1);
                card = maxNumCapture[random];
                setToRandomSelectCardsMatchAllowActionsWithCheck(card);
                return true;
            }
            else
            {
                if (mainCampType == CampType.CampTypeUnknown) //都只有一张时随机
                {
                    int random = RandomUtil.Random(0, CardsMatchAllowActionsForSelectCards.Count - 1);
                    card = CardsMatchAllowActionsForSelectCards[random];
                    setToRandomSelectCardsMatchAllowActionsWithCheck(card);
                    return true;
                }
                else
                {
                    List<Card> NormalMainCapture = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return p.Template.Camp == (int)mainCampType; });
                    if (NormalMainCapture.Count > 0) //有自己势力的牌时反击自己的势力
                    {
                        card = NormalMainCapture[0];
                        setToRandomSelectCardsMatchAllowActionsWithCheck(card);
                        return true;
                    }
                    else
                    {
                        int random = RandomUtil.Random(0, CardsMatchAllowActionsForSelectCards.Count - 1);
                        card = CardsMatchAllowActionsForSelectCards[random];
                        setToRandomSelectCardsMatchAllowActionsWithCheck(card);                      
                        return true;
                    }
                }
            }
        }
        /// <summary>
        /// Changes ATK on the card's Template and clamps it to the inclusive range, which is 0 to 9
        /// by default. For example, 7 plus 5 becomes 9. Afterwards a hand sync is sent for every
        /// seat, not just this one.
        /// </summary>
        internal void ChangeCardATK(Card card, int changeValue, int maxValue = 9, int minValue = 0)
        {
            card.Template.ATK += changeValue;
            if (card.Template.ATK > maxValue)
                card.Template.ATK = maxValue;
            if (card.Template.ATK < minValue)
                card.Template.ATK = minValue;
            foreach (Player p in this.Game.PlayerList)
            {
                this.Game.GameLogicInterface.GCSyncCardsInfoS2C(p.SeatIndex, CardPositionType.InHand, false);
            }
        }

        /// <summary>
        /// effectTurns defaults to -1 and is passed on unchanged to the card's buff manager.
        /// </summary>
        internal void AddCardBuff(Card card, CardBuffType buffType, int intValue, int effectTurns = -1)
        {
            card.CardBuffManager.AddBuff(buffType, intValue, effectTurns);
        }

        /// <summary>
        /// For each position, dirty cards are collected before their flags are cleared and their
        /// removable buffs deleted. Reversing that order would return nothing. Shared piles are
        /// included, so a call by one player also clears flags for cards other players see.
        /// </summary>
        internal List<Card> GetDirtyCards()
        {
            List<Card> ret = new List<Card>();
            foreach (CardPositionType p in System.Enum.GetValues(typeof(CardPositionType)))
            {
                List<Card> cardstList = GetCardsList(p);
                ret.AddRange(cardstList.FindAll((Card pr) => pr.IsDirty()));
                cardstList.ForEach((Card pr) => pr.ClearDirtyFlag());
                cardstList.ForEach((Card pr) => pr.DeleteNeedRemoveBuff());
            }
            return ret;
        }
        /// <summary>
        /// Uniform pick over the candidates, or no change when the list is empty.
        /// </summary>
        internal void RandomSelecOpponentCapturesForSelect()
        {
            if (CardsMatchAllowActionsForSelectCards.Count == 0)//没有对手反击区牌
            {
                return;
            }
            Card card;
            int random = RandomUtil.Random(0, CardsMatchAllowActionsForSelectCards.Count - 1);
            card = CardsMatchAllowActionsForSelectCards[random];
            setToRandomSelectCardsMatchAllowActionsWithCheck(card);
        }
        /// <summary>
        /// Looks for the current pick in the next player's captures and then the previous player's.
        /// It returns 0 when neither holds it, which is the same value as seat 0.
        /// </summary>
        internal int GetOpponentSelectedCaptureSeatIndex()
        {
            int opponentSeatIndex = 0;
            List<Card> nextPlayerCapture = NextPlayer.GetCardsList(CardPositionType.Capture);
            List<Card> tempCaptureNext = nextPlayerCapture.FindAll(delegate (Card p) { return p.TransferId == RandomSelectCardsMatchAllowActionsForSelectCards[0].TransferId; });
            if (tempCaptureNext.Count > 0)
            {
                opponentSeatIndex = NextPlayer.SeatIndex;
            }
            else
            {
                List<Card> previousPlayerCapture = PreviousPlayer.GetCardsList(CardPositionType.Capture);
                List<Card> tempCapturePrev = previousPlayerCapture.FindAll(delegate (Card p) { return p.TransferId == RandomSelectCardsMatchAllowActionsForSelectCards[0].TransferId; });
                if (tempCapturePrev.Count > 0)
                {
                    opponentSeatIndex = PreviousPlayer.SeatIndex;
                }
            }

            return opponentSeatIndex;
        }
        /// <summary>
        /// The camp to avoid is the first capture outside the main camp and Han, or the main camp
        /// itself when there is no such capture. Candidates of that camp, Han and the main camp are
        /// skipped unless none remain.
        /// </summary>
        internal bool randomSelectOtherCaptureExceptCampType(int thisSeatIndex, CampType mainCampType)
        {
            if (CardsMatchAllowActionsForSelectCards.Count == 0) //对面胜利势力没有反击区牌
            {
                return false;
            }
            List<Card> needCaptures = GetCardsList(CardPositionType.Capture).FindAll(delegate (Card p) { return ((p.Template.Camp != (int)mainCampType) && (p.Template.Camp != (int)CampType.Han)); });
            int needExceptType = 0;
            if(needCaptures.Count <= 0)
            {
                needExceptType = (int)mainCampType; // 没有反击区的时候，直接~ only selectHand
            }
            else
            { 
                needExceptType = needCaptures[0].Template.Camp;
            }
            List<Card> allowCard = CardsMatchAllowActionsForSelectCards.FindAll(delegate (Card p) { return ((p.Template.Camp != needExceptType) && (p.Template.Camp != (int)CampType.Han) && (p.Template.Camp != (int)mainCampType)); });
            if(allowCard.Count == 0)
                allowCard = CardsMatchAllowActionsForSelectCards;

            int random = RandomUtil.Random(0, allowCard.Count - 1);
            // Opponent is replaced with whoever owns the chosen capture, so later Opponent-based
            // calls act on that player.
            Opponent = this.Game.findCardInWhichPlayer(CardPositionType.Capture, allowCard[random]);
            setToRandomSelectCardsMatchAllowActionsWithCheck(allowCard[random]);
            return true;
        }

        /// <summary>
        /// Sorts the shared candidates by ATK, descending, and picks the first. Among tied ATK
        /// values the pick depends on List.Sort's order.
        /// </summary>
        internal void FindTheHighestAttackCard()
        {
            if (CardsMatchAllowActionsForSelectCards.Count == 0)
                return;

            CardsMatchAllowActionsForSelectCards.Sort(delegate(Card left, Card right)
                                                        {
                                                            if (left.Template.ATK > right.Template.ATK)
                                                                return -1;
                                                            else if (left.Template.ATK == right.Template.ATK)
                                                                return 0;
                                                            else
                                                                return 1;
                                                        });
            Card target = CardsMatchAllowActionsForSelectCards[0];
            setToRandomSelectCardsMatchAllowActionsWithCheck(target);
        }

        /// <summary>
        /// Checks run in a fixed order, and the first failure sets failReason, so the client sees
        /// only one reason. A null failReason comes with true.
        /// </summary>
        internal bool CardCanSelectedByAllow(int cardTransferId, ActionType actionType, out string failReason)
        {
            if (!AllowSelectCards)
            {
                failReason = "DisableButtonReasonNotAllowSelectCards";
                return false;
            }
            List<Card> cards = GetCardsList(AllowCardPositionType);
            Card card = cards.Find(delegate(Card p) { return p.TransferId == cardTransferId; });
            if (card == null)
            {
                failReason = "SelectCardFailReasonNotFindCardInAllowCardPositionType";
                return false;
            }
            // 攻击和被动技能因为牌为done不可选择的情况
            if (((AllowSelectCardsActionTypes & (int)ActionType.Attack) != 0) && card.Done)
            {
                failReason = "SelectCardFailReasonCardHasAttacked";
                return false;
            }
            // 策略和被动技能因为牌为done不可选择的情况
            if (((AllowSelectCardsActionTypes & (int)ActionType.Passive) != 0) && card.Done)
            {
                failReason = "SelectCardFailReasonCardHasStrategied";
                return false;
            }
            // The requested action must be in the allowed mask and also in the card's own
            // CanActionTypes.
            if ((AllowSelectCardsActionTypes & (int)actionType) == 0)  // 行动能力
            {
                failReason = "SelectCardFailReasonNotMatchAllowSelectCardsActionTypes";
                return false;
            }
            if ((card.CanActionTypes & (int)actionType) == 0)
            {
                failReason = "SelectCardFailReasonCanNotActionType";
                return false;
            }
            if ((card.Template.Camp & AllowCampsForSelectCards) == 0)  // 满足势力匹配
            {
                failReason = "SelectCardFailReasonNotAllowCamps";
                return false;
            }
            if ((card.Template.Class & AllowClass) == 0)  // 满足兵种匹配
            {
                failReason = "SelectCardFailReasonNotAllowClass";
                return false;
            }

            if (card.Template.ATK < AllowATK_min || card.Template.ATK > AllowATK_max)  // 满足攻击力限制
            {
                failReason = "SelectCardFailReasonNotInATKRange";
                return false;
            }
            if (!CanSelectByAnyAllowSelectCardByCardActionTypes(card))
            {
                failReason = "SelectCardFailReasonCanNotSelectByAnyAllowSelectCardByCardActionTypes";
                return false;
            }
            if (card.Template.StrategyCost < AllowStrategyCost_min || card.Template.StrategyCost > AllowStrategyCost_max)  // 满足策略加速度限制
            {
                failReason = "SelectCardFailReasonNotInStrategyCostRange";
                return false;
            }
            // The enable flag turns the strategy type into a requirement when true, and into an
            // exclusion when false.
            if (AllowStrategyTypeForSelectCards != StrategyType.StrategNONE)
            {
                if (AllowStrategyTypeEnableForSelectCards && (!card.IsStrategyType(AllowStrategyTypeForSelectCards)))  // 如果策略类型不满足
                {
                    failReason = "SelectCardFailReasonNotStrategyTypeWanted";
                    return false;
                }
                if (!AllowStrategyTypeEnableForSelectCards && card.IsStrategyType(AllowStrategyTypeForSelectCards))
                {
                    failReason = "SelectCardFailReasonStrategyTypeIsNotWanted";
                    return false;
                }
            }
            // Cards of these three strategy types are refused when selected for the Strategy
            // action, even after passing every earlier filter.
            if (card.IsStrategyType(StrategyType.ShiPo))
            {
                if (actionType == ActionType.Strategy)
                {
                    failReason = "SelectCardFailReasonShiPoIsPassiveSkill";
                    return false;
                }
            }
            if (card.IsStrategyType(StrategyType.ShiRen))
            {
                if (actionType == ActionType.Strategy)
                {
                    failReason = "SelectCardFailReasonShiRenIsPassiveSkill";
                    return false;
                }
            }
            if (card.IsStrategyType(StrategyType.YouDi))
            {
                if (actionType == ActionType.Strategy)
                {
                    failReason = "SelectCardFailReasonYouDiIsPassiveSkill";
                    return false;
                }
            }

            failReason = null;

            return true;
        }

        /// <summary>
        /// The new value is stored as given, without clamping, and the client receives the
        /// difference from the old value. The running totals are not updated.
        /// </summary>
        internal void SetAttribute(PlayerAttributeKey key, long value)
        {
            long oldvalue = PlayerAttribute[key];
            PlayerAttribute[key] = value;
            m_game.GameLogicInterface.GCAttributeChangeS2C(SeatIndex, key, PlayerAttribute[key], value - oldvalue);
        }
        internal void PlayCardEffect(int transferId, string effectname)
        {
            m_game.GameLogicInterface.GCPlayCardEffectS2C(SeatIndex, transferId, effectname);
        }
        internal void SetHeadIconId(int headIconId)
        {
            m_headIconId = headIconId;
            m_game.GameLogicInterface.GCHeadIconIdS2C(SeatIndex, HeadIconId);
        }
        internal void SetNickName(string nickName)
        {
            m_nickName = nickName;
            m_game.GameLogicInterface.GCNickNameS2C(SeatIndex, NickName);
        }
        internal void AttackSkillCardId(Card card, Card captureCard)
        {
            m_game.GameLogicInterface.GCAttackSkillCardIdS2C(card, captureCard);
        }

        /// <summary>
        /// The total records the full change even when Energy is clamped at 0. For example, Energy
        /// 3 with a change of -5 becomes 0, the total moves by -5, and the client is told -5.
        /// </summary>
        internal void ChangeAttribute(PlayerAttributeKey key, long changeValue)
        {
            PlayerAttribute[key] += changeValue;
            PlayerAttributeTotalChange[key] += changeValue;
            if ((key == PlayerAttributeKey.Energy) && (PlayerAttribute[key] < 0))
            {
                PlayerAttribute[key] = 0;
            }
            m_game.GameLogicInterface.GCAttributeChangeS2C(SeatIndex, key, PlayerAttribute[key], changeValue);
        }
        /// <summary>
        /// The cast truncates toward zero, so 2.7 becomes 2 and -2.7 becomes -2.
        /// </summary>
        internal void ChangeAttribute(PlayerAttributeKey key, float changeValue)
        {
            ChangeAttribute(key, (long)changeValue);
        }

        /// <summary>
        /// Clamps Energy at 0 like ChangeAttribute, but leaves the running totals alone and passes
        /// showEffect to the client.
        /// </summary>
        internal void ChangeEnergy(long changeValue, bool showEffect)
        {
            PlayerAttribute[PlayerAttributeKey.Energy] += changeValue;
            if (PlayerAttribute[PlayerAttributeKey.Energy] < 0)
            {
                PlayerAttribute[PlayerAttributeKey.Energy] = 0;
            }
            m_game.GameLogicInterface.GCEnergyChangeS2C(SeatIndex, PlayerAttribute[PlayerAttributeKey.Energy], changeValue, showEffect);
        }
        /// <summary>
        /// Sends the stored value without changing it.
        /// </summary>
        internal void SyncAttribute(PlayerAttributeKey key)
        {
            m_game.GameLogicInterface.GCSyncAttributeS2C(SeatIndex, key, PlayerAttribute[key]);
        }

        internal bool CanStopAttack()
        {
            return false;
        }
        /// <summary>
        /// The local status array and the client are updated together, so ShowButtonStatus mirrors
        /// what was last sent.
        /// </summary>
        internal void ShowButton(ButtonType buttonType, bool show)
        {
            ShowButtonStatus[(int)buttonType] = show;
            m_game.GameLogicInterface.GCShowButtonS2C(SeatIndex, buttonType, show);
        }
        /// <summary>
        /// CanActionTypes of every hand card is recomputed from Card.IsCanActive, and then one hand
        /// sync is sent.
        /// </summary>
        internal void CheckActiveCardsInHand()
        {
            foreach (Card card in CardsInHand)
            {
                card.CanActionTypes = card.IsCanActive(this.Game, this.SeatIndex);
            }
            m_game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, CardPositionType.InHand, false);
        }

        internal void CheckActiveCardsInCapture()
        {
            List<Card> cardsCapture = GetCardsList(CardPositionType.Capture);
            foreach (Card card in cardsCapture)
            {
                card.CanActionTypes = card.IsCanActive(this.Game, this.SeatIndex);
            }
            m_game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, CardPositionType.Capture, false);
        }
        /// <summary>
        /// An empty recruit pile returns early, so no sync is sent in that case.
        /// </summary>
        internal void CheckActiveCardsInWaitRecruit()
        {
            List<Card> cards = GetCardsList(CardPositionType.WaitRecruit);
            if (cards.Count <= 0)
                return;
            
            foreach (Card c in cards)
            {
                c.CanActionTypes = c.IsCanActive(this.Game, this.SeatIndex);
            }
            m_game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, CardPositionType.WaitRecruit, false);
        }
        /// <summary>
        /// Every card in the pile is set to Selectable alone, dropping any other action bits, and
        /// one sync is sent for that pile.
        /// </summary>
        internal void ActiveCardsSelectableOnly(CardPositionType cardPositionType)
        {
            List<Card> cards = GetCardsList(cardPositionType);
            foreach (Card card in cards)
            {
                card.CanActionTypes = (int)ActionType.Selectable;
            }
            m_game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, cardPositionType, false);
        }

        /// <summary>
        /// Positions are searched in enum order and the first pile holding the TransferId wins. It
        /// throws if no pile of this player holds it.
        /// </summary>
        internal CardPositionType GetCardInWhichPosition(Card card)
        {
            foreach (CardPositionType p in System.Enum.GetValues(typeof(CardPositionType)))
            {
                List<Card> cards = GetCardsList(p);
                if (cards.Find(delegate(Card c) { return c.TransferId == card.TransferId; }) != null)
                    return p;
            }
            throw new GameLogicException();
        }

        /// <summary>
        /// Matches by TemplateId against the hand, so every hand copy of a listed template changes.
        /// A template listed twice is visited twice. One hand sync is sent at the end.
        /// </summary>
        internal void SetCardsDone(List<Card> cardList, bool done)
        {
            List<Card> cards = new List<Card>();
            foreach (Card c in cardList)
            {
                foreach (Card d in CardsInHand)
                {
                    if (d.TemplateId == c.TemplateId)
                    {
                        cards.Add(d);
                    }
                }
            }
            foreach (Card d in cards)
            {
                d.Done = done;
            }
            m_game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, CardPositionType.InHand, false);
        }

        /// <summary>
        /// Every position holding the TransferId is updated, and each is synced separately.
        /// </summary>
        internal void SetCardDone(Card card, bool done)
        {
            foreach (CardPositionType p in System.Enum.GetValues(typeof(CardPositionType)))
            {
                List<Card> cards = GetCardsList(p);
                Card findCard = cards.Find(delegate(Card c) { return c.TransferId == card.TransferId; });
                if (findCard != null)
                {
                    findCard.Done = done;
                    m_game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, p, false);
                }
            }
        }

        /// <summary>
        /// Clears the given action bit only on Done hand cards and leaves the others as they are.
        /// </summary>
        internal void RemoveCardsActionTypeInHandWhenDone(ActionType type)
        {
            List<Card> cards = GetCardsList(CardPositionType.InHand);
            foreach (Card card in cards)
            {
                if (card.Done)
                {
                    card.CanActionTypes &= ~((int)type);
                }
            }
            m_game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, CardPositionType.InHand, false);
        }

        /// <summary>
        /// Clears the bit in every pile that holds the card, with one sync per pile.
        /// </summary>
        internal void RemoveCardCanActionType(Card card, ActionType type)
        {
            foreach (CardPositionType p in System.Enum.GetValues(typeof(CardPositionType)))
            {
                List<Card> cards = GetCardsList(p);
                Card findCard = cards.Find(delegate(Card c) { return c.TransferId == card.TransferId; });
                if (findCard != null)
                {
                    findCard.CanActionTypes &= ~((int)type);
                    m_game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, p, false);
                }
            }
        }

        /// <summary>
        /// Cards using this strategy keep the bit. Each other hand card goes through
        /// RemoveCardCanActionType, which sends its own sync, so one call can send several.
        /// </summary>
        internal void RemoveCanActionTypeExceptStrategyType(StrategyType strategytype, ActionType actiontype)
        {
            List<Card> cards = GetCardsList(CardPositionType.InHand);
            foreach (Card card in cards)
            {
                if (card.Template.StrategyId == (int)strategytype)
                    continue;
                RemoveCardCanActionType(card, actiontype);
            }
        }



        /// <summary>
        /// Draws from the hand without repeats. Each round draws r in [0, remaining - 1] and walks
        /// the cards, counting only unpicked ones, until r goes below zero. For example, with five
        /// cards and r = 2 the third card is taken. Next round, with r = 2 over four cards, the
        /// already-picked third card is stepped over and the fourth is taken.
        /// </summary>
        internal void RandomSelectCards(CardPositionType cardPositionTypeFrom, int selectCount)
        {
            this.CardsSelected.Clear();

            List<CardHit> cardHits = new List<CardHit>();
            foreach (Card c in this.CardsInHand)
            {
                CardHit cardHit = new CardHit();
                cardHit.card = c;
                cardHits.Add(cardHit);
            }

            for (int j = 0; j < selectCount; j++)
            {
                int randomHitCount = RandomUtil.Random(0, cardHits.Count - j - 1);

                int ri = 0;

                for (int i = 0; i < cardHits.Count; i++)
                {
                    if (!cardHits[i].hasHit)
                    {
                        randomHitCount--;
                        if (randomHitCount == -1)
                            break;
                    }
                    ri++;
                }
                cardHits[ri].hasHit = true;
                this.CardsSelected.Add(cardHits[ri].card);
            }
        }
        /// <summary>
        /// A null array leaves the current selection untouched. Otherwise every hand card whose
        /// TemplateId appears in the array is selected, and a card is added once for each time its
        /// id appears.
        /// </summary>
        internal void selectCardsInhandByTempId(int[] tempIds)//根据指定ID进行选牌
        {
            if (tempIds == null)
            {
                return;
            }
            this.CardsSelected.Clear();
            foreach (Card p in this.CardsInHand)
            {
                foreach (int e in tempIds)
                {
                    if (p.TemplateId == e)
                    {
                        this.CardsSelected.Add(p);
                    }
                }
            }
        }
        /// <summary>
        /// To win, the player needs exactly two captures of different non-Han camps and at least
        /// four hand cards. The hand must also hold four or more cards of some third camp plus Han,
        /// with at least one King among them.
        /// </summary>
        internal bool IsWin()
        {
            if (!this.EnableWinCheck)
            {
                return false;
            }

            if (CardsCapture.Count != 2)
            {
                return false;
            }
            if (CardsCapture[0].Template.Camp == CardsCapture[1].Template.Camp)
                return false;
            if (CardsCapture[0].Template.Camp == (int)CampType.Han)
                return false;
            if (CardsCapture[1].Template.Camp == (int)CampType.Han)
                return false;
            if (CardsInHand.Count < 4)
                return false;

            // Every enum value except Han is tried. For example, captures Shu and Wu with a hand
            // of Wei King, Wei, Wei and Han give four cards for Wei with a King, and Wei is not a
            // capture camp, so it returns true.
            foreach (CampType e in System.Enum.GetValues(typeof(CampType)))
            {
                if (e == CampType.Han)
                    continue;
                int numOfCamp = 0;
                int numOf868 = 0;
                bool hasKing = false;
                for (int i = 0; i < CardsInHand.Count; i++)
                {
                    if (CardsInHand[i].Template.Camp == (int)e || CardsInHand[i].Template.Camp == (int)CampType.Han)
                    {
                        numOfCamp++;
                        if (CardsInHand[i].Template.Camp == (int)CampType.Han)
                            numOf868++;
                        if (CardsInHand[i].Template.Class == (int)ClassType.King)
                        {
                            hasKing = true;
                        }
                    }

                }
                if (hasKing && numOfCamp >= 4 && e != (CampType)CardsCapture[0].Template.Camp && e != (CampType)CardsCapture[1].Template.Camp)
                {
                    return true;
                }
            }
            return false;
        }
        internal void TrimCards()
        {
            this.Game.GameLogicInterface.GCTrimCard(this.SeatIndex);
        }

        internal void TranscationRequestError()
        {
            throw new GameLogicException("非法的状态切换条件");
        }

        /// <summary>
        /// The start is always sent. Unless the server game config's GameType is 3, the card is
        /// also added to Game's hidden cards and the attacker slot is synced.
        /// </summary>
        public void NormalAttackStart(Card card)
        {
            this.Game.GameLogicInterface.NormalAttackStart(this.SeatIndex, card.TransferId);
            if (GameLogicUtil.GetCurServerGameConfigTemplate().GameType != 3)
            {
                this.Game.AddHideFaceCard(card);
                this.Game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, CardPositionType.BattleFieldAttacker, true);
            }
        }
        /// <summary>
        /// The hidden-card cleanup and the attacker-slot sync follow the same GameType condition as
        /// the start. The sync is sent only when hasCompleted is true, while the end notice is sent
        /// in every case.
        /// </summary>
        public void NormalAttackEnd(bool hasCompleted)
        {
            if (GameLogicUtil.GetCurServerGameConfigTemplate().GameType != 3)
            {
                List<Card> cards = GetCardsList(CardPositionType.BattleFieldAttacker);
                foreach (Card c in cards)
                {
                    this.Game.RemoveHideFaceCard(c);
                }
                if (hasCompleted)
                {
                    this.Game.GameLogicInterface.GCSyncCardsInfoS2C(SeatIndex, CardPositionType.BattleFieldAttacker, true);
                }
            }
            this.Game.GameLogicInterface.NormalAttackEnd(this.SeatIndex, hasCompleted);
        }

        internal bool IsMyTurn() { return (this.Game.CurPlayerIndex == this.SeatIndex); }

        internal void ShowSelectCampPanel(int StrategyId)
        {
            this.Game.GameLogicInterface.ShowSelectCampPanelS2C(this.SeatIndex, StrategyId);
        }

        /// <summary>
        /// Gated on Game.GuideOnOff, not on this player's own GuideOnOff property.
        /// </summary>
        internal void Trigger(TriggerType triggerType, bool broaddcast = false)
        {
            if (this.Game.GuideOnOff)
            {
                this.Game.GameLogicInterface.GCTriggerS2C(this.SeatIndex, triggerType, broaddcast);
            }
        }

        /// <summary>
        /// Only on this player's own turn, and only when trust AI is off. A remaining time under 15
        /// seconds is raised to 15, and more time is left as it is.
        /// </summary>
        internal void GiveLittleTimeToFinishOpetion() //外部调用，用户无法操作的地方有熬了一会儿，让他点完按钮等待
        {
            if (!IsMyTurn())
                return;
            if (TrustAiRunning)
                return;
            if (CountdownTimer.RemainTime < 15)  // 防止计时不错误
            {
                SetCountdownTimer(15);
            }
        }
        /// <summary>
        /// Each recorded timeout removes five seconds from the configured turn time, and the result
        /// is floored at 15. For example, three timeouts give a turn 15 seconds shorter, but never
        /// shorter than 15 seconds.
        /// </summary>
        internal void StartMyTurnCountDownTimer() //从turnmachine检查到player不是pass状态开始计时，一个turn的时间
        {
            double seconds = GameConstant.MAX_ONE_TURN_TIME - TimeoutCount * 5;
            SetAndPlayCountdownTimer(seconds < 15 ? 15 : seconds);
        }
        internal void SetAndPlayTriggerTimer(double seconds)
        {
            TriggerTimer.SetTime(seconds);
            TriggerTimer.Play();
        }

        internal void StopTriggerTimer()
        {
            TriggerTimer.Stop();
        }
        /// <summary>
        /// Does nothing when the config disables timers or trust AI is running. Otherwise it
        /// restarts the clock and notifies through GCSyncCountdownTime.
        /// </summary>
        internal void SetAndPlayCountdownTimer(double seconds = 15)
        {
            if (GameLogicUtil.GetCurServerGameConfigTemplate().EnableTimer)
            {
                if (!TrustAiRunning)
                {
                    CountdownTimer.SetTime(seconds);
                    CountdownTimer.Play();
                    this.Game.GameLogicInterface.GCSyncCountdownTime(SeatIndex, this.CountdownTimer);
                }
            }
        }
        /// <summary>
        /// The same as SetAndPlayCountdownTimer, except that it notifies through
        /// GCSyncCountdownTimeToSelf.
        /// </summary>
        internal void SetAndPlayCountdownTimerToSelf(double seconds = 15)
        {
            if (GameLogicUtil.GetCurServerGameConfigTemplate().EnableTimer)
            {
                if (!TrustAiRunning)
                {
                    CountdownTimer.SetTime(seconds);
                    CountdownTimer.Play();
                    this.Game.GameLogicInterface.GCSyncCountdownTimeToSelf(SeatIndex, this.CountdownTimer);
                }
            }
        }
        /// <summary>
        /// Unlike SetAndPlayCountdownTimer, this ignores TrustAiRunning and only checks the config.
        /// </summary>
        internal void SetCountdownTimer(double seconds)
        {
            if (GameLogicUtil.GetCurServerGameConfigTemplate().EnableTimer)
            {
                CountdownTimer.SetTime(seconds);
                CountdownTimer.Play();
                this.Game.GameLogicInterface.GCSyncCountdownTime(SeatIndex, this.CountdownTimer);
            }
        }
        /// <summary>
        /// Pausing and stopping check only the config, so they also act while trust AI is running.
        /// </summary>
        internal void PauseCountdownTimer()
        {
            if (GameLogicUtil.GetCurServerGameConfigTemplate().EnableTimer)
            {
                CountdownTimer.Pause();
                this.Game.GameLogicInterface.GCSyncCountdownTime(SeatIndex, this.CountdownTimer);
            }
        }
        internal void PlayCountdownTimer()
        {
            if (GameLogicUtil.GetCurServerGameConfigTemplate().EnableTimer)
            {
                if (!TrustAiRunning)
                {
                    CountdownTimer.Play();
                    this.Game.GameLogicInterface.GCSyncCountdownTime(SeatIndex, this.CountdownTimer);
                }
            }
        }
        internal void StopCountdownTimer()
        {
            if (GameLogicUtil.GetCurServerGameConfigTemplate().EnableTimer)
            {
                CountdownTimer.Stop();
                this.Game.GameLogicInterface.GCSyncCountdownTime(SeatIndex, this.CountdownTimer);
            }
        }
        internal void StopCountdownTimerToSelf()
        {
            if (GameLogicUtil.GetCurServerGameConfigTemplate().EnableTimer)
            {
                CountdownTimer.Stop();
                this.Game.GameLogicInterface.GCSyncCountdownTimeToSelf(SeatIndex, this.CountdownTimer);
            }
        }
        /// <summary>
        /// Only logs the timer state; no game state changes here.
        /// </summary>
        internal void TimeOutProcessing()
        {
            LogUtilServer.All.Debug("TimeOutProcessing. " + this.CountdownTimer.ToString());
        }
        internal void TriggerTimeOutProcessing()
        {
        }
        /// <summary>
        /// This player's seat is passed as the sender and again as the final argument of
        /// GCPlaySoundWithout.
        /// </summary>
        internal void PlaySoundToOtherPlayer(string soundPath, bool block = false)
        {
            this.Game.GameLogicInterface.GCPlaySoundWithout(this.SeatIndex, soundPath, block, this.SeatIndex);
        }
        internal void PlaySoundToMySelfOnly(string soundPath, bool block = false)
        {
            this.Game.GameLogicInterface.GCPlaySoundMySelfOnly(this.SeatIndex, soundPath, block);
        }

        internal void PlaySound(string soundPath, bool block = false)
        {
            this.Game.GameLogicInterface.GCPlaySound(this.SeatIndex, soundPath, block);
        }

        /// <summary>
        /// The model's StartSound is passed on as it is, without the null or empty check that
        /// playStrategyStartSounds makes.
        /// </summary>
        internal void PlayPassiveSkillSound(PassiveSkillType type, bool block = false)
        {
            string sound = LocalModels.LocalModelManager.Instance.GetPassiveSkill_PassiveSkillModelInstance().GetElementById((int)type).StartSound;
            PlaySound(sound, block);
        }
        internal void PlayFangShouSound(Card card, bool block = false)
        {
            this.Game.GameLogicInterface.GCPlayFangShouSound(this.SeatIndex, card.TemplateId, block);
        }
        internal void PlayDiscardSound(Card card, bool block = false)
        {
            this.Game.GameLogicInterface.GCPlayDiscardSound(this.SeatIndex, card.TemplateId, block);
        }

        internal void StartDefendDecide()
        {
            this.Game.GameLogicInterface.StartDefendDecide(this.SeatIndex);
        }
        internal void OpponentEndDefendDecide()
        {
            this.Game.GameLogicInterface.OpponentEndDefendDecide(this.SeatIndex);
        }

        internal void OpponentEndDaJu()
        {
            this.Game.GameLogicInterface.OpponentEndDaJu(this.SeatIndex);
        }
        internal void StartOpponentDaJuState()
        {
            this.Game.GameLogicInterface.StartOpponentDaJuState(this.SeatIndex);
        }


        internal void OpponentEndRecruit()
        {
            this.Game.GameLogicInterface.OpponentEndRecruit(this.SeatIndex);
        }
        internal void StartOpponentRecruit()
        {
            this.Game.GameLogicInterface.StartOpponentRecruit(this.SeatIndex);
        }


        internal void OpponentEndJiaoZhao()
        {
            this.Game.GameLogicInterface.OpponentEndJiaoZhao(this.SeatIndex);
        }
        internal void StartOpponentJiaoZhaoState()
        {
            this.Game.GameLogicInterface.StartOpponentJiaoZhaoState(this.SeatIndex);
        }

        internal void StartOpponentZhengZhaoState()
        {
            this.Game.GameLogicInterface.StartOpponentZhengZhaoState(this.SeatIndex);
        }
        internal void OpponentEndZhengZhaoDontGiveCard()
        {
            this.Game.GameLogicInterface.OpponentEndZhengZhaoDontGiveCard(this.SeatIndex);
        }
        internal void OpponentEndZhengZhaoGiveCard()
        {
            this.Game.GameLogicInterface.OpponentEndZhengZhaoGiveCard(this.SeatIndex);
        }


        internal void StartOpponentJiaoZhenState()
        {
            this.Game.GameLogicInterface.StartOpponentJiaoZhenState(this.SeatIndex);
        }
        internal void OpponentEndJiaoZhenDontGiveCard()
        {
            this.Game.GameLogicInterface.OpponentEndJiaoZhenDontGiveCard(this.SeatIndex);
        }
        internal void OpponentEndJiaoZhenGiveCard()
        {
            this.Game.GameLogicInterface.OpponentEndJiaoZhenGiveCard(this.SeatIndex);
        }

        internal void StartOpponentEntryStrategyYouDiState()
        {
            this.Game.GameLogicInterface.StartOpponentEntryStrategyYouDiState(this.SeatIndex);
        }

        internal void OpponentEndStrategyYouDiState()
        {
            this.Game.GameLogicInterface.OpponentEndStrategyYouDiState(this.SeatIndex);
        }

        internal void StartOpponentShiPoState()
        {
            this.Game.GameLogicInterface.StartOpponentShiPoState(this.SeatIndex);
        }
        internal void OpponentEndShiPoStateCancel()
        {
            this.Game.GameLogicInterface.OpponentEndShiPoStateCancel(this.SeatIndex);
        }
        internal void OpponentEndShiPoStateCompleted()
        {
            this.Game.GameLogicInterface.OpponentEndShiPoStateCompleted(this.SeatIndex);
        }
        internal void StartOpponentShiRenState()
        {
            this.Game.GameLogicInterface.StartOpponentShiRenState(this.SeatIndex);
        }
        internal void OpponentEndShiRenStateCompleted()
        {
            this.Game.GameLogicInterface.OpponentEndShiRenStateCompleted(this.SeatIndex);
        }

        internal void StartOpponentJieBingState()
        {
            this.Game.GameLogicInterface.StartOpponentJieBingState(this.SeatIndex);
        }
        internal void OpponentEndJieBing()
        {
            this.Game.GameLogicInterface.OpponentEndJieBing(this.SeatIndex);
        }
        internal void StartOpponentJieBingBeiDongState()
        {
            this.Game.GameLogicInterface.StartOpponentJieBingBeiDongState(this.SeatIndex);
        }
        internal void OpponentEndJieBingBeiDong()
        {
            this.Game.GameLogicInterface.OpponentEndJieBingBeiDong(this.SeatIndex);
        }
        internal void StartOpponentOpponentJieBingBeiDongState()
        {
            this.Game.GameLogicInterface.StartOpponentOpponentJieBingBeiDongState(this.SeatIndex);
        }
        internal void OpponentOpponentEndJieBingBeiDong()
        {
            this.Game.GameLogicInterface.OpponentOpponentEndJieBingBeiDong(this.SeatIndex);
        }
        internal void AttacherEndAttackJudgementJieBingBeiDong()
        {
            this.Game.GameLogicInterface.AttacherEndAttackJudgementJieBingBeiDong(this.SeatIndex);
        }
        internal void OpponentNeedAttackJudgement()
        {
            this.Game.GameLogicInterface.OpponentNeedAttackJudgement(this.SeatIndex);
        }


        internal void StartOtherPlayerWinState()
        {
            this.Game.GameLogicInterface.StartOtherPlayerWinState(this.SeatIndex);
        }
        internal void WaitOtherPlayerWinSelectCancel()
        {
            this.Game.GameLogicInterface.WaitOtherPlayerWinSelectCancel(this.SeatIndex);
        }
        internal void StartPlayerWinState()
        {
            this.Game.GameLogicInterface.StartPlayerWinState(this.SeatIndex);
        }

        /// <summary>
        /// The index argument is not read. This overload calls
        /// Game.WinCheckPlayer.StartPlayerWinState instead of the interface call the parameterless
        /// overload makes.
        /// </summary>
        internal void StartPlayerWinState(int index)
        {
            this.Game.WinCheckPlayer.StartPlayerWinState();
        }
        internal void StartOpponentCheckCaptureCardCountState()
        {
            this.Game.GameLogicInterface.StartOpponentCheckCaptureCardCountState(this.SeatIndex);
        }
        internal void StartOpponentDiscardCardStateByOnlySelectState()
        {
            this.Game.GameLogicInterface.StartOpponentDiscardCardStateByOnlySelectState(this.SeatIndex);
        }
        internal void OpponentEndCheckCaptureCardCountState()
        {
            this.Game.GameLogicInterface.OpponentEndCheckCaptureCardCountState(this.SeatIndex);
        }
        internal void OpponentEndDiscardCardStateByOnlySelectState()
        {
            this.Game.GameLogicInterface.OpponentEndDiscardCardStateByOnlySelectState(this.SeatIndex);
        }
        internal void StartPlayerWinStateCancel()
        {
            this.Game.GameLogicInterface.StartPlayerWinStateCancel(this.SeatIndex);
        }
        internal void StartPlayerWinStateOK()
        {
            this.Game.GameLogicInterface.StartPlayerWinStateOK(this.SeatIndex);
        }
        internal void StartOtherPlayerEndGameInDrawState()
        {
            this.Game.GameLogicInterface.StartOtherPlayerEndGameInDrawState(this.SeatIndex);
        }
        #endregion

    }
}

/*
 * Where the game logic sends what happened: each ...S2C call tells one seat (or all) of a change,
 * and the Start.., OpponentEnd.. and similar calls move the turn's state machine on. The rules
 * run on the server, whose bridge sends these as GC messages; the client only mirrors what the
 * server sends, so its instance takes every call and does nothing.
 */
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;

public class GameLogicBridge
{
    /// <summary>
    /// Created once when the class is first used and not reassigned in this class. So Instance
    /// always hands out this same base object, and every call below reaches an empty body.
    /// </summary>
    private static GameLogicBridge ms_instance = new GameLogicBridge();

    public static GameLogicBridge Instance
    {
        get { return ms_instance; }
    }

    // 客户端不处理逻辑事件
    public virtual void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    /// <summary>
    /// Takes a seat's whole selection filter and reads none of it: position, action and camp types,
    /// attack and strategy cost ranges, and class type. So a minimum above its maximum raises
    /// nothing here.
    /// </summary>
    public virtual void AllowActionsForSelectCardsS2C(int seatIndex, CardPositionType cardPositionType, int actionTypes, int campTypes, StrategyType strategyType, bool strategyTypeEnable, int atkMin, int atkMax, int allowClassType, int strategyCostMin, int strategyCostMax, int selectCardByCardActionTypes)
    {
    }

    public virtual void AllowSelectOpponentCapturesS2C(int seatIndex, bool isAllow)
    {
    }

    /// <summary>
    /// The only client-to-server name in this class. It takes a seat's agree flag for an ask string
    /// id and returns at once, so no reply leaves through this bridge.
    /// </summary>
    public virtual void AskReplyC2S(int seatIndex, string askStringId, bool agree)
    {
    }

    /// <summary>
    /// Neither price nor the block type is read, and no ask is shown from here.
    /// </summary>
    public virtual void AskS2C(int seatIndex, StringTF stringTF, AskMessegeType msgType, MessageBlockType blockType, int price1, int price2)
    {
    }

    public virtual void AttacherEndAttackJudgementJieBingBeiDong(int seatIndex)
    {
    }

    public virtual void CurTargetPlayerS2C(int targetPlayerSeatIndex)
    {
    }

    public virtual void GCAttackSkillCardIdS2C(Card card, Card captureCard)
    {
    }

    /// <summary>
    /// Carries both the new value and the change, whereas GCSyncAttributeS2C carries only the
    /// value; both calls drop their arguments.
    /// </summary>
    public virtual void GCAttributeChangeS2C(int seatIndex, PlayerAttributeKey key, long value, long changeValue)
    {
    }

    public virtual void GCEnergyChangeS2C(int seatIndex, long value, long changeValue, bool showEffect)
    {
    }

    public virtual void GCHeadIconIdS2C(int seatIndex, int headIconId)
    {
    }

    public virtual void GCNickNameS2C(int seatIndex, string nickName)
    {
    }

    public virtual void GCPlayCardEffectS2C(int seatIndex, int transferId, string effectName)
    {
    }

    public virtual void GCPlayDiscardSound(int seatIndex, int cardTemplateId, bool block)
    {
    }

    public virtual void GCPlayFangShouSound(int seatIndex, int cardTemplateId, bool block)
    {
    }

    /// <summary>
    /// GCPlaySound, GCPlaySoundMySelfOnly and GCPlaySoundWithout take the same path and block flag,
    /// and the last adds a seat index to leave out. None of them plays anything here.
    /// </summary>
    public virtual void GCPlaySound(int seatIndex, string soundPath, bool block)
    {
    }

    public virtual void GCPlaySoundMySelfOnly(int seatIndex, string soundPath, bool block)
    {
    }

    public virtual void GCPlaySoundWithout(int seatIndex, string soundPath, bool block, int withoutSeatIndex)
    {
    }

    public virtual void GCPutCardTimesS2C(int seatIndex, int putCardTimes)
    {
    }

    public virtual void GCShowButtonS2C(int seatIndex, ButtonType buttonType, bool show)
    {
    }

    public virtual void GCSyncAttributeS2C(int seatIndex, PlayerAttributeKey key, long value)
    {
    }

    public virtual void GCSyncCardsInfoS2C(int seatIndex, CardPositionType cardPositionType, bool broadcast)
    {
    }

    /// <summary>
    /// Both countdown calls take a CountdownTimer and neither reads it, so a null timer is
    /// accepted.
    /// </summary>
    public virtual void GCSyncCountdownTime(int seatIndex, CountdownTimer countdownTimer)
    {
    }

    public virtual void GCSyncCountdownTimeToSelf(int seatIndex, CountdownTimer countdownTimer)
    {
    }

    public virtual void GCTriggerS2C(int seatIndex, TriggerType triggerType, bool broadcast)
    {
    }

    public virtual void GCTrimCard(int seatIndex)
    {
    }

    /// <summary>
    /// The cards list is never read, so a null or empty list and any remainInDealer count are
    /// accepted without error.
    /// </summary>
    public virtual void GetCardS2C(int seatIndex, List<Card> cards, int remainInDealer, CardPositionType positionFrom, CardPositionType positionTo)
    {
    }

    public virtual void NormalAttackEnd(int seatIndex, bool hasCompleted)
    {
    }

    /// <summary>
    /// NormalAttackStart and NormalAttackEnd form a pair for one seat. Since both are empty,
    /// calling them out of order, or calling only one, changes nothing.
    /// </summary>
    public virtual void NormalAttackStart(int seatIndex, int cardTransferId)
    {
    }

    /// <summary>
    /// The OpponentEnd... calls take only a seat index, which is not range-checked, so an
    /// out-of-range seat raises nothing.
    /// </summary>
    public virtual void OpponentEndCheckCaptureCardCountState(int seatIndex)
    {
    }

    public virtual void OpponentEndDaJu(int seatIndex)
    {
    }

    public virtual void OpponentEndDefendDecide(int seatIndex)
    {
    }

    public virtual void OpponentEndDiscardCardStateByOnlySelectState(int seatIndex)
    {
    }

    public virtual void OpponentEndJiaoZhao(int seatIndex)
    {
    }

    public virtual void OpponentEndJiaoZhenDontGiveCard(int seatIndex)
    {
    }

    public virtual void OpponentEndJiaoZhenGiveCard(int seatIndex)
    {
    }

    public virtual void OpponentEndJieBing(int seatIndex)
    {
    }

    public virtual void OpponentEndJieBingBeiDong(int seatIndex)
    {
    }

    public virtual void OpponentEndRecruit(int seatIndex)
    {
    }

    public virtual void OpponentEndShiPoStateCancel(int seatIndex)
    {
    }

    public virtual void OpponentEndShiPoStateCompleted(int seatIndex)
    {
    }

    public virtual void OpponentEndShiRenStateCompleted(int seatIndex)
    {
    }

    public virtual void OpponentEndStrategyYouDiState(int seatIndex)
    {
    }

    public virtual void OpponentEndZhengZhaoDontGiveCard(int seatIndex)
    {
    }

    public virtual void OpponentEndZhengZhaoGiveCard(int seatIndex)
    {
    }

    public virtual void OpponentNeedAttackJudgement(int seatIndex)
    {
    }

    public virtual void OpponentOpponentEndJieBingBeiDong(int seatIndex)
    {
    }

    /// <summary>
    /// OtherPromptS2C, PromptS2C and ThirdPromptS2C take a seat and a StringTF, and PromptBoxS2C
    /// adds a response type. None of them shows text here, so a null StringTF raises nothing.
    /// </summary>
    public virtual void OtherPromptS2C(int seatIndex, StringTF stringTF)
    {
    }

    public virtual void PromptBoxS2C(int seatIndex, StringTF stringTF, PromptResponseType responseType)
    {
    }

    public virtual void PromptS2C(int seatIndex, StringTF stringTF)
    {
    }

    public virtual void ShowDiscardCaptureView(int seatIndex)
    {
    }

    public virtual void ShowSelectCampPanelS2C(int seatIndex, int strategyId)
    {
    }

    /// <summary>
    /// Like the OpponentEnd... calls, each Start... call takes only a seat index and does nothing
    /// here. No order between a start and its end is enforced.
    /// </summary>
    public virtual void StartDefendDecide(int seatIndex)
    {
    }

    public virtual void StartOpponentCheckCaptureCardCountState(int seatIndex)
    {
    }

    public virtual void StartOpponentDaJuState(int seatIndex)
    {
    }

    public virtual void StartOpponentDiscardCardStateByOnlySelectState(int seatIndex)
    {
    }

    public virtual void StartOpponentEntryStrategyYouDiState(int seatIndex)
    {
    }

    public virtual void StartOpponentJiaoZhaoState(int seatIndex)
    {
    }

    public virtual void StartOpponentJiaoZhenState(int seatIndex)
    {
    }

    public virtual void StartOpponentJieBingBeiDongState(int seatIndex)
    {
    }

    public virtual void StartOpponentJieBingState(int seatIndex)
    {
    }

    public virtual void StartOpponentOpponentJieBingBeiDongState(int seatIndex)
    {
    }

    public virtual void StartOpponentRecruit(int seatIndex)
    {
    }

    public virtual void StartOpponentShiPoState(int seatIndex)
    {
    }

    public virtual void StartOpponentShiRenState(int seatIndex)
    {
    }

    public virtual void StartOpponentZhengZhaoState(int seatIndex)
    {
    }

    /// <summary>
    /// The win and draw state calls change no result here, and StartPlayerWinStateOK and
    /// StartPlayerWinStateCancel have no body that tells them apart.
    /// </summary>
    public virtual void StartOtherPlayerEndGameInDrawState(int seatIndex)
    {
    }

    public virtual void StartOtherPlayerWinState(int seatIndex)
    {
    }

    public virtual void StartPlayerWinState(int seatIndex)
    {
    }

    public virtual void StartPlayerWinStateCancel(int seatIndex)
    {
    }

    public virtual void StartPlayerWinStateOK(int seatIndex)
    {
    }

    public virtual void ThirdPromptS2C(int seatIndex, StringTF stringTF)
    {
    }

    /// <summary>
    /// The last empty call. A subclass can override any of these virtual methods, but Instance
    /// still returns the base object.
    /// </summary>
    public virtual void WaitOtherPlayerWinSelectCancel(int seatIndex)
    {
    }
}

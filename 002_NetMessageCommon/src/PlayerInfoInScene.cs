/*
 * Places one seat's cards into table zones and keeps those zones tidy. Hand, capture and recruit
 * zones belong to this seat; the battlefield, dealer and discard zones are lists shared from the
 * table. Awake builds the seat's own anchors, and Init must then supply the seat index and the
 * table before any shared zone is used. MoveCard mounts a card on an anchor and decides which face
 * shows through FixCardMoveInfo. It then either leaves the card to animate or snaps it into place,
 * tidying the dealer pile. TrimCardItemList and RemoveCard close gaps and free anchors later.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using NetMessageCommon;
using UnityEngine;

public class PlayerInfoInScene : Module
{
    /// <summary>
    /// Set only by Init; FixCardMoveInfo compares it with the local player's seat to choose face-up
    /// or face-down rules.
    /// </summary>
    private int m_seatIndex = 0;
    public int SeatIndex { get { return m_seatIndex; } }
    /// <summary>
    /// Source of the shared zone lists and of the IsShowMoveAnimation flag, so it stays null until
    /// Init runs.
    /// </summary>
    private GameTableInScene m_gameTableInScene = null;

    private GameObject m_handCardGroup = null;
    private GameObject m_captureCardGroup = null;
    private GameObject m_waitRecruitCardGroup = null;
    /// <summary>
    /// One anchor per child slot. Anchors are built once in Awake and kept for the object's
    /// lifetime; moving a card only changes which anchor holds it.
    /// </summary>
    private List<CardAnchor> m_handCardItemList = new List<CardAnchor>();
    private List<CardAnchor> m_captureCardItemList = new List<CardAnchor>();
    private List<CardAnchor> m_waitRecruitCardItemList = new List<CardAnchor>();

    //初始化数据
    void Awake()
    {
        m_handCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_HandCardGroup");
        // Anchors are found by child name: {0:D} writes the index as a plain decimal, so i = 3
        // looks for "PG_Card3" under the group. The slot count comes from the matching
        // GameConstant value, not from the scene.
        for (var i = 0; i < GameConstant.MAX_CARD_COUNT_IN_HAND_TEMP; i++)
        {
            CardAnchor cardItem = new CardAnchor();
            string path = string.Format("PG_Card{0:D}", i);
            cardItem.Set(GameUtil.FindGameObjectByName(m_handCardGroup, path), i);
            m_handCardItemList.Add(cardItem);
        }

        m_captureCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_CaptureCardGroup");
        for (var i = 0; i < GameConstant.MAX_CARD_COUNT_IN_CAPTURE_TEMP; i++)
        {
            CardAnchor cardItem = new CardAnchor();
            string path = string.Format("PG_Card{0:D}", i);
            cardItem.Set(GameUtil.FindGameObjectByName(m_captureCardGroup, path), i);
            m_captureCardItemList.Add(cardItem);
        }
       
        m_waitRecruitCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_WaitRecruitCardGroup");
        for (var i = 0; i < GameConstant.MAX_CARD_COUNT_IN_WaitRecruit; i++)
        {
            CardAnchor cardItem = new CardAnchor();
            string path = string.Format("PG_Card{0:D}", i);
            cardItem.Set(GameUtil.FindGameObjectByName(m_waitRecruitCardGroup, path), i);
            m_waitRecruitCardItemList.Add(cardItem);
        }

        // Subscribing comes last, after all three anchor lists exist.
        OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
    }

    void OnDestroy()
    {
        // Unsubscribes first, then destroys every anchor and empties the lists, so nothing is left
        // pointing at the zone groups.
        OnUnsubscribeEvents(Singleton<EventSystem>.getSingleton());

        foreach (var cardItem in m_handCardItemList)
        {
            cardItem.Destory();
        }
        m_handCardItemList.Clear();

        foreach (var cardItem in m_captureCardItemList)
        {
            cardItem.Destory();
        }
        m_captureCardItemList.Clear();
        foreach (var cardItem in m_waitRecruitCardItemList)
        {
            cardItem.Destory();
        }
        m_waitRecruitCardItemList.Clear();

        m_handCardGroup = null;
        m_captureCardGroup = null;
        m_waitRecruitCardGroup = null;
    }

    /// <summary>
    /// Must be called before any method that reaches a shared zone, because those lists are read
    /// through m_gameTableInScene.
    /// </summary>
    public void Init(int seatIndex, GameTableInScene gameTableInScene)
    {
        m_seatIndex = seatIndex;
        m_gameTableInScene = gameTableInScene;
    }

    public CardAnchor GetAnchor(CardPositionType cardPositionType, int index)
    {
        return null;
    }

    //把cardTransferId的卡从手牌的卡牌列表、进攻区卡牌列表、己方守护区卡牌列表、操作区卡牌列表... 移除。
    //就是说删除每个区属于cardTransferId的卡
    public void RemoveCard(int cardTransferId)
    {
        // Each zone is searched on its own, so a stale copy of the card in any of these zones is
        // cleared, not just the first one found.
        RemoveCard(cardTransferId, CardPositionType.InHand);
        RemoveCard(cardTransferId, CardPositionType.Capture);
        RemoveCard(cardTransferId, CardPositionType.WaitRecruit);
        RemoveCard(cardTransferId, CardPositionType.BattleFieldAttacker);
        RemoveCard(cardTransferId, CardPositionType.BattleFieldOpponent);
        RemoveCard(cardTransferId, CardPositionType.BattleFieldStrategy);
        RemoveCard(cardTransferId, CardPositionType.Dealer);
        RemoveCard(cardTransferId, CardPositionType.Rubbish);
    } 

    /// <summary>
    /// 在cardPositionType对应的卡牌列表中 清空那张 cardTransferId 的卡
    /// </summary>
    /// <param name="cardTransferId"></param>
    /// <param name="cardPositionType"></param>
    private void RemoveCard(int cardTransferId,CardPositionType cardPositionType)
    {
        // Only the first anchor holding the id is emptied. The anchor stays in the list and
        // becomes free, which can leave a gap that TrimCardItemList closes later.
        List<CardAnchor> cardItemList = GetCardItemList(cardPositionType);
        CardAnchor cardItem = cardItemList.Find(delegate(CardAnchor p)
        {
            return p.CardAvatarAsset != null
                && p.CardAvatarAsset.CardInfo.cardTransferId == cardTransferId;
        });
        if (cardItem != null)
        {
            cardItem.CardAvatarAsset = null;
        }
    }

    /// <summary>
    /// 把手牌移到某个区
    /// </summary>
    /// <param name="cardAvatarAsset">UI卡牌</param>
    /// <param name="cardPositionType">目标区域</param>
    /// <param name="index">目标区域对应的锚的索引</param>
    /// <param name="showAnimation">所有直接移动,不播放动画</param>
    public void MoveCard(CardAvatarAsset cardAvatarAsset, CardPositionType cardPositionType, int index = -1,bool showAnimation=true)
    {
        // With index -1 a free anchor is chosen. For the dealer pile the new card goes leftmost
        // and existing cards shift right; elsewhere the first unoccupied anchor is used. An
        // explicit index takes that anchor directly, and an out-of-range index throws from the
        // list indexer.
        CardAnchor cardItem;
        List<CardAnchor> cardItemList = GetCardItemList(cardPositionType);
        if (index == -1)
        {
            if (cardPositionType == CardPositionType.Dealer)
            {
                cardItem = TakeFirstEmptyAndGet(cardItemList);
            }
            else
            {
                cardItem = FindFirstEmptyAnchor(cardItemList);
            }
        }
        else
        {
            cardItem = cardItemList[index];
        }

        // Reached when the zone has no free anchor; the zone and index are logged before the
        // exception.
        if (cardItem == null)
        {
            LogUtil.Info("cardPositionType = " + cardPositionType);
            LogUtil.Info("index = " + index);
            throw new Exception("#515 bug");
        }

        cardAvatarAsset.TurnOnOffShadow(true, true);
        //把卡牌放在锚对象下面.注意这里没有设置 cardAvatarAsset.transform的Parent属性
        cardItem.Mount(cardAvatarAsset);

        // The source type is read from the card before it moves, so FixCardMoveInfo can apply face
        // rules to both ends of the move. FixCardMoveInfo needs the source and target types
        // already filled in.
        CardMoveInfo cardMoveInfo = new CardMoveInfo();
        cardMoveInfo.m_targetCardAnchor = cardItem;
        cardMoveInfo.m_sourceCardPositionType = cardAvatarAsset.ShowCardPositionType;
        cardMoveInfo.m_targetCardPositionType = cardPositionType;
    
        cardMoveInfo.m_toPos = cardItem.Anchor.transform.position;
        cardMoveInfo.m_fromPos = cardAvatarAsset.transform.position;
        cardAvatarAsset.CardMoveInfo = cardMoveInfo;

        FixCardMoveInfo(cardMoveInfo);

        // Animation plays only when both the table setting and the caller allow it. Otherwise the
        // card is placed at once: positioned, parented to the anchor and reset to unit scale.
        if (m_gameTableInScene.IsShowMoveAnimation && showAnimation)
        {
            cardAvatarAsset.MoveTo();
        }
        else
        {
            cardAvatarAsset.transform.position = cardItem.Anchor.transform.position;
            cardAvatarAsset.Show(cardPositionType);
            cardAvatarAsset.TurnOnOffShadow(false, false);
            cardAvatarAsset.transform.SetParent(cardItem.Anchor.transform);
            cardAvatarAsset.transform.localScale = new Vector3(1, 1, 1);

            // Dealer cards stand up without shadow. The pile is then re-trimmed and cut to ten
            // visible anchors. Every other zone lies the card flat with a static shadow and shows
            // the face chosen by FixCardMoveInfo.
            if (cardPositionType == CardPositionType.Dealer)
            {
                cardAvatarAsset.LetItStandUp();
                cardAvatarAsset.TurnOnOffShadow(false, false);
                TrimCardItemList(CardPositionType.Dealer);
                OnlyShowTenCardsInDealer();
            }
            else
            {
                cardAvatarAsset.RestoreItLieDown();
                cardAvatarAsset.TurnOnOffShadow(true, false);
                cardAvatarAsset.ShowFace(cardMoveInfo.m_targetPositionShowFace);
            }

            // Cards sent to the discard zone are hidden; every other zone makes the card visible
            // again.
            if (cardPositionType == CardPositionType.Rubbish)
            {
                cardAvatarAsset.HideCard(true);
            }
            else
            {
                cardAvatarAsset.HideCard(false);
            }
        }
    }

    /// <summary>
    /// 修正牌的源位置和目标位置是否显示牌面。
    /// </summary>
    /// <param name="cardMoveInfo"></param>
    private void FixCardMoveInfo(CardMoveInfo cardMoveInfo)
    {
        int selfSeatIndex = GameUtil.getGameDataModule().SelfSeatIndex;
        // The local player's cards show their face except where dealer or face-down attack rules
        // apply. An opponent's cards also stay hidden while in hand, waiting for recruit or in the
        // dealer pile. Example: an opponent's card moving InHand → Capture gets source false and
        // target true.
        bool isSelfCard = this.SeatIndex == GameUtil.getGameDataModule().SelfSeatIndex;

        bool showFace = true;
        if (isSelfCard)
        {
            //卡牌是自己的话，始终正面朝上显示牌。
            if (cardMoveInfo.m_sourceCardPositionType == CardPositionType.Dealer)
            {
                cardMoveInfo.m_sourcePositionShowFace = false;
            }
            else
            {
                cardMoveInfo.m_sourcePositionShowFace = showFace;
            }

            // A normal attack from hand is played face down only when HideCardFaceWhenNormalAttack
            // is on. This check comes before the dealer case but gives the same false result
            // either way.
            if (cardMoveInfo.m_sourceCardPositionType == CardPositionType.InHand
                && cardMoveInfo.m_targetCardPositionType == CardPositionType.BattleFieldAttacker
                && GameUtil.getGameDataModule().HideCardFaceWhenNormalAttack)
            {
                cardMoveInfo.m_targetPositionShowFace = false;
            }
            else if (cardMoveInfo.m_targetCardPositionType == CardPositionType.Dealer)
            {
                cardMoveInfo.m_targetPositionShowFace = false;
            }
            else
            {
                cardMoveInfo.m_targetPositionShowFace = showFace;
            }
        }
        else
        {
            //卡牌是对方的话，始终反面朝上显示牌。
            if (cardMoveInfo.m_sourceCardPositionType == CardPositionType.InHand ||
                cardMoveInfo.m_sourceCardPositionType == CardPositionType.WaitRecruit ||
                cardMoveInfo.m_sourceCardPositionType == CardPositionType.Dealer)
            {
                cardMoveInfo.m_sourcePositionShowFace = false;
            }
            else
            {
                cardMoveInfo.m_sourcePositionShowFace = showFace;
            }

            if (cardMoveInfo.m_sourceCardPositionType == CardPositionType.InHand
                && cardMoveInfo.m_targetCardPositionType == CardPositionType.BattleFieldAttacker
                && GameUtil.getGameDataModule().HideCardFaceWhenNormalAttack)
            {
                cardMoveInfo.m_targetPositionShowFace = false;
            }
            else if (cardMoveInfo.m_targetCardPositionType == CardPositionType.Dealer ||
                cardMoveInfo.m_targetCardPositionType == CardPositionType.InHand ||
                cardMoveInfo.m_targetCardPositionType == CardPositionType.WaitRecruit)
            {
                cardMoveInfo.m_targetPositionShowFace = false;
            }
            else
            {
                cardMoveInfo.m_targetPositionShowFace = showFace;
            }
        }

        // Applied after the per-owner rules, so a card going from discard back to the dealer pile
        // is face down at both ends whoever owns it.
        if (cardMoveInfo.m_sourceCardPositionType == CardPositionType.Rubbish &&
            cardMoveInfo.m_targetCardPositionType == CardPositionType.Dealer)
        {
            cardMoveInfo.m_sourcePositionShowFace = false;
            cardMoveInfo.m_targetPositionShowFace = false;
        }

        //显示在战场的卡牌始终显示成正面
        if (cardMoveInfo.m_sourceCardPositionType == CardPositionType.BattleFieldStrategy &&
            cardMoveInfo.m_sourcePositionShowFace == false)
        {
            LogUtil.Warning("ShowFace data error, client try to fix it. cardMoveInfo.m_sourcePositionShowFace = " + cardMoveInfo);
            if (cardMoveInfo.m_targetCardAnchor != null &&
                cardMoveInfo.m_targetCardAnchor.CardAvatarAsset != null &&
                cardMoveInfo.m_targetCardAnchor.CardAvatarAsset.CardInfo != null)
            {
                LogUtil.Info("	cardMoveInfo.m_targetCardAnchor.CardAvatarAsset.CardInfo = " + CommonUtil.GetObjectPropertyValueToString(cardMoveInfo.m_targetCardAnchor.CardAvatarAsset.CardInfo));
            }
            cardMoveInfo.m_sourcePositionShowFace = true;
        }
    }

    /// <summary>
    /// 找到第一个没被占用的锚对象
    /// </summary>
    /// <param name="cardItemList"></param>
    /// <returns></returns>
    private CardAnchor FindFirstEmptyAnchor(List<CardAnchor> cardItemList)
    {
        // Scans left to right and returns the lowest-index free anchor, or null when every anchor
        // is taken.
        for (int i = 0; i < cardItemList.Count; i++)
        {
            if (!cardItemList[i].Occupied)
            {
                return cardItemList[i];
            }
        }
        return null;
    }

    private CardAnchor FindLastEmptyBeforeNotEmptyAnchor(List<CardAnchor> cardItemList)
    {
        if (cardItemList.Count == 0)
        {
            return null;
        }

        if (cardItemList.Count == 1)
        {
            if (cardItemList[0].CardAvatarAsset == null)
            {
                return cardItemList[0];
            }
            else
            {
                throw new Exception();
            }
        }

        CardAnchor cardItem = cardItemList[0];
        if (cardItem.Occupied)
        {
            throw new Exception("List is full.");
        }
        for(int i=1;i<cardItemList.Count;i++)
        {
            if(!cardItemList[i].Occupied)
            {
                cardItem = cardItemList[i];
            }
            else
            {
                //obviously,cardItem is the last empty.
                return cardItem;
            }
        }

        return cardItemList[cardItemList.Count - 1];
    }

    /// <summary>
    /// 获取最左边的空锚，且 把该锚到非空锚之间的卡牌依次右移动一位。
    /// 可以理解成把牌进顺序插入牌堆最左侧。
    /// </summary>
    /// <param name="cardItemList"></param>
    /// <returns></returns>
    private CardAnchor TakeFirstEmptyAndGet(List<CardAnchor> cardItemList)
    {
        if (cardItemList.Count == 0)
        {
            return null;
        }
        // Walks from the right end so each card moves exactly one slot and is not pushed twice.
        // Example: [A,B,_,_] → i=2 moves B to slot 2, i=1 moves A to slot 1, giving [_,A,B,_];
        // slot 0 is returned empty for the new card.
        for (int i = cardItemList.Count-1; i >= 1; i--)
        {
            if (cardItemList[i - 1].Occupied)
            {
                CardAvatarAsset cardAvatarAsset = cardItemList[i - 1].CardAvatarAsset;
                cardItemList[i - 1].Release(cardAvatarAsset);

                cardItemList[i].Mount(cardAvatarAsset);
                // Each shifted card is reparented and repositioned at once, so it follows its new
                // anchor without animation.
                cardAvatarAsset.transform.SetParent(cardItemList[i].Anchor.transform);
                cardAvatarAsset.transform.position = cardItemList[i].Anchor.gameObject.transform.position;
            }
        }

        return cardItemList[0];
    }

    /// <summary>
    /// 获取一个位置集合 集合中有那个位置的所有锚对象
    /// </summary>
    public List<CardAnchor> GetCardItemList(CardPositionType cardPositionType)
    {
        // Hand, capture and recruit lists belong to this seat. The other zones return the table's
        // lists, so every seat's instance works on the same objects. An unknown type throws
        // instead of returning null.
        switch (cardPositionType)
        {
            case CardPositionType.InHand:
                return m_handCardItemList;
            case CardPositionType.Capture:
                return m_captureCardItemList;
            case CardPositionType.WaitRecruit:
                return m_waitRecruitCardItemList;
            case CardPositionType.BattleFieldAttacker:
                return m_gameTableInScene.AttackCardItemList;
            case CardPositionType.BattleFieldOpponent:
                return m_gameTableInScene.OpponentCardItemList;
            case CardPositionType.BattleFieldStrategy:
                return m_gameTableInScene.StrategyCardItemList;
            case CardPositionType.Dealer:
                return m_gameTableInScene.DealerCardItemList;
            case CardPositionType.Rubbish:
                return m_gameTableInScene.RubbishCardItemList;
            default:
                throw new Exception("Undefined CardPositionType in GetCardItemList(). CardPositionType = " + cardPositionType);
        }
    }

    /// <summary>
    /// 集合列表集合中，已被占用的锚对象。
    /// </summary>
    public int GetCardCount(CardPositionType cardPositionType)
    {
        List<CardAnchor> cardItemList = GetCardItemList(cardPositionType);
        int num = 0;
        // Counts occupied anchors, not the list length; a zone with 10 anchors and 3 cards returns
        // 3.
        foreach(CardAnchor cardItem in cardItemList)
        {
            if (cardItem.Occupied)
            {
                ++num;
            }
        }
        return num;
    }

    /// <summary>
    /// 修剪过
    /// </summary>
    public void TrimAllCardItems()
    {
        // Only this seat's own hand and capture zones are compacted here.
        TrimCardItemList(CardPositionType.InHand);
        TrimCardItemList(CardPositionType.Capture);

        // dealerCard和rubbishCard不需要整齐的空隙
    }

    /// <summary>
    /// //让集合里的锚依次占用非空且前面为空的位置的左侧的位置。消除空隙。
    /// </summary>
    /// <param name="cardPositionType"></param>
    public void TrimCardItemList(CardPositionType cardPositionType)
    {
        List<CardAnchor> cardItemList = GetCardItemList(cardPositionType);
        if (cardItemList.Count == 0)
        {
            return;
        }

        //只要不是为空的锚 且 该锚的右侧的锚是非空的，则找到该锚右侧第一个非空的锚 把它的cardAvatarAsset挪到 该锚。
        for (int i = 0; i < cardItemList.Count; i++)
        {
            if (cardItemList[i].Occupied)
            {
                continue;
            }

            if (i + 1 >= cardItemList.Count)
            {
                continue;
            }
            
            bool found = false;
            int j;
            //找到右侧第一个非空的锚
            for (j = i + 1; j < cardItemList.Count; j++)
            {
                if (cardItemList[j].Occupied)
                {
                    found = true;
                    break;
                }
            }

            if (found)
            {
                CardAvatarAsset cardAvatarAsset = cardItemList[j].CardAvatarAsset;

                // Shadow state is saved and switched off during the move, then restored, so the
                // card keeps the shadow mode it had.
                bool isStaticShadow = cardAvatarAsset.IsStaticShadow;
                bool isRealTimeShadow = cardAvatarAsset.IsRealTimeShadow;
                cardAvatarAsset.TurnOnOffShadow(false, false);

                cardItemList[j].Release(cardAvatarAsset);
                cardItemList[i].Mount(cardAvatarAsset);
                cardAvatarAsset.transform.SetParent(cardItemList[i].Anchor.gameObject.transform);
                cardAvatarAsset.transform.position = cardItemList[i].Anchor.gameObject.transform.position;
                cardAvatarAsset.TurnOnOffShadow(isStaticShadow,isRealTimeShadow);
            }
        }
    }

    /// <summary>
    /// 守护区 只显示第十位的牌 ，多余的牌放在第十张下面。
    /// </summary>
    public void OnlyShowTenCardsInDealer()
    {
        List<CardAnchor> cardItemList = GetCardItemList(CardPositionType.Dealer);
        for (int i = 0; i < cardItemList.Count;i++ )
        {
            // Anchors 0–9 stay active and any beyond are deactivated. With 14 dealer anchors,
            // 10–13 are hidden.
            cardItemList[i].Anchor.SetActive(i<10);
        }
    }

    /// <summary>
    /// 点击手牌时产生闪光，其他牌则不会有。
    /// </summary>
    /// <param name="selectCardTransferId"></param>
    public void HighlightSelectedCardInHand(int selectCardTransferId)
    {
        List<CardAnchor> cardItemList = GetCardItemList(CardPositionType.InHand);
        // Every hand card is updated, so an id that matches none turns all highlights off. Empty
        // anchors are skipped.
        for (int i = 0; i < cardItemList.Count; i++)
        {

            CardAvatarAsset cardAvatarAsset = cardItemList[i].CardAvatarAsset;
            if (cardAvatarAsset == null)
            {
                continue;
            }

            cardAvatarAsset.ShowHighlightForSelected(cardAvatarAsset.CardInfo.cardTransferId == selectCardTransferId);
        }
    }

    #region Implement IModule interface.
    public override string OnGetModuleName()
    {
        return "PlayerInfoInScene";
    }

    /// <summary>
    /// Event hooks are present but handle nothing; Awake and OnDestroy still call subscribe and
    /// unsubscribe.
    /// </summary>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }
    private void OnUnsubscribeEvents(EventSystem eventSystem)
    {
    }
    public override void OnHandleEvent(EventObject eventObject)
    {
    }
    #endregion
}

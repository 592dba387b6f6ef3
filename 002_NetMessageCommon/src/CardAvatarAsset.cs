/*
 * Drives one card's on-table visual: two child avatars (in hand and in capture) whose active state
 * follows the card's position type, plus face or back orientation, shadows, selection highlight
 * and effect anchors. Init must run first to build the avatars, the ManualAnimationHelper and the
 * effect anchor map; SetCommonCardInfo, CardAnchor and CardMoveInfo must be set before moves and
 * effects. A move runs MoveTo, which builds a clip name and starts the helper's animation.
 * FixedUpdate copies the animated helper object's transform onto the asset root. On completion
 * OnMoveComplete snaps the card to its target, and one frame later it applies the target position
 * state, dispatches an event and unblocks socket dispatch that MoveTo blocked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LocalModels.Bean;
using UnityEngine;
using NetMessageCommon;

public class CardAvatarAsset : MonoBehaviour
{
    /// <summary>
    /// Parent anchor for the card. FixTransformAfterAnimationComplete and
    /// delayOneFrameOnMoveComplete dereference it without a null check, so it must be assigned
    /// before any animation completes; only TurnOnOffShadow tolerates null.
    /// </summary>
    private CardAnchor m_cardAnchor;

    // Data
    private CommonCardInfo m_cardInfo;
    
    // Handle effect of avatar
    private CardAvatarInHand m_cardAvatarInHand;
    /// <summary>
    /// Both avatars are added as components in Init; Refresh keeps at most one of them active,
    /// chosen by m_showCardPositionType.
    /// </summary>
    private CardAvatarInCapture m_cardAvatarInCapture;

    // assetRoot
    private GameObject m_avatarAssetRoot;

    // position type
    private CardPositionType m_showCardPositionType;
    /// <summary>
    /// Holds the last value passed to ShowFace even while the face is force-hidden; the IsShowFace
    /// getter applies HideCardFaceForce on read, and RestoreItLieDown reapplies this stored value.
    /// </summary>
    private bool m_isShowFace;

    public ManualAnimation m_manualAnimation;

    /// <summary>
    /// Created in Init. Its m_objHelper transform is the animated proxy whose position, rotation
    /// and scale FixedUpdate copies onto the asset root each physics step while a clip plays.
    /// </summary>
    public ManualAnimationHelper m_manualAnimationHelper;
    /// <summary>
    /// When true, FixedUpdate copies the helper's local position directly; when false, it places
    /// the root on the straight line between CardMoveInfo's from and to positions, at the clip's
    /// progress fraction.
    /// </summary>
    private bool m_moveXYWithAnimation;
    /// <summary>
    /// While positive, FixedUpdate keeps the root's current XY and counts this down by
    /// Time.fixedDeltaTime each step.
    /// </summary>
    private float m_freezeXYMoveTime;

    /// <summary>
    /// Refilled by GetAnimationXYPosition after each clip starts; the XY distance between the two
    /// is the denominator of FixedUpdate's progress fraction.
    /// </summary>
    private Vector3 m_startXY;
    private Vector3 m_endXY;

    /// <summary>
    /// When true, FixedUpdate mirrors the helper's local X before copying, in the direct-copy mode
    /// only.
    /// </summary>
    private bool m_animationReversal;

    /// <summary>
    /// Init fills this with exactly two entries; the effect methods read it with the indexer, which
    /// throws KeyNotFoundException if Init has not run.
    /// </summary>
    private Dictionary<CardEffectAnchorType, GameObject> m_effectAnchorMap = new Dictionary<CardEffectAnchorType, GameObject>();

    /// <summary>
    /// Read by MoveTo, the move callbacks and FixTransformAfterAnimationComplete, so it must
    /// describe the current move before MoveTo is called.
    /// </summary>
    private CardMoveInfo m_cardMoveInfo;

    /// <summary>
    /// The move clip name MoveTo computes for a move into Capture; it is run only after the capture
    /// clip finishes.
    /// </summary>
    private string m_animationClipNameAfterCapturedAnimationByStrategySkill;

    private bool m_isStandUp;

    /// <summary>
    /// Only a flag: setting it does not re-orient the card; the next ShowFace, MoveTo or IsShowFace
    /// read applies it.
    /// </summary>
    private bool m_hideCardFaceForce;

    /// <summary>
    /// While true, Refresh returns early, so no position change can reactivate an avatar until
    /// HideCard(false).
    /// </summary>
    private bool m_isHideWholeCard;

    /// <summary>
    /// Stores the showShadow argument of TurnOnOffShadow whichever shadow mode was chosen, not just
    /// whether the static shadow is on.
    /// </summary>
    protected bool m_IsStaticShadow = true;

    protected bool m_isRealTimeShadow;

    /// <summary>
    /// Guards the select and unselect clips so repeated highlight requests in the same state do not
    /// restart them.
    /// </summary>
    protected bool m_isHighLightSelected;

    // property
    public CardAnchor CardAnchor
    {
        get { return m_cardAnchor;}
        set { m_cardAnchor = value; }
    }

    public CommonCardInfo CardInfo
    {
        get
        {
            return m_cardInfo;
        }
    }

    public CardAvatarInHand CardAvatarInHand
    {
        get { return m_cardAvatarInHand; }
    }

    public CardAvatarInCapture CardAvatarInCapture
    {
        get { return m_cardAvatarInCapture; }
    }

    public GameObject AvatarAssetRoot
    {
        get { return m_avatarAssetRoot; }
    }

    public Dictionary<CardEffectAnchorType, GameObject> EffectAnchorMap
    {
        get { return m_effectAnchorMap; }
    }

    public CardPositionType ShowCardPositionType
    {
        get
        {
            return m_showCardPositionType;
        }
    }

    /// <summary>
    /// Reports the face as hidden whenever HideCardFaceForce is set, whatever ShowFace last stored.
    /// </summary>
    public bool IsShowFace
    {
        get
        {
            if (HideCardFaceForce)
            {
                return false;
            }
            else
            {
                return m_isShowFace;
            }
        }
    }

    public bool MoveXYWithAnimation
    {
        get { return m_moveXYWithAnimation; }
        set { m_moveXYWithAnimation = value; }
    }

    public float FreezeXYMoveTime
    {
        get { return m_freezeXYMoveTime; }
    }

    public bool AnimationReversal
    {
        get { return m_animationReversal; }
        set { m_animationReversal = value; }
    }

    public CardMoveInfo CardMoveInfo
    {
        get { return m_cardMoveInfo; }
        set { m_cardMoveInfo = value; }
    }

    public bool IsStandUp
    {
        get { return m_isStandUp; }
    }

    public bool HideCardFaceForce
    {
        get { return m_hideCardFaceForce; }
    }

    public bool IsHideWholeCard
    {
        get { return m_isHideWholeCard; }
    }

    public bool IsStaticShadow
    {
        get { return m_IsStaticShadow; }
    }

    public bool IsRealTimeShadow
    {
        get { return m_isRealTimeShadow; }
    }

    /// <summary>
    /// Sets world Euler angles to (0, 90, 90) for the dealer pile and turns the avatars' gadgets
    /// off. m_isShowFace is left alone so RestoreItLieDown can return to the prior orientation.
    /// </summary>
    public void LetItStandUp()
    {
        gameObject.transform.eulerAngles = new Vector3(0, 90, 90);
        m_isStandUp = true;
        TurnOnOffGaget(false);
    }

    /// <summary>
    /// ShowFace resets the local rotation, which replaces the standing Euler angles set by
    /// LetItStandUp.
    /// </summary>
    public void RestoreItLieDown()
    {
        ShowFace(m_isShowFace);
        m_isStandUp = false;
    }
    
    /// <summary>
    /// LookRotation(Vector3.forward) is the identity rotation and LookRotation(Vector3.back) is a
    /// 180 degree turn about Y. The rotation is copied to the animation transform so later clips
    /// start from the same orientation. The requested value is stored even when force-hidden.
    /// </summary>
    public void ShowFace(bool show)
    {
        if (show && !HideCardFaceForce)
        {
            gameObject.transform.localRotation = Quaternion.LookRotation(Vector3.forward);
        }
        else
        {
            gameObject.transform.localRotation = Quaternion.LookRotation(Vector3.back);
        }
        m_manualAnimationHelper.m_manualAnimation.transform.localRotation = gameObject.transform.localRotation;
        TurnOnOffGaget(show && !HideCardFaceForce);
        m_isShowFace = show;
    }

    /// <summary>
    /// Both avatars are deactivated or activated together; on unhide, Refresh then deactivates the
    /// one not matching the current position type. On hide, Refresh returns at once.
    /// </summary>
    public void HideCard(bool hide)
    {
        m_isHideWholeCard = hide;
        CardAvatarInHand.gameObject.SetActive(!IsHideWholeCard);
        CardAvatarInCapture.gameObject.SetActive(!IsHideWholeCard);
        Refresh();
    }

    /// <summary>
    /// Real-time and static shadows are exclusive: (true, true) turns real-time shadows on both
    /// avatars and the static one off; (true, false) turns real-time off and static on; (false,
    /// either) turns everything off.
    /// </summary>
    public void TurnOnOffShadow(bool showShadow, bool isRealTimeShadow)
    {
        m_IsStaticShadow = showShadow;
        m_isRealTimeShadow = isRealTimeShadow;
        if (isRealTimeShadow)
        {
            CardAvatarInHand.TurnOnOffRealtimeShadow(showShadow);
            CardAvatarInCapture.TurnOnOffRealtimeShadow(showShadow);
            
            if (CardAnchor != null)
            {
                CardAnchor.TurnOnOffStaticShadow(false);
            }
        }
        else
        {
            CardAvatarInHand.TurnOnOffRealtimeShadow(false);
            CardAvatarInCapture.TurnOnOffRealtimeShadow(false);

            if (CardAnchor != null)
            {
                CardAnchor.TurnOnOffStaticShadow(showShadow);
            }

        }
    }

    public void TurnOnOffCanSelect(bool canSelect)
    {
        CardAvatarInHand.TurnOnOffCanSelect(canSelect);
        CardAvatarInCapture.TurnOnOffCanSelect(canSelect);
    }

    public void SetHideCardFaceForce(bool hideCardFaceForce)
    {
        m_hideCardFaceForce = hideCardFaceForce;
    }

    /// <summary>
    /// The mapping matches the branches in Refresh; any position type outside the listed ones
    /// throws.
    /// </summary>
    public CardAvatar GetCardAvatarByCardPositionType(CardPositionType cardPositionType)
    {
        switch(cardPositionType)
        {
            case CardPositionType.Dealer:
            case CardPositionType.WaitRecruit:
            case CardPositionType.InHand:
            case CardPositionType.Rubbish:
            case CardPositionType.BattleFieldAttacker:
            case CardPositionType.BattleFieldOpponent:
            case CardPositionType.BattleFieldStrategy:
                return m_cardAvatarInHand;
            case CardPositionType.Capture:
                return m_cardAvatarInCapture;
            default:
                throw new Exception("Undefined CardPositionType in GetCardAvatarByCardPositionType(). CardPositionType = " + cardPositionType);
        }
    }

    /// <summary>
    /// Must be called once before any other member: it locates the child objects by name and
    /// creates the avatars and the helper. A second call would throw ArgumentException from
    /// Dictionary.Add, because both anchor keys are already present.
    /// </summary>
    public void Init(CommonCardInfo cardInfo, GameObject avatarAssetRoot)
    {
        // Gameobject
        m_avatarAssetRoot = avatarAssetRoot;
        m_avatarAssetRoot.name = m_avatarAssetRoot.name;

        GameObject goInHand = GameUtil.FindGameObjectByName(this.AvatarAssetRoot, "PG_CardInHand");
        m_cardAvatarInHand = goInHand.AddComponent<CardAvatarInHand>();
        // The in-hand avatar is initialised with 0 and the capture avatar with 1.
        m_cardAvatarInHand.Init(0);
        m_cardAvatarInHand.SetEnableLongClick(true);

        GameObject goInCapture = GameUtil.FindGameObjectByName(this.AvatarAssetRoot, "PG_CardInCapture");
        m_cardAvatarInCapture = goInCapture.AddComponent<CardAvatarInCapture>();
        m_cardAvatarInCapture.Init(1);
        m_cardAvatarInCapture.SetEnableLongClick(true);

        m_manualAnimationHelper = new ManualAnimationHelper();
        // The helper is set up on the asset root with the card's transfer id.
        m_manualAnimationHelper.SetHelper(m_avatarAssetRoot, cardInfo.cardTransferId);

        GameObject goFacePlayEffectAnchor = GameUtil.FindGameObjectByName(m_avatarAssetRoot, "PG_EffectAnchorInHandCardCenter");
        EffectAnchorMap.Add(CardEffectAnchorType.InHandCardCenter, goFacePlayEffectAnchor);
        
        goFacePlayEffectAnchor = GameUtil.FindGameObjectByName(m_avatarAssetRoot, "PG_EffectAnchorInHandCardUseSkill");
        EffectAnchorMap.Add(CardEffectAnchorType.InHandCardUseSkill, goFacePlayEffectAnchor);
    }

    public void Show(CardPositionType cardPositionType)
    {
        m_showCardPositionType = cardPositionType;
        Refresh();
    }

    /// <summary>
    /// Activates the in-hand avatar for every non-capture position type and the capture avatar for
    /// Capture; an unknown type throws.
    /// </summary>
    public void Refresh()
    {
        if (IsHideWholeCard)
        {
            return;
        }

        if(m_showCardPositionType == CardPositionType.InHand ||
            m_showCardPositionType == CardPositionType.BattleFieldAttacker ||
            m_showCardPositionType == CardPositionType.BattleFieldOpponent || 
            m_showCardPositionType == CardPositionType.BattleFieldStrategy || 
            m_showCardPositionType == CardPositionType.Dealer ||
            m_showCardPositionType == CardPositionType.Rubbish ||
            m_showCardPositionType == CardPositionType.WaitRecruit)
        {
            CardAvatarInHand.gameObject.SetActive(true);
            CardAvatarInCapture.gameObject.SetActive(false);
        }
        else if(m_showCardPositionType == CardPositionType.Capture)
        {
            CardAvatarInHand.gameObject.SetActive(false);
            CardAvatarInCapture.gameObject.SetActive(true);
        }
        else
        {
            throw new Exception("Didn't implement m_showCardPositionType = " + m_showCardPositionType);
        }
    }

    /// <summary>
    /// Clears both avatar references, so any later call that reaches CardAvatarInHand or
    /// CardAvatarInCapture throws NullReferenceException.
    /// </summary>
    public void Destory()
    {
        // manual animation
        m_manualAnimationHelper.DestoryHelper();

        // destory avatar
        CardAvatarInHand.DestoryAvatar();
        CardAvatarInCapture.DestoryAvatar();
        m_cardAvatarInHand = null;
        m_cardAvatarInCapture = null;

        UnityEngine.Object.Destroy(AvatarAssetRoot);
        m_avatarAssetRoot = null;
    }

    /// <summary>
    /// Blocks socket dispatch once dealing is complete; delayOneFrameOnMoveComplete releases it
    /// after the move. The clip name is "Card" + source side + target side + route suffix. For
    /// example, a face-down card moving from Dealer to a face-up target becomes
    /// "CardBackFaceFromDealer".
    /// </summary>
    public void MoveTo()
    {
        if(GameUtil.getGameDataModule().GameDealerComplete)
        {
            GameUtil.setSocketClientBlockReciveDispatch(true);
        }

        OnMoveToBefore();

        string manualAnimationName = "Card";

        // Force-hiding makes only the source side "Back"; the target side still follows
        // m_targetPositionShowFace.
        if (HideCardFaceForce)
        {
            manualAnimationName += "Back";
        }
        else if(CardMoveInfo.m_sourcePositionShowFace)
        {
            manualAnimationName += "Face";
        }
        else
        {
            manualAnimationName += "Back";
        }

        if (CardMoveInfo.m_targetPositionShowFace)
        {
            manualAnimationName += "Face";
            // Gadgets are switched on before the clip starts, because OnMoveToBefore's ShowFace
            // may have turned them off for a face-down source.
            TurnOnOffGaget(true);
        }
        else
        {
            manualAnimationName += "Back";
        }

        // Only the first matching branch applies, so Rubbish to Dealer beats FromDealer and
        // ReturnDealer. InHand to an attacker or opponent slot uses ToAttack or ToDefend only when
        // HideCardFaceWhenNormalAttack is set; otherwise it falls through to "Move".
        if (CardMoveInfo.m_sourceCardPositionType == CardPositionType.Rubbish && CardMoveInfo.m_targetCardPositionType == CardPositionType.Dealer)
        {
            manualAnimationName += "RubbishToDealer";
        }
        else if (CardMoveInfo.m_sourceCardPositionType == CardPositionType.Dealer)
        {
            manualAnimationName += "FromDealer";
        }
        else if (CardMoveInfo.m_targetCardPositionType == CardPositionType.Dealer)
        {
            manualAnimationName += "ReturnDealer";
        }
        else if (CardMoveInfo.m_sourceCardPositionType == CardPositionType.Rubbish)
        {
            manualAnimationName += "FromRubbish";
        }
        else if (CardMoveInfo.m_targetCardPositionType == CardPositionType.Rubbish)
        {
            manualAnimationName += "ToRubbish";
        }
        else if (CardMoveInfo.m_sourceCardPositionType == CardPositionType.InHand && CardMoveInfo.m_targetCardPositionType == CardPositionType.BattleFieldAttacker && GameUtil.getGameDataModule().HideCardFaceWhenNormalAttack)
        {
            manualAnimationName += "ToAttack";
        }
        else if (CardMoveInfo.m_sourceCardPositionType == CardPositionType.InHand && CardMoveInfo.m_targetCardPositionType == CardPositionType.BattleFieldOpponent && GameUtil.getGameDataModule().HideCardFaceWhenNormalAttack)
        {
            manualAnimationName += "ToDefend";
        }
        else if (CardMoveInfo.m_sourceCardPositionType == CardPositionType.InHand && CardMoveInfo.m_targetCardPositionType == CardPositionType.BattleFieldStrategy)
        {
            manualAnimationName += "FromHandToStrategy";
        }
        else if (CardMoveInfo.m_sourceCardPositionType == CardPositionType.BattleFieldStrategy && CardMoveInfo.m_targetCardPositionType == CardPositionType.InHand)
        {
            manualAnimationName += "FromStrategyToHand";
        }
        else if (CardMoveInfo.m_targetCardPositionType == CardPositionType.Capture)
        {
            manualAnimationName += "MoveToCapture";
        }
        else if (CardMoveInfo.m_sourceCardPositionType == CardPositionType.WaitRecruit && CardMoveInfo.m_targetCardPositionType == CardPositionType.InHand)
        {
            manualAnimationName += "FromRecruitToHand";
        }
        else
        {
            manualAnimationName += "Move";
        }

        // A move into Capture first plays the template's capture clip with direct position
        // copying, and stores the move clip name; OnCardFaceCapturedByStrategyComplete then runs
        // it and refreshes the XY endpoints.
        if (this.CardMoveInfo.m_targetCardPositionType == CardPositionType.Capture)
        {
            m_animationClipNameAfterCapturedAnimationByStrategySkill = manualAnimationName;
            m_moveXYWithAnimation = true;
            RunAnimationCardFaceCapturedByStrategy();
            m_manualAnimationHelper.GetAnimationXYPosition(out m_startXY, out m_endXY);
        }
        else
        {
            // For ordinary moves FixedUpdate interpolates between CardMoveInfo's positions.
            // GetAnimationXYPosition runs after runAnimation so the endpoints belong to this clip.
            m_moveXYWithAnimation = false;
            // Begin to run animation
            m_manualAnimationHelper.m_manualAnimation.runAnimation(manualAnimationName, true, OnMoveComplete);
            m_manualAnimationHelper.GetAnimationXYPosition(out m_startXY, out m_endXY);
        }
    }

    /// <summary>
    /// The card is oriented face-down first, then gadgets are turned back on because
    /// ShowFace(false) turned them off. OnCardBackToFaceComplete finally shows the face.
    /// </summary>
    public void RunAnimationCardBackToCardFace()
    {
        ShowFace(false);
        TurnOnOffGaget(true);
        
        Card_Card cardTemplate = GameUtil.GetCardTemplate(CardInfo.cardTemplateId);
        m_manualAnimationHelper.m_manualAnimation.runAnimation(cardTemplate.AnimationCardBackToFace, false, OnCardBackToFaceComplete);
    }

    public void TurnOnOffGaget(bool onOff)
    {
        CardAvatarInHand.TurnOnOffGaget(onOff);
        CardAvatarInCapture.TurnOnOffGaget(onOff);
    }

    public void RunAnimationCardFaceAttack(bool bothSide)
    {
        Card_Card cardTemplate = GameUtil.GetCardTemplate(CardInfo.cardTemplateId);
        // bothSide picks the template's both-side normal attack clip instead of the single one.
        string animationName = bothSide ? cardTemplate.AnimationCardFaceNormalAttackBothSide : cardTemplate.AnimationCardFaceNormalAttack;
        m_manualAnimationHelper.m_manualAnimation.runAnimation(animationName, false, OnCardFaceAttackComplete);
    }

    public void RunAnimationCardFacePassiveSkillStart()
    {
        Card_Card cardTemplate = GameUtil.GetCardTemplate(CardInfo.cardTemplateId);
        m_manualAnimationHelper.m_manualAnimation.runAnimation(cardTemplate.AnimationCardFacePassiveSkillStart, false, OnCardFacePassiveSkillStartComplete);
    }

    public void RunAnimationCardFaceCapturedByStrategy()
    {
        Card_Card cardTemplate = GameUtil.GetCardTemplate(CardInfo.cardTemplateId);
        m_manualAnimationHelper.m_manualAnimation.runAnimation(cardTemplate.AnimationCardFaceCaptured, false, OnCardFaceCapturedByStrategyComplete);
    }

    /// <summary>
    /// The clip comes from the attacking card's template, not this card's.
    /// </summary>
    public void RunAnimationCardFaceAttacked(int attackCardTemplateId)
    {
        Card_Card cardTemplate = GameUtil.GetCardTemplate(attackCardTemplateId);
        // Attacker template
        m_manualAnimationHelper.m_manualAnimation.runAnimation(cardTemplate.AnimationCardFaceAttacked, false, OnCardFaceAttackedComplete);
    }

    public void RunAnimationCardFacePassiveSkillAttacked(int attackCardTemplateId)
    {
        Card_Card cardTemplate = GameUtil.GetCardTemplate(attackCardTemplateId);
        // Attacker's passive skill template
        m_manualAnimationHelper.m_manualAnimation.runAnimation(cardTemplate.AnimationCardFacePassiveSkillAttacked, false, OnCardFacePassiveSkillAttackedComplete);
    }

    /// <summary>
    /// Returns if already highlighted. Resetting the helper's local position to zero means the
    /// direct copy in FixedUpdate starts from the anchor origin.
    /// </summary>
    public void RunAnimationCardFaceSelected()
    {
        if (m_isHighLightSelected)
        {
            return;
        }

        m_moveXYWithAnimation = true;
        m_manualAnimationHelper.m_objHelper.transform.localPosition = new Vector3(0, 0, 0);
        m_manualAnimationHelper.m_manualAnimation.runAnimation("CardFaceFaceSelected", false, OnCardFaceSelectedComplete);
    }

    public void RunAnimationCardFaceUnSelected()
    {
        if (!m_isHighLightSelected)
        {
            return;
        }

        m_moveXYWithAnimation = true;
        m_manualAnimationHelper.m_objHelper.transform.localPosition = new Vector3(0, 0, 0);
        m_manualAnimationHelper.m_manualAnimation.runAnimation("CardFaceFaceUnSelected", false, OnCardFaceUnSelectedComplete);
    }

    /// <summary>
    /// Sets the starting orientation from the source side. Entering or leaving the strategy slot
    /// dispatches the same event with true or false. Cards leaving Rubbish are unhidden because
    /// FixTransformAfterAnimationComplete hides every card that arrives there.
    /// </summary>
    public void OnMoveToBefore()
    {
        ShowFace(CardMoveInfo.m_sourcePositionShowFace);
        if(CardMoveInfo.m_targetCardPositionType == CardPositionType.BattleFieldStrategy)
        {
            GameUtil.DispatchEvent(32785, true);
        }
        if(CardMoveInfo.m_sourceCardPositionType == CardPositionType.BattleFieldStrategy)
        {
            GameUtil.DispatchEvent(32785, false);
        }
        if(CardMoveInfo.m_sourceCardPositionType == CardPositionType.Rubbish)
        {
            HideCard(false);
        }
    }

    /// <summary>
    /// Throws for the same position types GetCardAvatarByCardPositionType rejects.
    /// </summary>
    public CardAvatar GetCurrentShowCardAvatar()
    {
        return GetCardAvatarByCardPositionType(m_showCardPositionType);
    }

    public void OnMoveToAfter()
    {
    }

    public void OnCardBackToFaceComplete()
    {
        FixTransformAfterAnimationComplete();
        ShowFace(true);

        // dispatch event
        GameUtil.DispatchEvent(32804, null);
    }

    /// <summary>
    /// Several cards can finish this clip, but only the card recorded as attacker in the table's
    /// NormalAttackResultInfo dispatches the completion event.
    /// </summary>
    public void OnCardFaceAttackComplete()
    {
        FixTransformAfterAnimationComplete();

        if (GameUtil.GetGameTableInScene().NormalAttackResultInfo.cardAvatarAssetAttacker == this)
        {
            // dispatch event
            GameUtil.DispatchEvent(32805, null);
        }

    }

    public void OnCardFacePassiveSkillStartComplete()
    {
        FixTransformAfterAnimationComplete();

        // dispatch event
        GameUtil.DispatchEvent(32806, null);
    }

    /// <summary>
    /// Second step of a move into Capture: direct copying is switched off so the stored move clip
    /// interpolates between CardMoveInfo positions.
    /// </summary>
    public void OnCardFaceCapturedByStrategyComplete()
    {
        m_moveXYWithAnimation = false;
        m_manualAnimationHelper.m_manualAnimation.runAnimation(m_animationClipNameAfterCapturedAnimationByStrategySkill, false, OnMoveComplete);
        m_manualAnimationHelper.GetAnimationXYPosition(out m_startXY, out m_endXY);
    }

    public void OnCardFaceAttackedComplete()
    {
        FixTransformAfterAnimationComplete();
    }

    public void OnCardFacePassiveSkillAttackedComplete()
    {
        FixTransformAfterAnimationComplete();
    }

    /// <summary>
    /// The highlight and the 1.1 scale are applied only once the select clip has finished.
    /// </summary>
    public void OnCardFaceSelectedComplete()
    {
        m_moveXYWithAnimation = false;
        ShowHighlightForSelectedWhenAnimationComplete(true);
    }

    public void OnCardFaceUnSelectedComplete()
    {
        m_moveXYWithAnimation = false;
        ShowHighlightForSelectedWhenAnimationComplete(false);
    }

    /// <summary>
    /// Unlike the two skill effects, the template value is handed straight to PlayEffect without
    /// loading or instantiating.
    /// </summary>
    public void PlayAnimationCardFaceNormalAttackEffect()
    {
        Card_Card cardTemplate = GameUtil.GetCardTemplate(CardInfo.cardTemplateId);
        if (cardTemplate.AnimationCardFaceNormalAttackEffect != null)
        {
            GameUtil.PlayEffect(EffectAnchorMap[CardEffectAnchorType.InHandCardCenter], cardTemplate.AnimationCardFaceNormalAttackEffect);
        }
    }

    /// <summary>
    /// Loads and instantiates the template's skill effect prefab, then retextures the particle
    /// renderer on its "PG_Name_Text" child with the strategy's name frame. Renderer.material
    /// returns a per-renderer material instance, so only this effect copy changes.
    /// </summary>
    public void PlayAnimationCardFaceUseSkillEffect()
    {
        Card_Card cardTemplate = GameUtil.GetCardTemplate(CardInfo.cardTemplateId);
        if (cardTemplate.AnimationCardFaceUseSkillEffect != null)
        {
            UnityEngine.Object resource = ResourcesManager.Load(cardTemplate.AnimationCardFaceUseSkillEffect, typeof(GameObject));
            GameObject go = UnityEngine.Object.Instantiate(resource) as GameObject;

            // Set texture
            Strategy_Strategy strategyTemplate = GameUtil.GetStrategyTemplate(cardTemplate.StrategyId);
            TPFrameInfo tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.StrategyEffectName, strategyTemplate.EffectNameTextureRes);
            GameObject strategyNameText = GameUtil.FindGameObjectByName(go, "PG_Name_Text");
            ParticleSystem ps = strategyNameText.GetComponent<ParticleSystem>();
            Material material = ps.GetComponent<Renderer>().material;
            Singleton<TPFrameManager>.getSingleton().SetTexture(material, tpFrameInfo);

            GameUtil.PlayEffect(EffectAnchorMap[CardEffectAnchorType.InHandCardUseSkill], go);
        }
    }

    public void PlayAnimationCardFaceEffect(string effectName)
    {
        UnityEngine.Object resource = ResourcesManager.Load(effectName, typeof(GameObject));
        GameObject go = UnityEngine.Object.Instantiate(resource) as GameObject;
        GameUtil.PlayEffect(EffectAnchorMap[CardEffectAnchorType.InHandCardCenter], go);
    }

    /// <summary>
    /// Same steps as the strategy skill effect, but with the passive skill's name texture; the
    /// frame is still looked up in the StrategyEffectName frame set.
    /// </summary>
    public void PlayAnimationCardFaceUsePassiveSkillEffect()
    {
        Card_Card cardTemplate = GameUtil.GetCardTemplate(CardInfo.cardTemplateId);
        if (!String.IsNullOrEmpty(cardTemplate.AnimationCardFaceUsePassiveSkillEffect))
        {
            UnityEngine.Object resource = ResourcesManager.Load(cardTemplate.AnimationCardFaceUsePassiveSkillEffect, typeof(GameObject));
            GameObject go = UnityEngine.Object.Instantiate(resource) as GameObject;

            // Set texture
            PassiveSkill_PassiveSkill passiveSkillTemplate = GameUtil.GetPassiveSkillTemplate(cardTemplate.PassiveSkillId);
            TPFrameInfo tpFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.StrategyEffectName, passiveSkillTemplate.EffectNameTextureRes);
            GameObject passiveSkillNameText = GameUtil.FindGameObjectByName(go, "PG_Name_Text");
            ParticleSystem ps = passiveSkillNameText.GetComponent<ParticleSystem>();
            Material material = ps.GetComponent<Renderer>().material;
            Singleton<TPFrameManager>.getSingleton().SetTexture(material, tpFrameInfo);

            GameUtil.PlayEffect(EffectAnchorMap[CardEffectAnchorType.InHandCardUseSkill], go);
        }
    }

    /// <summary>
    /// Applies the same forward or back local rotation to every anchor in the map.
    /// </summary>
    public void TurnEffectAnchorsDirection(bool forward)
    {
        foreach (KeyValuePair<CardEffectAnchorType, GameObject> kvp in EffectAnchorMap)
        {
            if (forward)
            {
                kvp.Value.transform.localRotation = Quaternion.LookRotation(Vector3.forward);
            }
            else
            {
                kvp.Value.transform.localRotation = Quaternion.LookRotation(Vector3.back);
            }
        }
    }

    /// <summary>
    /// Snaps the card now, then defers the rest of the completion by one frame through a coroutine
    /// started by its method name.
    /// </summary>
    public void OnMoveComplete()
    {
        FixTransformAfterAnimationComplete();
        LogUtil.Info("OnMoveComplete() CardInfo " + ToString());
        StartCoroutine("delayOneFrameOnMoveComplete");
    }

    /// <summary>
    /// After the frame the card is snapped again, so any transform change made during that frame is
    /// overwritten. The target position state, face, stand or lie pose, shadow and idle clip are
    /// then applied, in that order.
    /// </summary>
    public IEnumerator delayOneFrameOnMoveComplete()
    {
        yield return null;
        FixTransformAfterAnimationComplete();
        
        Show(m_cardMoveInfo.m_targetCardPositionType);
        ShowFace(CardMoveInfo.m_targetPositionShowFace);
        if(m_cardMoveInfo.m_targetCardPositionType == CardPositionType.Dealer)
        {
            LetItStandUp();
        }
        else
        {
            RestoreItLieDown();
            // This static shadow can be switched off again a few lines below when TurnOnOffShadow
            // chooses real-time shadows.
            CardAnchor.TurnOnOffStaticShadow(true);
        }

        PlayAudioEffect(m_cardMoveInfo.m_targetCardPositionType);

        // A card leaving the Dealer gets real-time shadows, and a card arriving at the Dealer gets
        // no shadow. For example, Dealer to WaitRecruit gives (true, true): real-time on and
        // static off. Rubbish to Dealer gives (false, false): all shadows off.
        bool isRealTimeShadow = false;
        if (m_cardMoveInfo.m_sourceCardPositionType == CardPositionType.Dealer)
        {
            isRealTimeShadow = true;
        }
        TurnOnOffShadow(CardMoveInfo.m_targetCardPositionType == CardPositionType.Dealer ? false : true, isRealTimeShadow);
        // Cards dealt from the Dealer start a looping-style idle clip matching their target side,
        // with no completion callback; direct position copying is enabled for it.
        if (m_cardMoveInfo.m_sourceCardPositionType == CardPositionType.Dealer)
        {
            m_moveXYWithAnimation = true;
            if (m_cardMoveInfo.m_targetPositionShowFace)
            {
                m_manualAnimationHelper.m_manualAnimation.runAnimation("CardFaceFaceWaitRecruit", false, null);
            }
            else
            {
                m_manualAnimationHelper.m_manualAnimation.runAnimation("CardBackBackWaitRecruit", false, null);
            }
        }

        OnMoveToAfter();

        // Dispatch event
        GameUtil.DispatchEvent(32784, m_cardMoveInfo);

        // Dispatch is unblocked only when it is currently blocked and the guide manager is not
        // holding its own block.
        if (GameUtil.getSocketClientBlockReciveDispatch() && !Singleton<GuideHandlerManager>.getSingleton().BlockReciveDispatch)
        {
            GameUtil.setSocketClientBlockReciveDispatch(false);
        }
    }

    /// <summary>
    /// Unused feature.
    /// FreezeXYMoveTime is not safe.
    /// </summary>
    public void FreezeXYMove(float time)
    {
        m_freezeXYMoveTime = time;
        LogUtil.Warning("Unused feature. FreezeXYMoveTime is not safe.");
    }

    /// <summary>
    /// Does nothing unless a clip is playing. Rotation and scale are always copied from the helper;
    /// position is either interpolated between CardMoveInfo positions or copied directly, depending
    /// on m_moveXYWithAnimation.
    /// </summary>
    private void FixedUpdate()
    {
        if (!m_manualAnimationHelper.m_manualAnimation.isPlaying())
        {
            return;
        }

        if (!m_moveXYWithAnimation)
        {
            Vector3 newObjectPos;
            // During a freeze the root keeps its XY and only takes Z from the helper.
            if (FreezeXYMoveTime > 0)
            {
                newObjectPos = new Vector3(m_avatarAssetRoot.transform.position.x, m_avatarAssetRoot.transform.position.y, 
                    m_manualAnimationHelper.m_objHelper.transform.position.z);
                m_freezeXYMoveTime -= Time.fixedDeltaTime;
            }
            else
            {
                // When the clip's start and end XY coincide, progress falls back to time: with
                // current time 0.6, freeze time passed 0.1 and unfrozen total 1.0, percent is 0.5.
                // Otherwise it is the helper's XY distance from the start over the full distance.
                float percent;
                float distanceTotal = GameUtil.DistanceOfXY(m_startXY, m_endXY);
                if (distanceTotal == 0)
                {
                    percent = (m_manualAnimationHelper.m_manualAnimation.getCurrentTime() -
                        m_manualAnimationHelper.m_manualAnimation.GetCurPassFreezeMoveXYTotalTime()) / 
                        (m_manualAnimationHelper.m_manualAnimation.GetMoveXYTotalTimeWithoutFreeze());
                }
                else
                {
                    float distancePoint = GameUtil.DistanceOfXY(m_manualAnimationHelper.m_objHelper.transform.position, m_startXY);
                    percent = distancePoint / distanceTotal;
                }

                

                // The percent is not clamped. For example, helper start (0,0), end (4,0), helper
                // at (1,0) gives 0.25; with from (10,0) and to (18,4) the root goes to (12,1),
                // keeping the helper's Z.
                newObjectPos = new Vector3(
                    (m_cardMoveInfo.m_toPos.x - m_cardMoveInfo.m_fromPos.x) * percent + m_cardMoveInfo.m_fromPos.x,
                    (m_cardMoveInfo.m_toPos.y - m_cardMoveInfo.m_fromPos.y) * percent + m_cardMoveInfo.m_fromPos.y,
                    m_manualAnimationHelper.m_objHelper.transform.position.z);
            }
            m_avatarAssetRoot.transform.position = newObjectPos;
        }
        else
        {
            if (!m_animationReversal)
            {
                m_avatarAssetRoot.transform.localPosition = m_manualAnimationHelper.m_objHelper.transform.localPosition;
            }
            else
            {
                // Mirror mode negates X only: a helper local position of (2, 1, 3) becomes (-2, 1,
                // 3).
                Vector3 newLocalPosition = new Vector3();
                Vector3 currentLocalPosition = m_manualAnimationHelper.m_objHelper.transform.localPosition;
                newLocalPosition.x = currentLocalPosition.x * -1;
                newLocalPosition.y = currentLocalPosition.y;
                newLocalPosition.z = m_manualAnimationHelper.m_objHelper.transform.localPosition.z;
                m_avatarAssetRoot.transform.localPosition = newLocalPosition;

            }

            
        }
        m_avatarAssetRoot.transform.rotation = m_manualAnimationHelper.m_objHelper.transform.rotation;
        m_avatarAssetRoot.transform.localScale = m_manualAnimationHelper.m_objHelper.transform.localScale;
    }

    /// <summary>
    /// Needs Init to have run, since both avatars receive the data. ToString and the template-based
    /// effects read CardInfo, so this must precede them.
    /// </summary>
    public void SetCommonCardInfo(CommonCardInfo cardInfo)
    {
        m_cardInfo = cardInfo;
        m_cardAvatarInHand.SetData(cardInfo);
        m_cardAvatarInCapture.SetData(cardInfo);
        Refresh();
    }

    public void PlayAudioEffect(CardPositionType cardPositionType)
    {
        switch (cardPositionType)
        {
            case CardPositionType.InHand:
                break;
            case CardPositionType.WaitRecruit:
            case CardPositionType.BattleFieldAttacker:
                break;
            case CardPositionType.BattleFieldOpponent:
            case CardPositionType.Capture:
                break;
            case CardPositionType.BattleFieldStrategy:
                break;
            case CardPositionType.Dealer:
            case CardPositionType.Rubbish:
                break;
            default:
                throw new Exception("Undefined CardPositionType in PlayAudioEffect(). CardPositionType = " + cardPositionType);
        }
    }

    /// <summary>
    /// The flag is updated after the clip call, so the guards in the select and unselect methods
    /// see the previous state. Unhighlighting clears the avatar's highlight at once, while
    /// highlighting waits for the clip to finish.
    /// </summary>
    public void ShowHighlightForSelected(bool isHighlight)
    {
        if (isHighlight)
        {
            RunAnimationCardFaceSelected();
            m_isHighLightSelected = true;
        }
        else
        {
            CardAvatarInHand.ShowHighlightForSelected(false);
            RunAnimationCardFaceUnSelected();
            m_isHighLightSelected = false;
        }
    }

    void ShowHighlightForSelectedWhenAnimationComplete(bool isHighlight)
    {
        if(isHighlight)
        {
            CardAvatarInHand.ShowHighlightForSelected(true);
            gameObject.transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    /// <summary>
    /// Reparents under the anchor (Unity keeps the world position by default), resets scale on both
    /// the card and the helper, and logs when the end position is more than 0.1 away from the
    /// target, as a warning when Z differs. It then snaps to m_toPos regardless. Attack and skill
    /// callbacks also pass through here, so the last assigned CardMoveInfo decides the snap target.
    /// </summary>
    void FixTransformAfterAnimationComplete()
    {
        gameObject.transform.SetParent(CardAnchor.Anchor.transform);
        gameObject.transform.localScale = new Vector3(1, 1, 1);
        m_manualAnimationHelper.m_objHelper.transform.localScale = gameObject.transform.localScale;
        string appendMsg = "Card Animation End Position is Incorrect. aniName = "
            + m_manualAnimationHelper.m_manualAnimation.m_animation + " animationPos = " + gameObject.transform.position +
            " cardMoveInfoPos = " + m_cardMoveInfo.m_toPos;
        if (Vector3.Distance(gameObject.transform.position, m_cardMoveInfo.m_toPos) > 0.1f)
        {
            LogUtil.Info(appendMsg);
        }
        if(Math.Abs(gameObject.transform.position.z - m_cardMoveInfo.m_toPos.z) > 0.1f)
        {
            LogUtil.Warning(appendMsg);
        }
        gameObject.transform.position = m_cardMoveInfo.m_toPos;
        // Cards arriving at Rubbish are hidden; OnMoveToBefore unhides them when they leave.
        if (CardMoveInfo.m_targetCardPositionType == CardPositionType.Rubbish)
        {
            HideCard(true);
        }
    }

    /// <summary>
    /// Used by OnMoveComplete's log line; it reads CardInfo, so SetCommonCardInfo must have been
    /// called.
    /// </summary>
    public override string ToString()
    {
        return "CardInfo : " + 
        "CardTemplateId = " + CardInfo.cardTemplateId +
        " CardTransferId" + CardInfo.cardTransferId +
        " Done" + CardInfo.done;
    }
}

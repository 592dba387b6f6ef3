/*
 * Builds and drives the card table of a match. Init finds the scene's player panels, card slot
 * groups, strategy mask and remaining-count display, then preloads card textures, effects, panels
 * and sounds. Cards are tracked by transfer id in a CardAvatarManager and are placed into slots
 * through PlayerInfoInScene.MoveCard, reached by seat index. Events subscribed in Awake route
 * server moves, syncs, shuffles and highlight changes to these helpers. A normal attack plays as
 * an event chain: the attack-end message builds a shared NormalAttackResultInfo and blocks socket
 * dispatch, later animation events read that object, and GEID_NORMAL_ATTACK_END unblocks dispatch.
 */
using System.Collections.Generic;
using UnityEngine;
using LocalModels;
using LocalModels.Bean;
using GameLogic;
using NetMessageCommon;
using System;
using UnityEngine.UI;

//游戏场次中的所有牌桌
//负责牌桌构建/管理牌桌上的牌
public class GameTableInScene : Module {

    // 攻击牌区域
    GameObject m_attackCardGroup;

    // 攻击目标牌区域
    GameObject m_opponentCardGroup;

    // 策略牌区域
    GameObject m_strategyCardGroup;

    // 发牌区域
    GameObject m_dealerCardGroup;

    // 弃牌区域
    GameObject m_rubbishCardGroup;

    // 弃牌堆区域
    GameObject m_rubbishCardBook;

    // 牌桌主体
    GameObject m_tablezhuti;

    // 发牌盒区域
    GameObject m_dealerHolder;

    // 策略牌 禁止使用区域
    GameObject m_strategyCardMask;

    // 剩余牌数目
    NumberInScene m_remainCardCount;

    // 剩余牌数目 游戏对象
    GameObject m_remainCardCountGameObj;

    // 玩家信息
    List<PlayerInfoInScene> m_playerInfoInSceneList = new List<PlayerInfoInScene>();

    // 攻击牌区域中的牌列表
    List<CardAnchor> m_attackCardItemList = new List<CardAnchor>();

    // 攻击目标牌区域中的牌列表
    List<CardAnchor> m_opponentCardItemList = new List<CardAnchor>();

    // 策略牌区域中的牌列表
    List<CardAnchor> m_strategyCardItemList = new List<CardAnchor>();

    // 发牌区域中的牌列表
    List<CardAnchor> m_dealerCardItemList = new List<CardAnchor>();

    // 弃牌区域中的牌列表
    List<CardAnchor> m_rubbishCardItemList = new List<CardAnchor>();

    // 牌Avatar的管理器
    CardAvatarManager m_cardAvatarManager = new CardAvatarManager();

    // 当前动画是否允许显示
    bool m_isShowMoveAnimation = true;

    // 攻击中的结果信息
    private NormalAttackResultInfo m_normalAttackResultInfo;

    // 攻击牌区域中的牌列表
    public List<CardAnchor> AttackCardItemList {
        // Each list property returns the live list, not a copy, so a caller that adds or removes
        // anchors changes the table's own slots.
        get { return m_attackCardItemList; }
    }

    // 攻击目标牌区域中的牌列表
    public List<CardAnchor> OpponentCardItemList {
        get { return m_opponentCardItemList; }
    }

    // 策略牌区域中的牌列表
    public List<CardAnchor> StrategyCardItemList {
        get { return m_strategyCardItemList; }
    }

    // 发牌区域中的牌列表
    public List<CardAnchor> DealerCardItemList {
        get { return m_dealerCardItemList; }
    }

    // 弃牌初区域中的牌列表
    public List<CardAnchor> RubbishCardItemList {
        get { return m_rubbishCardItemList; }
    }

    // 当前动画是否允许显示
    public bool IsShowMoveAnimation {
        get { return m_isShowMoveAnimation; }
        // Set from event handlers through GameUtil.GetGameTableInScene(). It is cleared on
        // GEID_MOVE_CARD and when a cached replay starts (flag true), and set again when the
        // replay ends or when dealing completes outside a cached sync.
        set { m_isShowMoveAnimation = value;}
    }

    // 攻击中的结果信息
    public NormalAttackResultInfo NormalAttackResultInfo
    {
        get { return m_normalAttackResultInfo; }
        // Replaced on each completed GEID_GC_NORMAL_ATTACK_END. The animation cases in
        // OnHandleEvent dereference it directly, so they require at least one such end message to
        // have been handled first.
        set { m_normalAttackResultInfo = value; }
    }

    Game Game
    {
        // Reads the game from the data module on every access instead of caching it.
        get { return GameDataModule.Game; }
    }

    GameDataModule GameDataModule
    {
        // Resolved through GameUtil on every access, so each use in this class reads whatever data
        // module is current at that moment.
        get { return GameUtil.getGameDataModule(); }
    }

    void Awake()
    {
        // Subscription happens in Awake, separately from Init. The handlers assume that Init has
        // already filled the player and slot lists they index.
        OnSubscribeEvents(Singleton<EventSystem>.getSingleton());
	}

    //在隐藏场景下 输入场景必要的UI
    private void MountScene()
    {
        // Adds one PlayerInfoInScene per side, so list position equals side index. Init relies on
        // this when it pairs side n with SideIndex2SeatIndex(n). No existing component is checked
        // for here, so MountScene must run only once per object.
        for (int sideIndex = 0; sideIndex < GameDataModule.TOTAL_SIDE_COUNT;sideIndex++)
        {
            // With an int argument, {0:D} gives the plain decimal number, so side 1 finds
            // PG_PlayerInfo1.
            string strGameObjName = string.Format("PG_PlayerInfo{0:D}", sideIndex);
            GameObject playerInfo = GameUtil.FindGameObjectByName(gameObject, strGameObjName);
            PlayerInfoInScene script = (PlayerInfoInScene)playerInfo.AddComponent<PlayerInfoInScene>();
            m_playerInfoInSceneList.Add(script);
        }

        m_rubbishCardBook = GameUtil.FindGameObjectByName(gameObject, "PG_RubbishCardBook");
        // The GetComponent checks on this object and the two below reuse an avatar already
        // present, instead of adding a second one and running its Init again.
        if (m_rubbishCardBook.GetComponent<RubbishCardBookAvatar>() == null)
        {
            RubbishCardBookAvatar rubbishCardBookAvatar = m_rubbishCardBook.AddComponent<RubbishCardBookAvatar>();
            rubbishCardBookAvatar.Init(2);
        }

        m_tablezhuti = GameUtil.FindGameObjectByName(gameObject, "PG_zhuti");
        if (m_tablezhuti.GetComponent<SceneTableGroundAvatar>() == null)
        {
            SceneTableGroundAvatar sceneTableGround = m_tablezhuti.AddComponent<SceneTableGroundAvatar>();
            sceneTableGround.Init(3);
        }

        m_dealerHolder = GameUtil.FindGameObjectByName(gameObject, "PG_DealerHolder");
        if (m_dealerHolder.GetComponent<DealerInSceneAvatar>() == null)
        {
            DealerInSceneAvatar dealerInScene = m_dealerHolder.AddComponent<DealerInSceneAvatar>();
            dealerInScene.Init(4);
        }

    }

	void OnDestroy()
    {
        // Unsubscribes first, so no event reaches the lists while they are being cleared. It then
        // destroys the player info scripts, releases every slot anchor, clears all card avatars,
        // and drops the object references.
        OnUnsubscribeEvents(Singleton<EventSystem>.getSingleton());

        // Destroy is called on the PlayerInfoInScene components that MountScene added, not on
        // their GameObjects.
        foreach (PlayerInfoInScene item in m_playerInfoInSceneList)
        {
            Destroy(item);
        }
        m_playerInfoInSceneList.Clear();

        // Every anchor in each zone is released through Destory before its list is emptied. The
        // same pattern repeats for all five zones.
        foreach (CardAnchor item in m_attackCardItemList)
        {
            item.Destory();
        }
        m_attackCardItemList.Clear();

        foreach (CardAnchor item in m_opponentCardItemList)
        {
            item.Destory();
        }
        m_opponentCardItemList.Clear();

        foreach (CardAnchor item in m_strategyCardItemList)
        {
            item.Destory();
        }
        m_strategyCardItemList.Clear();

        foreach (CardAnchor item in m_dealerCardItemList)
        {
            item.Destory();
        }
        m_dealerCardItemList.Clear();

        foreach (CardAnchor item in m_rubbishCardItemList)
        {
            item.Destory();
        }
        m_rubbishCardItemList.Clear();

        // Card avatars are cleared only after all slot anchors have been released.
        RemoveCardAvatarAll();

        m_attackCardGroup = null;
        m_opponentCardGroup = null;
        m_strategyCardGroup = null;
        //在GameObject销毁时保证子组件最后销毁
        if (m_rubbishCardGroup)
        {
            // Only the rubbish group's children are created at runtime (in Init), so they are
            // destroyed here. The other groups' children belong to the scene and are left in
            // place.
            GameUtil.DestoryAllChildren(m_rubbishCardGroup, "LayoutHelper_Gaget");
            m_rubbishCardGroup = null;
        }

        m_dealerCardGroup = null;
        m_rubbishCardGroup = null;

        if (m_strategyCardMask)
        {
            // Turns the mask back on before dropping the reference, reversing the SetActive(false)
            // done in Init.
            m_strategyCardMask.SetActive(true);
            m_strategyCardMask = null;
        }

        // Destroys only the NumberInScene component that Init attached, not the
        // PG_RemainCardNumber object itself.
        Destroy(m_remainCardCount);
        m_remainCardCount = null;
    }

    //移除场上的卡牌
    public void RemoveCardAvatarAll()
    {
        // Drops every tracked avatar. A later MoveCard for any transfer id then creates a fresh
        // asset.
        m_cardAvatarManager.Clear();        
    }

    public void MoveCard(int seatIndex, CommonCardInfo cardInfo, CardPositionType cardPositionType, bool showAnimation = true)
    {
        // Places a card, identified by its transfer id, into a zone of the given seat. A known id
        // reuses its asset and takes the new card info, while an unknown id gets a new asset. If
        // no seat matches seatIndex, playerInfoInScene is null and the final call throws.
        CardAvatarAsset cardAvatarAsset;
        PlayerInfoInScene playerInfoInScene = GetPlayerInfoInSceneBySeatIndex(seatIndex);

        if (!m_cardAvatarManager.IsExist(cardInfo.cardTransferId))
        {
            cardAvatarAsset = m_cardAvatarManager.CreateCardAvatarAsset(cardInfo, cardPositionType);
        }
        else
        {
            cardAvatarAsset = m_cardAvatarManager.GetCardAvatarAsset(cardInfo.cardTransferId);
            //状态量也可能改变，所以仍然需要设置
            cardAvatarAsset.SetCommonCardInfo(cardInfo);

        }

        // Must run before the target MoveCard. The removal scans every seat, so a card passing
        // between players leaves its old slot before it enters the new one and never sits in two
        // slots.
        RemoveCardFromAnchor(cardInfo.cardTransferId);

        playerInfoInScene.MoveCard(cardAvatarAsset, cardPositionType, -1, showAnimation);
    }

    public void RefreshRemainCardCount()
    {
        // Moves the digit object between two fixed local positions, depending on whether the count
        // is above 9, then shows the count. For example, 12 cards puts it at x 0.0058 and 7 cards
        // at x -0.0012. The y and z values are the same in both cases.
        if(GameDataModule.CardDealerCount > 9)
                {
                    m_remainCardCountGameObj.GetComponent<Transform>().transform.localPosition
                        =new Vector3(0.0058f,-0.0303f,-0.0029f);
                }
                else
                {
                  m_remainCardCountGameObj.GetComponent<Transform>().transform.localPosition
                        = new Vector3(-0.0012f,-0.0303f, -0.0029f);
                }
        m_remainCardCount.SetNumber(GameDataModule.CardDealerCount);
    }

    //通过cardTemplateId找到Avatar资源
    //cardTemplateId 卡片模板Id
    public CardAvatar FindCardAvatarByTemplateId(int cardTemplateId)
    {
        // The manager's template lookup chooses which asset is returned. If it returns null, the
        // next line throws.
        CardAvatarAsset cardAvatarAsset = FindCardAvatarAssetByTemplateId(cardTemplateId);
        return cardAvatarAsset.GetCurrentShowCardAvatar();
    }

    //通过cardTemplateId找到Avatar资源
    //cardTemplateId 卡片模板Id
    public CardAvatarAsset FindCardAvatarAssetByTemplateId(int cardTemplateId)
    {
        CardAvatarAsset cardAvatarAsset = m_cardAvatarManager.GetCardAvatarAssetByTemplateId(cardTemplateId);
        return cardAvatarAsset;
    }

    public CardAvatarAsset FindCardAvatarAssetByCardTransferId(int cardTransferId)
    {
        // Unlike MoveCard, this lookup never creates an asset. The GEID_NORMAL_ATTACK handler
        // treats a null result as bad server data.
        CardAvatarAsset cardAvatarAsset = m_cardAvatarManager.GetCardAvatarAssetByTransferId(cardTransferId);
        return cardAvatarAsset;
    }


    public void SyncCardInfo(CommonCardInfo cardInfo, int seatIndex, CardPositionType cardPositionType)
    {
        // During a cached-message replay, the card is moved into place without animation and is
        // created if needed. Otherwise the card must already exist and only its info is refreshed,
        // with seatIndex and cardPositionType unused. An unknown id outside replay throws, naming
        // the id.
        if (GameDataModule.IsSyncCachedMessage)
        {
            GameUtil.GetGameTableInScene().MoveCard(seatIndex, cardInfo, cardPositionType, false);
        }
        else
        {
            if (!m_cardAvatarManager.IsExist(cardInfo.cardTransferId))
            {
                throw new Exception("SyncCardInfo() with cardTransferId didn't exist. cardTransferId = " + cardInfo.cardTransferId);
            }

            CardAvatarAsset cardAvatarAsset = m_cardAvatarManager.GetCardAvatarAsset(cardInfo.cardTransferId);
            cardAvatarAsset.SetCommonCardInfo(cardInfo);
        }        
    }

    //把指定的卡从卡片卡片槽中移除
    //cardTransferId 流水ID
    private void RemoveCardFromAnchor(int cardTransferId)
    {
        // Asks every seat to drop the id. The index runs up to TOTAL_SIDE_COUNT, so MountScene
        // must already have filled every side.
        for (int index = 0; index < GameDataModule.TOTAL_SIDE_COUNT; index++)
        {
            m_playerInfoInSceneList[index].RemoveCard(cardTransferId);
        }
    }

    //通过座位号找到玩家名称区域
    //seatIndex 牌桌绝对座位号
    private PlayerInfoInScene GetPlayerInfoInSceneBySeatIndex(int seatIndex)
    {
        // Linear scan that compares each side's seat, as set in Init, and returns the first match
        // or null. For example, if side 2 was initialised with seat 0, a lookup of seat 0 returns
        // list entry 2.
        for (int index = 0; index < GameDataModule.TOTAL_SIDE_COUNT; index++)
        {
            if (m_playerInfoInSceneList[index].SeatIndex == seatIndex)
            {
                return m_playerInfoInSceneList[index];
            }
        }
        return null;
    }

    public void Init()
    {
        // Must run once, after the object exists. It shows the table, raises the render rate,
        // mounts the UI, gives each side its seat, builds slot anchors for the five zones, hides
        // the strategy mask, attaches the count display and preloads assets. Handlers later index
        // these lists by position, so their sizes are the GameConstant counts used here.
        GameUtil.TurnOnOffGameTableInScene(true);

        GameUtil.RenderRateFull();        

        MountScene();

        //玩家信息初始化
        for (int sideIndex = 0; sideIndex < GameDataModule.TOTAL_SIDE_COUNT; sideIndex++)
        {
            // The side-to-seat mapping comes from the data module. Seat lookups later search for
            // this stored value.
            int seatIndex = GameDataModule.SideIndex2SeatIndex(sideIndex);
            m_playerInfoInSceneList[sideIndex].Init(seatIndex, this);
        }

        // 攻击牌区域中的牌列表
        m_attackCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Attack");
        // Each attack slot binds the scene child PG_Card{index} of PG_Attack and stores the index
        // on the anchor. For example, index 0 binds PG_Card0, the slot that the attack-end handler
        // reads.
        for (int index = 0; index < GameConstant.MAX_CARD_COUNT_IN_BattleFieldAttacker; index++)
        {
            CardAnchor cardAnchor = new CardAnchor();
            string strGameObjName = string.Format("PG_Card{0:D}", index);
            cardAnchor.Set(GameUtil.FindGameObjectByName(m_attackCardGroup, strGameObjName), index);
            m_attackCardItemList.Add(cardAnchor);
        }

        // 攻击目标牌区域中的牌列表
        m_opponentCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Opponent");
        for (int index = 0; index < GameConstant.MAX_CARD_COUNT_IN_BattleFieldOpponent; index++)
        {
            CardAnchor cardAnchor = new CardAnchor();
            string strGameObjName = string.Format("PG_Card{0:D}", index);
            cardAnchor.Set(GameUtil.FindGameObjectByName(m_opponentCardGroup, strGameObjName), index);
            m_opponentCardItemList.Add(cardAnchor);
        }

        // 策略牌区域中的牌列表
        m_strategyCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Strategy");
        for (int index = 0; index < GameConstant.MAX_CARD_COUNT_IN_BattleFieldStrategy; index++)
        {
            CardAnchor cardAnchor = new CardAnchor();
            string strGameObjName = string.Format("PG_Card{0:D}", index);
            cardAnchor.Set(GameUtil.FindGameObjectByName(m_strategyCardGroup, strGameObjName), index);
            m_strategyCardItemList.Add(cardAnchor);
        }

        // 发牌区域中的牌列表
        m_dealerCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Dealer");
        // The dealer zone gets one anchor for each card in the full deck (CARD_TOTAL_COUNT). Each
        // anchor binds an existing child of PG_Dealer.
        for (int index = 0; index < GameConstant.CARD_TOTAL_COUNT; index++)
        {
            CardAnchor cardAnchor = new CardAnchor();
            string strGameObjName = string.Format("PG_Card{0:D}", index);
            cardAnchor.Set(GameUtil.FindGameObjectByName(m_dealerCardGroup, strGameObjName), index);
            m_dealerCardItemList.Add(cardAnchor);
        }

        // 弃牌区域中的牌列表
        m_rubbishCardGroup = GameUtil.FindGameObjectByName(gameObject, "PG_Rubbish");
        // Rubbish slots are not in the scene. Each one gets a new RectTransform child of
        // PG_Rubbish at the local origin, and OnDestroy later destroys these children.
        for (int index = 0; index < GameConstant.CARD_TOTAL_COUNT; index++)
        {
            CardAnchor cardAnchor = new CardAnchor();
            string strGameObjName = string.Format("PG_Card{0:D}", index);
            GameObject gameObj = new GameObject(strGameObjName);
            gameObj.AddComponent<RectTransform>();
            gameObj.name = strGameObjName;
            gameObj.transform.SetParent(m_rubbishCardGroup.transform);

            RectTransform rect = gameObj.GetComponent<RectTransform>();
            rect.localPosition = new Vector3(0, 0, 0);

            cardAnchor.Set(gameObj, index);
            m_rubbishCardItemList.Add(cardAnchor);
        }

        // The mask is searched for under the strategy group, so it must be a descendant of
        // PG_Strategy. It stays hidden until GEID_SHOW_STRATEGYCARD_MASK says otherwise.
        m_strategyCardMask = GameUtil.FindGameObjectByName(m_strategyCardGroup, "PG_StrategyCardMask");
        m_strategyCardMask.SetActive(false);

        // The number display is attached to PG_RemainCardNumber, but RefreshRemainCardCount
        // repositions a different object, PG_Number1.
        m_remainCardCount = GameUtil.FindGameObjectByName(gameObject, "PG_RemainCardNumber").AddComponent<NumberInScene>();
        m_remainCardCountGameObj = GameUtil.FindGameObjectByName(gameObject, "PG_Number1");

        Preload();
    }

    //游戏场景预加载
    private void Preload()
    {
        // Every load result goes into a local that is overwritten or discarded, so the method's
        // whole effect lies in the ResourcesManager.Load calls themselves.
        string spritePath;
        GameObject cardPrefab;

        //预加载牌
        cardPrefab = (GameObject)ResourcesManager.Load("InScene/Card", typeof(GameObject), true);
        // For each card template in the local model, resolves the atlas frames for the hand face
        // and the in-scene face, loads each texture, then loads whichever skill or attack effect
        // prefabs the template names.
        List<Card_Card> cardModelAllElements = LocalModelManager.Instance.GetCard_CardModelInstance().GetAllElements();
        foreach (Card_Card cardModel in cardModelAllElements)
        {
            //手牌
            TPFrameInfo inHandFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInHandInUI, cardModel.CardInHandFaceResPathForScene.ToString());
            if (inHandFrameInfo == null)
            {
                // A missing atlas frame is logged with the frame name and the template id, so the
                // template at fault can be found.
                LogUtilServer.All.Error("Didn't find TexturePacker frameInfo for " + TPFrameName.CardInHandInUI + " cardTemplateId = " + cardModel.Id);
            }
            // The path is the atlas texture path, a colon, then the frame name. For example, atlas
            // path A and name B give A:B.
            spritePath = inHandFrameInfo.texturePath + ":" + cardModel.CardInHandFaceResPathForUI;
            Texture texture = (Texture)ResourcesManager.Load(spritePath, typeof(Texture), true);

            //场景中的牌
            TPFrameInfo inSceneFrameInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardInCaptureInScene, cardModel.CardInCaptureFaceResPathForScene.ToString());
            if (inSceneFrameInfo == null)
            {
                LogUtilServer.All.Error("Didn't find TexturePacker frameInfo for " + TPFrameName.CardInCaptureInScene + " cardTemplateId = " + cardModel.Id);
            }
            spritePath = inSceneFrameInfo.texturePath + ":" + cardModel.CardInHandFaceResPathForUI;
            texture = (Texture)ResourcesManager.Load(spritePath, typeof(Texture), true);

            // Null or empty effect paths are skipped, so a template without that effect loads
            // nothing for it.
            if (!string.IsNullOrEmpty(cardModel.AnimationCardFaceUseSkillEffect))
            {
                cardPrefab = (GameObject)ResourcesManager.Load(cardModel.AnimationCardFaceUseSkillEffect, typeof(GameObject), true);
            }
            if (!string.IsNullOrEmpty(cardModel.AnimationCardFaceUsePassiveSkillEffect))
            {
                cardPrefab = (GameObject)ResourcesManager.Load(cardModel.AnimationCardFaceUsePassiveSkillEffect, typeof(GameObject), true);
            }
            if (!string.IsNullOrEmpty(cardModel.AnimationCardFaceNormalAttackEffect))
            {
               cardPrefab = (GameObject)ResourcesManager.Load(cardModel.AnimationCardFaceNormalAttackEffect, typeof(GameObject), true);
            }
        }

        //预加载场景数字
        for (int index = 0; index < 10; index++)
        {
            // Loads the ten digit sprites 0 to 9 from one sheet. For example, index 3 gives the
            // path InScene/Number/NumberInScene0:3.
            Sprite realRailData = (Sprite)ResourcesManager.Load(string.Format("InScene/Number/NumberInScene0:{0:D}", index), typeof(Sprite), true);
        }

        //预加载其它资源
        cardPrefab = (GameObject)ResourcesManager.Load("Effect/Effect_chupai01", typeof(GameObject), true);
        cardPrefab = (GameObject)ResourcesManager.Load("Effect/EffectNormalAttack", typeof(GameObject), true);
        cardPrefab = (GameObject)ResourcesManager.Load("Effect/Fx_AttackReady_01", typeof(GameObject), true);
        cardPrefab = (GameObject)ResourcesManager.Load("Effect/Fx_CardImpact_01", typeof(GameObject), true);
        cardPrefab = (GameObject)ResourcesManager.Load("Effect/FX_Captured_002", typeof(GameObject), true);
        cardPrefab = (GameObject)ResourcesManager.Load("Effect/FX_xiayu_001", typeof(GameObject), true);

        cardPrefab = (GameObject)ResourcesManager.Load("UI/PromptPanel", typeof(GameObject), true);
        cardPrefab = (GameObject)ResourcesManager.Load("UI/ConfirmBoxPanel", typeof(GameObject), true);
        cardPrefab = (GameObject)ResourcesManager.Load("UI/PromptBoxPanel", typeof(GameObject), true);
        cardPrefab = (GameObject)ResourcesManager.Load("UI/SelectActionPanel", typeof(GameObject), true);
        cardPrefab = (GameObject)ResourcesManager.Load("UI/SelectActionPanel", typeof(GameObject), true);

        ResourcesManager.Load("Sound/A01_zhaomu", typeof(AudioClip), true);
        ResourcesManager.Load("Sound/A02_luyong", typeof(AudioClip), true);
        ResourcesManager.Load("Sound/Discard/Male", typeof(AudioClip), true);
        ResourcesManager.Load("Sound/Discard/Female", typeof(AudioClip), true);
    }

    public override string OnGetModuleName()
    {
        // The module reports this fixed name.
        return "GameTableInScene";
    }

    //订阅事件的细节
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // Every event subscribed here has a matching call in OnUnsubscribeEvents. A new
        // OnHandleEvent case needs an entry in both, or it is never reached, or it keeps receiving
        // events after destroy.
        eventSystem.subscribeEvent(GameEvent.GEID_MOVE_CARD, this);

        // 同步缓存信息
        eventSystem.subscribeEvent(GameEvent.GEID_SYNC_CACHED_MESSAGE, this);

        // 开牌事件
        eventSystem.subscribeEvent(GameEvent.GEID_GAME_DEALER_COMPLETE, this);

        // 同步牌信息
        eventSystem.subscribeEvent(GameEvent.GEID_SYNC_CARDS_INFO, this);
        eventSystem.subscribeEvent(GameEvent.GEID_SYNC_CARDS_INFO_DATA_ONLY, this);

        // 洗牌
        eventSystem.subscribeEvent(GameEvent.GEID_TRIM_CARD, this);

        // 移动卡片
        eventSystem.subscribeEvent(GameEvent.GEID_MOVE_CARD_COMPLETED, this);

        eventSystem.subscribeEvent(GameEvent.GEID_MOVE_DEALERCARD, this);

        eventSystem.subscribeEvent(GameEvent.GEID_PLAY_CARD_EFFECT, this);

        eventSystem.subscribeEvent(GameEvent.GEID_SHOW_STRATEGYCARD_MASK, this);

        eventSystem.subscribeEvent(GameEvent.GEID_NORMAL_ATTACK, this);
        eventSystem.subscribeEvent(GameEvent.GEID_GC_NORMAL_ATTACK_END, this);

        // 反击
        eventSystem.subscribeEvent(GameEvent.GEID_STARTER_RUN_ANIMATION_CARD_FACE_ATTACKED, this);

        // 被动
        eventSystem.subscribeEvent(GameEvent.GEID_DEFENSE_RUN_ANIMATION_CARD_FACE_PASSIVE_SKILL_ATTACKED, this);

        // 普通攻击
        eventSystem.subscribeEvent(GameEvent.GEID_STARTER_RUN_ANIMATION_CARD_FACE_NORMAL_ATTACK, this);

        // 主动技能
        eventSystem.subscribeEvent(GameEvent.GEID_STARTER_RUN_ANIMATION_CARD_FACE_USE_SKILL, this);

        // 被动技能
        eventSystem.subscribeEvent(GameEvent.GEID_DEFENSE_RUN_ANIMATION_CARD_FACE_USE_PASSIVE_SKILL, this);

        eventSystem.subscribeEvent(GameEvent.GEID_NORMAL_ATTACK_START_PASSIVE_SKILL, this);
        eventSystem.subscribeEvent(GameEvent.GEID_NORMAL_ATTACK_RESULT, this);

        //攻击结束
        eventSystem.subscribeEvent(GameEvent.GEID_NORMAL_ATTACK_END, this);

        //手牌区域变化 是否能选中
        eventSystem.subscribeEvent(GameEvent.GEID_SELECT_HAND_CARD_CHANGED, this);


        eventSystem.subscribeEvent(GameEvent.GEID_REFRESH_SCENE_REMAIN_CARD_COUNT, this);

    }

    private void OnUnsubscribeEvents(EventSystem eventSystem)
    {
        // Mirrors OnSubscribeEvents event for event and is called first in OnDestroy.
        eventSystem.unsubscribeEvent(GameEvent.GEID_MOVE_CARD, this);

        // 同步缓存信息
        eventSystem.unsubscribeEvent(GameEvent.GEID_SYNC_CACHED_MESSAGE, this);

        // 开牌事件
        eventSystem.unsubscribeEvent(GameEvent.GEID_GAME_DEALER_COMPLETE, this);

        // 同步牌信息
        eventSystem.unsubscribeEvent(GameEvent.GEID_SYNC_CARDS_INFO, this);
        eventSystem.unsubscribeEvent(GameEvent.GEID_SYNC_CARDS_INFO_DATA_ONLY, this);

        // 洗牌
        eventSystem.unsubscribeEvent(GameEvent.GEID_TRIM_CARD, this);

        // 移动卡片
        eventSystem.unsubscribeEvent(GameEvent.GEID_MOVE_CARD_COMPLETED, this);

        eventSystem.unsubscribeEvent(GameEvent.GEID_MOVE_DEALERCARD, this);

        eventSystem.unsubscribeEvent(GameEvent.GEID_PLAY_CARD_EFFECT, this);

        eventSystem.unsubscribeEvent(GameEvent.GEID_SHOW_STRATEGYCARD_MASK, this);

        eventSystem.unsubscribeEvent(GameEvent.GEID_NORMAL_ATTACK, this);
        eventSystem.unsubscribeEvent(GameEvent.GEID_GC_NORMAL_ATTACK_END, this);

        // 反击
        eventSystem.unsubscribeEvent(GameEvent.GEID_STARTER_RUN_ANIMATION_CARD_FACE_ATTACKED, this);

        // 被动
        eventSystem.unsubscribeEvent(GameEvent.GEID_DEFENSE_RUN_ANIMATION_CARD_FACE_PASSIVE_SKILL_ATTACKED, this);

        // 普通攻击
        eventSystem.unsubscribeEvent(GameEvent.GEID_STARTER_RUN_ANIMATION_CARD_FACE_NORMAL_ATTACK, this);

        // 主动技能
        eventSystem.unsubscribeEvent(GameEvent.GEID_STARTER_RUN_ANIMATION_CARD_FACE_USE_SKILL, this);

        // 被动技能
        eventSystem.unsubscribeEvent(GameEvent.GEID_DEFENSE_RUN_ANIMATION_CARD_FACE_USE_PASSIVE_SKILL, this);

        eventSystem.unsubscribeEvent(GameEvent.GEID_NORMAL_ATTACK_START_PASSIVE_SKILL, this);
        eventSystem.unsubscribeEvent(GameEvent.GEID_NORMAL_ATTACK_RESULT, this);
        eventSystem.unsubscribeEvent(GameEvent.GEID_NORMAL_ATTACK_END, this);

        eventSystem.unsubscribeEvent(GameEvent.GEID_SELECT_HAND_CARD_CHANGED, this);

        eventSystem.unsubscribeEvent(GameEvent.GEID_REFRESH_SCENE_REMAIN_CARD_COUNT, this);
    }

    #region Event Method

    public override void OnHandleEvent(EventObject eventObject)
    {
        // Dispatches by event id. Payloads are cast with as or a direct cast, so a payload of the
        // wrong type gives null (or throws) and the case fails on first use.
        switch (eventObject.m_eventId)
        {
            case GameEvent.GEID_MOVE_CARD:
                {
                    // This event only turns move animation off. The actual moves arrive with
                    // GEID_MOVE_CARD_COMPLETED.
                    GameUtil.GetGameTableInScene().IsShowMoveAnimation = false;
                    break;
                }

            //同步牌堆
            case GameEvent.GEID_MOVE_CARD_COMPLETED:
                {
                    GCMoveCards moveCardData = eventObject.m_eventData as GCMoveCards;
                    PlayerInfoInScene selfPlayerInfo = GetPlayerInfoInSceneBySeatIndex(GameDataModule.SelfSeatIndex);


                    foreach (CommonCardInfo cardInfo in moveCardData.cardInfoList)
                    {
                        // A card moved from rubbish to the dealer zone skips animation once the
                        // own seat already holds at least 10 dealer cards; every other move
                        // animates. The count always comes from the own seat, whichever seat the
                        // message names. For example, 12 dealer cards plus a rubbish-to-dealer
                        // batch means no animation.
                        if (moveCardData.positionFrom == CardPositionType.Rubbish 
                            && moveCardData.positionTo == CardPositionType.Dealer
                            && selfPlayerInfo.GetCardCount(CardPositionType.Dealer) >= 10)
                        {
                            MoveCard(moveCardData.seatIndex, cardInfo, moveCardData.positionTo, false);                        
                        }
                        else
                        {
                            MoveCard(moveCardData.seatIndex, cardInfo, moveCardData.positionTo, true);                        
                        }
                    }
                    // The remaining count is refreshed once, after the whole batch has moved.
                    RefreshRemainCardCount();
                }
                break;

            //重洗牌堆
            case GameEvent.GEID_TRIM_CARD:
                {
                    GCTrimCard trimCardData = eventObject.m_eventData as GCTrimCard;
                    // Reorders only the named seat's card slots. A seat that is not on the table
                    // gives null here and throws.
                    GetPlayerInfoInSceneBySeatIndex(trimCardData.seatIndex).TrimAllCardItems();
                }
                break;

            case GameEvent.GEID_SYNC_CACHED_MESSAGE:
                {
                    GCSyncCachedMessage syncCachedMessage = eventObject.m_eventData as GCSyncCachedMessage;
                    // flag true marks the start of a cached replay, which turns animation off.
                    // false marks its end and turns animation back on.
                    if (syncCachedMessage.flag)
                    {
                        GameUtil.GetGameTableInScene().IsShowMoveAnimation = false;
                    }
                    else
                    {
                        GameUtil.GetGameTableInScene().IsShowMoveAnimation = true;
                    }
                }
                break;

            case GameEvent.GEID_GAME_DEALER_COMPLETE:
                {
                    GCGameDealerComplete changCardPositionData = eventObject.m_eventData as GCGameDealerComplete;
                    // Dealer cards are placed from last to first, all under seat 0, so the list's
                    // first card is moved last.
                    for (int index = changCardPositionData.dealerCardList.Count - 1; index >= 0; index--)
                    {
                        CommonCardInfo cardInfo = changCardPositionData.dealerCardList[index];
                        MoveCard(0, cardInfo, CardPositionType.Dealer, true);
                    }

                    //收牌阶段发牌结束 动画不显示
                    if (!GameDataModule.IsSyncCachedMessage)
                    {
                        GameUtil.GetGameTableInScene().IsShowMoveAnimation = true;
                    }
                    
                    RefreshRemainCardCount();
                }
                break;

            case GameEvent.GEID_SYNC_CARDS_INFO:
                {
                    GCSyncCardsInfo syncCardInfoData = eventObject.m_eventData as GCSyncCardsInfo;
                    // Dealer syncs run in reverse, like GEID_GAME_DEALER_COMPLETE, so placement
                    // order during replay matches dealing. Other zones run forward.
                    if (syncCardInfoData.position == CardPositionType.Dealer)
                    {
                        for (int i = syncCardInfoData.cardList.Count - 1; i >= 0; i--)
                        {
                            SyncCardInfo(syncCardInfoData.cardList[i], syncCardInfoData.seatIndex, syncCardInfoData.position);
                        }
                    }
                    else
                    {
                        foreach (CommonCardInfo cardInfo in syncCardInfoData.cardList)
                        {
                            SyncCardInfo(cardInfo, syncCardInfoData.seatIndex, syncCardInfoData.position);
                        }
                    }
                }
                break;

            case GameEvent.GEID_SYNC_CARDS_INFO_DATA_ONLY:
                {
                    GCSyncCardInfoDataOnly syncCardInfoData = eventObject.m_eventData as GCSyncCardInfoDataOnly;
                    foreach (CommonCardInfo cardInfo in syncCardInfoData.cardList)
                    {
                        // Data-only syncs pass the own seat and the Rubbish zone; these values are
                        // used only when a cached message is replayed, where the card is then moved
                        // into the discard zone.
                        SyncCardInfo(cardInfo, GameDataModule.SelfSeatIndex, CardPositionType.Rubbish);
                    }
                }
                break;

            // 播放牌面特效
            case GameEvent.GEID_PLAY_CARD_EFFECT:
                {
                    GCPlayCardEffect data = eventObject.m_eventData as GCPlayCardEffect;

                    // Searches only the given seat and zone for the transfer id and plays the
                    // named effect on the first match. With no match, nothing plays.
                    PlayerInfoInScene sideInfo = GetPlayerInfoInSceneBySeatIndex(data.seatIndex);
                    List<CardAnchor> cardItemList = sideInfo.GetCardItemList(data.cardPositionType);
                    foreach (CardAnchor card in cardItemList)
                    {
                        if (card.CardAvatarAsset != null && card.CardAvatarAsset.CardInfo.cardTransferId == data.cardTransferId)
                        {
                            card.CardAvatarAsset.PlayAnimationCardFaceEffect(data.effectname);
                            break;
                        }
                    }
                }
                break;

            case GameEvent.GEID_MOVE_DEALERCARD:
                {
                    CardMoveInfo cardMoveInfo = eventObject.m_eventData as CardMoveInfo;
                    // Only moves out of the dealer zone repack the own seat's dealer slots and
                    // limit its display to ten cards.
                    if (cardMoveInfo.m_sourceCardPositionType == CardPositionType.Dealer)
                    {
                        PlayerInfoInScene selfPlayerInfo = GetPlayerInfoInSceneBySeatIndex(GameDataModule.SelfSeatIndex);
                        selfPlayerInfo.TrimCardItemList(CardPositionType.Dealer);
                        selfPlayerInfo.OnlyShowTenCardsInDealer();
                    }
                }
                break;

            // 显示策略牌区域的蒙板
            case GameEvent.GEID_SHOW_STRATEGYCARD_MASK:
                {
                    // The payload is a boxed bool; true shows the mask over the strategy slots.
                    bool mask = (bool)(eventObject.m_eventData);
                    m_strategyCardMask.SetActive(mask);
                }
                break;

            //选牌框随着手牌变动
            case GameEvent.GEID_SELECT_HAND_CARD_CHANGED:
                {
                    // The payload is a boxed int transfer id; -1 clears every highlight.
                    int selectCardTransferId = (int)(eventObject.m_eventData);
                    HighlightSelectedCardInHand (selectCardTransferId);
                }
                break;

            // 反击
            case GameEvent.GEID_STARTER_RUN_ANIMATION_CARD_FACE_ATTACKED:
                {
                    // Reads the result built by GEID_GC_NORMAL_ATTACK_END. On a draw the defender
                    // is null, so this case expects an attack that had a winner.
                    m_normalAttackResultInfo.cardAvatarAssetDefender.RunAnimationCardFaceAttacked(m_normalAttackResultInfo.cardAvatarAssetAttacker.CardInfo.cardTemplateId);
                }
                break;

            // 被动
            case GameEvent.GEID_DEFENSE_RUN_ANIMATION_CARD_FACE_PASSIVE_SKILL_ATTACKED:
                {
                    // Uses the passive-skill pair chosen at attack end. It expects a result where
                    // a passive skill card was found.
                    m_normalAttackResultInfo.cardAvatarAssetPassiveSkillAttacked.RunAnimationCardFacePassiveSkillAttacked(m_normalAttackResultInfo.cardAvatarAssetUsePassiveSkill.CardInfo.cardTemplateId);
                }
                break;

            // 普通攻击
            case GameEvent.GEID_STARTER_RUN_ANIMATION_CARD_FACE_NORMAL_ATTACK:
                {
                    m_normalAttackResultInfo.cardAvatarAssetAttacker.PlayAnimationCardFaceNormalAttackEffect();
                }
                break;

            // 主动技能
            case GameEvent.GEID_STARTER_RUN_ANIMATION_CARD_FACE_USE_SKILL:
                {
                    // The active skill animation uses the card in strategy slot 0, which must hold
                    // a card.
                    m_strategyCardItemList[0].CardAvatarAsset.PlayAnimationCardFaceUseSkillEffect();
                }
                break;

            // 被动技能
            case GameEvent.GEID_DEFENSE_RUN_ANIMATION_CARD_FACE_USE_PASSIVE_SKILL:
                {
                    m_normalAttackResultInfo.cardAvatarAssetUsePassiveSkill.PlayAnimationCardFaceUsePassiveSkillEffect();
                }
                break;

            case GameEvent.GEID_GC_NORMAL_ATTACK_END:
                {
                    GCNormalAttackEnd normalAttackEnd = eventObject.m_eventData as GCNormalAttackEnd;
                    // hasCompleted releases the forced back face on all three battle zones and
                    // continues to the result setup. Otherwise only the own seat releases its
                    // attack and strategy zones, and the case ends without building a result.
                    if (normalAttackEnd.hasCompleted)
                    {
                        HideCardFace(m_attackCardItemList, false);
                        HideCardFace(m_opponentCardItemList, false);
                        HideCardFace(m_strategyCardItemList, false);
                    }
                    else
                    {
                        if (GameDataModule.SelfSeatIndex == normalAttackEnd.seatIndex)
                        {
                            HideCardFace(m_attackCardItemList, false);
                            HideCardFace(m_strategyCardItemList, false);
                        }
                        break;
                    }

                    // The new result is stored before it is filled, so the animation events that
                    // follow see this attack's data.
                    NormalAttackResultInfo normalAttackResultInfo = new NormalAttackResultInfo();
                    m_normalAttackResultInfo = normalAttackResultInfo;
                    // Left is attack slot 0 and right is opponent slot 0. Both slots must hold
                    // cards.
                    normalAttackResultInfo.cardAvatarAssetLeft = m_attackCardItemList[0].CardAvatarAsset;
                    normalAttackResultInfo.cardAvatarAssetRight = m_opponentCardItemList[0].CardAvatarAsset;


                    // Temporary Card objects copy each side's template id, transfer id and ATK
                    // from the card info. The comparison below uses these ATK values.
                    GameLogic.Card cardLeft = new GameLogic.Card();
                    cardLeft.TemplateId = normalAttackResultInfo.cardAvatarAssetLeft.CardInfo.cardTemplateId;
                    cardLeft.SetTransferId(normalAttackResultInfo.cardAvatarAssetLeft.CardInfo.cardTransferId);
                    cardLeft.Template.ATK = normalAttackResultInfo.cardAvatarAssetLeft.CardInfo.ATK;
                    normalAttackResultInfo.cardLeft = cardLeft;

                    GameLogic.Card cardRight = new GameLogic.Card();
                    cardRight.TemplateId = normalAttackResultInfo.cardAvatarAssetRight.CardInfo.cardTemplateId;
                    cardRight.SetTransferId(normalAttackResultInfo.cardAvatarAssetRight.CardInfo.cardTransferId);
                    cardRight.Template.ATK = normalAttackResultInfo.cardAvatarAssetRight.CardInfo.ATK;
                    normalAttackResultInfo.cardRight = cardRight;

                    // Higher ATK wins. Result 1 makes left the attacker and -1 makes right the
                    // attacker; on 0, left acts as attacker with no defender. For example, ATK 5
                    // vs 3 gives 1, 3 vs 5 gives -1, and 4 vs 4 gives 0.
                    if (normalAttackResultInfo.cardLeft.Template.ATK > normalAttackResultInfo.cardRight.Template.ATK)
                    {
                        normalAttackResultInfo.normalFightResult = 1;
                        normalAttackResultInfo.cardAvatarAssetAttacker = normalAttackResultInfo.cardAvatarAssetLeft;
                        normalAttackResultInfo.cardAvatarAssetDefender = normalAttackResultInfo.cardAvatarAssetRight;

                    }
                    else if (normalAttackResultInfo.cardLeft.Template.ATK < normalAttackResultInfo.cardRight.Template.ATK)
                    {
                        normalAttackResultInfo.normalFightResult = -1;
                        normalAttackResultInfo.cardAvatarAssetAttacker = normalAttackResultInfo.cardAvatarAssetRight;
                        normalAttackResultInfo.cardAvatarAssetDefender = normalAttackResultInfo.cardAvatarAssetLeft;
                    }
                    else
                    {
                        normalAttackResultInfo.normalFightResult = 0;
                        normalAttackResultInfo.cardAvatarAssetAttacker = normalAttackResultInfo.cardAvatarAssetLeft;
                        normalAttackResultInfo.cardAvatarAssetDefender = null;
                    }

                    // -1 means no passive skill this battle. Otherwise the card whose transfer id
                    // matches uses the skill on the other card, and any id that is not the left
                    // card's is treated as the right card.
                    normalAttackResultInfo.passiveSkillCardTransferId = GameDataModule.CurCardTransferIdWithSkillInBattle;
                    if (normalAttackResultInfo.passiveSkillCardTransferId == -1)
                    {
                        normalAttackResultInfo.cardAvatarAssetUsePassiveSkill = null;
                        normalAttackResultInfo.cardAvatarAssetPassiveSkillAttacked = null;
                    }
                    else if (normalAttackResultInfo.passiveSkillCardTransferId == normalAttackResultInfo.cardLeft.TransferId)
                    {
                        normalAttackResultInfo.cardAvatarAssetUsePassiveSkill = normalAttackResultInfo.cardAvatarAssetLeft;
                        normalAttackResultInfo.cardAvatarAssetPassiveSkillAttacked = normalAttackResultInfo.cardAvatarAssetRight;
                    }
                    else
                    {
                        normalAttackResultInfo.cardAvatarAssetUsePassiveSkill = normalAttackResultInfo.cardAvatarAssetRight;
                        normalAttackResultInfo.cardAvatarAssetPassiveSkillAttacked = normalAttackResultInfo.cardAvatarAssetLeft;
                    }
                    // Same rule for the captured card: -1 means no capture, the left card's id
                    // picks left, and any other id picks right.
                    normalAttackResultInfo.captureCardTransferId = GameDataModule.BecomeCapureCardTransferIdInBattle;
                    if (normalAttackResultInfo.captureCardTransferId == -1)
                    {
                        normalAttackResultInfo.cardAvatarAssetCaptured = null;
                    }
                    else if (normalAttackResultInfo.captureCardTransferId == normalAttackResultInfo.cardLeft.TransferId)
                    {
                        normalAttackResultInfo.cardAvatarAssetCaptured = normalAttackResultInfo.cardAvatarAssetLeft;
                    }
                    else
                    {
                        normalAttackResultInfo.cardAvatarAssetCaptured = normalAttackResultInfo.cardAvatarAssetRight;
                    }

                    // Both cards animate their moves. The right card is mirrored and the effect
                    // anchors point opposite ways, so the cards face each other.
                    // GEID_NORMAL_ATTACK_END restores these settings.
                    NormalAttackResultInfo.cardAvatarAssetLeft.MoveXYWithAnimation = true;
                    NormalAttackResultInfo.cardAvatarAssetRight.MoveXYWithAnimation = true;

                    NormalAttackResultInfo.cardAvatarAssetLeft.AnimationReversal = false;
                    NormalAttackResultInfo.cardAvatarAssetRight.AnimationReversal = true;
                    NormalAttackResultInfo.cardAvatarAssetLeft.TurnOnOffShadow(true, true);
                    NormalAttackResultInfo.cardAvatarAssetRight.TurnOnOffShadow(true, true);

                    NormalAttackResultInfo.cardAvatarAssetLeft.TurnEffectAnchorsDirection(true);
                    NormalAttackResultInfo.cardAvatarAssetRight.TurnEffectAnchorsDirection(false);

                    // Blocks socket dispatch so server messages wait while the animation chain
                    // runs. Only GEID_NORMAL_ATTACK_END unblocks it, so the chain must reach that
                    // event.
                    GameUtil.setSocketClientBlockReciveDispatch(true);
                    // The chain starts by flipping attack slot 0 from its back to its face.
                    m_attackCardItemList[0].CardAvatarAsset.RunAnimationCardBackToCardFace();
                }
                break;

            case GameEvent.GEID_NORMAL_ATTACK_START_PASSIVE_SKILL:
                {
                    // On a draw, both cards run the attack animation with true. Otherwise only the
                    // attacker runs it, with false.
                    if (NormalAttackResultInfo.normalFightResult == 0)
                    {
                        NormalAttackResultInfo.cardAvatarAssetLeft.RunAnimationCardFaceAttack(true);
                        NormalAttackResultInfo.cardAvatarAssetRight.RunAnimationCardFaceAttack(true);
                    }
                    else
                    {
                        NormalAttackResultInfo.cardAvatarAssetAttacker.RunAnimationCardFaceAttack(false);
                    }
                }
                break;

            case GameEvent.GEID_NORMAL_ATTACK_RESULT:
                {
                    // Without a passive skill, the chain jumps straight to the end event.
                    // Otherwise the skill card's start animation runs first, with the card looked
                    // up by transfer id.
                    if (NormalAttackResultInfo.passiveSkillCardTransferId == -1)
                    {
                        GameUtil.DispatchEvent(GameEvent.GEID_NORMAL_ATTACK_END, null);
                    }
                    else
                    {
                        CardAvatarAsset cardAvatarAssetUsePassiveSkill
                            = m_cardAvatarManager.GetCardAvatarAssetByTransferId(NormalAttackResultInfo.passiveSkillCardTransferId);
                        cardAvatarAssetUsePassiveSkill.RunAnimationCardFacePassiveSkillStart();
                    }
                }
                break;

            case (GameEvent.GEID_NORMAL_ATTACK_END):
                {
                    // Undoes the mirroring and anchor directions set at attack start, then lets
                    // the queued network messages dispatch again.
                    NormalAttackResultInfo.cardAvatarAssetLeft.AnimationReversal = false;
                    NormalAttackResultInfo.cardAvatarAssetRight.AnimationReversal = false;

                    NormalAttackResultInfo.cardAvatarAssetLeft.TurnEffectAnchorsDirection(true);
                    NormalAttackResultInfo.cardAvatarAssetRight.TurnEffectAnchorsDirection(true);
                    GameUtil.setSocketClientBlockReciveDispatch(false);
                }
                break;

            case GameEvent.GEID_REFRESH_SCENE_REMAIN_CARD_COUNT:
            {
                RefreshRemainCardCount();
            }
            break;

            case GameEvent.GEID_NORMAL_ATTACK:
                {
                    // The card to hide comes from the data module. It is forced face-down and its
                    // face is hidden. A missing asset throws, because the server named a card the
                    // table does not hold.
                    int cardTransferId = GameDataModule.HideCardTransferIdWhenNormalAttack;
                    CardAvatarAsset findCardAvatarAsset = FindCardAvatarAssetByCardTransferId(cardTransferId);
                    if (findCardAvatarAsset != null)
                    {
                        findCardAvatarAsset.SetHideCardFaceForce(true);
                        findCardAvatarAsset.ShowFace(false);
                    }
                    else
                    {
                        throw new Exception("server send error data.");
                    }
                }
                break;

            default:
                break;
        }
    }

    /// <summary>
    ///isNormalAttacking:表示强制设置显示背面无论卡牌的CardGroupType是什么类型
    /// </summary>
    private void HideCardFace(List<CardAnchor> cardAnchors, bool isNormalAttacking)
    {
        // Skips empty slots. Passing false releases a forced back face and passing true forces
        // one.
        foreach(CardAnchor anchor in cardAnchors)
        {
            if(anchor.CardAvatarAsset!=null)
            {
                anchor.CardAvatarAsset.SetHideCardFaceForce(isNormalAttacking);
            }
        }
    }

    #endregion

    // Update is called once per frame
    void Update ()
    {
        //刷新手牌区域选中状态
        if (m_cardAvatarManager != null)
        {
            // Recomputes which cards can be selected on every frame.
            m_cardAvatarManager.RefreshCanSelectCards();
        }
    }

    //选中牌
    private void HighlightSelectedCardInHand(int selectCardTransferId)
    {             
        // -1 means no selection and hides every highlight. Otherwise only the own seat's hand is
        // highlighted, with the seat found through getSelf().SeatIndex.
        if (selectCardTransferId != -1)
        {
            int selfSeatIndex = GameDataModule.getSelf().SeatIndex;
            PlayerInfoInScene selfPlayerInfo = GetPlayerInfoInSceneBySeatIndex(selfSeatIndex);
            selfPlayerInfo.HighlightSelectedCardInHand(selectCardTransferId);
        }
        else
        {
            m_cardAvatarManager.HideAllSelectedHighlight();
        }
    }
}

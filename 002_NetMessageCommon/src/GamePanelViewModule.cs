using System; 
using System.Collections.Generic; 
using GameLogic; 
using ViewModules.ViewCommon; 
using UnityEngine; 
using UnityEngine.UI; 
using NetMessageCommon;
using CommonDll;
#if SERVER_LUNZHAN
using ServerNetworkClientLib;
using PlayerServerLib; 
#endif

public class GamePanelViewModule : ViewModule
{
    private List<string> m_userNameList = new List<string>(); // 所有玩家名字
    private List<PlayerInfoPanel> m_playerInfoPanelList = new List<PlayerInfoPanel>(); // 玩家头像
    private List<PlayerHeadPanel> m_playerHeadPanelList = new List<PlayerHeadPanel>(); // 玩家头像信息面板

    private GameObject[] m_playerInfoAnchors = null; // 各玩家头像对象
    private GameObject m_battleFieldPanel = null;  // 发起方区域面板
    private GameObject m_attackerCardAnchor = null; // 发起方牌面
    private GameObject m_opponentCardAnchor = null; // 挑战方牌面

    public GamePanelViewModule()
    {
    }

    // 从数据模块中获取游戏的数据
    private Game Game { get { return GameDataModule.Game; } }
    private GameDataModule GameDataModule { get { return GameUtil.getGameDataModule(); } }

    #region ViewModule virtual function overridden
    /// <summary>
    ///  获得GamePanel的名称
    /// </summary>
    /// <returns></returns>
    public override string OnGetModuleName()
    {
        return ViewModuleName.GamePanelViewModule;
    }

    /// <summary>
    /// 订阅所有关心的事件ID
    /// </summary>
    /// <param name="eventSystem"></param>
    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
        // 回合切换
        eventSystem.subscribeEvent((int)RecvMessageNames.GC_TURNPLAYERCHANGED, this);
        // 游戏状态变更事件
        eventSystem.subscribeEvent((int)BattleRoomEventDefine.GameStatusChanged, this);
        // 卡牌移动
        eventSystem.subscribeEvent((int)RecvMessageNames.GC_MOVE_CARD, this);
        // 玩家数据变更事件
        eventSystem.subscribeEvent((int)BaseGame.EventType.EVENT_PLAYER_ATTRIBUTE_CHANGE, this);
        // 卡牌数据变更事件
        eventSystem.subscribeEvent((int)BaseGame.EventType.EVENT_CARD_ATTRIBUTE_CHANGE, this);
        // 召唤
        eventSystem.subscribeEvent((int)RecvMessageNames.GC_CONTINUOUS_CARD_MOVE, this);
        // 托管通知
        eventSystem.subscribeEvent((int)RecvMessageNames.GC_UPDATE_TRUST_SET_NOTIFY, this);
        eventSystem.subscribeEvent((int)RecvMessageNames.GC_SHOW_SELECT_CAMP_PANEL, this);
        eventSystem.subscribeEvent((int)RecvMessageNames.GC_UPDATE_TRUST_SET_SELF, this);
        // 选择卡片
        eventSystem.subscribeEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_CLICK_CARD, this);
        // 界面打开关闭
        eventSystem.subscribeEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_IS_OPEN, this);
        eventSystem.subscribeEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_IS_CLOSED, this);
        eventSystem.subscribeEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_REFRESBYBYSELECTPLAYER, this);
        eventSystem.subscribeEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_REFRESHURGENTCARD, this);
        // 通知切换场景
        eventSystem.subscribeEvent((int)RecvMessageNames.WC_GAME_END, this);
        // 显示快捷聊天
        eventSystem.subscribeEvent((int)RecvMessageNames.GC_SHOW_CHAT_MESSAGE, this);
    }
    /// <summary>
    /// 各种事件处理赋值到界面上
    /// </summary>
    /// <param name="eventObject"></param>
    public override void OnHandleEvent(EventObject eventObject)
    {
        int eventId = eventObject.m_eventId;
        switch (eventId)
        {
            case (int)BaseGame.EventType.EVENT_PLAYER_ATTRIBUTE_CHANGE: // 玩家属性内容更改，如血量呀啥滴
                {
                    if (Game.CurGameStatus == GameStatus.GS_Play || Game.CurGameStatus == GameStatus.GS_InitSitdown || Game.CurGameStatus == GameStatus.GS_InitGameClientReady)
                    {
                        GCAttributeChange attributeChange = eventObject.m_eventData as GCAttributeChange;
                        if (attributeChange.key == PlayerAttributeKey.Energy)       // 恶魔命运基本魔力值
                        {
                            if (attributeChange.showEffect)
                            {
                                showEngeryChangeEffect(attributeChange.seatIndex, attributeChange.changeValue);
                            }
                        }
                        Refresh();
                    }
                }
                break;
            case (int)RecvMessageNames.WC_GAME_END:
                WCGameEnd data = eventObject.m_eventData as WCGameEnd;
                {
                    this.CloseThisViewModule();                   

                    // 停止播放聊天音效
                    Singleton<FiveGameApp>.getSingleton().SceneEffectDJ.DestroyOrderedEffect();
                } 
                break;
            case (int)BattleRoomEventDefine.GameStatusChanged: // 游戏状态改变，刷新挑战目标
                {
                    Refresh();
                    refreshCurTargetFlag();
                    break;
                }
            case (int)RecvMessageNames.GC_MOVE_CARD: // 卡牌移动：发牌、从卡冲上卡下移动
                {
                    GCMoveCards cards = eventObject.m_eventData as GCMoveCards;
                    Refresh();
                    break;
                }
            case (int)RecvMessageNames.GC_UPDATECARDDICE: // 更新了卡牌的点数和最小最大攻防
            case (int)RecvMessageNames.GC_CONTINUOUS_CARD_MOVE:     // 召唤
                {
                    if (Game.CurGameStatus == GameStatus.GS_Play || Game.CurGameStatus == GameStatus.GS_InitSitdown || Game.CurGameStatus == GameStatus.GS_InitGameClientReady)
                    {
                        Refresh();
                    }
                    break;
                }
            case (int)RecvMessageNames.GC_TURNPLAYERCHANGED:        // 回合切换
                {
                    GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_CLEARCURSELECTCARD, -1);
                    Refresh();
                    break;
                }
            case (int)UIEventDefine.EVENT_UI_VIEWMODULE_REFRESBYBYSELECTPLAYER:
                break;
            case (int)RecvMessageNames.GC_UPDATE_TRUST_SET_SELF://托管标志
                {
                    Refresh();
                }
                break;
            case (int)UIEventDefine.EVENT_UI_VIEWMODULE_CLICK_CARD:  // 选择卡片
                {
                    if (GameDataModule.getSelf().TrustAiRunning)
                    {
                        break;
                    }

                    int cardId = (int)eventObject.m_eventData;

                    int selectLogicType;
                    Dictionary<ActionType, string> failReasons;
                    int result = GameDataModule.CanSelectCard(cardId, out selectLogicType, out failReasons);
                    if (result == (int)CanSelectCardResult.CanNoSelectCard)
                    {
                        foreach (KeyValuePair<ActionType, string> pair in failReasons)
                        {
                            if (pair.Value != null)
                            {
                                LogUtil.Info(" actionType = " + pair.Key + " failReason = " + GameLocalString.getStringWithoutFormat(pair.Value));
                            }
                        }

                        Card selectCard = GameDataModule.getSelfCardHandIn(cardId);
                        if (selectCard != null && GameDataModule.IsMyTurn() && GameDataModule.getSelf().AllowSelectCards)
                        {
                            GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_CLEARCURSELECTCARD, (int)-1);

                            if (GameDataModule.getSelf().AllowSelectCardsActionTypes == (int)ActionType.CLEANANDCOUNTER)
                            {
                                // 回合中没有出牌 出现时机的牌( 换牌泉 对策)
                                // do nothing
                            }
                            else
                            {
                                // 回合中打开卡牌面板 不能点击卡牌
                                GameUtil.ShowActionSelectActionPanelViewModule(cardId, selectLogicType, failReasons);
                            }
                        }
                    }
                    else if (result == (int)CanSelectCardResult.CanSelectUrgentCard)
                    {
                        // 时机选择
                        GameUtil.SelectOneCard2Server(cardId, ActionType.OnlySelect);
                    }
                    else if (result == (int)CanSelectCardResult.CanSelectAndShowActionPanelCard)
                    {
                        GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_VIEWMODULE_CLEARCURSELECTCARD, cardId);

                        // 先关闭操作面板
                        if (ViewModuleManager.getSingleton().isOpened(ViewModuleName.SelectActionPanelViewModule))
                        {
                            ViewModuleManager.getSingleton().getViewModule<SelectActionPanelViewModule>(ViewModuleName.SelectActionPanelViewModule).CloseThisViewModuleForRefresh();
                        }
                        // 再打开操作卡牌面板
                        GameUtil.ShowActionSelectActionPanelViewModule(cardId, selectLogicType, failReasons);
                        Refresh();
                    }
                    else if (result == (int)CanSelectCardResult.CanSelectOpponentCaptureCard)
                    {
                        Player seleccardPlayer = Game.findCardInWhichPlayer(cardId);
                        GameUtil.SelectOneOpponentCaptureCard2Server(seleccardPlayer.SeatIndex, cardId);
                    }
                }
                break;
            case (int)BaseGame.EventType.EVENT_CARD_ATTRIBUTE_CHANGE:       // 卡牌属性更改，如攻防呀啥滴
                Refresh();
                break;
            case (int)UIEventDefine.EVENT_UI_VIEWMODULE_IS_CLOSED:
                {
                    Refresh();
                }
                break;
            case (int)RecvMessageNames.GC_UPDATE_TRUST_SET_NOTIFY: // 游戏状态改变，我也改托管图标和回合倒计时
                Refresh();
                refreshAttackButton();
                break;
            case (int)UIEventDefine.EVENT_UI_VIEWMODULE_REFRESHURGENTCARD:
                refreshAttackButton(); // 为准备时机添加的按钮状态更新
                Refresh();
                break;
            case (int)RecvMessageNames.GC_SHOW_SELECT_CAMP_PANEL:      // 玩家选择种族是否有效的反馈
                GCShowSelectCampPanel args = eventObject.m_eventData as GCShowSelectCampPanel;
                ViewModuleManager.getSingleton().getViewModule<SelectCampPanelViewModule>(ViewModuleName.SelectCampPanelViewModule).showSelectCampPanel(args.StrategyId);
                break;
            case (int)RecvMessageNames.GC_SHOW_CHAT_MESSAGE:  // 显示聊天
                GCShowQuickChatMsg chatData = eventObject.m_eventData as GCShowQuickChatMsg;
                onShowQuickChat(chatData.seatIndex, chatData.selectIndex);
                break;                
            default:
                break;
        }
    }

    /// <summary>
    /// Generate 生成GamePanel 初始化界面样式
    /// </summary>
    /// <returns></returns>
    public override GameObject OnCreate()
    {
        UnityEngine.Object objResource = ResourcesManager.Load("UI/GamePanel", typeof(GameObject));
        GameObject panelRoot = GameObject.Instantiate(objResource) as GameObject;
        Dictionary<string, GameObject> m_gameObjectDic = ViewTools.collectAllGameObjects(panelRoot);

        // 获得战场牌面锚点
        m_attackerCardAnchor = m_gameObjectDic["PG_AttackerCardAnchor"];
        m_opponentCardAnchor = m_gameObjectDic["PG_OpponentCardAnchor"];
        m_battleFieldPanel = m_gameObjectDic["PG_BattleFieldPanel"];

        return panelRoot;
    }

    public void SetDebugPanelVisible(bool isVisible)
    {
        m_IsDebugPanelVisible = isVisible;
        for (int index = 0; index < m_playerInfoPanelList.Count; index++)
        {
            m_playerInfoPanelList[index].RootGameObject.SetActive(m_IsDebugPanelVisible);
        }

        m_battleFieldPanel.SetActive(m_IsDebugPanelVisible);
    }

    private bool m_IsDebugPanelVisible = false;

    // 打开界面初始化
    public override void OnOpen()
    {
        Dictionary<string, GameObject> m_gameObjectDic = ViewTools.collectAllGameObjects(PanelRoot);

        // 获得玩家头像并放到 列表里
        m_playerInfoAnchors = new GameObject[GameDataModule.TOTAL_SIDE_COUNT];
        for (int playerIndex = 0; playerIndex < GameDataModule.TOTAL_SIDE_COUNT; playerIndex++)
        {
            PlayerInfoPanel playerInfoPanel = new PlayerInfoPanel(); // 玩家信息界面
            m_playerInfoAnchors[playerIndex] = m_gameObjectDic[string.Format("PG_PlayerInfoAnchor{0:D2}", playerIndex)];
            UnityEngine.Object playerInfoPrefab = ResourcesManager.Load("UI/Component/PlayerInfoPanel", typeof(GameObject));
            playerInfoPanel.Create(m_playerInfoAnchors[playerIndex], playerInfoPrefab, playerIndex, new RepeatViewItem.OnClick(onSeatItemClicked), playerIndex);

            m_playerInfoPanelList.Add(playerInfoPanel);

            PlayerHeadPanel playerHeadPanel = new PlayerHeadPanel(); // 玩家头像面板
            GameObject playerHeadAnchor = m_gameObjectDic[string.Format("PG_PlayerHeadAnchor{0:D2}", playerIndex)]; // 玩家头像锚点
            UnityEngine.Object playerHeadPrefab = ResourcesManager.Load(string.Format("UI/Component/PlayerHeadPanel{0:D2}", playerIndex), typeof(GameObject)); // 玩家头像prefab
            playerHeadPanel.Create(playerHeadAnchor, playerHeadPrefab, playerIndex, new RepeatViewItem.OnClick(onSeatItemClickedInPlayerHeadInfo), playerIndex);
            m_playerHeadPanelList.Add(playerHeadPanel);
            // 随机设置一个头像
            playerHeadPanel.SetHeadIcon(UnityEngine.Random.Range(1, 4));
        }

        SetDebugPanelVisible(MonoSingleton<DebugGUI>.getSingleton().m_turnOnGamePanelViewModule);

        // 初始化界面刷新
        Refresh();


        // 播放场景音效
        Singleton<FiveGameApp>.getSingleton().AudioEffectDJ.WantToOrder(3, true);
        // 组播声音特效
        Singleton<FiveGameApp>.getSingleton().AudioEffectDJ.WantToGroup(2);

        Singleton<FiveGameApp>.getSingleton().SceneEffectDJ.WantToOrder(1, false, 1);

        // 界面初始化隐藏掉特效
        HideEngergyEffect();                        // 生命值变化特效
        HideCurrentFlagUIEffect();                  // 进入我的回合的时候闪烁头像特效
    }

    // 关闭界面时隐藏掉特效
    public override void OnClose()
    {
        HideEngergyEffect();                        // 生命值变化特效
        CancelInvoke("HideEngergyEffect");          // 取消隐藏动作
        HideCurrentFlagUIEffect();                  // 进入我的回合的时候闪烁头像特效
        CancelInvoke("HideCurrentFlagUIEffect");    // 取消隐藏动作

        ClearAll();

        // 销毁人物头像面板
        foreach (var playerInfoPanel in m_playerInfoPanelList)
        {
            playerInfoPanel.Destory();
        }
        m_playerInfoPanelList.Clear();

        // 销毁头像面板
        foreach (var playerHeadPanel in m_playerHeadPanelList)
        {
            playerHeadPanel.Destory();
        }
        m_playerHeadPanelList.Clear();

        for (int i = 0; i < m_playerInfoAnchors.Length; i++)
        {
            m_playerInfoAnchors[i] = null;
        }

        m_battleFieldPanel = null;
        m_attackerCardAnchor = null;
        m_opponentCardAnchor = null;
    }

    // 及时刷新界面内容
    public override void OnRefresh()
    {
        // 清理界面
        ClearAll();

        // 获得玩家信息预制资源
        UnityEngine.Object playerinfoResource = ResourcesManager.Load("UI/Component/PlayerInfoPanel", typeof(GameObject));
        Player self = GameDataModule.getSelf();

        // 遍历所有玩家头像 显示每个玩家的头像和属性等
        for (int index = 0; index < m_playerInfoAnchors.Length; index++)
        {
            int seatIndex = GameDataModule.SideIndex2SeatIndex(index);

            // 玩家不存在不显示信息头像和头像图标
            if (seatIndex == ConstantUtil.IntInvalid)
            {
                m_playerInfoPanelList[index].SetActive(false);
                m_playerHeadPanelList[index].SetActive(false);
                continue;
            }

            m_playerInfoPanelList[index].SetActive(m_IsDebugPanelVisible);
            m_playerHeadPanelList[index].SetActive(true);

            Player player = Game.PlayerList[seatIndex];

            m_playerInfoPanelList[index].SetUserName("seat " + seatIndex);
            m_playerInfoPanelList[index].SetGold(player.PlayerAttribute[PlayerAttributeKey.Gold]);
            m_playerInfoPanelList[index].SetEnergy(player.PlayerAttribute[PlayerAttributeKey.Energy]);
            m_playerInfoPanelList[index].SetHandCards(player.CardsInHand, seatIndex == GameDataModule.SelfSeatIndex);
            m_playerInfoPanelList[index].SetWaitingRecruitCards(player.CardsWaitingRecruit);
            m_playerInfoPanelList[index].SetCaptureCards(player.CardsCapture, seatIndex == GameDataModule.SelfSeatIndex, self.AllowSelectOpponentCaptures);

            m_playerHeadPanelList[index].SetUserName(player.NickName);
            m_playerHeadPanelList[index].SetGold(player.PlayerAttribute[GameDataModule.getSelf().PlayerAttributeKeyUseInGame]);
            m_playerHeadPanelList[index].SetHeadIcon(player.HeadIconId);
            m_playerHeadPanelList[index].SetEnergy(player.PlayerAttribute[PlayerAttributeKey.Energy]);
        }

        //结束回合按钮
        refreshEndTurnButton();

        //CurPlayer Indicator
        refreshCurFlag();

        // 托管标志
        refreshTrustFlag();

        //托管按钮
        refreshTrustButton();

        //取消按钮 和托管按钮
        refreshCancelButton();

        // 倒计时  就只有走的时候才刷新！！！，把刷新倒计时的函数放到Update里面
        refreshCountdown();

        #region 战场
        {
            if (Game.AttackerCard.Count > 0)
            {
                SetTableCard(m_attackerCardAnchor, Game.AttackerCard);
            }
            if (Game.OpponentCard.Count > 0)
            {
                SetTableCard(m_opponentCardAnchor, Game.OpponentCard);
            }
        }
        #endregion
    }

    /// <summary>
    /// 根据座位ID找到玩家信息面板
    /// </summary>
    /// <returns></returns>
    public PlayerInfoPanel GetPlayerInfoPanel(int seatIndex)
    {
        int sideIndex = GameDataModule.SeatIndex2SideIndex(seatIndex);
        return m_playerInfoPanelList[sideIndex];
    }

    #region 牌面战场
    /// <summary>
    /// 设置牌面战场
    /// </summary>
    /// <param name="objRoot">预设牌绑定的父结点</param>
    /// <param name="cardList">表上的表牌列表</param>
    public void SetTableCard(GameObject objRoot, List<Card> cardList)
    {
        // 释放预设牌
        GameUtil.DestoryAllChildren(objRoot, null);
        // 获得资源对象
        UnityEngine.Object obj = ResourcesManager.Load("UI/Component/RepeatViewItemButton", typeof(GameObject));
        foreach (Card card in cardList)
        {
            // 实例化对象
            RepeatViewItemButton tableCard = new RepeatViewItemButton();
            tableCard.Create(objRoot, obj, 0, new RepeatViewItem.OnClick(onTableCardClicked), card);
            tableCard.SetName(card.ToStringWithColor());
        }
    }

    /// <summary>
    /// 单机牌面附加动作
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    public void onTableCardClicked(int index, object data)
    { }
    #endregion

    #region 点击头像附加动作
    /// <summary>
    /// 单机头像附加动作
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    public void onSeatItemClicked(int index, object data)
    { }

    /// <summary>
    /// 只是横屏状态下显示昵称所用
    /// </summary>
    public void onSeatItemClickedInPlayerHeadInfo(int index, object data)
    {
    }
    #endregion

    /// <summary>
    /// 清理数据 
    /// </summary>
    public override void ClearAll()
    {
        // 清理Player各属性面板
        foreach (PlayerInfoPanel playerInfoPanel in m_playerInfoPanelList)
        {
            playerInfoPanel.ClearHandCards();
        }
        // 其余清理
        GameUtil.DestoryAllChildren(m_attackerCardAnchor, null);
        GameUtil.DestoryAllChildren(m_opponentCardAnchor, null);
    }

    // 当生命值改变的时候，根据HP还是DHP来强化动画效果
    private void showEngeryChangeEffect(int seatId, long changeValue)
    {
        int sideIndex = GameDataModule.SeatIndex2SideIndex(seatId);

        PlayerHeadPanel playerHeadPanel = m_playerHeadPanelList[sideIndex];

        if (changeValue > 0)
        {
            playerHeadPanel.playEngergyEffect_HPUP();
        }
        else
        {
            // 扣一次就播放音效
            GameUtil.PlaySound("C14_hunluan2", false);

            playerHeadPanel.playEngergyEffect_HPDOWN();
        }

        CancelInvoke("HideEngergyEffect");

        // 约定3秒以后隐藏特效
        Invoke("HideEngergyEffect", 3f);
    }

    // 隐藏生命值改变特效
    public void HideEngergyEffect()
    {
        foreach (PlayerHeadPanel playerHeadPanel in m_playerHeadPanelList)
        {
            if (null != playerHeadPanel)
            {
                playerHeadPanel.HideEngergyEffect();
            }
        }
    }

    // 隐藏回合闪烁
    public void HideCurrentFlagUIEffect()
    {
        for (int index = 0; index < Game.PlayerCount; index++)
        {
            PlayerInfoPanel PlayerInfo = m_playerInfoPanelList[index];
            PlayerHeadPanel playerHeadPanel = m_playerHeadPanelList[index];
            if (Game.CurPlayerIndex != GameDataModule.SideIndex2SeatIndex(PlayerInfo.Index))
            {
                playerHeadPanel.HideCurrentFlagUIEffect();
            }
        }
    }

    /// <summary>
    /// 刷新确认部署按钮显示
    /// </summary>
    public void refreshAttackButton()
    {
        if (m_playerInfoPanelList.Count == 0 || m_playerHeadPanelList.Count == 0)
            return;

        for (int index = 0; index < GameDataModule.TOTAL_SIDE_COUNT; index++)
        {
            PlayerInfoPanel PlayerInfo = m_playerInfoPanelList[index];
            PlayerHeadPanel playerHeadPanel = m_playerHeadPanelList[index];
            int seatIndex = GameDataModule.SideIndex2SeatIndex(PlayerInfo.Index);
            if (seatIndex != ConstantUtil.IntInvalid && seatIndex != GameDataModule.SelfSeatIndex)
            {
                if (GameDataModule.IsShowButton.Length > (int)IsPressAttackButton.isIntervene)
                {
                    PlayerInfo.showAttackButton(GameDataModule.IsShowButton[(int)IsPressAttackButton.isIntervene]);
                    playerHeadPanel.showAttackButton(GameDataModule.IsShowButton[(int)IsPressAttackButton.isIntervene]);
                }
            }
            else
            {
                PlayerInfo.showAttackButton(false);
                playerHeadPanel.showAttackButton(false);
            }
        }
    }

    /// <summary>
    /// 托管按钮刷新
    /// </summary>
    public void refreshTrustButton()
    {
        foreach (PlayerInfoPanel PlayerInfo in m_playerInfoPanelList)
        {
            if (GameDataModule.SideIndex2SeatIndex(PlayerInfo.Index) == GameDataModule.SelfSeatIndex)
            {
                PlayerInfo.showTrustButton(true);
            }
            else
            {
                PlayerInfo.showTrustButton(false);
            }
        }
    }

    /// <summary>
    /// 取消按钮刷新
    /// </summary>
    public void refreshCancelButton()
    {
        foreach (PlayerInfoPanel PlayerInfo in m_playerInfoPanelList)
        {
            if (GameDataModule.SideIndex2SeatIndex(PlayerInfo.Index) == GameDataModule.SelfSeatIndex)
            {
                PlayerInfo.showCancelButton(GameDataModule.IsShowButton[(int)IsPressAttackButton.isCancel]);
            }
            else
            {
                PlayerInfo.showCancelButton(false);
            }
        }
    }

    /// <summary>
    /// 隐藏快捷聊天
    /// </summary>
    private void hideAllQuickChatMsg()
    {
        foreach (PlayerHeadPanel playerHeadPanel in m_playerHeadPanelList)
        {
            playerHeadPanel.hideQuickChatMsg();
        }
    }

    /// <summary>
    /// 触发快捷聊天
    /// </summary>
    /// <param name="targetSeatIndex"></param>
    /// <param name="selectedIndex"></param>
    public void onShowQuickChat(int targetSeatIndex, int selectedIndex)
    {
        foreach (PlayerHeadPanel playerHeadPanel in m_playerHeadPanelList)
        {
            int seatIndex = GameDataModule.SideIndex2SeatIndex(playerHeadPanel.Index);
            if (seatIndex != targetSeatIndex)
                continue;

            // 头像面板下方显示聊天框
            playerHeadPanel.showQuickChatMsg(selectedIndex);
        }

        // 持续时间后隐藏
        Invoke("hideAllQuickChatMsg", 2.0f);
    }

    /// <summary>
    /// 刷新倒计时
    /// </summary>
    public void refreshCountdown()
    {
        foreach (PlayerInfoPanel PlayerInfo in m_playerInfoPanelList)
        {
            int seatIndex = GameDataModule.SideIndex2SeatIndex(PlayerInfo.Index);
            if (seatIndex == ConstantUtil.IntInvalid)
                continue;

            Player player = Game.PlayerList[seatIndex];
            PlayerInfo.SetCountdown(player.CountdownTimer.RemainTime);
        }

        foreach (PlayerHeadPanel PlayerInfo in m_playerHeadPanelList)
        {
            int seatIndex = GameDataModule.SideIndex2SeatIndex(PlayerInfo.Index);
            if (seatIndex == ConstantUtil.IntInvalid)
                continue;

            // 托管时隐藏头像倒计时
            if (seatIndex == GameDataModule.getSelf().SeatIndex && GameDataModule.getSelf().TrustAiRunning)
            {
                PlayerInfo.setCoutDownUIVisble(false);
                continue;
            }

            Player player = Game.PlayerList[seatIndex];
            PlayerInfo.SetCountdown(player.CountdownTimer.RemainTime, player.CountdownTimer.IsRunning, GameDataModule.getSelf().SeatIndex == seatIndex);
        }
    }

    /// <summary>
    /// 刷新结束回合按钮
    /// </summary>
    public void refreshEndTurnButton()
    {
        foreach (PlayerInfoPanel PlayerInfo in m_playerInfoPanelList)
        {
            if (GameDataModule.SideIndex2SeatIndex(PlayerInfo.Index) == GameDataModule.SelfSeatIndex)
            {
                if (GameDataModule.IsMyTurn())
                {
                    if (GameDataModule.getSelf().TrustAiRunning)
                    {
                        PlayerInfo.showEndTurnButton(false);
                        GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_SHOW_OPERATE_HINT, false);                        
                    }
                    else
                    {
                        PlayerInfo.showEndTurnButton(GameDataModule.IsShowButton[(int)IsPressAttackButton.isEndTurn]);
                        GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_SHOW_OPERATE_HINT, GameDataModule.IsShowButton[(int)IsPressAttackButton.isEndTurn]);
                    }
                }
                else
                {
                    PlayerInfo.showEndTurnButton(false);
                    GameUtil.DispatchEvent((int)UIEventDefine.EVENT_UI_SHOW_OPERATE_HINT, false);
                }
            }
            else
            {
                PlayerInfo.showEndTurnButton(false);
            }
        }
    }

    /// <summary>
    /// 刷新回合闪烁提示
    /// </summary>
    public void refreshCurFlag()
    {
        for (int index = 0; index < Game.PlayerCount; index++)
        {
            PlayerInfoPanel PlayerInfo = m_playerInfoPanelList[index];
            PlayerHeadPanel playerHeadPanel = m_playerHeadPanelList[index];
            if (Game.CurPlayerIndex == GameDataModule.SideIndex2SeatIndex(PlayerInfo.Index))
            {
                PlayerInfo.showCurrentFlag(true);
                //显示头像发光特效
                playerHeadPanel.showCurrentFlag(true);
            }
            else
            {
                PlayerInfo.showCurrentFlag(false);
                //暂时关闭头像发光
                playerHeadPanel.showCurrentFlag(false);
                CancelInvoke("HideCurrentFlagUIEffect");
                // 约定3秒以后隐藏闪烁特效
                Invoke("HideCurrentFlagUIEffect", 3f);
            }
        }
    }

    /// <summary>
    /// 刷新阻挡时高亮挑战玩家头像
    /// </summary>
    public void refreshCurTargetFlag()
    {
        for (int index = 0; index < Game.PlayerCount; index++)
        {
            PlayerInfoPanel playerInfo = m_playerInfoPanelList[index];
            PlayerHeadPanel playerHeadPanel = m_playerHeadPanelList[index];
            if (Game.CurTargetPlayerIndex == -1)
            {
                playerInfo.showCurrentTargetFlag(false);
                playerHeadPanel.showCurrentTargetFlag(false);
            }
            else if (Game.CurTargetPlayerIndex == GameDataModule.SideIndex2SeatIndex(playerInfo.Index))
            {
                playerInfo.showCurrentTargetFlag(true);
                //显示头像发光特效
                playerHeadPanel.showCurrentTargetFlag(true);
            }
            else
            {
                playerInfo.showCurrentTargetFlag(false);
                //暂时关闭头像发光
                playerHeadPanel.showCurrentTargetFlag(false);
            }
        }
    }

    /// <summary>
    /// 刷新托管标志
    /// </summary>
    public void refreshTrustFlag()
    {
        for (int index = 0; index < Game.PlayerCount; index++)
        {
            int sideIndex = GameDataModule.SeatIndex2SideIndex(index);
            PlayerInfoPanel playerInfo = m_playerInfoPanelList[sideIndex];
            PlayerHeadPanel playerHeadPanel = m_playerHeadPanelList[sideIndex];
            int seatIndex = index;
            playerInfo.showTrustFlag(Game.PlayerList[seatIndex].TrustAiRunning);
            playerHeadPanel.showTrustFlag(Game.PlayerList[seatIndex].TrustAiRunning);
        }
    }

    /// <summary>
    /// 按templateId查找itemId相同的卡为点击卡设置负责类型显示
    /// </summary>
    /// <param name="cardTemplateId"></param>
    /// <returns></returns>
    public GameObject findCardGameObject(int cardTemplateId)
    {
        foreach (PlayerInfoPanel PlayerInfo in m_playerInfoPanelList)
        {
            GameObject objResult = PlayerInfo.findCardGameObject(cardTemplateId);
            if (objResult != null)
                return objResult;
        }
        return null;
    }

    // 动态刷新倒计时
    public void Update()
    {
        refreshCountdown();
    }
    #endregion
}

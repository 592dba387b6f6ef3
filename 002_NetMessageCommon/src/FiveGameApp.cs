/*
 * Supplies the game-specific registrations that this GameApp subclass fills in through its
 * override hooks: network channels with their message registers, data modules, view modules with
 * their display layers, animation event handlers, packed sprite frames, the first views to open,
 * and the game states. Most hooks register into the manager they are given and return true. The
 * state hook works differently: it builds and returns its own FiveGameStateManager holding the
 * login, hall and in-game states. That manager's activation check answers false while the
 * load-test controller reports it is running.
 */
using Core;
using UnityEngine;
using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;
using GameFrameWork;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using FiveDataModule;
using FiveModule;
using UIExtend;

/// <summary>
/// The hooks below only register with the managers passed in. The exceptions are OnStartSplash and
/// OnOpenFirstUI, which open views through the ViewModuleManager singleton, and OnRegisterAllState,
/// which creates its own manager.
/// </summary>
public class FiveGameApp : GameApp
{
    /// <summary>
    /// Instance and getSingleton both return the object held by Singleton&lt;FiveGameApp&gt;, so
    /// either form reaches the same app.
    /// </summary>
    public static FiveGameApp Instance
    {
        get { return Singleton<FiveGameApp>.getSingleton(); }
    }

    public static FiveGameApp getSingleton()
    {
        return Singleton<FiveGameApp>.getSingleton();
    }

    public FiveGameApp()
    {

    }

    /// <summary>
    /// Binds three NetChannel values, Public, Game and Watch, to a pair of message registers each.
    /// The Game pair is written with its ClientServerCommon namespace, which picks those types over
    /// any same-named types from the other imported namespaces.
    /// </summary>
    protected override bool OnRegisterAllMessage(NetChannelManager netChannelManager)
    {
        netChannelManager.Add(NetChannel.Public, new PCMessageRegister(), new CPMessageRegister());
        netChannelManager.Add(NetChannel.Game, new ClientServerCommon.GCMessageRegister(), new ClientServerCommon.CGMessageRegister());
        netChannelManager.Add(NetChannel.Watch, new WCMessageRegister(), new CWMessageRegister());

        return true;
    }

    /// <summary>
    /// Initializes the manager with the launcher before any of the nine registerDataModule calls.
    /// The launcher is read from the Singleton&lt;FiveGameApp&gt; instance, not from this object,
    /// so it comes from whichever app the singleton holds.
    /// </summary>
    protected override bool OnRegisterAllDataModules(DataModuleManager dataModuleManager)
    {
        dataModuleManager.Init(Singleton<FiveGameApp>.getSingleton().GameLauncher);
        dataModuleManager.registerDataModule<GameTemplateDownloadDataModule>();
        dataModuleManager.registerDataModule<AccountDataModule>();
        dataModuleManager.registerDataModule<HallDataModule>();
        dataModuleManager.registerDataModule<GameDataModule>();
        dataModuleManager.registerDataModule<RecommendDataModule>();
        dataModuleManager.registerDataModule<ChatDataModule>();
        dataModuleManager.registerDataModule<ShopDataModule>();
        dataModuleManager.registerDataModule<SchemeDataModule>();
        dataModuleManager.registerDataModule<SettlementDataModule>();

        return true;
    }

    /// <summary>
    /// Registers each view module type against a ViewLayer, and many modules share a layer. For
    /// example, LoginPanelViewModule and HallPanelViewModule both go to VL_NORMAL1, while the
    /// hall's top bar sits on the separate VL_NORMAL1_1.
    /// </summary>
    protected override bool OnRegisterAllViewModules(ViewModuleManager viewModuleManager)
    {
        // The test and effect-demo panels are registered like any other view, on VL_NORMAL2.
        viewModuleManager.registerViewModule<TestPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<UIEffectDemoPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<LoginPanelViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<HallPanelViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<TopBarOfHallViewModule>(ViewLayer.VL_NORMAL1_1);
        viewModuleManager.registerViewModule<FreePlayHallPanelViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<GuideStageHallPanelViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<CompetitionHallPanelViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<ArenaSignUpPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<ArenaHallPanelViewModule>(ViewLayer.VL_NORMAL1);
        // The prompt box and its mask are split across layers: the box is on VL_NORMAL3 and the
        // mask on VL_TIPS.
        viewModuleManager.registerViewModule<PromptBoxPanelViewModule>(ViewLayer.VL_NORMAL3);
        viewModuleManager.registerViewModule<PromptBoxMaskPanelViewModule>(ViewLayer.VL_TIPS);
        viewModuleManager.registerViewModule<PromptViewModule>(ViewLayer.VL_PROMPT);
        viewModuleManager.registerViewModule<ConfirmBoxViewModule>(ViewLayer.VL_NORMAL3);
        viewModuleManager.registerViewModule<ConfirmQuitViewModule>(ViewLayer.VL_PROMPT);
        viewModuleManager.registerViewModule<GamePanelViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<GameControlPanelViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<SelectActionPanelViewModule>(ViewLayer.VL_NORMAL3);
        viewModuleManager.registerViewModule<SelectCampPanelViewModule>(ViewLayer.VL_NORMAL3);
        // The guide views are spread over VL_STORY, VL_TOP and VL_GUIDE; hint, mask and
        // click-prevent all share VL_GUIDE.
        viewModuleManager.registerViewModule<GuideTalkPanelViewModule>(ViewLayer.VL_STORY);
        viewModuleManager.registerViewModule<GuideDialogPanelViewModule>(ViewLayer.VL_TOP);
        viewModuleManager.registerViewModule<GuideHintPanelViewModule>(ViewLayer.VL_GUIDE);
        viewModuleManager.registerViewModule<GuideMaskPanelViewModule>(ViewLayer.VL_GUIDE);
        viewModuleManager.registerViewModule<GuideClickPreventViewModule>(ViewLayer.VL_GUIDE);
        viewModuleManager.registerViewModule<TipsPanelViewModule>(ViewLayer.VL_TIPS);
        viewModuleManager.registerViewModule<RubbishCardPanelViewModule>(ViewLayer.VL_TOP);
        viewModuleManager.registerViewModule<ReportPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<ArenaReporPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<DiscardCapturePanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<CardDetailPanelViewModule>(ViewLayer.VL_TIPS);
        viewModuleManager.registerViewModule<SettlePanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<GuessRewardsPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<CompetitionReportPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<StreakWinReportPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<GuideAwardViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<HappyGameAwardPanelViewModule>(ViewLayer.VL_NORMAL2);
        // OnStartSplash opens this module by its ViewModuleName, so it needs to stay registered
        // here.
        viewModuleManager.registerViewModule<LoadingPanelViewModule>(ViewLayer.VL_LOADING);
        viewModuleManager.registerViewModule<MatchGamePanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<SettingPanelViewModule>(ViewLayer.VL_NORMAL3);
        viewModuleManager.registerViewModule<InBattleSettingViewModule>(ViewLayer.VL_TOP);
        viewModuleManager.registerViewModule<CardInfoViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<AccountInfoPanel>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<PrivateCardInfoPanel>(ViewLayer.VL_NORMAL2);
        // Chat-related views go to VL_CHAT, except the relationship panel, which alone uses
        // VL_CHAT2.
        viewModuleManager.registerViewModule<QuickChatViewModule>(ViewLayer.VL_CHAT);
        viewModuleManager.registerViewModule<RankingPanelViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<ShopViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<RegisterPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<GuideLeadPanelViewModule>(ViewLayer.VL_NORMAL1_1);
        // System info, GC exception and system notification panels share VL_LOADING with the
        // loading panel.
        viewModuleManager.registerViewModule<SystemInfoPanelViewModule>(ViewLayer.VL_LOADING);
        viewModuleManager.registerViewModule<GCExceptionPanelViewModule>(ViewLayer.VL_LOADING);
        viewModuleManager.registerViewModule<SystemNotificationPanelViewModule>(ViewLayer.VL_LOADING);
        viewModuleManager.registerViewModule<SuggestionPanelViewModule>(ViewLayer.VL_NORMAL3);
        viewModuleManager.registerViewModule<ExchangeCdKeyViewPanel>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<InviteIdInputPanel>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<MissionPanel>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<ActivityPanelViewModule>(ViewLayer.VL_NORMAL1);
        viewModuleManager.registerViewModule<DownloadClientPanelViewModule>(ViewLayer.VL_NORMAL3);
        viewModuleManager.registerViewModule<MailPanelViewModule>(ViewLayer.VL_NORMAL2);
        viewModuleManager.registerViewModule<BattleStatusPanelViewModule>(ViewLayer.VL_TOP);
        viewModuleManager.registerViewModule<ChatGroupsPanelViewModule>(ViewLayer.VL_CHAT);
        viewModuleManager.registerViewModule<ChatRecordsPanelViewModule>(ViewLayer.VL_CHAT);
        viewModuleManager.registerViewModule<ChatRecordTipsPanelViewModule>(ViewLayer.VL_CHAT);
        viewModuleManager.registerViewModule<RelationShipPanelViewModule>(ViewLayer.VL_CHAT2);
        viewModuleManager.registerViewModule<OtherAccountInfoViewModule>(ViewLayer.VL_CHAT);
        viewModuleManager.registerViewModule<GiftMoneyInputPanelViewModule>(ViewLayer.VL_CHAT);
        viewModuleManager.registerViewModule<GiftDetailPanelViewModule>(ViewLayer.VL_CHAT);
        viewModuleManager.registerViewModule<HallGuidePanelViewModule>(ViewLayer.VL_NORMAL3);
        viewModuleManager.registerViewModule<VisitorBindPanelViewModule>(ViewLayer.VL_NORMAL2);   
		viewModuleManager.registerViewModule<ChangeAddressPanelViewModule>(ViewLayer.VL_NORMAL3);
        viewModuleManager.registerViewModule<CardStructInfoPanelViewModule>(ViewLayer.VL_NORMAL2);	
        viewModuleManager.registerViewModule<MarqueeViewModule>(ViewLayer.VL_NORMAL1_1);	
        viewModuleManager.registerViewModule<MissionTipsPanel>(ViewLayer.VL_NORMAL3);
        viewModuleManager.registerViewModule<ExplanationPanelViewModule>(ViewLayer.VL_TIPS);
        viewModuleManager.registerViewModule<CompletedTipsPanelViewModule>(ViewLayer.VL_TIPS);
        viewModuleManager.registerViewModule<GetAwardPanelViewModule>(ViewLayer.VL_NORMAL2);

        // Marks twelve of the modules registered above as tracked pages, naming them through
        // ViewModuleName rather than by type. Every other registered module is left unmarked.
        viewModuleManager.SetNeedTrackPage(ViewModuleName.LoginPanelViewModule);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.RegisterPanelViewModule);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.HallPanelViewModule);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.ShopViewModule);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.AccountInfoPanel);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.PrivateCardInfoPanel);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.CardInfoViewModule);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.GameControlPanelViewModule);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.ReportPanelViewModule);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.SettlePanelViewModule);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.GuessRewardsPanelViewModule);
        viewModuleManager.SetNeedTrackPage(ViewModuleName.CardStructInfoPanelViewModule);

        return true;
    }

    /// <summary>
    /// Registers seven handlers as constructed instances, unlike the data and view modules, which
    /// are registered by type parameter.
    /// </summary>
    protected override bool OnRegisterAllAnimationEventHandlerModules(AnimationEventHandlerModuleManager moduleManager)
    {
        moduleManager.registerAnimationEventHandlerModule(new PlayEffectAnimationEventHandlerModule());
        moduleManager.registerAnimationEventHandlerModule(new PostLocalMessageAnimationEventHandlerModule());
        moduleManager.registerAnimationEventHandlerModule(new PlayNormalAttackedAnimationEventHandlerModule());
        moduleManager.registerAnimationEventHandlerModule(new PlayPassiveSkillAttackedAnimationEventHandlerModule());
        moduleManager.registerAnimationEventHandlerModule(new TriggerEffectAnimationEventHandlerModule());
        moduleManager.registerAnimationEventHandlerModule(new FreezeCardMoveXYAnimationEventHandlerModule());
        moduleManager.registerAnimationEventHandlerModule(new PlaySoundAnimationEventHandlerModule());

        return true;
    }

    /// <summary>
    /// Loads eight TexturePacker JSON descriptions, each resource path paired with the TPFrameName
    /// key its frames are filed under. Paths under InScene, Effect and UI map to the in-scene,
    /// effect and UI frame names respectively.
    /// </summary>
    protected override bool OnRegisterAllTPFrameInfos(TPFrameManager manager)
    {
        manager.InitByTexturePackerJson("InScene/Card/InCapture", TPFrameName.CardInCaptureInScene);
        manager.InitByTexturePackerJson("Effect/StrategyEffectName", TPFrameName.StrategyEffectName);
        manager.InitByTexturePackerJson("InScene/Number", TPFrameName.NumberInScene);
        manager.InitByTexturePackerJson("InScene/DealerNumber", TPFrameName.DealerNumberInScene);
        manager.InitByTexturePackerJson("InScene/StrategyBoard", TPFrameName.StrategyBoardInScene);
        manager.InitByTexturePackerJson("InScene/PassiveSkillBoard", TPFrameName.PassiveSkillBoardInScene);
        manager.InitByTexturePackerJson("UI/Card/InHand", TPFrameName.CardInHandInUI);
        manager.InitByTexturePackerJson("UI/Card/Detail", TPFrameName.CardDetailInUI);

        return true;
    }

    /// <summary>
    /// Opens the loading panel registered on VL_LOADING above, going through the ViewModuleManager
    /// singleton rather than a manager argument.
    /// </summary>
    protected override bool OnStartSplash()
    {
        ViewModuleManager.getSingleton().openView(ViewModuleName.LoadingPanelViewModule);
        return true;
    }

    /// <summary>
    /// Opens the login panel as the first screen; it is also the first page in the tracking list
    /// above.
    /// </summary>
    protected override bool OnOpenFirstUI()
    {
        ViewModuleManager.getSingleton().openView(ViewModuleName.LoginPanelViewModule);
        return true;
    }

    /// <summary>
    /// There is no local data to prepare, so this hook only reports success.
    /// </summary>
    protected override bool OnInitializeLocalData()
    {
        return true;
    }

    /// <summary>
    /// Builds a fresh FiveGameStateManager and registers the login, hall and in-game states into
    /// it. Because it returns the manager to the caller, the state manager's type is chosen here.
    /// </summary>
    protected override StateManager OnRegisterAllState()
    {
        FiveGameStateManager stateManager = new FiveGameStateManager();

        stateManager.RegisterState(new InLoginState());
        stateManager.RegisterState(new InHallState());
        stateManager.RegisterState(new InGameState());

        return stateManager;
    }
}

/// <summary>
/// StateManager whose only change is the activation check below.
/// </summary>
public class FiveGameStateManager : StateManager
{
    public FiveGameStateManager()
    {

    }

    /// <summary>
    /// Ignores stateName: it answers false while the LoadTestController singleton reports Running,
    /// and true otherwise. For example, asking for the hall state returns false during a load test
    /// and true once Running is false.
    /// </summary>
    protected override bool OnEnableActiveState(string stateName)
    {
        return !Singleton<LoadTestController>.getSingleton().Running;
    }
}

/*
 * Runs the client's start-up and reset as an abstract base: a subclass supplies the On… hooks and
 * this code calls them in a fixed order. starup attaches the core components to the scene object
 * "GameLauncher". It then loads the UI canvas and common asset bundles and runs the local data,
 * frame info, message, state, file loader, data module and view module steps before starting the
 * socket service and the splash. update counts its calls and finishes start-up in two delayed
 * steps before it ticks timers, audio and game data. ResetAll tears down views, data modules and
 * the socket layer and rebuilds them.
 */
using System.Collections.Generic;
using UnityEngine;

using ClientServerCommon;
using NetMessageCommon;
using ServerCommon;

public abstract class GameApp
{

    /// <summary>
    /// The callers here ignore the bool results of these hooks, so returning false does not stop
    /// start-up or reset.
    /// </summary>
    protected abstract bool OnInitializeLocalData();
    protected abstract bool OnRegisterAllTPFrameInfos(TPFrameManager manager);
    protected abstract bool OnRegisterAllMessage(NetChannelManager netChannelManager);

    /// <summary>
    /// Called once, from starup; the returned manager becomes the StateManager property.
    /// </summary>
    protected abstract StateManager OnRegisterAllState();

    protected abstract bool OnRegisterAllDataModules(DataModuleManager dataModuleManager);

    protected abstract bool OnRegisterAllViewModules(ViewModuleManager viewModuleManager);

    protected abstract bool OnRegisterAllAnimationEventHandlerModules(AnimationEventHandlerModuleManager moduleManager);

    protected abstract bool OnStartSplash();
    protected abstract bool OnOpenFirstUI();

    /// <summary>
    /// Set only by starup; the lazy component getters below dereference it, so reading them before
    /// starup throws NullReferenceException.
    /// </summary>
    private GameObject m_gameLauncher;
    public GameObject GameLauncher
    {
        get { return m_gameLauncher;  }
    }

    private StateManager m_stateManager;
    public StateManager StateManager
    {
        get { return m_stateManager; }
    }

    /// <summary>
    /// Looked up by name on first access and cached; because Unity's == treats a destroyed object
    /// as null, a destroyed table is searched for again on the next read.
    /// </summary>
    private GameObject m_objGameTableInScene;
    public GameObject ObjGameTableInScene
    {
        get
        {
            if (m_objGameTableInScene == null)
                m_objGameTableInScene = GameObject.Find("PG_GameTableInScene");
            return m_objGameTableInScene;
        }
    }


    /// <summary>
    /// Like the getters below, it falls back to GetComponent on the launcher object when the field
    /// is empty; starup fills the field directly when it adds the component.
    /// </summary>
    private LogModule m_logModule;
    public LogModule LogModule
    {
        get
        {
            if (m_logModule == null)
                m_logModule = this.GameLauncher.GetComponent<LogModule>();
            return m_logModule;
        }
    }

    /// <summary>
    /// The setter exists so starup can store the component it adds; assigning null makes the next
    /// read fall back to GetComponent.
    /// </summary>
    private MtaU3DReporter m_mtaU3DReporter = null;
    public MtaU3DReporter MtaU3DReporter
    {
        get
        {
            if (m_mtaU3DReporter == null)
                m_mtaU3DReporter = this.GameLauncher.GetComponent<MtaU3DReporter>();
            return m_mtaU3DReporter;
        }
        set { m_mtaU3DReporter = value;  }
    }

    private SocketClientComponent m_socketClientComponent;
    public SocketClientComponent SocketClientComponent
    {
        get {
            if (m_socketClientComponent == null)
                m_socketClientComponent = this.GameLauncher.GetComponent<SocketClientComponent>();
            return m_socketClientComponent;
        }
    }

    private PingManager m_pingManager;
    public PingManager PingManager
    {
        get
        {
            if (m_pingManager == null)
                m_pingManager = this.GameLauncher.GetComponent<PingManager>();
            return m_pingManager;
        }
    }

    private RenderUtil m_renderUtil;
    public RenderUtil RenderUtil
    {
        get
        {
            if(m_renderUtil == null)
                m_renderUtil = this.GameLauncher.GetComponent<RenderUtil>();
            return m_renderUtil;
        }
    }

    /// <summary>
    /// Only delayStartUpStep1 adds this component; before then the getter returns whatever
    /// GetComponent finds on the launcher object.
    /// </summary>
    private AudioEffectDJ m_audioEffectDJ = null;
    public AudioEffectDJ AudioEffectDJ
    {
        get
        {
            if (m_audioEffectDJ == null)
                m_audioEffectDJ = this.GameLauncher.GetComponent<AudioEffectDJ>();
            return m_audioEffectDJ;
        }
    }

    private SceneEffect m_sceneEffectDJ = null;
    public SceneEffect SceneEffectDJ
    {
        get
        {
            if (m_sceneEffectDJ == null)
                m_sceneEffectDJ = this.GameLauncher.GetComponent<SceneEffect>();
            return m_sceneEffectDJ;
        }
    }


    /// <summary>
    /// These three server fields are written together by SetConnectGameServer or one at a time by
    /// their setters.
    /// </summary>
    private string m_gameServerDomainAddress;
    public string GameServerDomainAddress
    {
        get { return m_gameServerDomainAddress; }
    }

    private int m_gameServerId;
    public int GameServerId
    {
        get { return m_gameServerId; }
    }

    private int m_gameServerPort;
    public int GameServerPort
    {
        get { return m_gameServerPort;  }
    }

    private ServerListConfig m_serverListConfig;
    public ServerListConfig ServerListConfig
    {
        get { return m_serverListConfig; }
    }

    private string m_gitInfo = null;
    public string GitInfo
    {
        get { return m_gitInfo; }
        set { m_gitInfo = value; }
    }

    private bool m_clientInitCompleted = false;
    public bool ClientInitCompleted
    {
        get { return m_clientInitCompleted; }
    }

    /// <summary>
    /// Starts at 0; update raises it by one per call until the delayed start-up is done, then sets
    /// it to -1 to mark start-up as finished.
    /// </summary>
    private int frameCountFromGameAppStartup;
    private float timer;
    private bool IsPressDown;

    public void SetClientInitCompleted(bool clientInitCompleted)
    {
        this.m_clientInitCompleted = clientInitCompleted;
        LogUtil.Info("ClientInitCompleted = " + this.ClientInitCompleted);
    }


    /// <summary>
    /// Only queues the download into the extend data path under VersionListConfig.ConfigFileName;
    /// InitVersionListConfig parses a file once the caller has its path.
    /// </summary>
    public void AddDownloadVersionListConfig(string versionListConfigUrl)
    {
        HttpFileLoaderModule httpFileLoaderModule = FileLoaderModuleManager.Instance.GetFileLoaderModule<HttpFileLoaderModule>(FileLoaderModuleName.HttpFileLoaderModule);
        httpFileLoaderModule.AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.VersionListConfig,
            versionListConfigUrl, GameUtil.getExtendDataPath() + "/" + ServerCommon.VersionListConfig.ConfigFileName);
    }

    public void InitVersionListConfig(string filePath)
    {
        byte[] fileBytes = FileUtil.LoadFile(filePath);
        VersionListConfig.Instance.LoadConfigFromXml(fileBytes);
    }


    public void AddDownloadServerConfigList(string versionListConfigUrl)
    {
        HttpFileLoaderModule httpFileLoaderModule = FileLoaderModuleManager.Instance.GetFileLoaderModule<HttpFileLoaderModule>(FileLoaderModuleName.HttpFileLoaderModule);
        httpFileLoaderModule.AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.ServerConfigList,
            versionListConfigUrl, GameUtil.getExtendDataPath() + "/ServerListConfig.xml");
    }

    /// <summary>
    /// Replaces any earlier config with a fresh instance, so repeated calls do not merge server
    /// lists. The proxy server entries are then handed to PingManager under the key
    /// "ProxyServerCDN".
    /// </summary>
    public void InitServerListConfig(string filePath)
    {
        m_serverListConfig = new ServerListConfig();
        byte[] fileBytes = FileUtil.LoadFile(filePath);
        this.ServerListConfig.LoadConfigFromXml(fileBytes);
        List<ServerUnitConfig> lst = this.ServerListConfig.GetAllProxyServerIP();
        this.PingManager.AddPings("ProxyServerCDN", lst, 3);
    }


    /// <summary>
    /// Writes the address and port to GameSetting first and then reads them back from GameSetting
    /// into this object's fields, so both stay in step. reason is used only in the log line.
    /// </summary>
    public void SetConnectGameServer(string ipAddress, int port, int serverId, bool ipv6, string reason)
    {
        GameSetting.Instance.GameServerDomain = ipAddress;
        GameSetting.Instance.GameServerPort = port;
        LogUtil.Info("Set Connect Server : " + GameSetting.Instance.GameServerDomain + " " + GameSetting.Instance.GameServerPort.ToString() + " serverId = " + serverId + " reason = " + reason);

        this.SetGameServerDomainAddress(GameSetting.Instance.GameServerDomain);
        this.SetGamesServerPort(GameSetting.Instance.GameServerPort);
        this.SetGameServerId(serverId);

    }
    public void SetGameServerDomainAddress(string domain)
    {
        LogUtil.Info("DNS:  domain = " + domain);
        this.m_gameServerDomainAddress = domain;
    }

    public void SetGamesServerPort(int port)
    {
        m_gameServerPort = port;
    }

    public void SetGameServerId(int gameServerId)
    {
        this.m_gameServerId = gameServerId;
    }


    /// <summary>
    /// The components are attached before any registration step because registerAllMessage reads
    /// SocketClientComponent.NetChannelManager and registerAllFileLoaderModules passes
    /// GameLauncher. The socket service starts only after messages are registered. Always returns
    /// "OK".
    /// </summary>
    public string starup(string gameLauncherVersion, object gameLauncher)
    {
        // Keeps the screen awake; the Windows player is forced into a windowed 1280x720
        // resolution.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if(Application.platform == RuntimePlatform.WindowsPlayer)
            Screen.SetResolution(1280, 720, false);

        ResourcesManager.ResetPreloadInstantiates();
        ResourcesManager.TurnOnOffPreloadCheck(false);

        // GameObject.Find returns only an active object with this exact name; if none exists, the
        // AddComponent calls below throw.
        GameObject _gameAppObj = GameObject.Find("GameLauncher");

        m_logModule = _gameAppObj.AddComponent<LogModule>();
        this.MtaU3DReporter = _gameAppObj.AddComponent<MtaU3DReporter>();
        // GameAppLauncher's Awake starts the sale channel config load, and its Update forwards
        // frames only after that load finishes.
        _gameAppObj.AddComponent<GameAppLauncher>();
        m_gameLauncher = _gameAppObj;
        m_socketClientComponent = _gameAppObj.AddComponent<SocketClientComponent>();
        m_pingManager = _gameAppObj.AddComponent<PingManager>();
        m_renderUtil = _gameAppObj.AddComponent<RenderUtil>();

        LogUtil.Info("GameApp startup completed. GameLauncher version = " + gameLauncherVersion);

        // The canvas is given to ViewModuleManager before registerAllViewModules runs.
        loadUICanvas();
        ResourcesExt.loadAllCommonAssetbundles();

        initializeLocalData();
        registerAllTPFrameInfos();
        registerAllMessage();

        registerAllState();
        registerAllFileLoaderModules();
        registerAllDataModules();
        registerAllViewModules();

        this.SocketClientComponent.InitSocketConnectorService();

        OnStartSplash();
        return "OK";
    }

    /// <summary>
    /// update calls this on its second call, so the scene has run at least one frame since starup.
    /// Audio volumes, trigger and guide handlers, the render rate and the two effect components are
    /// set up here. Then either the local game config is loaded and the version list download
    /// queued, or, when no local config file exists, the game config itself is queued for download.
    /// Last, the git info file is queued from StreamingAssets and loading starts.
    /// </summary>
    public void delayStartUpStep1()
    {
        registerAllAnimationEventHandlerModules();

        AudioEffectManager.Instance.SetAudioEffectVolumeFactor(AudioEffectType.BackgroundMusic, GameConfig.Instance.BackgroundMusicFactor);
        AudioEffectManager.Instance.SetAudioEffectVolumeFactor(AudioEffectType.DefaultAudioEffect, GameConfig.Instance.DefaultAudioEffectFactor);

        TriggerHandlerManager.Instance.Init();
        GuideHandlerManager.Instance.Init();

        GameObject _gameAppObj = m_gameLauncher;
        RenderUtil _renderUtil = this.RenderUtil;
        GameUtil.RenderRateHalf();
        GameUtil.TurnOnOffGameTableInScene(false);

        // AddComponent always attaches a new component, and the field is overwritten, so the
        // getter returns this instance from now on.
        this.m_audioEffectDJ = _gameAppObj.AddComponent<AudioEffectDJ>();
        this.AudioEffectDJ.Init();
        this.AudioEffectDJ.StartDJ();

        this.m_sceneEffectDJ = _gameAppObj.AddComponent<SceneEffect>();
        this.SceneEffectDJ.Init();
        this.SceneEffectDJ.StartEffectDJ();

        // The debug GUI singleton is created only when test mode is enabled in GameConfig.
        if (GameConfig.Instance.TestEnabled)
        {
            MonoSingleton<DebugGUI>.getSingleton();
        }

        GameLogicBridge.Instance.OnSubscribeEvents(EventSystem.Instance);

        // The version list download is queued only in this branch, after loadGameConfig has filled
        // VersionListConfigUrl.
        if (FileUtil.IsExist(GameConfig.Instance.GetGameConfigFilePath()))
        {
            GameConfig.Instance.loadGameConfig(null);
            this.AddDownloadVersionListConfig(GameConfig.Instance.VersionListConfigUrl);
        }
        else
        {
            HttpFileLoaderModule httpFileLoaderModule = FileLoaderModuleManager.Instance.GetFileLoaderModule<HttpFileLoaderModule>(FileLoaderModuleName.HttpFileLoaderModule);
            httpFileLoaderModule.AddDownload(HttpFileLoaderModule.HttpFileLoaderInfoType.GameConfig,
                GameConfig.Instance.GameConfigUrl,GameConfig.Instance.GetGameConfigFilePathRemote());
        }




        // This module is fetched by name, so registerAllFileLoaderModules in starup must already
        // have run.
        LocalFileLoaderModule localFileLoaderModule = FileLoaderModuleManager.Instance.GetFileLoaderModule<LocalFileLoaderModule>(FileLoaderModuleName.LocalFileLoaderModule);
        localFileLoaderModule.AddToLoader(LocalFileLoaderModule.LocalFileLoaderInfoType.StreamingAssets, GameLogic.GameConstant.GIT_INFO_FILE_NAME);
        localFileLoaderModule.StartLoad();
    }

    /// <summary>
    /// update calls this on its tenth call. It removes the start-up loading panel, lets the
    /// subclass open its first UI and logs the reporter's MID.
    /// </summary>
    public void delayStartUpStep2()
    {
        GameObject _gameAppObj = GameObject.Find("LoadingPanelOnStarting");
        GameObject.Destroy(_gameAppObj);

        OnOpenFirstUI();

        LogUtilServer.All.Info("MID = " + this.MtaU3DReporter.GetMID());
    }

    public void loadUICanvas()
    {
        GameObject uICanvas = GameObject.Find("UICanvas");
        ViewModuleManager.Instance.setUICanvas(uICanvas);
    }

    public void onConnectedFailed()
    {

    }

    public void onConnectedSuccess()
    {
        
    }

    public void onDisconnected()
    {
        
    }

    public void update(float deltaTime)
    {
        // This runs on every call, including the start-up calls that return early below.
        LoadTestController.Instance.Update(TimeUtil.NowDateTime());

        // Trace: calls 1 to 10 raise the counter to 1 through 10. Call 2 runs step 1, and call 10
        // runs step 2 and sets the counter to -1. Each of these calls returns early, so timers,
        // audio and game data are first ticked on call 11.
        if (frameCountFromGameAppStartup != -1)
        {
            ++frameCountFromGameAppStartup;
            if (frameCountFromGameAppStartup == 2)
            {
                delayStartUpStep1();
            }
            if (frameCountFromGameAppStartup == 10)
            {
                this.delayStartUpStep2();
                frameCountFromGameAppStartup = -1;
            }
            return;
        }

        TimeTaskManager tm = TimeTaskManager.Instance;
        tm.update();

        AudioEffectManager aem = Singleton<AudioEffectManager>.Instance;
        aem.update(deltaTime);

        GameUtil.getGameDataModule().update(deltaTime);

		this.timer += Time.deltaTime;
    }
    
    /// <summary>
    /// Public because ResetAll also calls it. It always uses the current SocketClientComponent, so
    /// after ResetAll swaps that component, messages are registered on the new component's channel
    /// manager.
    /// </summary>
    public void registerAllMessage()
    {
        OnRegisterAllMessage(this.SocketClientComponent.NetChannelManager);
    }

    /// <summary>
    /// Both loader modules are registered under their module names, which
    /// AddDownloadVersionListConfig, AddDownloadServerConfigList and delayStartUpStep1 later use to
    /// fetch them.
    /// </summary>
    private void registerAllFileLoaderModules()
    {
        FileLoaderModuleManager fileLoaderModuleManager = Singleton<FileLoaderModuleManager>.Instance;
        fileLoaderModuleManager.Init(this.GameLauncher);
        fileLoaderModuleManager.RegisterFileLoaderModule<LocalFileLoaderModule>();
        fileLoaderModuleManager.RegisterFileLoaderModule<HttpFileLoaderModule>();
    }

    private void registerAllDataModules()
    {
        DataModuleManager dataModuleManager = Singleton<DataModuleManager>.Instance;
        OnRegisterAllDataModules(dataModuleManager);
    }

    private void registerAllViewModules()
    {
        ViewModuleManager manager = Singleton<ViewModuleManager>.Instance;
        OnRegisterAllViewModules(manager);
    }

    private void registerAllAnimationEventHandlerModules()
    {
        AnimationEventHandlerModuleManager moduleManager = Singleton<AnimationEventHandlerModuleManager>.Instance;
        OnRegisterAllAnimationEventHandlerModules(moduleManager);
    }

    /// <summary>
    /// The manager is initialized before the subclass registers its frame infos into it.
    /// </summary>
    private void registerAllTPFrameInfos()
    {
        Singleton<TPFrameManager>.Instance.Init();
        OnRegisterAllTPFrameInfos(Singleton<TPFrameManager>.Instance);
    }

    private void initializeLocalData()
    {
        OnInitializeLocalData();
    }

    private void registerAllState()
    {
        this.m_stateManager = OnRegisterAllState();
    }
    

    /// <summary>
    /// Logs and then dispatches with the enum's integer value as the event id; the log line reads
    /// animationEventParam.gameObjectOfAnimation.name, so a null param or object throws before the
    /// dispatch.
    /// </summary>
    public void PostAnimationEventMessage(AnimationEventMessageType messageType, AnimationEventParam animationEventParam)
    {
        LogUtil.Info("GameApp.PostAnimationEventMessage   messageType = " + messageType + " clipName = " + animationEventParam.animationClipName + " objName = " + animationEventParam.gameObjectOfAnimation.name);
        GameUtil.DispatchEvent((int)messageType, (object)animationEventParam);
    }

    /// <summary>
    /// Same dispatch path as animation events, keyed by the enum's integer value.
    /// </summary>
    public void PostComponentEventMessage(ComponentEventMessageType componentEventMessageType, object eventData)
    {
        LogUtil.Info("GameApp.PostComponentEventMessage   componentEventMessageType = " + componentEventMessageType);
        GameUtil.DispatchEvent((int)componentEventMessageType, eventData);
    }

    /// <summary>
    /// Rebuild order: clear the game table, then the views (cache the opened stack, close, clear
    /// the caches, unregister). Then data modules are cleared, the socket service is stopped and
    /// destroyed, and fresh socket and ping components are attached. Messages, data modules and
    /// view modules are registered again, the socket service is restarted and the first UI is
    /// opened. State, frame infos, file loaders, animation handlers and local data are not re-run.
    /// </summary>
    public void ResetAll()
    {
        GameUtil.ClearGameTableInScene();

        ViewModuleManager viewModuleManager = Singleton<ViewModuleManager>.Instance;
        viewModuleManager.CacheAndClearViewModuleOpendStack();
        viewModuleManager.closeAllView(null);
        viewModuleManager.clearCachedViews();
        viewModuleManager.ClearViewModuleOpendStackCached();
        viewModuleManager.unregisterAll();

        DataModuleManager.Instance.unregisterAll();

        SocketConnectorService.Instance.Stop();
        SocketConnectorService.ForceDestory();

        // GameObject.Destroy takes effect only at the end of the frame, so the old component lives
        // on beside the new one until then; the field holds the new one, and the properties return
        // it.
        SocketClientComponent socketClientComponent = this.GameLauncher.GetComponent<SocketClientComponent>();
        GameObject.Destroy(socketClientComponent);
        m_socketClientComponent = this.GameLauncher.AddComponent<SocketClientComponent>();

        PingManager pingManager = this.GameLauncher.GetComponent<PingManager>();
        GameObject.Destroy(pingManager);
        m_pingManager = this.GameLauncher.AddComponent<PingManager>();

        this.registerAllMessage();
        this.registerAllDataModules();
        this.registerAllViewModules();

        this.SocketClientComponent.InitSocketConnectorService();

        this.OnOpenFirstUI();
    }
}

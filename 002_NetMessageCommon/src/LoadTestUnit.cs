/*
 * Represents one simulated player: an id and user name, a socket client, its own event system, and
 * a data module manager holding account, hall, game, chat and shop modules. Init must run before
 * any network or module access. It gets or creates a socket client keyed by the unit's id string
 * and wires both that client and the data modules to an event system that belongs to this unit
 * alone. The scheduler reads CurrentStep and NextExcuteDoActionTime. Actions write the time, and
 * DateTime.MaxValue means nothing is scheduled.
 */
using System;

/// <summary>
/// 负载测试单元,接收测试指令并发送到服务器
/// </summary>
public class LoadTestUnit
{
    private SocketClient m_socketClient;

    private EventSystem m_eventSystem;
    private DataModuleManager m_dataModuleManager;

    /// <summary>
    /// A new Guid for each instance, shown in ToString, so that log lines from different units can
    /// be told apart.
    /// </summary>
    private Guid m_guid = Guid.NewGuid();

    /// <summary>
    /// 当任务Id
    /// </summary>
    private int m_id;

    private string m_userName;

    private int m_gameConfigId;

    /// <summary>
    /// 角色
    /// </summary>
    private NetMessageCommon.AccountPosition m_position;

    /// <summary>
    /// 执行计划的次数
    /// </summary>
    private int m_excuteDoActionCount = 0;

    /// <summary>
    /// 下次执行指定时间
    /// </summary>
    DateTime m_nextExcuteDoActionTime = DateTime.MaxValue;

    /// <summary>
    /// Only the id and user name are set here. The socket client, event system and data modules
    /// stay null until Init, so the module accessors throw before then.
    /// </summary>
    public LoadTestUnit(int id, string userName)
    {
        m_id = id;
        m_userName = userName;
    }

    public SocketClient SocketClient
    {
        get { return m_socketClient; }
    }

    public EventSystem EventSystem
    {
        get { return m_eventSystem; }
    }

    public DataModuleManager DataModuleManager
    {
        get { return m_dataModuleManager; }
    }

    public Guid Guid
    {
        get { return m_guid; }
    }

    public int Id
    {
        get { return m_id; }
    }

    public string UserName
    {
        get { return m_userName; }
    }

    public int GameConfigId
    {
        get { return m_gameConfigId; }
    }

    public NetMessageCommon.AccountPosition Position
    {
        get { return m_position; }
    }

    /// <summary>
    /// Holds the enum's default value until StartLoadTestAction or SetCurrentStep sets it. The unit
    /// manager looks up the action for this step on every tick.
    /// </summary>
    public LoadTestStep CurrentStep
    {
        get;
        set;
    }

    /// <summary>
    /// 执行指令的次数
    /// </summary>
    public int ExcuteDoActionCount
    {
        get { return m_excuteDoActionCount; }
        // DoAction increments this once per run through the public setter.
        set { m_excuteDoActionCount = value; }
    }

    /// <summary>
    /// 下次执行指令的时间
    /// </summary>
    public DateTime NextExcuteDoActionTime
    {
        get { return m_nextExcuteDoActionTime; }
    }

    public void SetGameConfigId(int gameConfigId)
    {
        m_gameConfigId = gameConfigId;
    }

    public void SetPosition(NetMessageCommon.AccountPosition position)
    {
        m_position = position;
    }

    public void Init()
    {
        // The client is keyed by the id as a string, so two units with the same id get the same
        // client.
        m_socketClient = Singleton<FiveGameApp>.getSingleton().SocketClientComponent.GetOrCreateSocketClient(Id.ToString());
        m_eventSystem = new EventSystem();
        SocketClient.SetSpecificEventSystem(EventSystem);

        m_dataModuleManager = new DataModuleManager();
        m_dataModuleManager.SetSpecificEventSystem(EventSystem);
        // The modules use the app's shared GameLauncher but report through this unit's own event
        // system.
        m_dataModuleManager.Init(Singleton<FiveGameApp>.getSingleton().GameLauncher);

        AccountDataModule accountDataModule = m_dataModuleManager.registerDataModule<AccountDataModule>();
        // Each module is stamped with the unit's id, the same key that
        // LoadTestUtil.GetLoadTestUnit resolves.
        accountDataModule.LoadTestUnitId = Id;

        HallDataModule hallDataModule = m_dataModuleManager.registerDataModule<HallDataModule>();
        hallDataModule.LoadTestUnitId = Id;

        GameDataModule gameDataModule = m_dataModuleManager.registerDataModule<GameDataModule>();
        gameDataModule.LoadTestUnitId = Id;

        ChatDataModule chatDataModule = m_dataModuleManager.registerDataModule<ChatDataModule>();
        chatDataModule.LoadTestUnitId = Id;

        ShopDataModule shopDataModule = m_dataModuleManager.registerDataModule<ShopDataModule>();
        shopDataModule.LoadTestUnitId = Id;
    }

    /// <summary>
    /// Empty. The unit manager calls this on every tick, after the current action's OnUpdate.
    /// </summary>
    public void Update(DateTime now)
    {

    }

    /// <summary>
    /// 帐号数据模块
    /// </summary>
    /// <returns></returns>
    public AccountDataModule GetAccountDataModule()
    {
        // Looks up by DataModuleName rather than by type, and returns whatever the manager holds
        // under that name.
        return m_dataModuleManager.getDataModule<AccountDataModule>(DataModuleName.AccountDataModule);
    }

    public HallDataModule GetHallDataModule()
    {
        return m_dataModuleManager.getDataModule<HallDataModule>(DataModuleName.HallDataModule);
    }

    /// <summary>
    /// 游戏数据模块
    /// </summary>
    /// <returns></returns>
    public GameDataModule GetGameDataModule()
    {
        return m_dataModuleManager.getDataModule<GameDataModule>(DataModuleName.GameDataModule);
    }

    public ChatDataModule GetChatDataModule()
    {
        return m_dataModuleManager.getDataModule<ChatDataModule>(DataModuleName.ChatDataModule);
    }

    public ShopDataModule GetShopDataModule()
    {
        return m_dataModuleManager.getDataModule<ShopDataModule>(DataModuleName.ShopDataModule);
    }

    /// <summary>
    /// 设置下一次计划时间
    /// </summary>
    /// <param name="nextExcuteDoActionTime"></param>
    public void SetNextExcuteDoActionTime(DateTime nextExcuteDoActionTime)
    {
        // The unit manager compares this with now on each tick. A time strictly earlier than now
        // runs the current step's action.
        m_nextExcuteDoActionTime = nextExcuteDoActionTime;
    }

    public override string ToString()
    {
        // SocketClient and its mark are checked for null, so a unit can be logged before Init.
        return string.Format("[LoadTestUnit UserName = {0}, CurrentStep = {1}, ClientNetContextMark = {2}, Guid = {3}]",
            UserName, CurrentStep, (SocketClient != null && SocketClient.ClientNetContextMark != null) ? SocketClient.ClientNetContextMark : "null", Guid.ToString());
    }
}

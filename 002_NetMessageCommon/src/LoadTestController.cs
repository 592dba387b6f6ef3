/*
 * Ties the action registry to the set of simulated players and gates all scheduling on a running
 * flag. Init must come first: it registers the actions, then builds the unit manager, which keeps
 * a reference back to this controller. Nothing is scheduled or ticked until Start sets the flag.
 * After that, StartLoadTestAction puts a unit on a step and arms its timer. Update lets the unit
 * manager fire every unit whose time has passed, and that in turn calls StartLoadTestAction for
 * the next step.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 负载测试管理
/// </summary>
public class LoadTestController
{
    private LoadTestActionManager m_loadTestActionManager;
    private LoadTestUnitManager m_loadTestUnitManager;
    private bool m_isRunning = false;

    public LoadTestController()
    {

    }

    public static LoadTestController Instance
    {
        get { return Singleton<LoadTestController>.getSingleton(); }
    }

    public static LoadTestController getSingleton()
    {
        return Singleton<LoadTestController>.getSingleton();
    }

    public LoadTestActionManager LoadTestActionManager
    {
        get { return m_loadTestActionManager; }
    }

    public LoadTestUnitManager LoadTestUnitManager
    {
        get { return m_loadTestUnitManager; }
    }

    public bool Running
    {
        get { return m_isRunning; }
    }

    /// <summary>
    /// 初始化方法,
    /// </summary>
    public void Init(LoadTestActionManager loadTestActionManager)
    {
        m_loadTestActionManager = loadTestActionManager;
        // Actions are registered here, so the registry and Steps are filled before any unit can be
        // scheduled.
        m_loadTestActionManager.Init();
        m_loadTestUnitManager = new LoadTestUnitManager(this);
    }

    /// <summary>
    /// 启动负载测试
    /// </summary>
    public void Start()
    {
        m_isRunning = true;
    }

    /// <summary>
    /// 启动 负载测试单元 行为计划
    /// </summary>
    /// <param name="loadTestStep"></param>
    /// <param name="loadTestUnitId"></param>
    public void StartLoadTestAction(LoadTestStep loadTestStep, int loadTestUnitId)
    {
        // Calls made before Start are dropped silently. A unit started then keeps its
        // DateTime.MaxValue time and never fires.
        if (!Running)
        {
            return;
        }
        LoadTestUnit loadTestUnit = LoadTestUnitManager.Get(loadTestUnitId);
        LoadTestAction loadTestAction = LoadTestActionManager.GetByKey(loadTestStep);
        // Both lookups run before either check. A missing unit or action is only logged, and the
        // unit's step and time are left unchanged.
        if (loadTestUnit == null)
        {
            LogUtilServer.All.Error("Didn't find LoadTestUnit. loadTestUnitId = " + loadTestUnitId);
            return;
        }
        if (loadTestAction == null)
        {
            LogUtilServer.All.Error("Didn't find loadTestAction. loadTestStep = " + loadTestStep + " " + loadTestUnit.ToString());
            return;
        }
        // The step is set before the timer is armed, because when the time passes the unit manager
        // runs the action it finds for CurrentStep.
        loadTestUnit.CurrentStep = loadTestStep;
        loadTestAction.WaitDoingAction(loadTestUnit);
        LogUtilServer.All.Debug(string.Format("LoadTestController.WaitDoing\t{0}\t{1}", loadTestStep, loadTestUnit.ToString()));
    }

    public Dictionary<LoadTestStep, LoadTestAction>.KeyCollection GetAllKeys()
    {
        return m_loadTestActionManager.GetAllKeys();
    }

    public LoadTestStep GetCurLoadTestStep(int loadTestUnitId)
    {
        LoadTestUnit loadTestUnit = LoadTestUnitManager.Get(loadTestUnitId);
        // Get returns null for an unknown id, so this line then throws a NullReferenceException.
        return loadTestUnit.CurrentStep;
    }

    public LoadTestAction GetLoadTestAction(LoadTestStep step)
    {
        return m_loadTestActionManager.GetByKey(step);
    }

    public void Update(DateTime now)
    {
        if (!Running)
        {
            return;
        }
        LoadTestUnitManager.Update(now);
    }
}

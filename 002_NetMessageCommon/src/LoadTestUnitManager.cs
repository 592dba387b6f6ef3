/*
 * Owns the list of simulated players, hands out ids from a counter, and drives the units on each
 * tick. Update visits every unit. A unit whose run time has passed has its current step's action
 * run. It is then either scheduled on the action's next step through the controller, or left idle
 * when that step is End or Unassigned. Either way, the current step's action then gets OnUpdate
 * and the unit gets Update. Ids only ever increase, and this class never removes a unit.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 负载测试单元 管理
/// </summary>
public class LoadTestUnitManager
{
    private LoadTestController m_loadTestController;
    private bool m_loadTestRunning;
    private List<LoadTestUnit> m_loadTestInfos = new List<LoadTestUnit>();
    private int m_idCounter = 1;

    public LoadTestUnitManager(LoadTestController loadTestController)
    {
        m_loadTestController = loadTestController;
    }

    public bool LoadTestRunning
    {
        set { m_loadTestRunning = value; }
        get { return m_loadTestRunning; }
    }

    /// <summary>
    /// Call this before NewOne to start ids elsewhere. Example: Init(101) followed by three NewOne
    /// calls gives ids 101, 102 and 103.
    /// </summary>
    public void Init(int counter)
    {
        m_idCounter = counter;
    }

    /// <summary>
    /// 创建负载测试单元
    /// </summary>
    public LoadTestUnit NewOne(string userName)
    {
        LoadTestUnit loadTestUnit = new LoadTestUnit(m_idCounter, userName);

        m_idCounter++;
        m_loadTestInfos.Add(loadTestUnit);
        return loadTestUnit;
    }

    public List<LoadTestUnit> GetAll()
    {
        // Returns the list field itself, not a copy.
        return m_loadTestInfos;
    }

    /// <summary>
    /// 根据Id获取负载测试单元
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public LoadTestUnit Get(int id)
    {
        // A linear search that returns null when no unit has the id.
        return m_loadTestInfos.Find(p => p.Id == id);
    }

    /// <summary>
    /// 更新方法
    /// </summary>
    /// <param name="now">当前时间</param>
    public void Update(DateTime now)
    {
        foreach (LoadTestUnit loadTestUnit in m_loadTestInfos)
        {
            // The test is strictly earlier than now, so a unit at DateTime.MaxValue never fires.
            if (loadTestUnit.NextExcuteDoActionTime.CompareTo(now) < 0)
            {
                LoadTestAction loadTestAction = m_loadTestController.LoadTestActionManager.GetByKey(loadTestUnit.CurrentStep);
                // DoAction disarms the unit first, so after End or Unassigned the unit stays on
                // its current step and never fires again.
                loadTestAction.DoAction(loadTestUnit);
                LogUtilServer.All.Debug(string.Format("LoadTestController.DoAction\t{0}\t{1}\tExecuteCount = {2}", loadTestUnit.CurrentStep, loadTestUnit.ToString(), loadTestAction.ExecuteCount));

                LoadTestStep nextStep = loadTestAction.NextLoadTestStep;
                if (nextStep == LoadTestStep.End)
                {
                    LogUtilServer.All.Debug("LoadTestController.Finished\t" + loadTestUnit.CurrentStep + " " + loadTestUnit.ToString());
                }
                else if (nextStep == LoadTestStep.Unassigned)
                {
                    LogUtilServer.All.Debug("LoadTestController.Break\t" + loadTestUnit.CurrentStep + " " + loadTestUnit.ToString());
                }
                else
                {
                    // This sets CurrentStep to nextStep and arms a new time. If the controller is
                    // not running, the unit stays disarmed.
                    m_loadTestController.StartLoadTestAction(nextStep, loadTestUnit.Id);
                }
            }
            // Looked up again because CurrentStep may have just changed, so OnUpdate goes to the
            // new step's action.
            LoadTestAction loadTestAction2 = m_loadTestController.LoadTestActionManager.GetByKey(loadTestUnit.CurrentStep);
            loadTestAction2.OnUpdate(loadTestUnit, now);
            loadTestUnit.Update(now);
        }
    }
}

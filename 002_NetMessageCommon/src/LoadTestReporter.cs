/// <summary>
/// 负载测试统计报告管理
/// </summary>
public class LoadTestReporter
{
    public LoadTestReporter()
    {

    }

    private LoadTestUnitManager LoadTestUnitManager
    {
        get { return Singleton<LoadTestController>.getSingleton().LoadTestUnitManager; }
    }

    //LoadTestUnit狀態統計
    public string LoadTestUnitStatistic(int id)
    {
        // Get returns null for an unknown id, so ToString then throws.
        LoadTestUnit loadTestUnit = LoadTestUnitManager.Get(id);
        return loadTestUnit.ToString();
    }

    //所有LoadTestUnit狀態統計
    public string AllLoadTestSummary()
    {
        // Output is a count line, then one line per step in registration order. TC is that
        // action's total runs across all units, CC is how many units are on the step now, and the
        // ids of those units follow on the next line.
        string logStr = "LoadTestUnit Count = " + LoadTestUnitManager.GetAll().Count + "\n";
        foreach (LoadTestStep step in Singleton<LoadTestController>.getSingleton().LoadTestActionManager.Steps)
        {
            int stepLoadTestUnitCount = 0;
            string logStepLoadTestUnitStr = "\t\t";
            // Every step scans all units, so the cost grows as steps times units.
            foreach (LoadTestUnit loadTestUnit in LoadTestUnitManager.GetAll())
            {
                if (step == loadTestUnit.CurrentStep)
                {
                    logStepLoadTestUnitStr += loadTestUnit.Id + " ";
                    stepLoadTestUnitCount++;
                }
            }
            // Each step in Steps was added together with its registered action, so this lookup
            // matches a registered step.
            LoadTestAction loadTestAction = Singleton<LoadTestController>.getSingleton().GetLoadTestAction(step);
            logStr += "\t Step = " + step + " TC = " + loadTestAction.ExecuteCount + " CC = " + stepLoadTestUnitCount + "\n";
            logStr += logStepLoadTestUnitStr + "\n";
        }
        return logStr;
    }
}

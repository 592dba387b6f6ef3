/*
 * The debug overlay, made when GameConfig.TestEnabled is set and shown while
 * GameSetting.OpenDebugGUI is on, one tab (DebugGuiPanelType) at a time. It holds the debug
 * switches the game reads and starts the load test: simulated players, each with its own
 * SocketClient and data modules, playing the chosen game config.
 */
using System.Collections.Generic;
using UnityEngine;

public class DebugGUI : MonoBehaviour
{
    public static DebugGUI getSingleton()
    {
        return MonoSingleton<DebugGUI>.getSingleton();
    }

    /// <summary>
    /// While on, a dropped connection is not reconnected, so disconnects can be tried out.
    /// </summary>
    public bool m_turnOnOffSocketDisconnect = false;
    /// <summary>
    /// While on, the game panel also shows its debug information.
    /// </summary>
    public bool m_turnOnGamePanelViewModule = false;
    /// <summary>
    /// The last answer of a GM query (GC_QUERY_GLOBAL_GAME_INFO / GC_QUERY_SERVICE_INFO).
    /// </summary>
    public string LastResult = "";

    private DebugGuiPanelType m_curPanelType = DebugGuiPanelType.LoadTestPanel;
    public DebugGuiPanelType CurPanelType
    {
        get { return m_curPanelType; }
        set { m_curPanelType = value; }
    }

    /// <summary>
    /// Starts count simulated players named LoadTestUtil.UserNamePrefix + index, all playing
    /// gameConfigId, driven by loadTestActionManager.
    /// </summary>
    public void StartLoadTest(LoadTestActionManager loadTestActionManager, int count, int gameConfigId)
    {
        LoadTestController loadTestController = LoadTestController.Instance;
        loadTestController.Init(loadTestActionManager);
        List<LoadTestUnit> units = new List<LoadTestUnit>();
        for (int i = 0; i < count; i++)
        {
            LoadTestUnit unit = loadTestController.LoadTestUnitManager.NewOne(LoadTestUtil.UserNamePrefix + i);
            unit.Init();
            unit.SetGameConfigId(gameConfigId);
            units.Add(unit);
        }
        loadTestController.Start();
        loadTestController.LoadTestUnitManager.LoadTestRunning = true;
        foreach (LoadTestUnit unit in units)
        {
            loadTestController.StartLoadTestAction(LoadTestStep.Init, unit.Id);
        }
    }

    void OnGUI()
    {
        if (!GameSetting.Instance.OpenDebugGUI)
        {
            return;
        }
        GUI.Label(new Rect(10, 10, 600, 20), "[DebugGUI] " + m_curPanelType);
        switch (m_curPanelType)
        {
            case DebugGuiPanelType.LoadTestPanel:
                {
                    LoadTestUnitManager loadTestUnitManager = LoadTestController.Instance.LoadTestUnitManager;
                    int units = loadTestUnitManager == null ? 0 : loadTestUnitManager.GetAll().Count;
                    GUI.Label(new Rect(10, 30, 600, 20), "Running = " + LoadTestController.Instance.Running + " units = " + units);
                    break;
                }
            case DebugGuiPanelType.OtherPanel:
                {
                    GUI.Label(new Rect(10, 30, 600, 20), "LastResult = " + LastResult);
                    break;
                }
        }
    }
}

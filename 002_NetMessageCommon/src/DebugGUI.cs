/*
 * The debug overlay, made when GameConfig.TestEnabled is set and shown while
 * GameSetting.OpenDebugGUI is on, one tab (DebugGuiPanelType) at a time. It holds the debug
 * switches the game reads, sends GM commands and starts the load test: simulated players, each
 * with its own SocketClient and data modules, playing the chosen game config.
 */
using System;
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
    /// The tabs this GUI has, in the order they are shown.
    /// </summary>
    private static readonly DebugGuiPanelType[] ms_panelTypes = { DebugGuiPanelType.GmCommandPanel, DebugGuiPanelType.LoadTestPanel, DebugGuiPanelType.OtherPanel };

    /// <summary>
    /// The load tests to choose from: register, chat, competition.
    /// </summary>
    private static readonly string[] ms_loadTestActionManagerNames = { "Regist", "Chat", "Competition" };
    private int m_loadTestActionManagerIndex = 2;
    private string m_loadTestCount = LoadTestUtil.TestCount.ToString();
    private string m_loadTestFirstUserName = LoadTestUtil.UserNamePrefix + 0;
    private string m_loadTestGameConfigId = "1201";
    private string m_gmCommand = "";
    private string m_gmParams = "";

    /// <summary>
    /// Starts count simulated players, all playing gameConfigId, driven by loadTestActionManager.
    /// They are named on from firstUserName: LT0 gives LT0, LT1, LT2 ...
    /// </summary>
    public void StartLoadTest(LoadTestActionManager loadTestActionManager, int count, string firstUserName, int gameConfigId)
    {
        string userNamePrefix = firstUserName.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
        int firstUserIndex = 0;
        int.TryParse(firstUserName.Substring(userNamePrefix.Length), out firstUserIndex);

        LoadTestController loadTestController = LoadTestController.Instance;
        loadTestController.Init(loadTestActionManager);
        List<LoadTestUnit> units = new List<LoadTestUnit>();
        for (int i = 0; i < count; i++)
        {
            LoadTestUnit unit = loadTestController.LoadTestUnitManager.NewOne(userNamePrefix + (firstUserIndex + i));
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

    private LoadTestActionManager NewLoadTestActionManager(int index)
    {
        switch (index)
        {
            case 0:
                return new RegistLoadTestActionManager();
            case 1:
                return new ChatLoadTestActionManager();
            default:
                return new CompetitionLoadTestActionManager();
        }
    }

    void OnGUI()
    {
        if (!GameSetting.Instance.OpenDebugGUI)
        {
            return;
        }
        m_curPanelType = ms_panelTypes[GUI.Toolbar(new Rect(10, 10, 600, 30), Array.IndexOf(ms_panelTypes, m_curPanelType), Array.ConvertAll(ms_panelTypes, p => p.ToString()))];
        switch (m_curPanelType)
        {
            case DebugGuiPanelType.GmCommandPanel:
                {
                    // Sent as the logged-in player, as the load test sends its own.
                    GUI.SetNextControlName("GmCommand");
                    m_gmCommand = GUI.TextField(new Rect(10, 50, 300, 30), m_gmCommand);
                    GUI.SetNextControlName("GmParams");
                    m_gmParams = GUI.TextField(new Rect(10, 90, 600, 30), m_gmParams);
                    if (GUI.Button(new Rect(10, 130, 300, 30), "Send"))
                    {
                        GameUtil.getAccountDataModule().SendGmCommand(m_gmCommand, m_gmParams);
                    }
                    break;
                }
            case DebugGuiPanelType.LoadTestPanel:
                {
                    OnLoadTestPanelGUI();
                    break;
                }
            case DebugGuiPanelType.OtherPanel:
                {
                    m_turnOnOffSocketDisconnect = GUI.Toggle(new Rect(10, 50, 600, 30), m_turnOnOffSocketDisconnect, "NoReconnect");
                    m_turnOnGamePanelViewModule = GUI.Toggle(new Rect(10, 90, 600, 30), m_turnOnGamePanelViewModule, "GamePanelDebug");
                    GUI.Label(new Rect(10, 130, 600, 200), "LastResult = " + LastResult);
                    break;
                }
        }
    }

    /// <summary>
    /// Before a run: the test, the unit count, the first user name and the game config, then Start.
    /// While it runs: the units on each step, then each unit.
    /// </summary>
    private void OnLoadTestPanelGUI()
    {
        LoadTestController loadTestController = LoadTestController.Instance;
        if (!loadTestController.Running)
        {
            m_loadTestActionManagerIndex = GUI.Toolbar(new Rect(10, 50, 600, 30), m_loadTestActionManagerIndex, ms_loadTestActionManagerNames);
            GUI.SetNextControlName("Count");
            m_loadTestCount = GUI.TextField(new Rect(10, 90, 300, 30), m_loadTestCount);
            GUI.SetNextControlName("FirstUserName");
            m_loadTestFirstUserName = GUI.TextField(new Rect(10, 130, 300, 30), m_loadTestFirstUserName);
            GUI.SetNextControlName("GameConfigId");
            m_loadTestGameConfigId = GUI.TextField(new Rect(10, 170, 300, 30), m_loadTestGameConfigId);
            if (GUI.Button(new Rect(10, 210, 300, 30), "Start"))
            {
                int count;
                int gameConfigId;
                if (!int.TryParse(m_loadTestCount, out count) || !int.TryParse(m_loadTestGameConfigId, out gameConfigId) || string.IsNullOrEmpty(m_loadTestFirstUserName))
                {
                    LogUtil.Warning("LoadTest not started: Count and GameConfigId must be numbers, FirstUserName not empty.");
                    return;
                }
                StartLoadTest(NewLoadTestActionManager(m_loadTestActionManagerIndex), count, m_loadTestFirstUserName, gameConfigId);
            }
            return;
        }
        LoadTestReporter loadTestReporter = new LoadTestReporter();
        GUI.Label(new Rect(10, 50, 600, 400), loadTestController.LoadTestActionManager.GetType().Name + " " + loadTestReporter.AllLoadTestSummary());
        float y = 450;
        foreach (LoadTestUnit unit in loadTestController.LoadTestUnitManager.GetAll())
        {
            GUI.Label(new Rect(10, y, 600, 20), unit.Id + " " + loadTestReporter.LoadTestUnitStatistic(unit.Id) + " ExcuteDoActionCount = " + unit.ExcuteDoActionCount);
            y += 20;
        }
    }
}

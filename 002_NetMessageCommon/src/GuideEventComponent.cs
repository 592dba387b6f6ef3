/*
 * Hands this hint to the game once, from Start: it finds the object named GameLauncher and passes
 * itself to that object's GameAppLauncher through OnReceiveExtMessage. If that object or component
 * is missing, nothing is sent, and Start does not run again for the same component.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 挂在大厅界面物件上的引导提示：界面弹出后（物件的 Start，此时已挂到界面层下）把自己交给 GameApp
/// （MessageType 事件，即 AfterPopWindow），HallGuidePanelViewModule 检查条件后在 m_targetGameObject 旁弹出
/// m_showPrefabPath 提示，文字取本地字符串 m_showTextLocalStringName。
/// </summary>
public class GuideEventComponent : MonoBehaviour
{
    public ComponentEventMessageType MessageType = ComponentEventMessageType.GuideEvent;

    public string m_showTextLocalStringName;
    public string m_showPrefabPath;
    public GameObject m_targetGameObject;
    public Vector3 m_scale = new Vector3(1, 1, 1);
    public Vector3 m_offset;

    // 显示条件：积分范围（都不大于0则不检查）、关卡完成次数、行为记录、是否游客
    public int MaxScore;
    public int MinScore;
    public List<int> GameConfigIds = new List<int>();
    public List<int> GameConfigIdCompletedCounts = new List<int>();
    public List<string> ActionRecordKeys = new List<string>();
    public List<int> ActionRecordValues = new List<int>();
    public bool NeedCompareVisitor;
    public bool IsVisitor;

    public string ShowTextLocalStringName
    {
        get { return m_showTextLocalStringName; }
    }

    void Start()
    {
        // With no target set, the hint is anchored on this component's own object.
        if (m_targetGameObject == null)
        {
            m_targetGameObject = gameObject;
        }
        GameObject launcher = GameObject.Find("GameLauncher");
        if (launcher != null && launcher.GetComponent<GameAppLauncher>() != null)
        {
            launcher.GetComponent<GameAppLauncher>().OnReceiveExtMessage(this);
        }
    }
}

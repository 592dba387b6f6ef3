/*
 * Static helpers that let test code reach a simulated player by id through the controller
 * singleton. They find the unit, send a message over its socket client, or set its step.
 */
using NetMessageCommon;
using ClientServerCommon;

/// <summary>
/// 客户端负载测试代码
/// </summary>
public class LoadTestUtil
{
    public static readonly string UserNamePrefix = "LT";

    public static readonly int TestCount = 10;

    public static LoadTestUnit GetLoadTestUnit(int id)
    {
        return Singleton<LoadTestController>.getSingleton().LoadTestUnitManager.Get(id);
    }

    public static void SendMessage(int loadTestUnitId, object msg)
    {
        // An unknown id gives null here, and the send below then throws.
        LoadTestUnit loadTestUnit = GetLoadTestUnit(loadTestUnitId);
        MessageType messageType = Singleton<CGMessageRegister>.getSingleton().getMessageType(msg);
        // This NetMessage is used only to log its MessageId. The raw msg object is what gets sent.
        NetMessage message = new NetMessage(messageType, msg, 0);
        loadTestUnit.SocketClient.SendMessage(msg);
        LogUtilServer.All.Info("LoadTestUnit send msg. " + message.MessageId);
    }

    /// <summary>
    /// 设置当前负载测试阶段
    /// </summary>
    /// <param name="loadTestUnitId"></param>
    /// <param name="loadTestStep"></param>
    public static void SetCurrentStep(int loadTestUnitId, LoadTestStep loadTestStep)
    {
        LoadTestUnit loadTestUnit = GetLoadTestUnit(loadTestUnitId);
        // Unknown ids are ignored here, unlike in SendMessage.
        if (loadTestUnit == null)
        {
            return;
        }
        // Only the step changes. No time is armed, so the unit does not fire until something
        // schedules it.
        loadTestUnit.CurrentStep = loadTestStep;
    }
}

using NetMessageCommon;

/// <summary>
/// 压力测试注册行为
/// </summary>
public class RegisterLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public RegisterLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // Uses a random display name and a fixed password "1".
        loadTestUnit.GetAccountDataModule().ConnectAndSendRegist(loadTestUnit.UserName, "1", GameLogic.RandomName.GetRandomName(), "loadtest", 0, false);
    }
}

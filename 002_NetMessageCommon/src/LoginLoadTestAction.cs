/// <summary>
/// 压力测试登录行为
/// </summary>
public class LoginLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public LoginLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // Every bot uses the same password "1".
        loadTestUnit.GetAccountDataModule().ConnectAndSendLogin(loadTestUnit.UserName, "1");
    }
}

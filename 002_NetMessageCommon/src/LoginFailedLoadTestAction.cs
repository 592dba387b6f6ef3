/// <summary>
/// 压力测试登录失败行为
/// </summary>
public class LoginFailedLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public LoginFailedLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {

    }
}

/// <summary>
/// 压力测试登录成功行为
/// </summary>
public class LoginSucceedLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public LoginSucceedLoadTestAction()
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

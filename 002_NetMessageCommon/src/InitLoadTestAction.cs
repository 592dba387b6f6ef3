using NetMessageCommon;

/// <summary>
/// 压力测试初始化行为
/// </summary>
public class InitLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public InitLoadTestAction()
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

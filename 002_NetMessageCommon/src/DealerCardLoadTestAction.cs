using NetMessageCommon;

/// <summary>
/// 压力测试发牌行为
/// </summary>
public class DealerCardLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public DealerCardLoadTestAction()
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

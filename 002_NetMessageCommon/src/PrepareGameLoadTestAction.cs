/// <summary>
/// 压力测试准备游戏行为
/// </summary>
public class PrepareGameLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public PrepareGameLoadTestAction()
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

/// <summary>
/// 压力测试无功能行为
/// </summary>
public class DoNoThingLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public DoNoThingLoadTestAction()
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

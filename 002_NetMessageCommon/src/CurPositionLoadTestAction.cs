/// <summary>
/// 压力测试同步当前位置行为
/// </summary>
public class CurPositionLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public CurPositionLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // Sends this bot's current position.
        loadTestUnit.GetAccountDataModule().SendCurPosition();
    }
}

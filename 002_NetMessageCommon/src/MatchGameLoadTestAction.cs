using NetMessageCommon;

/// <summary>
/// 压力测试匹配游戏行为
/// </summary>
public class MatchGameLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public MatchGameLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // The second argument is the invalid-int marker.
        loadTestUnit.GetHallDataModule().SendMatchGame(loadTestUnit.GameConfigId, ConstantUtil.IntInvalid);
    }
}

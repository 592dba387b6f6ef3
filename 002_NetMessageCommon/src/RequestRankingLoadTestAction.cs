using System;
using NetMessageCommon;

/// <summary>
/// 压力测试请求排行榜行为
/// </summary>
public class RequestRankingLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public RequestRankingLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // The enum value is taken from the range that RandomUtil.Random returns for 1 and 3.
        int num = RandomUtil.Random(1, 3);
        RankingKey key = (RankingKey)num;

        // Requests the ranking range 0 to 102.
        loadTestUnit.GetAccountDataModule().RequestRankingInfos(key, 0, 102);
    }
}

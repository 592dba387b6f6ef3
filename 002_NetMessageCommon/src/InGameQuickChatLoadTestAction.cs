using NetMessageCommon;

/// <summary>
/// 压力测试游戏中快速发气泡行为
/// </summary>
public class InGameQuickChatLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public InGameQuickChatLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        GameDataModule gameDataModule = loadTestUnit.GetGameDataModule();
        // Sends a quick chat from the bot's own seat with index 0.
        gameDataModule.SendQuickChat(gameDataModule.getSelf().SeatIndex, 0);
    }
}

/// <summary>
/// 压力测试获取后向聊天纪录行为
/// </summary>
public class GetBackwardChatRecordHistoryLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public GetBackwardChatRecordHistoryLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // The world group index is requested from the chat module each time the action runs.
        int worldGroupIndex = loadTestUnit.GetChatDataModule().GetWorldGroupIndex();

        // Requests chat records for the world group, passing -1, a label string and 10 to
        // SendGetChatRecord unchanged.
        loadTestUnit.GetChatDataModule()
            .SendGetChatRecord(worldGroupIndex, -1, "ChatGroupsPanelViewModule.Update()", 10);
    }
}

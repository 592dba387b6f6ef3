/// <summary>
/// 压力测试获取聊天组行为
/// </summary>
public class GetChatGroupLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public GetChatGroupLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // Requests the chat group list for this bot's account.
        loadTestUnit.GetChatDataModule().SendGetChatGroup();
    }
}

/// <summary>
/// 压力测试发送聊天纪录行为
/// </summary>
public class SendChatRecordLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public SendChatRecordLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // The world group index is read again from the chat module on each run.
        int worldGroupIndex = loadTestUnit.GetChatDataModule().GetWorldGroupIndex();

        // The text includes the user name and the run count; user lt5 on run 3 sends "lt5 LoadTest
        // says 3". The trailing zeros are passed unchanged.
        loadTestUnit.GetChatDataModule()
            .SendChat(loadTestUnit.UserName + " LoadTest says " + loadTestUnit.ExcuteDoActionCount, worldGroupIndex, 0, 0);
    }
}

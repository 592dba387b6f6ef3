/// <summary>
/// 压力测试房间列表行为
/// </summary>
public class RoomListLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public RoomListLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // Requests the room list.
        loadTestUnit.GetAccountDataModule().SendRoomList();
    }
}

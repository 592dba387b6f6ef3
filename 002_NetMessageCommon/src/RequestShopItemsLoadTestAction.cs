/// <summary>
/// 压力测试请求商城物品行为
/// </summary>
public class RequestShopItemsLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public RequestShopItemsLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // Asks for the shop item list.
        loadTestUnit.GetShopDataModule().SendRequestShopItems();
    }
}

/*
 * Load-test step that sends a globalChangePlayerAttribute GM command for the unit's own account,
 * changing its EnergyCurrent attribute.
 */
using NetMessageCommon;

/// <summary>
/// 压力测试改变属性行为
/// </summary>
public class ChangeAttributesLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public ChangeAttributesLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        string gmCommand = @"globalChangePlayerAttribute";

        // Arguments are joined with semicolons as user name, attribute key, value; for user lt5
        // this gives "lt5;EnergyCurrent;1", with the enum adding its name.
        string param = loadTestUnit.GetAccountDataModule().UserName + ";" + PlayerAttributeKey.EnergyCurrent + ";" + 1;
        loadTestUnit.GetAccountDataModule().SendGmCommand(gmCommand, param);
    }
}

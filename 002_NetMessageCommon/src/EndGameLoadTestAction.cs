/*
 * Sends an endGame GM command with the parameters "true;0", but only from the unit at seat index
 * 0.
 */
using NetMessageCommon;

/// <summary>
/// 压力测试结束游戏行为
/// </summary>
public class EndGameLoadTestAction : LoadTestAction
{
    /// <summary>
    /// 构造
    /// </summary>
    public EndGameLoadTestAction()
    {

    }

    /// <summary>
    /// 执行行为
    /// </summary>
    /// <param name="loadTestUnit"></param>
    protected override void OnDoAction(LoadTestUnit loadTestUnit)
    {
        // Units at any other seat skip the command entirely.
        if (loadTestUnit.Position.seatIndex == 0)
        {
            string gmCommand = @"endGame";
            // Builds "true;0", using the same semicolon separator as the other GM parameter
            // strings.
            string param = "true" + ";" + 0;
            loadTestUnit.GetAccountDataModule().SendGmCommand(gmCommand, param);
        }
    }
}

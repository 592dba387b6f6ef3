using System.Collections.Generic;

/// <summary>
/// 聊天Load Test行为管理器
/// </summary>
public class ChatLoadTestActionManager : LoadTestActionManager
{
    /// <summary>
    /// 内部注册Action,内部注册就是议将玩家行为描述注入到ActionManager中
    /// 通过这一过程，将来在玩家状态改变时，调度器会调度ActionManager来执行对玩家行为
    /// </summary>
    public override void OnRegisterAction()
    {
        //无功能
        RegisterLoadTestAction(LoadTestStep.Init, new DoNoThingLoadTestAction(), 0, LoadTestStep.Login, 0, 1);

        // Next step Unassigned: the chain stops here and a later step must be chosen from outside
        // this table.
        RegisterLoadTestAction(LoadTestStep.Login, new LoginLoadTestAction(), 0, LoadTestStep.Unassigned, 0, 1);

        RegisterLoadTestAction(LoadTestStep.GetChatGroup, new GetChatGroupLoadTestAction(), 0, LoadTestStep.Unassigned, 0, 1);

        // After a record is sent the groups are asked for again; their reply schedules the next
        // SendChatRecord.
        RegisterLoadTestAction(LoadTestStep.SendChatRecord, new SendChatRecordLoadTestAction(), 0, LoadTestStep.GetChatGroup, 0, 1);
    }

    /// <summary>
    /// Steps run in list order; after SendChatRecord the loop restarts at GetChatGroup, so Login
    /// runs only once.
    /// </summary>
    public override void OnSetSteps(List<LoadTestStep> steps, out LoadTestStep firstLoopStep)
    {
        steps.Add(LoadTestStep.Login);
        steps.Add(LoadTestStep.GetChatGroup);
        steps.Add(LoadTestStep.SendChatRecord);
        firstLoopStep = LoadTestStep.GetChatGroup;
    }
}

/*
 * Registration-only load test: Init passes straight to Register, whose action has no fixed
 * successor here.
 */
using System.Collections.Generic;

/// <summary>
/// 注册Load Test行为管理器
/// </summary>
public class RegistLoadTestActionManager : LoadTestActionManager
{
    /// <summary>
    /// 内部注册Action,内部注册就是议将玩家行为描述注入到ActionManager中
    /// 通过这一过程，将来在玩家状态改变时，调度器会调度ActionManager来执行对玩家行为
    /// </summary>
    public override void OnRegisterAction()
    {
        //无功能
        RegisterLoadTestAction(LoadTestStep.Init, new DoNoThingLoadTestAction(), 0, LoadTestStep.Register, 0, 1);

        RegisterLoadTestAction(LoadTestStep.Register, new RegisterLoadTestAction(), 0, LoadTestStep.Unassigned, 0, 1);
    }

    public override void OnSetSteps(List<LoadTestStep> steps,out LoadTestStep firstLoopStep)
    {
        steps.Add(LoadTestStep.Register);
        // The step list holds only Register, and the loop start is End, a step with no action
        // registered in this manager.
        firstLoopStep = LoadTestStep.End;
    }
}

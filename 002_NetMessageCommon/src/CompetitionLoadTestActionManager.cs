/*
 * Sets up the competition load-test cycle as a chain of registered steps. Init moves on to Login,
 * a successful login leads to MatchGame, and a failed one goes back to Login. After GameStart,
 * twenty quick-chat steps run one after another before EndGame. ChangeAttributes then leads
 * through the ranking and shop requests back to MatchGame, which OnSetSteps names as the first
 * loop step. Steps registered with LoadTestStep.Unassigned as successor get no fixed next step
 * here.
 */
using System;
using System.Collections.Generic;
using NetMessageCommon;

/// <summary>
/// 竞技Load Test行为管理器
/// </summary>
public class CompetitionLoadTestActionManager : LoadTestActionManager
{
    /// <summary>
    /// 内部注册Action,内部注册就是议将玩家行为描述注入到ActionManager中
    /// 通过这一过程，将来在玩家状态改变时，调度器会调度ActionManager来执行对玩家行为
    /// </summary>
    public override void OnRegisterAction()
    {
        //无功能
        RegisterLoadTestAction(LoadTestStep.Init, new DoNoThingLoadTestAction(), 1, LoadTestStep.Login, 0, 60);

        RegisterLoadTestAction(LoadTestStep.Login, new LoginLoadTestAction(), 0, LoadTestStep.Unassigned, 0, 1);

        //登录成功
        RegisterLoadTestAction(LoadTestStep.LoginSucceed, new LoginSucceedLoadTestAction(), 1, LoadTestStep.MatchGame, 0, 1);

        //登录失败
        RegisterLoadTestAction(LoadTestStep.LoginFailed, new LoginFailedLoadTestAction(), 5, LoadTestStep.Login, 0, 1);

        //匹配游戏
        RegisterLoadTestAction(LoadTestStep.MatchGame, new MatchGameLoadTestAction(), 5, LoadTestStep.Unassigned, 0, 1);

        //游戏开始
        RegisterLoadTestAction(LoadTestStep.GameStart, new DoNoThingLoadTestAction(), 0, LoadTestStep.InGameQuickChat1, 0, 1);

        // Used as the third argument of each of the twenty quick-chat registrations.
        const double bubbleGameInterval = 1.0;//间隔1s
        // The loop registers steps 1 to 19 and the block below registers step 20, so a new count
        // needs matching InGameQuickChat members in LoadTestStep.
        const int bubbleGameActionCount = 20;
        const string bubbleGameActionBaseName = "InGameQuickChat";

        //发信论气泡
        for (int i = 1; i < bubbleGameActionCount; i++)
        {
            // Enum.Parse throws if LoadTestStep has no member with the built name; for i = 1 this
            // gives InGameQuickChat1, with next set to InGameQuickChat2.
            LoadTestStep step = (LoadTestStep)Enum.Parse(typeof(LoadTestStep), bubbleGameActionBaseName + i);

            LoadTestStep next = (LoadTestStep)Enum.Parse(typeof(LoadTestStep), bubbleGameActionBaseName + (i + 1));

            RegisterLoadTestAction(step, new InGameQuickChatLoadTestAction(), bubbleGameInterval, next, 0, 4);
        }

        {
            // The last quick-chat step is registered on its own so that its successor is EndGame
            // rather than a 21st quick-chat step.
            LoadTestStep laststep = (LoadTestStep)Enum.Parse(typeof(LoadTestStep), bubbleGameActionBaseName
                                                        + bubbleGameActionCount);

            RegisterLoadTestAction(laststep, new InGameQuickChatLoadTestAction(), bubbleGameInterval, LoadTestStep.EndGame, 0, 1);

            //发送游戏结束指令
            RegisterLoadTestAction(LoadTestStep.EndGame, new EndGameLoadTestAction(), 2, LoadTestStep.Unassigned, 0, 1);

            //改变属性
            RegisterLoadTestAction(LoadTestStep.ChangeAttributes, new ChangeAttributesLoadTestAction(), 2, LoadTestStep.RequestRankingInfos, 0, 1);

            //请求排行榜
            RegisterLoadTestAction(LoadTestStep.RequestRankingInfos, new RequestRankingLoadTestAction(), 10, LoadTestStep.RequestShopItems, 0, 1);

            //请求商城物品菜单
            RegisterLoadTestAction(LoadTestStep.RequestShopItems, new RequestShopItemsLoadTestAction(), 10, LoadTestStep.MatchGame, 0, 1);
        }
    }

    public override void OnSetSteps(List<LoadTestStep> steps, out LoadTestStep firstLoopStep)
    {
        // No steps are added to the list; only the loop start is set.
        firstLoopStep = LoadTestStep.MatchGame;
    }
}

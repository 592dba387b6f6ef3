/*
 * Behaviour-tree action that, whenever its action runs, passes true under the key
 * isRefreshMoveDirection to AddBBData and reports Running.
 */
using System;
namespace BehaviourTree.ExtensionNodes
{
    public class ExtRefreshPatrolMoveDirectionActionNode : ActionNode
    {
        public ExtRefreshPatrolMoveDirectionActionNode(BehaviorTree behaviorTree)
            : base(behaviorTree)
        {
            Action = () => { AddBBData("isRefreshMoveDirection", true); return TaskState.Running; };
        }
    }
}

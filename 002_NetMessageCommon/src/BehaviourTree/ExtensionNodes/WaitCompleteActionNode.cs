/*
 * Sequence node whose condition-node step always reports Success, and whose Update simply defers
 * to the base sequence.
 */
namespace BehaviourTree.ExtensionNodes
{
    public class WaitCompleteActionNode : SequenceNode
    {
        public WaitCompleteActionNode(BehaviorTree behaviorTree)
            : base(behaviorTree)
        {
        }

        protected override TaskState OnConditionNodesUpdate()
        {
            return TaskState.Success;
        }

        public override TaskState Update()
        {
            return base.Update();
        }
    }
}

/*
 * Leaf node that turns a predicate into a status: each update passes the stored args to CheckFunc
 * and maps true to Success and false to Failure.
 */
namespace BehaviourTree
{
    public class ConditionNode : Node
    {
        public ConditionCheckHandler CheckFunc;
        public object args;

        public ConditionNode(BehaviorTree behaviorTree, ConditionCheckHandler checkFunc, object args) : base(behaviorTree)
        {
            CheckFunc = checkFunc;
            this.args = args;
        }

        public bool Check()
        {
            return CheckFunc(args);
        }

        public override TaskState Update()
        {
            // With no owning tree the predicate is not called.
            if (BehaviorTree == null)
                return TaskState.Failure;

            return Check() ? TaskState.Success : TaskState.Failure;
        }
    }
}

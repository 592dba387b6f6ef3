/*
 * Leaf node that runs a caller-supplied delegate on each update and passes its TaskState straight
 * up; with no delegate set it reports Success.
 */
using System;

namespace BehaviourTree
{
    public class ActionNode : Node
    {
        public ActionNodeHandler Action;

        public ActionNode(BehaviorTree bt)
            : base(bt)
        {

        }

        public override TaskState Update()
        {
            if (Action != null)
            {
                return Action();
            }
            return TaskState.Success;
        }
    }
}

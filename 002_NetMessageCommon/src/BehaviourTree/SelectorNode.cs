/*
 * Composite that uses ParentNode's list and lock but replaces the default scan. The first child
 * whose status is not Failure ends the tick, so the later children are not updated.
 */
namespace BehaviourTree
{
    //选择节点（Selector）是一个分支（复合）节点，可以称它为或节点（OR conditional），其中包含一列子节点（孩子）。选择节点依次执行孩子节点，直到一个孩子返回success或running为止，然后把该结果返回给它的父节点。如果孩子节点都返回failure，那么选择节点就返回failure。
    //A parent node that progresses to next child node if the last updated node
    //returned Fail status.
    // if 1 of children return success(done), and remaining child will not do anything
    public class SelectorNode : ParentNode
    {
        public SelectorNode(BehaviorTree behaviorTree)
            : base(behaviorTree)
        {

        }

        public override TaskState Update()
        {
            lock (locker)
            {
                int n = childrenNodes.Count;
                for (int i = 0; i < n; i++)
                {
                    Node node = childrenNodes[i];
                    TaskState result = node.Update();
                    // Inactive also counts as not Failure and is returned as is. Example:
                    // [Failure, Running, Success] returns Running from the second child, and the
                    // third child is skipped.
                    if (result != TaskState.Failure)//直到有成功或运行中的返回
                    {
                        return result;
                    }
                }
            }

            // Reached when the list is empty or every child failed.
            return TaskState.Failure;
        }
    }
}

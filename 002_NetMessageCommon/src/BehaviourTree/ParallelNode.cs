/*
 * Updates each child in list order while holding the shared lock and discards their results. It
 * returns Running even with no children, so this node never ends a tick with Success or Failure on
 * its own.
 */
namespace BehaviourTree
{
    /// <summary>
    /// 并行节点
    /// 执行全部子节点，始终返回运行中
    /// </summary>
    public class ParallelNode : ParentNode
    {
        public ParallelNode(BehaviorTree behaviorTree) : base(behaviorTree)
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
                    node.Update();//不管执行结果
                }
            }

            return TaskState.Running;//一直运行 
        }
    }
}

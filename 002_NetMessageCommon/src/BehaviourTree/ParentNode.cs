/*
 * Base for composite nodes: it holds the child list behind a lock and keeps each child's parent
 * link in step with membership. Its default update scans the children in order and stops at the
 * first Success.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BehaviourTree
{
    //A parent-node that makes decisions how to progress based on their children.
    public abstract class ParentNode : Node
    {
        protected readonly object locker = new object();
        protected List<Node> childrenNodes = new List<Node>();

        public ParentNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {

        }

        public virtual void AddNode(Node node)
        {
            lock (locker)
            {
                // A duplicate is not added twice, but SetParentNode still runs either way.
                if (!childrenNodes.Contains(node))
                {
                    childrenNodes.Add(node);
                }

                SetParentNode(node, this);
            }
        }

        public virtual void RemoveNode(Node node)
        {
            lock (locker)
            {
                if (childrenNodes.Contains(node))
                {
                    childrenNodes.Remove(node);
                }

                SetParentNode(node, null);
            }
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

                    if (result == TaskState.Inactive)//挂起依然执行，特定情况会继续执行了
                        continue;

                    if (result == TaskState.Success)
                        return TaskState.Running;//当前节点执行成功，子节点应该继续执行，而该节点不需要继续往下执行了
                }
            }

            // This is reached with no Success: an empty list, or every child Inactive, Failure or
            // Running. Example: [Failure, Running, Success] gives Running at the third child,
            // while [Failure, Running] gives Failure.
            return TaskState.Failure;
        }
    }
}

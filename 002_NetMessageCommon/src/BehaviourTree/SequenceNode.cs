/*
 * Guarded sequence with two lists: condition nodes added through AddCondNode, and ordinary
 * children from ParentNode. Each update first runs the condition pass, and the children are
 * updated in order only when that pass returns Success. Both passes run under the shared lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BehaviourTree
{
    //多条件检测
    //sequence node with condition node
    //条件节点挂在序列节点下面，会先检测条件再执行对应后续操作
    /// <summary>
    /// 序列节点
    /// 条件节点|动作节点
    /// 条件节点挂在序列节点下面，会先检测条件再执行对应后续操作
    /// </summary>
    public class SequenceNode : ParentNode
    {
        /// <summary>
        /// Kept apart from childrenNodes, so conditions never run in the children pass.
        /// </summary>
        protected readonly List<ConditionNode> conditionNodes = new List<ConditionNode>();

        public SequenceNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {

        }

        public virtual void AddCondNode(ConditionNode node)
        {
            lock (locker)
            {
                if (!conditionNodes.Contains(node))
                {
                    conditionNodes.Add(node);
                }

                SetParentNode(node, this);
            }
        }

        public virtual void RemoveCondNode(Node node)
        {
            lock (locker)
            {
                ConditionNode condNode = node as ConditionNode;
                if (condNode != null && conditionNodes.Contains(condNode))
                {
                    conditionNodes.Remove(condNode);
                }

                // This runs even when node is not a ConditionNode or was not in the list.
                SetParentNode(node, null);//设置父节点为空 
            }
        }

        /// <summary>
        /// 返回第一个执行了的条件节点的结果
        /// </summary>
        /// <returns></returns>
        protected virtual TaskState OnConditionNodesUpdate()
        {
            // As shown, ConditionNode.Update yields only Success or Failure, so the first
            // condition in the list decides the pass.
            int n = conditionNodes.Count;
            for (int i = 0; i < n; i++)
            {
                ConditionNode node = conditionNodes[i];
                TaskState result = node.Update();

                if (result == TaskState.Inactive)//no exec
                    continue;

                return result;//有条件执行了，直接返回其结果
            }

            // This is also the result when there are no conditions, so Update then returns Running
            // and no child is updated.
            return TaskState.Running;//没有条件执行
        }

        protected virtual TaskState OnChildrenNodesUpdate()
        {
            int n = childrenNodes.Count;
            for (int i = 0; i < n; i++)
            {
                Node node = childrenNodes[i];
                TaskState result = node.Update();

                if (result == TaskState.Failure)//子节点执行失败
                    return TaskState.Failure;//child-mode task
            }

            // Success and Running do not stop the pass; this line is reached only when no child
            // failed.
            return TaskState.Running;
        }

        public override TaskState Update()
        {
            lock (locker)
            {
                TaskState result = OnConditionNodesUpdate();
                if (result == TaskState.Success)
                    result = OnChildrenNodesUpdate();
                return result;
            }
        }
    }
}

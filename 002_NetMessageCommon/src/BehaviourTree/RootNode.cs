/*
 * Top node of a tree: its update forwards to the single DirecteNode and passes that status up. Its
 * start and end hooks mark the tree as started and write the tree's Name to the console.
 */
using System;

namespace BehaviourTree
{
    //每个树都有个独立的根节点。
    /// <summary>
    /// Root is a special node that represents the root of the tree.
    /// </summary>
    public class RootNode : Node
    {
        private Node directeNode;

        public RootNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {

        }

        /// <summary>
        /// Sets the initial node that the tree will run in its own tick.
        /// </summary>
        public Node DirecteNode
        {
            get { return directeNode; }
            set
            {
                // Reassigning the same node skips SetParentNode; a new node gets this root as its
                // parent.
                if (directeNode != value)
                {
                    directeNode = value;
                    SetParentNode(directeNode, this);
                }
            }
        }

        protected override TaskState OnUpdate()
        {
            //if BT started, but not directeNode, will return success(run end)
            if (directeNode == null) return TaskState.Success;

            return directeNode.Update();
        }

        protected override void OnStart()
        {
            isStart = true;
            Console.WriteLine(string.Format("BT:{0}, Started", BehaviorTree.Name));
        }

        protected override void OnEnd()
        {
            // Base end handling runs before the log line.
            base.OnEnd();
            Console.WriteLine(string.Format("BT:{0}, Ended", BehaviorTree.Name));
        }
    }
}

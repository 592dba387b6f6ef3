/*
 * Switch node whose Switcher drives the inherited IsPaused flag. Its own update forwards to
 * NextNode and reports that result, or Success when none is set. ToggleNode flips it through
 * Toggle.
 */
namespace BehaviourTree
{
    //中断节点（切换开关）
    public class InterruptNode : Node
    {
        private bool switcher = false;
        private Node nextNode;

        public InterruptNode(BehaviorTree behaviorTree)
            : base(behaviorTree)
        {
        }

        public bool Switcher
        {
            get { return switcher; }
            set
            {
                // Only a real change touches IsPaused, so setting the same value twice does
                // nothing.
                if (switcher != value)
                {
                    switcher = value;
                    IsPaused = switcher;//if open switcher, pasued !
                }
            }
        }

        public Node NextNode
        {
            get { return nextNode; }
            set { nextNode = value; }
        }

        public void Toggle()
        {
            Switcher = !Switcher;
        }

        protected override TaskState OnUpdate()
        {
            if (nextNode != null)
            {
                return nextNode.Update();
            }
            return TaskState.Success;
        }
    }
}

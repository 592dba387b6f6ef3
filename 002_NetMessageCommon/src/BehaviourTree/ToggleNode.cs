/*
 * Leaf node that flips its linked InterruptNode on every update and always reports Success. Two
 * updates in a row leave the switch where it started, for example off, then on (paused), then off.
 */
namespace BehaviourTree
{
    public class ToggleNode : Node
    {
        private InterruptNode interruptNode;

        public ToggleNode(BehaviorTree behaviorTree)
            : base(behaviorTree)
        {
        }

        public InterruptNode InterruptNode
        {
            get { return interruptNode; }
            set { interruptNode = value; }
        }

        protected override TaskState OnUpdate()
        {
            if (interruptNode != null)
            {
                interruptNode.Toggle();
            }
            return TaskState.Success;
        }
    }
}

/*
 * Base of every node. Update starts the node on its first run, runs OnUpdate and ends it once the
 * result is no longer Running; a paused node is not run and reports Inactive. Setting IsPaused
 * calls OnPasue or OnResume when the value changes.
 */
namespace BehaviourTree
{
    public abstract class Node
    {
        private BehaviorTree m_behaviorTree;
        private Node m_parentNode;
        private bool m_isPaused = false;
        protected bool isStart = false;

        public Node(BehaviorTree behaviorTree)
        {
            m_behaviorTree = behaviorTree;
        }

        public BehaviorTree BehaviorTree { get { return m_behaviorTree; } set { m_behaviorTree = value; } }

        public bool IsPaused
        {
            get { return m_isPaused; }
            set
            {
                if (m_isPaused != value)
                {
                    m_isPaused = value;
                    if (m_isPaused)
                        OnPasue();
                    else
                        OnResume();
                }
            }
        }

        public virtual TaskState Update()
        {
            if (m_isPaused)
                return TaskState.Inactive;

            if (!isStart)
                OnStart();

            TaskState result = OnUpdate();
            if (result != TaskState.Running)
                OnEnd();
            return result;
        }

        protected virtual TaskState OnUpdate()
        {
            return TaskState.Success;
        }

        protected virtual void OnStart()
        {
            isStart = true;
        }

        protected virtual void OnEnd()
        {
            isStart = false;
        }

        protected virtual void OnPasue()
        {
        }

        protected virtual void OnResume()
        {
        }

        protected void SetParentNode(Node node, Node parent)
        {
            if (node != null)
            {
                node.m_parentNode = parent;
            }
        }

        // 写入所属树的黑板，同名的值被覆盖
        protected void AddBBData(string key, object value)
        {
            if (m_behaviorTree != null)
            {
                m_behaviorTree.Blackboard[key] = value;
            }
        }
    }
}

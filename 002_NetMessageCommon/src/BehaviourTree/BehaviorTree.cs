/*
 * One tree: its name, shown in the root's start and end lines, and the blackboard its nodes share
 * through Node.AddBBData.
 */
using System.Collections.Generic;

namespace BehaviourTree
{
    public class BehaviorTree
    {
        private string m_name;
        private Dictionary<string, object> m_blackboard = new Dictionary<string, object>();

        public BehaviorTree(string name)
        {
            m_name = name;
        }

        public string Name { get { return m_name; } set { m_name = value; } }

        public Dictionary<string, object> Blackboard { get { return m_blackboard; } }
    }
}

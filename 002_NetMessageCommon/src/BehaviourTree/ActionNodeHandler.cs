/*
 * The work an ActionNode runs on each update; its result is the node's status.
 */
namespace BehaviourTree
{
    public delegate TaskState ActionNodeHandler();
}

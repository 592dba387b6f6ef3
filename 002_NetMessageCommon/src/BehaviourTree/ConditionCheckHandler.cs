/*
 * The predicate a ConditionNode checks on each update, given the node's stored args.
 */
namespace BehaviourTree
{
    public delegate bool ConditionCheckHandler(object args);
}

/*
 * What a node's update reports to its parent: done well, done badly, still working, or not run
 * this time (a paused node).
 */
namespace BehaviourTree
{
    public enum TaskState
    {
        Success,
        Failure,
        Running,
        Inactive,
    }
}

/*
 * Checks the behaviour-tree nodes in two timed scenarios: a root over a parallel node that holds a
 * condition-guarded sequence, a selector and a wait, and a wait node that is paused and resumed.
 * Each leaf action writes its name to a shared log, so the assertions fix both which leaves a tick
 * reached and their order. The timing rests on real sleeps chosen well past each wait time.
 */
using System.Collections.Generic;
using System.Threading;
using BehaviourTree;
using Xunit;

namespace NetMessageCommon.Tests
{
    public class BehaviourTreeTests
    {
        /// <summary>
        /// Builds a leaf that appends name to the shared log each time it runs and reports the
        /// fixed result, so the log shows which leaves a tick reached.
        /// </summary>
        private static ActionNode Act(BehaviorTree tree, List<string> log, string name, TaskState result)
        {
            ActionNode node = new ActionNode(tree);
            node.Action = () => { log.Add(name); return result; };
            return node;
        }

        [Fact]
        public void TreeRunsItsSequenceSelectorParallelAndWaitNodes()
        {
            BehaviorTree tree = new BehaviorTree("guard");
            List<string> log = new List<string>();
            bool enemySeen = false;

            SequenceNode attack = new SequenceNode(tree);
            attack.AddCondNode(new ConditionNode(tree, args => enemySeen, null));
            attack.AddNode(Act(tree, log, "aim", TaskState.Success));
            attack.AddNode(Act(tree, log, "fire", TaskState.Success));

            SelectorNode move = new SelectorNode(tree);
            move.AddNode(Act(tree, log, "blocked", TaskState.Failure));
            move.AddNode(Act(tree, log, "walk", TaskState.Running));
            move.AddNode(Act(tree, log, "never", TaskState.Success));

            WaitNode wait = new WaitNode(tree);
            wait.WaitTime = 0.05f;
            wait.NextNode = Act(tree, log, "look", TaskState.Success);

            ParallelNode parallel = new ParallelNode(tree);
            parallel.AddNode(attack);
            parallel.AddNode(move);
            parallel.AddNode(wait);
            RootNode root = new RootNode(tree);
            root.DirecteNode = parallel;

            // On the first tick the condition is false, so the sequence stops before aim. The
            // selector passes over blocked's Failure and stops at walk's Running, so never is not
            // reached. The 0.05 s wait has not elapsed, so look does not run either.
            Assert.Equal(TaskState.Running, root.Update());
            Assert.Equal(new[] { "blocked", "walk" }, log);

            log.Clear();
            enemySeen = true;
            // 80 ms is past the 0.05 s wait, so this tick also runs look. With the condition now
            // true, aim and fire come first, because the parallel node ticks its children in the
            // order they were added.
            Thread.Sleep(80);
            Assert.Equal(TaskState.Running, root.Update());
            Assert.Equal(new[] { "aim", "fire", "blocked", "walk", "look" }, log);
        }

        [Fact]
        public void PausedWaitDoesNotCountTheTimeItWasPaused()
        {
            BehaviorTree tree = new BehaviorTree("wait");
            List<string> log = new List<string>();
            WaitNode wait = new WaitNode(tree);
            wait.WaitTime = 0.1f;
            wait.NextNode = Act(tree, log, "done", TaskState.Success);

            Assert.Equal(TaskState.Running, wait.Update());
            wait.IsPaused = true;
            Thread.Sleep(150);
            // While paused, Update reports Inactive instead of advancing the wait.
            Assert.Equal(TaskState.Inactive, wait.Update());
            wait.IsPaused = false;
            // The 150 ms spent paused does not count toward the 0.1 s, so after resuming the wait
            // is still Running and done has not run.
            Assert.Equal(TaskState.Running, wait.Update());
            Assert.Empty(log);

            Thread.Sleep(150);
            // Another 150 ms of unpaused time passes the wait, which then runs its next node and
            // returns that node's Success.
            Assert.Equal(TaskState.Success, wait.Update());
            Assert.Equal(new[] { "done" }, log);
        }
    }
}

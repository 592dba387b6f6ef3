/*
 * Delay node: a Stopwatch started in OnStart measures time, and it is stopped on pause and
 * restarted on resume, so paused time is not counted. Once more than WaitTime seconds have passed,
 * the timer restarts from zero and NextNode is updated once.
 */
using System.Diagnostics;

namespace BehaviourTree
{
    /// <summary>
    /// 等待节点
    /// </summary>
    public class WaitNode : Node
    {
        private Stopwatch stopwatch;
        private Node nextNode;
        private float waitTime;
        
        public WaitNode(BehaviorTree behaviorTree) : base(behaviorTree)
        {

        }

        public Node NextNode
        {
            get { return nextNode; }
            set
            {
                if (nextNode != value)
                {
                    nextNode = value;
                    SetParentNode(nextNode, this);
                }
            }
        }

        public float WaitTime
        {
            get { return waitTime; }
            set { waitTime = value; }
        }

        #region 方法重载 
        protected override void OnStart()
        {
            base.OnStart();

            // The stopwatch is created lazily here, so OnUpdate depends on OnStart having run
            // first.
            if (stopwatch == null)
                stopwatch = new Stopwatch();

            stopwatch.Start();
        }

        protected override void OnPasue()
        {
            base.OnPasue();
            stopwatch.Stop();
        }

        protected override void OnResume()
        {
            base.OnResume();
            stopwatch.Start();
        }
        #endregion 

        private float ElaspedSeconds
        {
            get
            {
                return stopwatch.ElapsedMilliseconds / 1000f;
            }
        }

        protected override TaskState OnUpdate()
        {
            // The test is strictly greater: with WaitTime 2 the node still returns Running at 2.0s
            // and fires at the first update after that, such as at 2.1s.
            if (ElaspedSeconds > WaitTime)
            {
                // Stop, Reset and Start together restart the timer from zero, because
                // Stopwatch.Restart does not exist in .NET 3.5.
                stopwatch.Stop();//已完成：等待节点的延时
                stopwatch.Reset();
                stopwatch.Start();

                return NextNode.Update();
            }

            return TaskState.Running;
        }
    }
}

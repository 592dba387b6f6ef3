/*
 * Base class for background services that call OnRun repeatedly on one or more threads of their
 * own. Start runs OnStart, registers the service with XServiceManager, sets the running flag, and
 * then starts WorkThreadCount threads on LoopRun. Each loop iteration refreshes the fast clock,
 * recomputes the stepping count, runs OnRun and then sleeps to stretch the iteration toward
 * SleepTime. Stop clears the flag so that every loop exits after its current iteration, and then
 * calls OnStop. Each thread removes itself from the thread list when it exits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace ClientServerCommon
{
    /// <summary>
    /// XServiceManager.StopAll stops services in this declared order, from Cool first to VeryHot
    /// last.
    /// </summary>
    public enum XPrior
    {
        Cool,
        Cold,
        Normal,
        Hot,
        VeryHot,
    }

    public abstract class XService
    {
        private bool m_isRunning = false;

        private XPrior m_stopPrior = XPrior.Normal;

        private List<Thread> m_threadList = new List<Thread>();

        /// <summary>
        /// Holds only the id of the most recently started worker, so with several threads the
        /// earlier ids are overwritten and later log lines report this last id.
        /// </summary>
        private int m_currentThreadId;

        /// <summary>
        /// One thread by default. InitWorkThreadCount must be called before Start to change this,
        /// because Start reads the value only while creating threads.
        /// </summary>
        private int m_workThreadCount = 1;

        /// <summary>
        /// With the default of 0, each iteration only calls Thread.Sleep(0) between runs.
        /// </summary>
        private int m_sleepTime = 0;

        /// <summary>
        /// Replaced on every loop iteration by the value of OnDynamicCalculateStepCount.
        /// </summary>
        private int m_steppingCount = 100;

        private object m_customData;

        #region 方便重写的方法
        public abstract bool OnStart();

        public abstract void OnStop();

        public abstract void OnRun();

        public abstract void OnNewWorkThread(int threadId);

        public abstract XServiceType GetServiceType();
        #endregion

        public int CurrentThreadId
        {
            get
            {
                return m_currentThreadId;
            }
        }

        public bool IsRunning()
        {
            return m_isRunning;
        }
        public XPrior StopPrior
        {
            get
            {
                return m_stopPrior;
            }
            set
            {
                m_stopPrior = value;
            }
        }
        public int WorkThreadCount
        {
            get
            {
                return m_workThreadCount;
            }
        }
        public int SleepTime
        {
            get
            {
                return m_sleepTime;
            }
        }

        public int SteppingCount
        {
            get
            {
                return m_steppingCount;
            }
        }

        public object CustomData
        {
            get
            {
                return m_customData;
            }
        }

        public void SetCustomData(object customData)
        {
            m_customData = customData;
        }

        /// <summary>
        /// The default returns the current value, so a value set by SetSteppingCount persists
        /// unless a subclass overrides this.
        /// </summary>
        protected virtual int OnDynamicCalculateStepCount()
        {
            return SteppingCount;
        }

        public void InitWorkThreadCount(int workThreadCount)
        {
            m_workThreadCount = workThreadCount;
        }

        public bool Start()
        {
            LogUtilServer.All.InfoFormat("<Service : {0}> start begin", GetServiceType());

            try
            {
                // When OnStart returns false or throws, the service is neither registered nor
                // given threads.
                if (!OnStart())
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                LogUtilServer.All.Error("[ XService Exception ] " + ex.Message, ex);
                return false;
            }

            XServiceManager.Instance.AddService(this);

            // The flag is set before any thread starts, so each LoopRun passes its first IsRunning
            // check.
            m_isRunning = true;

            for (int i = 0; i < WorkThreadCount; ++i)
            {
                var workThread = new Thread(LoopRun);

                workThread.Start();

                m_currentThreadId = workThread.ManagedThreadId;

                // Runs on the starting thread after the worker has already begun looping, so OnRun
                // may execute before OnNewWorkThread finishes.
                OnNewWorkThread(CurrentThreadId);

                LogUtilServer.All.InfoFormat("<Service : {0}> new ThreadId = [{1}]", GetServiceType(), CurrentThreadId);

                lock (m_threadList)
                {
                    m_threadList.Add(workThread);
                }
            }

            LogUtilServer.All.InfoFormat("<Service : {0}> start end. new thread total count = {1}", GetServiceType(), m_threadList.Count);

            return true;
        }
        /// <summary>
        /// Does not wait for the worker threads: it returns after OnStop while loops may still be
        /// inside OnRun or asleep.
        /// </summary>
        public void Stop()
        {
            m_isRunning = false;
            LogUtilServer.All.InfoFormat("<Service : {0}> stop begin", GetServiceType());
            try
            {
                OnStop();
            }
            catch (Exception ex)
            {
                LogUtilServer.All.Error("[ XService Exception ] " + ex.Message, ex);
            }
            LogUtilServer.All.InfoFormat("<Service : {0}> stop end", GetServiceType());
        }
        public void LoopRun(object o)
        {
            while (IsRunning())
            {
                var beginTime = TimeUtil.NowDateTime();

                try
                {
                    TimeUtil.RefreshNowDateTimeFast();

                    m_steppingCount = OnDynamicCalculateStepCount();

                    OnRun();
                }
                catch (Exception ex)
                {
                    // An exception from OnRun is logged and the loop continues with its next
                    // iteration.
                    LogUtilServer.All.Error("[ XService Exception ] " + ex.Message, ex);
                }

                var endTime = TimeUtil.NowDateTime();

                double span = TimeUtil.TimeSpanInSecond(beginTime, endTime) * 1000; //in millsecond

                double sleepTime;
                // A SleepTime of 10 ms or less is always slept in full. Above that, the run time
                // is subtracted with a floor of 1 ms: with SleepTime 50, a 20 ms run sleeps 30 ms
                // and a 60 ms run sleeps 1 ms.
                if (SleepTime <= 10)
                {
                    sleepTime = SleepTime;
                }
                else
                {
                    sleepTime = SleepTime - span > 1 ? SleepTime - span : 1;
                }

                // The cast drops fractional milliseconds, so 29.7 sleeps 29.
                Thread.Sleep((int)sleepTime);
            }

            // When no matching entry is found in the list, an error is logged instead.
            bool removed;
            lock (m_threadList)
            {
                removed = m_threadList.Remove(Thread.CurrentThread);
            }
            if (removed)
            {
                LogUtilServer.All.InfoFormat("<Service : {0}> remove ThreadId = [{1}] ", GetServiceType(), CurrentThreadId);
            }
            else
            {
                LogUtilServer.All.ErrorFormat("<Service : {0}> remove ThreadId = [{1}] failed.", GetServiceType(), CurrentThreadId);
            }

            LogUtilServer.All.InfoFormat("<Service : {0}> Thread Loop exit", GetServiceType());
        }

        public void SetSleepTime(int sleepTime)
        {
            m_sleepTime = sleepTime;
        }

        public void SetSteppingCount(int steppingCount)
        {
            m_steppingCount = steppingCount;
        }

        /// <summary>
        /// Returns a new list of the ids of the threads that are still in the thread list.
        /// </summary>
        public List<int> GetThreadIds()
        {
            var threadIds = new List<int>();
            lock (m_threadList)
            {
                foreach (var oneThread in m_threadList)
                {
                    threadIds.Add(oneThread.ManagedThreadId);
                }
            }

            return threadIds;
        }
    }
}

/*
 * Times repeated code sections with one Stopwatch and stores each measurement as a numbered
 * Result. Init must run before Start or Stop, because only Init creates the stopwatch. Start
 * resets and starts the watch, and Stop halts it and appends one Result. Results pile up across
 * every Start/Stop pair and are never cleared, so ProbeResults, TotalElapsed and ToString always
 * cover the whole history.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CommonDll.CommonUtils.Profermance
{
    public class Probe
    {
        List<Result> m_probeResults = new List<Result>();
        int m_counter = 1; //从1开始
        string m_probeName;
        Stopwatch m_stopWatch;

        public class Result
        {
            public int SerialNubmer { get; set; }

            public long ElapsedMilliseconds { get; set; }

            public override string ToString()
            {
                return "[ SerialNubmer = " + SerialNubmer + " ElapsedMilliseconds = " + ElapsedMilliseconds + " ]";
            }
        }

        public string ProbeName
        {
            get
            {
                return m_probeName;
            }
        }

        public List<Result> ProbeResults
        {
            get
            {
                return m_probeResults;
            }
        }

        public void Init(string probeName)
        {
            m_probeName = probeName;
            m_stopWatch = new Stopwatch();
        }

        public void Start()
        {
            // A second Start without a Stop in between throws, so timed sections cannot nest or
            // overlap on one probe.
            if (m_stopWatch.IsRunning)
            {
                throw new Exception("StopWatch has running, can't start again. " + ToString());
            }

            // Resetting before Start means each Result holds only the time since the latest Start,
            // not a running total.
            m_stopWatch.Reset();
            m_stopWatch.Start();
        }

        public void Stop()
        {
            // A Stop with no running watch returns without recording anything, so extra Stop calls
            // never add Results.
            if (!m_stopWatch.IsRunning)
            {
                return;
            }

            m_stopWatch.Stop();

            Record();
        }

        void Record()
        {
            // SerialNubmer takes the counter and then increments it, so the first pair records 1,
            // the next 2, and so on.
            var result = new Result()
            {
                SerialNubmer = m_counter++,
                ElapsedMilliseconds = m_stopWatch.ElapsedMilliseconds,
            };

            m_probeResults.Add(result);
        }

        public long TotalElapsed(string probeName)
        {
            // Sums every recorded Result regardless of the argument. For example, results of 3 ms
            // and 5 ms give 8, and no results give 0.
            long elapsed = 0;
            foreach (var oneResult in m_probeResults)
            {
                elapsed += oneResult.ElapsedMilliseconds;
            }

            return elapsed;
        }

        public override string ToString()
        {
            // Each Result's bracketed text is appended directly after the name with no separator.
            var resultString = "[ ProbeName = " + ProbeName;

            foreach (var oneResult in m_probeResults)
            {
                resultString += oneResult.ToString();
            }

            resultString += " ]";

            return resultString;
        }
    }
}

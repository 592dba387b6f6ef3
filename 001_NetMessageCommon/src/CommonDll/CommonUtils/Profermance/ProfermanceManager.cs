/*
 * Keeps named Probe objects in a list and forwards start, stop and elapsed-time calls to them by
 * name. StartProbe creates a probe the first time a name is used. StopProbe and TotalElapsed need
 * the probe to exist and throw otherwise, so StartProbe must run first for each name.
 */
using System;
using System.Collections.Generic;

namespace CommonDll.CommonUtils.Profermance
{
    /// <summary>
    /// 统计某一个代码段或者类的运行时间
    /// </summary>
    public class ProfermanceManager
    {
        /// <summary>
        /// The list keeps probes in creation order, which ToString follows; lookups scan it
        /// linearly.
        /// </summary>
        private List<Probe> m_probes = new List<Probe>();

        public void StartProbe(string probeName)
        {
            var probe = GetProbe(probeName, true);
            probe.Start();
        }

        public void StopProbe(string probeName)
        {
            var probe = GetProbe(probeName, false);
            // Throws if StartProbe was never called for this name.
            probe.Stop();
        }

        public long TotalElapsed(string probeName)
        {
            var probe = GetProbe(probeName, false);
            return probe.TotalElapsed(probeName);
        }

        public bool HasProbe(string probeName)
        {
            var probe = m_probes.Find(p => p.ProbeName.Equals(probeName));
            if (probe == null)
            {
                return false;
            }
            return true;
        }

        private Probe GetProbe(string probeName, bool autoNew = false)
        {
            // string.Equals is an ordinal, case-sensitive comparison, so "Load" and "load" are
            // separate probes.
            var probe = m_probes.Find(p => p.ProbeName.Equals(probeName));
            if (probe == null )
            {
                if (autoNew)
                {
                    probe = new Probe();
                    probe.Init(probeName);
                    m_probes.Add(probe);
                }
                else
                {
                    // Reached when a stop or elapsed-time call comes in for a name that was never
                    // started.
                    throw new Exception("GetProbe() error. probeName didn't exist. probeName = " + probeName);
                }
                
            }
            return probe;
        }

        public override string ToString()
        {

            // With two probes the result looks like "[ ProbeCount = 2\n\t<probe>\n\t<probe>\n ]",
            // with each probe's own ToString in place of <probe>.
            string result = "[ ProbeCount = " + m_probes.Count + "\n";
            foreach (Probe probe in m_probes)
            {
                result += "\t" + probe + "\n";
            }
            result += " ]";
            return result;
        }
    }
}

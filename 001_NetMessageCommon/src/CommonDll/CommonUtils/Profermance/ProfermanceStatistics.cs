/*
 * Accumulates the count, sum, minimum and maximum of recorded times, and derives the average on
 * demand. Reset returns every field to its empty starting value.
 */
namespace CommonDll.CommonUtils.Profermance
{
    public class ProfermanceStatistics
    {
        private double m_totalTime = 0.0f;
        private int m_totalCount = 0;
        /// <summary>
        /// The minimum starts at double.MaxValue and the maximum at double.MinValue, so the first
        /// AddRecord replaces both. Until then, MinTime and MaxTime return these extreme values.
        /// </summary>
        private double m_minTime = double.MaxValue;
        private double m_maxTime = double.MinValue;

        public double TotalTime
        {
            get
            {
                return m_totalTime;
            }
        }

        public int TotalCount
        {
            get
            {
                return m_totalCount;
            }
        }

        public double MinTime
        {
            get
            {
                return m_minTime;
            }
        }

        public double MaxTime
        {
            get
            {
                return m_maxTime;
            }
        }

        public double AverageTime
        {
            get
            {
                // With no records the average is 0 instead of a division by zero.
                if (m_totalCount == 0)
                {
                    return 0.0f;
                }
                else
                {
                    return m_totalTime / m_totalCount;
                }

            }
        }

        public void AddRecord(double time)
        {
            m_totalCount++;
            m_totalTime += time;

            // For example, recording 4 then 2 gives MinTime 2, MaxTime 4, TotalTime 6 and
            // AverageTime 3.
            m_minTime = time < MinTime ? time : MinTime;

            m_maxTime = time > MaxTime ? time : MaxTime;
        }

        public void Reset()
        {
            m_totalTime = 0.0f;

            m_totalCount = 0;

            m_minTime = double.MaxValue;

            m_maxTime = double.MinValue;
        }
    }
}

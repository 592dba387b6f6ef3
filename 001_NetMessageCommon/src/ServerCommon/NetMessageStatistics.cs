/*
 * Keeps one NetMessageStatisticsUnit per MessageType, created on the first Record for that type.
 * It reports each unit's per-second count so callers can spot a message type received too often.
 */
using System.Collections.Generic;
using NetMessageCommon;

namespace ServerCommon
{
    public class NetMessageStatistics
    {
        public void Record(MessageType messageType)
        {
            if (!m_netMessageStatisticsUnits.ContainsKey(messageType))
            {
                NetMessageStatisticsUnit unit = new NetMessageStatisticsUnit();
                m_netMessageStatisticsUnits.Add(messageType, unit);
            }

            m_netMessageStatisticsUnits[messageType].Record();
        }


        public int CountInSecond(MessageType messageType)
        {
            // A type never recorded reports 0, and no unit is created for it.
            if (m_netMessageStatisticsUnits.ContainsKey(messageType))
            {
                return m_netMessageStatisticsUnits[messageType].CountInSecond;
            }

            return 0;
        }

        public bool HasOverReceiveFrequencyLimit(int limit , out MessageType messageType)
        {
            // Returns the first type whose count is strictly above limit; when several exceed it,
            // which one is reported depends on dictionary enumeration order.
            foreach (var pair in m_netMessageStatisticsUnits)
            {
                if (pair.Value.CountInSecond > limit)
                {
                    messageType = pair.Key;
                    return true;
                }
            }

            // An out parameter must be assigned on every path; messageType is meaningful only when
            // the method returns true.
            messageType = MessageType.CG_ASK_REPLY;
            return false;
        }

        Dictionary<MessageType, NetMessageStatisticsUnit> m_netMessageStatisticsUnits
            = new Dictionary<MessageType, NetMessageStatisticsUnit>();
    }
}

/*
 * Decides whether a mission is a timed activity and whether a given moment falls inside its
 * window.
 */
using System;
using LocalModels.Bean;
using LocalModels;

namespace GameService.ClientServerCommon.TemplateUtil
{
    public class MissionTemplateUtil
    {
        public static bool IsBetweenActivityTime(Mission_Mission missionTemplate, DateTime now)
        {
            if (IsActivityByTime(missionTemplate))
            {
                DateTime startDateTime = TimeUtil.CompactStringToDateTime(missionTemplate.StartTime);
                DateTime endDateTime = TimeUtil.CompactStringToDateTime(missionTemplate.EndTime);
                // Both bounds are exclusive: a now equal to the start or end time counts as
                // outside.
                if (startDateTime.CompareTo(now) < 0 && endDateTime.CompareTo(now) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A mission counts as timed only when both StartTime and EndTime are non-empty; one of
        /// them alone is treated as untimed.
        /// </summary>
        public static bool IsActivityByTime(Mission_Mission missionTemplate)
        {
            return !String.IsNullOrEmpty(missionTemplate.StartTime) && !String.IsNullOrEmpty(missionTemplate.EndTime);
        }
    }
}

/*
 * Turns an offset string such as "-05:30" into a custom TimeZoneInfo with that fixed base UTC
 * offset and no adjustment rules, so no daylight saving applies.
 */
using System;
using System.Text.RegularExpressions;

namespace TalviVel.UI.Shared.Business.Agents
{
    public class AgentTimeZone : BusinessObject
    {
        public static TimeZoneInfo FromString(string timeZoneOffset)
        {
            if (timeZoneOffset == null)
            {
                throw new ArgumentNullException("timeZoneOffset");
            }

            // The pattern is unanchored, so it only has to appear somewhere in the string;
            // TimeSpan.Parse below must still accept the whole string.
            if (!Regex.IsMatch(timeZoneOffset, @"[+-]?\d\d:\d\d"))
            {
                throw new FormatException("Time zone string must be in [+-]##:## format.");
            }

            // "+02:00" becomes "02:00", which parses as two hours.
            if (timeZoneOffset.StartsWith("+"))
            {
                timeZoneOffset = timeZoneOffset.Substring(1);
            }

            var timeOffset = TimeSpan.Parse(timeZoneOffset);

            return TimeZoneInfo.CreateCustomTimeZone(TimeZoneId, timeOffset, TimeZoneDisplayName, TimeZoneDisplayName);
        }

        #region TimeZone Static Members
        
        private const string TimeZoneId = "AgentTimeZone";
        private const string TimeZoneDisplayName = "Agent Time Zone";
        
        #endregion
    }
}

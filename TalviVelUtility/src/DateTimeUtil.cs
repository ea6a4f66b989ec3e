/*
 * Converts DateTime to and from two fixed text layouts: RFC 3339 to whole seconds, and an
 * agent-log form that adds two fractional digits. Each formatter writes exactly what its partner's
 * ParseExact expects.
 */
using System;

namespace TalviVel.Utility
{
    public class DateTimeUtil
    {
        public static string GetRFC3339FromDateTime(DateTime dateTime)
        {
            return dateTime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'sszzz");
        }

        public static DateTime GetDateTimeFromRFC3339(string rfc3339)
        {
            // ParseExact requires an exact match, so text with a Z suffix or extra fractional
            // digits throws FormatException. The offset is applied and the result is returned in
            // local time.
            return DateTime.ParseExact(rfc3339, "yyyy'-'MM'-'dd'T'HH':'mm':'sszzz", null);
        }

        public static string GetAgentLogTimeFromDateTime(DateTime dateTime)
        {
            return dateTime.ToString("yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'ffzzz");
        }

        public static DateTime GetDateTimeFromAgentLogTime(string agentLogTime)
        {
            return DateTime.ParseExact(agentLogTime, "yyyy'-'MM'-'dd'T'HH':'mm':'ss'.'ffzzz", null);
        }
    }
}

/*
 * Wraps the job log level enumeration as an EnumeratedType. The string constructor parses a level
 * name and falls back to a null value, keeping the raw text, when the name is not recognized.
 */
using TalviVel.Shared.Constants;
using System;

namespace TalviVel.UI.Shared.Business.Jobs.Log {
    [Serializable]
    public class LogDetailLevel : EnumeratedType {
        public static readonly LogDetailLevel Directories = new LogDetailLevel(JobLogLevel.Directories);
        public static readonly LogDetailLevel Files = new LogDetailLevel(JobLogLevel.Files);
        public static readonly LogDetailLevel None = new LogDetailLevel(JobLogLevel.None);
        public static readonly LogDetailLevel Summary = new LogDetailLevel(JobLogLevel.Summary);

        public LogDetailLevel(JobLogLevel jobLogLevel) :
            base(jobLogLevel, jobLogLevel.ToString()) {
        }

        internal LogDetailLevel(string value) :
            base(GetJobLogLevelFromString(value), value) {
        }

        /// <summary>
        /// Any parse failure is caught and returns null instead of throwing.
        /// </summary>
        static private object GetJobLogLevelFromString(string value) {
            try {
                return (JobLogLevel)Enum.Parse(typeof(JobLogLevel), value);
            } catch {
                return null;
            }
        }
    }
}

using TalviVel.Shared.Constants;
using System;

namespace TalviVel.UI.Shared.Business.Jobs.Processing {
    /// <summary>
    /// The kind of a job event, a job status result; the two events that are no result (the agent
    /// offline, the schedule disabled) have their own keys.
    /// </summary>
    [Serializable]
    public class EventType : EnumeratedType {
        public const string OfflineKey = "OFFLINE";
        public const string ScheduleDisabledKey = "SCHEDULE_DISABLED";

        public static readonly EventType Unknown = new EventType("UNKNOWN");

        public EventType(string value) :
            base(GetJobStatusResultFromString(value), value) {
        }

        static private object GetJobStatusResultFromString(string value) {
            try {
                return (JobStatusResults)Enum.Parse(typeof(JobStatusResults), value);
            } catch {
                return null;
            }
        }
    }
}

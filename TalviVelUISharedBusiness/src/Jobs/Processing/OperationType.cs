using TalviVel.Shared.Constants;
using System;

namespace TalviVel.UI.Shared.Business.Jobs.Processing {
    /// <summary>
    /// The operation a job event belongs to, such as a backup or a restore.
    /// </summary>
    [Serializable]
    public class OperationType : EnumeratedType {
        public static readonly OperationType Undefined = new OperationType(JobStatusType.UNDEFINED.ToString());

        public OperationType(string value) :
            base(GetJobStatusTypeFromString(value), value) {
        }

        static private object GetJobStatusTypeFromString(string value) {
            try {
                return (JobStatusType)Enum.Parse(typeof(JobStatusType), value);
            } catch {
                return null;
            }
        }
    }
}

using System;

namespace TalviVel.UI.Shared.Business.Jobs {
    /// <summary>
    /// What started a job run: its schedule or a user; a trigger the enum does not know keeps its
    /// original string and a null parsed value.
    /// </summary>
    [Serializable]
    public class JobTriggerType : EnumeratedType {
        public static readonly JobTriggerType Undefined = new JobTriggerType(TalviVel.Shared.Constants.JobTriggerType.Undefined);
        public static readonly JobTriggerType Scheduled = new JobTriggerType(TalviVel.Shared.Constants.JobTriggerType.Scheduled);
        public static readonly JobTriggerType AdHoc = new JobTriggerType(TalviVel.Shared.Constants.JobTriggerType.AdHoc);

        public JobTriggerType(TalviVel.Shared.Constants.JobTriggerType jobTriggerType) :
            base(jobTriggerType, jobTriggerType.ToString()) {
        }

        public JobTriggerType(string value) :
            base(GetJobTriggerTypeFromString(value), value) {
        }

        static private object GetJobTriggerTypeFromString(string value) {
            try {
                return (TalviVel.Shared.Constants.JobTriggerType)Enum.Parse(typeof(TalviVel.Shared.Constants.JobTriggerType), value);
            } catch {
                return null;
            }
        }
    }
}

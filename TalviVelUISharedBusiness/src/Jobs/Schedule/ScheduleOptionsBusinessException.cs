/*
 * Reports one of two schedule-option failure reasons through the generic BusinessException base,
 * optionally wrapping an inner exception.
 */
using System;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// Business exception thrown when validation of schedule options fails
    /// </summary>
    public class ScheduleOptionsBusinessException : BusinessException<ScheduleOptionsBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            AtLeastOneRetentionRequired,
            InvalidBackupType
        }

        public ScheduleOptionsBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
        {
        }

        /// <summary>
        /// Shorthand that forwards to the two-argument constructor with a null inner exception.
        /// </summary>
        public ScheduleOptionsBusinessException(ReasonType reasonType) : this(reasonType, null)
        {
        }
    }
}

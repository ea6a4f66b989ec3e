/*
 * Carries one of three schedule-cycle failure reasons to the generic BusinessException base,
 * optionally with the exception that caused it.
 */
using System;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// Business exception used to wrap validation exceptions in the Plan and Job entities
    /// </summary>
    public class ScheduleCycleBusinessException : BusinessException<ScheduleCycleBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            TimeSpanGreaterThan24Hours,
            InvalidCustomScheduleCycle,
            CannotSetCustomCycleValueWhenTypeIsNotCustom
        }

        public ScheduleCycleBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
        {
        }

        /// <summary>
        /// Passes a null inner exception, for failures that have no underlying cause.
        /// </summary>
        public ScheduleCycleBusinessException(ReasonType reasonType) : this(reasonType, null)
        {
        }
    }
}

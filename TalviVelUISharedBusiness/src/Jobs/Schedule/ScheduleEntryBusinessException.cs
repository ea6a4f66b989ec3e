using System;
using TalviVel.UI.Shared.Resources;
using TalviVel.UI.Shared.Business.Common;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// Business exception used to wrap validation exceptions in the Plan and Job entities
    /// </summary>
    public class ScheduleEntryBusinessException : BusinessException<ScheduleEntryBusinessException.ReasonType>
    {
        public enum ReasonType
        {
            SelectionRequired,
            DuplicatePriorityValue,
            PriorityMustBeNonnegative
        }

        public ScheduleEntryBusinessException(ReasonType reasonType, Exception innerException) : base(reasonType, innerException)
        {
        }

        public ScheduleEntryBusinessException(ReasonType reasonType) : this(reasonType, null)
        {
        }
    }
}

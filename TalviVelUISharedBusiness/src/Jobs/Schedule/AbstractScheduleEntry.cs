using System;
using TalviVel.Shared;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using Constants = TalviVel.Shared.Constants;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// Encapsulates a job schedule entry
    /// </summary>
    [Serializable]
    public abstract class AbstractScheduleEntry : BusinessObject
    {
        private bool enabled;

        /// <summary>
        /// Initializes a new instance of the ScheduleEntry class.
        /// </summary>
        protected AbstractScheduleEntry()
        {
            // Every entry starts with a default cycle, so Cycle is never null after construction.
            this.Cycle = new ScheduleCycle();
        }
        
        /// <summary>
        /// Gets the schedule cycle.
        /// </summary>
        public ScheduleCycle Cycle { get; protected set; }

        /// <summary>
        /// Gets or sets a value indicating whether the schedule is enabled
        /// </summary>
        /// <remarks>If enabled, the schedule entry will be run based on the schedule cycle
        /// and priority.</remarks>
        public bool Enabled
        {
            get
            {
                return this.enabled;
            }

            set
            {
                // Notifies only on a real change.
                if (this.enabled != value)
                {
                    this.enabled = value;
                    this.NotifyPropertyChanged("Enabled");
                }
            }
        }

        /// <summary>
        /// Validates to complete schedule entry
        /// </summary>
        /// <remarks>If the schedule entry is enabled, verifies that the selected days of the week is
        /// not empty.</remarks>
        public virtual void Validate()
        {
            // A disabled entry skips the day selection check entirely.
            if (this.Enabled == true)
            {
                DaysOfWeek selectedDays = this.Cycle.DaysOfWeek;
                bool anyDaysSelected = true;
                foreach (DayOfWeek dow in Enum.GetValues(typeof(DayOfWeek)))
                {
                    if (selectedDays[dow])
                    {
                        anyDaysSelected = false;
                        break;
                    }
                }

                if (anyDaysSelected == true)
                {
                    throw new ScheduleEntryBusinessException(ScheduleEntryBusinessException.ReasonType.SelectionRequired);
                }
            }
        }
    }
}

/*
 * Models one schedule of a custom command: an enabled flag, a priority, and a cycle that is
 * custom, weekly or monthly. The DTO constructor rebuilds the cycle from a type name that is read
 * without regard to case, plus a days value whose meaning depends on that type. ToDto validates
 * the entry and writes the same fields back with the type name in upper case, which the
 * constructor parses again.
 */
using System;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.Business.CustomCommands
{
    public class CustomCommandScheduleEntry : AbstractScheduleEntry
    {
        public int Priority { get; set; }

        /// <summary>
        /// By default the entry is enabled and has an empty cycle.
        /// </summary>
        public CustomCommandScheduleEntry()
        {
            Cycle = new ScheduleCycle();
            Enabled = true;
        }

        public CustomCommandScheduleEntry(CustomCommandScheduleEntryDto schedule)
            : this()
        {
            Enabled = schedule.IsEnabled;
            Priority = schedule.Priority;

            // Enum.Parse ignores case, so "weekly" becomes Weekly. An unrecognised name throws
            // here, before the branches below. Seconds are always zero.
            Cycle = new ScheduleCycle
            {
                DaysOfMonth = new DaysOfMonth(),
                DaysOfWeek = new DaysOfWeek(),
                Time = new TimeSpan(schedule.Hour, schedule.Minute, 0),
                Type = (ScheduleCycle.CycleType)Enum.Parse(typeof(ScheduleCycle.CycleType), schedule.CycleType, true)
            };

            // The upper-cased name decides how CycleDays is read. For example, "weekly" becomes
            // "WEEKLY" and matches Weekly.ToString().ToUpperInvariant(). A name that parses but
            // matches none of the three branches reaches the final ArgumentException.
            var cycleType = schedule.CycleType.ToUpperInvariant();

            if (cycleType == ScheduleCycle.CycleType.Custom.ToString().ToUpperInvariant())
            {
                Cycle.CustomCycle = schedule.CycleDays;
            }
            else if (cycleType == ScheduleCycle.CycleType.Weekly.ToString().ToUpperInvariant())
            {
                Cycle.DaysOfWeek = new DaysOfWeek(schedule.CycleDays);
            }
            else if (cycleType == ScheduleCycle.CycleType.Monthly.ToString().ToUpperInvariant())
            {
                Cycle.DaysOfMonth = new DaysOfMonth(schedule.CycleDays, schedule.LastDayOfMonth);
            }
            else
            {
                throw new ArgumentException("CycleType: " + schedule.CycleType);
            }

        }

        /// <summary>
        /// A weekly cycle needs a day set in DaysOfWeek, a monthly one needs a selected day or the
        /// last-day flag, and a custom one needs a non-empty CustomCycle. Any other cycle type
        /// counts as having no days and throws SelectionRequired. The selection check runs before
        /// the priority check.
        /// </summary>
        public override void Validate()
        {
            bool noDaysSelected = true;

            if (Cycle.Type == ScheduleCycle.CycleType.Weekly)
            {
                var days = Cycle.DaysOfWeek;
                foreach(DayOfWeek day in Enum.GetValues(typeof(DayOfWeek)))
                {
                    if(days[day] == true)
                    {
                        noDaysSelected = false;
                        break;
                    }
                }
            }
            else if (Cycle.Type == ScheduleCycle.CycleType.Monthly)
            {
                if (Cycle.DaysOfMonth.SelectedDays.Count > 0 || Cycle.DaysOfMonth.IsLastSelected)
                {
                    noDaysSelected = false;
                }
            }
            else if (Cycle.Type == ScheduleCycle.CycleType.Custom)
            {
                if (!string.IsNullOrEmpty(Cycle.CustomCycle))
                {
                    noDaysSelected = false;
                }
            }

            if(noDaysSelected)
            {
                throw new ScheduleEntryBusinessException(ScheduleEntryBusinessException.ReasonType.SelectionRequired);
            }

            // Zero is allowed; only negative values are rejected.
            if (Priority < 0)
            {
                throw new ScheduleEntryBusinessException(ScheduleEntryBusinessException.ReasonType.PriorityMustBeNonnegative);
            }
        }

        /// <summary>
        /// Throws through Validate when the entry is invalid. CycleDays is set only for the
        /// matching cycle type, and LastDayOfMonth only for a monthly cycle.
        /// </summary>
        internal CustomCommandScheduleEntryDto ToDto()
        {
            Validate();
            var dto = new CustomCommandScheduleEntryDto();

            if (Cycle.Type == ScheduleCycle.CycleType.Custom)
            {
                dto.CycleDays = Cycle.CustomCycle;
            }
            else if (Cycle.Type == ScheduleCycle.CycleType.Weekly)
            {
                dto.CycleDays = Cycle.DaysOfWeek.ToSoapObject();
            }
            else if (Cycle.Type == ScheduleCycle.CycleType.Monthly)
            {
                dto.CycleDays = Cycle.DaysOfMonth.ToSoapObject();
                dto.LastDayOfMonth = Cycle.DaysOfMonth.IsLastSelected;
            }

            // Only the hour and minute are sent, so seconds are dropped. TimeSpan.Hours leaves out
            // whole days, so a time of one day and two hours sends 2.
            dto.Hour = Cycle.Time.Hours;
            dto.Minute = Cycle.Time.Minutes;
            dto.CycleType = Cycle.Type.ToString().ToUpperInvariant();
            dto.IsEnabled = Enabled;
            dto.Priority = Priority;

            return dto;
        }
    }
}

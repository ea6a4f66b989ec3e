using System;
using TalviVel.Shared.Constants;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// When a schedule entry runs: on days of the week, days of the month or a custom cycle, at a
    /// time of day. A new cycle runs every day at a random time in the evening window.
    /// </summary>
    [Serializable]
    public class ScheduleCycle
    {
        public enum CycleType
        {
            Weekly,
            Monthly,
            Custom
        }

        /// <summary>
        /// The intra-daily hours of the agent's cycle, carried through unchanged.
        /// </summary>
        private readonly int startHour;
        private readonly int endHour;
        private readonly int intervalHour;

        public ScheduleCycle()
        {
            this.Type = CycleType.Weekly;
            this.DaysOfWeek = new DaysOfWeek(DaysOfWeek.Daily);
            this.DaysOfMonth = new DaysOfMonth();
            this.Time = new ScheduleTimeRandomizer().GetTime();
        }

        /// <summary>
        /// The agent's "Daily" cycle is the weekly one: it runs on the days in daysOfWeek.
        /// </summary>
        internal ScheduleCycle(SOAP.ScheduleCycle cycle)
        {
            if (string.Equals(cycle.type, ScheduleCycleType.Monthly.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                this.Type = CycleType.Monthly;
            }
            else if (string.Equals(cycle.type, ScheduleCycleType.Custom.ToString(), StringComparison.OrdinalIgnoreCase))
            {
                this.Type = CycleType.Custom;
            }
            else
            {
                this.Type = CycleType.Weekly;
            }

            this.DaysOfWeek = string.IsNullOrEmpty(cycle.daysOfWeek) ? new DaysOfWeek() : new DaysOfWeek(cycle.daysOfWeek);
            this.DaysOfMonth = string.IsNullOrEmpty(cycle.daysOfMonth) ? new DaysOfMonth() : new DaysOfMonth(cycle.daysOfMonth, cycle.lastDayOfMonth);
            this.Time = new TimeSpan(cycle.hour, cycle.minute, 0);
            this.CustomCycle = cycle.custom;
            this.startHour = cycle.StartHour;
            this.endHour = cycle.EndHour;
            this.intervalHour = cycle.IntervalHour;
        }

        public CycleType Type { get; set; }

        public DaysOfWeek DaysOfWeek { get; set; }

        public DaysOfMonth DaysOfMonth { get; set; }

        public TimeSpan Time { get; set; }

        public string CustomCycle { get; set; }

        /// <summary>
        /// True when the cycle repeats within the day.
        /// </summary>
        internal bool IsIntraDaily
        {
            get { return this.intervalHour > 0; }
        }

        internal SOAP.ScheduleCycle ToSoapObject()
        {
            SOAP.ScheduleCycle cycle = new SOAP.ScheduleCycle
            {
                hour = this.Time.Hours,
                minute = this.Time.Minutes,
                StartHour = this.startHour,
                EndHour = this.endHour,
                IntervalHour = this.intervalHour
            };

            switch (this.Type)
            {
                case CycleType.Monthly:
                    cycle.type = ScheduleCycleType.Monthly.ToString();
                    cycle.daysOfMonth = this.DaysOfMonth.ToSoapObject();
                    cycle.lastDayOfMonth = this.DaysOfMonth.IsLastSelected;
                    break;
                case CycleType.Custom:
                    cycle.type = ScheduleCycleType.Custom.ToString();
                    cycle.custom = this.CustomCycle;
                    break;
                default:
                    cycle.type = ScheduleCycleType.Daily.ToString();
                    cycle.daysOfWeek = this.DaysOfWeek.ToSoapObject();
                    break;
            }

            return cycle;
        }
    }
}

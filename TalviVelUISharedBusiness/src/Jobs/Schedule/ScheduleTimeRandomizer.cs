using System;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// Returns the a random time within 15 minute intervals for the period of 7pm to 12am
    /// </summary>
    internal class ScheduleTimeRandomizer
    {
        // A shared static Random instance
        private static readonly Random Random = new Random();
        private const int PeriodInMinutes = 15;
        private readonly TimeSpan StartTime = new TimeSpan(19, 0, 0);
        private readonly TimeSpan EndTime = new TimeSpan(24, 0, 0);
    
        public TimeSpan GetTime()
        {
            // (24h - 19h) = 300 minutes, divided by 15 gives 20 slots; Next(21) yields 0 to 20
            // inclusive, so 19:00 through 24:00.
            int maxValue = (int)(this.EndTime - this.StartTime).TotalMinutes / PeriodInMinutes;
            int minutes = ScheduleTimeRandomizer.Random.Next(maxValue + 1);

            TimeSpan time = this.StartTime + TimeSpan.FromMinutes(minutes * ScheduleTimeRandomizer.PeriodInMinutes);
            // The 24:00 slot becomes 00:00, so a returned time is always under a day.
            if (time.TotalHours == 24)
            {
                time = new TimeSpan(0);
            }

            return time;
        }
    }
}

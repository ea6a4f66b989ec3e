using System;
using System.Collections.Generic;
using System.Linq;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// The scheduled backups of a job.
    /// </summary>
    [Serializable]
    public class Schedule
    {
        /// <summary>
        /// Time of day of the default schedules of a job that backs up to an appliance vault.
        /// </summary>
        public static readonly TimeSpan DEFAULT_DMA_SCHEDULED_TIME = new TimeSpan(18, 0, 0);

        private readonly IJob job;
        private readonly List<ScheduleEntry> entries = new List<ScheduleEntry>();

        internal Schedule(IJob job, SOAP.ScheduleEntry[] scheduleEntries)
        {
            this.job = job;
            if (scheduleEntries != null)
            {
                this.entries.AddRange(scheduleEntries.Select(e => new ScheduleEntry(e)));
            }
        }

        /// <summary>
        /// True when an entry repeats within the day.
        /// </summary>
        public bool HasIntraDailyEntry
        {
            get { return this.entries.Any(e => e.Cycle.IsIntraDaily); }
        }

        /// <summary>
        /// A new entry with the job's current processing settings; it joins the schedule only
        /// through Add.
        /// </summary>
        public ScheduleEntry CreateScheduleEntry()
        {
            return new ScheduleEntry(this.job.ProcessingOptions);
        }

        public void Add(ScheduleEntry entry)
        {
            if (entry == null)
            {
                throw new ArgumentNullException("entry");
            }

            this.entries.Add(entry);
        }

        /// <summary>
        /// Null when the job has no entry.
        /// </summary>
        internal SOAP.ScheduleEntry[] ToSoapObject()
        {
            return this.entries.Count == 0 ? null : this.entries.Select(e => e.ToSoapObject()).ToArray();
        }
    }
}

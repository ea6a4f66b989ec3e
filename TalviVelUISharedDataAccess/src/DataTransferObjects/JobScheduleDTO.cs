/*
 * Holds one schedule entry of a job: cycle timing, enabled state, operation and per-run options.
 * Many options are nullable. ToSoapObject turns it into the agent API's ScheduleEntry, with a
 * ScheduleCycle and a ScheduleOptions. During that conversion, nulls become 0 or false, and Hour
 * and Minute are parsed from text. JobScheduleId, JobId, AgentId, IsCustomJob, CreatedOn and
 * LastUpdatedOn are not part of the SOAP object.
 */
using System;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.DataTransferObjects
{
    public class JobScheduleDto
    {
        public int JobScheduleId;
        public string JobId;
        public Guid AgentId;
        public bool IsCustomJob;
        public string ScheduleType;
        public string DaysOfWeek;
        public string DaysOfMonth;
        public bool LastDayOfMonth;
        public string Hour;
        public string Minute;
        public string Custom;
        public bool Enabled;
        public string Operation;
        public string CompressionLevel;
        public bool? DeltaProcessing;
        public bool? QuickFileScan;
        public short? DeferAfter;
        public string BackupType;
        public bool? IncludeTransactionLogs;
        public bool? DeleteDataSourceLogs;
        public bool? ValidateExchangeDB;
        public DateTime? CreatedOn;
        public DateTime? LastUpdatedOn;
        public string Identifier;
        public bool? TruncateSqlLogs;

        public AgentRetentionSettingsDto RetentionSettings { get; set; }
        public int? IntervalHour { get; set; }
        public int? StartHour { get; set; }
        public int? EndHour { get; set; }

        /// <summary>
        /// Cycle and options are created in the initializer so the assignments below can write into
        /// them without null checks.
        /// </summary>
        internal ScheduleEntry ToSoapObject()
        {
            var scheduleEntry = new ScheduleEntry
            {
                cycle = new ScheduleCycle(),
                options = new ScheduleOptions()
            };
            scheduleEntry.cycle.type = ScheduleType;
            scheduleEntry.cycle.daysOfWeek = DaysOfWeek;
            scheduleEntry.cycle.daysOfMonth = DaysOfMonth;
            scheduleEntry.cycle.lastDayOfMonth = LastDayOfMonth;
            // Hour and Minute must be integer text: "07" parses to 7. A null value throws
            // ArgumentNullException, and non-numeric text such as "7pm" throws FormatException.
            scheduleEntry.cycle.hour = int.Parse(Hour);
            scheduleEntry.cycle.minute = int.Parse(Minute);
            scheduleEntry.cycle.custom = Custom;
            // A null int? is boxed to a null object, and Convert.ToInt32 returns 0 for it. So
            // IntervalHour = null sends 0, while IntervalHour = 4 sends 4. StartHour and EndHour
            // behave the same way.
            scheduleEntry.cycle.IntervalHour = Convert.ToInt32(IntervalHour);
            scheduleEntry.cycle.StartHour = Convert.ToInt32(StartHour);
            scheduleEntry.cycle.EndHour = Convert.ToInt32(EndHour);
            scheduleEntry.enabled = Enabled;
            scheduleEntry.identifier = Identifier;
            scheduleEntry.operation = Operation;

            // When retention is attached, its name goes into options.retention and its policyId
            // into RetentionPolicyId. Otherwise both keep ScheduleOptions' defaults.
            if (RetentionSettings != null)
            {
                scheduleEntry.options.retention = RetentionSettings.name;
                scheduleEntry.options.RetentionPolicyId = RetentionSettings.policyId;
            }

            scheduleEntry.options.compressionLevel = CompressionLevel;
            // Convert.ToBoolean on a null boxed bool? returns false, so every unset flag here is
            // sent as false. DeferAfter = null is likewise sent as 0.
            scheduleEntry.options.deltaProcessing = Convert.ToBoolean(DeltaProcessing);
            scheduleEntry.options.quickFileScan = Convert.ToBoolean(QuickFileScan);
            scheduleEntry.options.deferAfter = Convert.ToInt16(DeferAfter);
            scheduleEntry.options.backupType = BackupType;
            scheduleEntry.options.IncludeTransactionLogs = Convert.ToBoolean(IncludeTransactionLogs);
            scheduleEntry.options.deleteDataSourceLogs = Convert.ToBoolean(DeleteDataSourceLogs);
            scheduleEntry.options.ValidateExchangeDB = Convert.ToBoolean(ValidateExchangeDB);
            scheduleEntry.options.TruncateSqlLogs = Convert.ToBoolean(TruncateSqlLogs);
            return scheduleEntry;
        }
    }
}

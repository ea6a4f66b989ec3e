using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using SOAP = TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.Business.Jobs.Schedule
{
    /// <summary>
    /// Schedule business object
    /// </summary>
    public class ScheduleCache : BusinessObject
    {
        #region Public Properties

        /// <summary>Get/Set the JobScheduleId</summary>
        public int JobScheduleId { get; set; }

        /// <summary>Get/Set the JobId</summary>
        public string JobId { get; set; }

        /// <summary>Get/Set the AgentId</summary>
        public Guid AgentId { get; set; }

        /// <summary>true or false, if one of the predefined job templates else false for a custom job</summary>
        public bool IsCustomJob { get; set; }

        /// <summary>constant and ToString of TalviVel.Shared.Constants.CycleType</summary>
        //<code>minute|hourly|daily|weekly|monthly|advanced|custom</code>
        public string ScheduleType { get; set; }

        /// <summary>Days of the week string format: "1111111"
        /// 1st character represents Sunday, the 2nd represets Monday, .. 7th character represents Saturday.
        /// Character values should be 0 (False) or 1 (True)<c>0000000 - none
        /// 1111111 - all</c></summary>
        public string DaysOfWeek { get; set; }

        /// <summary>Format: "1111111111111111111111111111111"
        /// The 1st character represents day 1 of the month, the 2d day 2, etc.. the 31 represents day 31.
        /// 00000000000000000000000000000<c>0 - none
        /// 1111111111111111111111111111111 - all</c></summary>
        public string DaysOfMonth { get; set; }

        /// <summary>False or True. True means that the last day of the month as indicated in the eoy months is where the backup runs on
        /// (regardless of whether or not is indicated as selected in CycleDaysOfMonth)</summary>
        public bool LastDayOfMonth { get; set; }

        /// <summary>Format: 0-23</summary>
        public string Hour { get; set; }

        /// <summary>Format: 0-59</summary>
        public string Minute { get; set; }

        /// <summary>Custom Scheduling</summary>
        public string Custom { get; set; }

        /// <summary>True or False - True if enabled</summary>
        public bool Enabled { get; set; }

        /// <summary>Operation type for the job.</summary>
        public string Operation { get; set; }

        /// <summary>
        /// Represents ScheduleEntry.Options.CompressionLevel
        /// </summary>
        public string CompressionLevel { get; set; }

        /// <summary>
        /// Represents ScheduleEntry.Options.DeltaProcessing
        /// </summary>
        public bool? DeltaProcessing { get; set; }

        /// <summary>
        /// Represents ScheduleEntry.Options.QuickFileScan
        /// </summary>
        public bool? QuickFileScan { get; set; }

        /// <summary>
        /// Represents ScheduleEntry.Options.DeferAfter
        /// </summary>
        public short? DeferAfter { get; set; }

        /// <summary>
        /// Represents ScheduleEntry.Options.BackupType
        /// </summary>
        public string BackupType { get; set; }

        /// <summary>
        /// Represents ScheduleEntry.Options.IncludeTransactionLogs
        /// </summary>
        public bool? IncludeTransactionLogs { get; set; }

        /// <summary>
        /// Represents ScheduleEntry.Options.DeleteDataSourceLogs
        /// </summary>
        public bool? DeleteDataSourceLogs { get; set; }
        
        /// <summary>
        /// Represets ScheduleEntry.Options.ValidateExchangeDB
        /// </summary>
        public bool? ValidateExchangeDB { get; set; }

        /// <summary>
        /// Represents when the object was created. This property is updated on the Oracle side.
        /// </summary>
        public DateTime? CreatedOn { get; set; }

        /// <summary>
        /// Represents the date/time the object was last modified. This property is updated on the Oracle side.
        /// </summary>
        public DateTime? LastUpdatedOn { get; set; }

        /// <summary>
        /// Represents whether the cache has been marked expired or not. 
        /// The flag should be set before calling ICore.SetScheduleEntries.
        /// </summary>
        public bool ForceExpiry { get; set; }

        /// <summary>
        /// Stored but not populated by either constructor.
        /// </summary>
        public string Signature { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// This constructor converts from the DataTransferObject into the business object
        /// </summary>
        /// <param name="jobScheduleDto"></param>
        public ScheduleCache(JobScheduleDto jobScheduleDto)
        {
            if (jobScheduleDto == null)
            {
                throw new ArgumentNullException("jobScheduleDto");
            }

            // Basic values
            this.JobScheduleId = jobScheduleDto.JobScheduleId;
            this.JobId = jobScheduleDto.JobId;
            this.AgentId = jobScheduleDto.AgentId;
            this.IsCustomJob = jobScheduleDto.IsCustomJob;
            this.ScheduleType = jobScheduleDto.ScheduleType;
            this.DaysOfWeek = jobScheduleDto.DaysOfWeek;
            this.DaysOfMonth = jobScheduleDto.DaysOfMonth;
            this.LastDayOfMonth = jobScheduleDto.LastDayOfMonth;
            this.Hour = jobScheduleDto.Hour;
            this.Minute = jobScheduleDto.Minute;
            this.Custom = jobScheduleDto.Custom;
            this.Enabled = jobScheduleDto.Enabled;
            this.Operation = jobScheduleDto.Operation;

            // Job Processing Values
            this.CompressionLevel = jobScheduleDto.CompressionLevel;
            this.DeltaProcessing = jobScheduleDto.DeltaProcessing;
            this.QuickFileScan = jobScheduleDto.QuickFileScan;
            this.DeferAfter = jobScheduleDto.DeferAfter;
            this.BackupType = jobScheduleDto.BackupType;
            this.IncludeTransactionLogs = jobScheduleDto.IncludeTransactionLogs;
            this.DeleteDataSourceLogs = jobScheduleDto.DeleteDataSourceLogs;
            this.ValidateExchangeDB = jobScheduleDto.ValidateExchangeDB;
            this.CreatedOn = jobScheduleDto.CreatedOn;
            this.LastUpdatedOn = jobScheduleDto.LastUpdatedOn;
        }

        /// <summary>
        /// This constructor is used to transorm the SOAP.ScheduleEntry into ScheduleCache object.
        /// </summary>
        /// <param name="scheduleEntry">A ScheduleEntry object</param>
        /// <param name="jobID">The jobID</param>
        /// <param name="agentID">The agentID</param>
        public ScheduleCache(SOAP.ScheduleEntry scheduleEntry, string jobID, Guid agentID)
        {
            // JobScheduleId is not set here, so it keeps its default of 0 until it is assigned.
            this.JobId = jobID;
            this.AgentId = agentID;

            // Entries converted from SOAP are always recorded as non-custom.
            this.IsCustomJob = false;

            this.DaysOfMonth = scheduleEntry.cycle.daysOfMonth;
            this.DaysOfWeek = scheduleEntry.cycle.daysOfWeek;
            // The numeric hour and minute are stored as strings, matching the DTO fields.
            this.Hour = scheduleEntry.cycle.hour.ToString();
            this.Minute = scheduleEntry.cycle.minute.ToString();
            this.LastDayOfMonth = scheduleEntry.cycle.lastDayOfMonth;
            this.Custom = scheduleEntry.cycle.custom;
            this.Enabled = scheduleEntry.enabled;

            this.IncludeTransactionLogs = scheduleEntry.options.IncludeTransactionLogs;
            this.ValidateExchangeDB = scheduleEntry.options.ValidateExchangeDB;
            this.BackupType = scheduleEntry.options.backupType;
            this.CompressionLevel = scheduleEntry.options.compressionLevel;
            // Convert.ToInt16 throws OverflowException when deferAfter is above 32767.
            this.DeferAfter = Convert.ToInt16(scheduleEntry.options.deferAfter);
            this.DeleteDataSourceLogs = scheduleEntry.options.deleteDataSourceLogs;
            this.DeltaProcessing = scheduleEntry.options.deltaProcessing;
            this.QuickFileScan = scheduleEntry.options.quickFileScan;
            this.ScheduleType = scheduleEntry.cycle.type;
            this.Operation = scheduleEntry.operation;
        }

        #endregion
    }
}

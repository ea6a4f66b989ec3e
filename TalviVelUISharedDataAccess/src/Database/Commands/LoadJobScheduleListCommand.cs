using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// The cached schedule entries of a job, each with the retention it names.
    /// </summary>
    public class LoadJobScheduleListCommand : ILoadJobScheduleListCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadJobScheduleListCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public IList<JobScheduleDto> Execute(string jobId, Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var rows = (from s in dataContext.GetTable<JobSchedule>()
                            join r in dataContext.GetTable<AgentRetentionSetting>() on s.AgentRetentionSettingsId equals (int?)r.AgentRetentionSettingsId into retentions
                            from r in retentions.DefaultIfEmpty()
                            where s.JobId == jobId && s.AgentId == agentId
                            select new { s, r }).ToList();

                return rows.Select(row => new JobScheduleDto
                {
                    JobScheduleId = row.s.JobScheduleId,
                    JobId = row.s.JobId,
                    AgentId = row.s.AgentId,
                    IsCustomJob = row.s.IsCustomJob,
                    ScheduleType = row.s.ScheduleType,
                    DaysOfWeek = row.s.DaysOfWeek,
                    DaysOfMonth = row.s.DaysOfMonth,
                    LastDayOfMonth = row.s.LastDayOfMonth,
                    Hour = row.s.Hour,
                    Minute = row.s.Minute,
                    Custom = row.s.Custom,
                    Enabled = row.s.Enabled,
                    Operation = row.s.Operation,
                    CompressionLevel = row.s.CompressionLevel,
                    DeltaProcessing = row.s.DeltaProcessing,
                    QuickFileScan = row.s.QuickFileScan,
                    DeferAfter = row.s.DeferAfter,
                    BackupType = row.s.BackupType,
                    IncludeTransactionLogs = row.s.IncludeTransactionLogs,
                    DeleteDataSourceLogs = row.s.DeleteDataSourceLogs,
                    ValidateExchangeDB = row.s.ValidateExchangeDB,
                    CreatedOn = row.s.CreatedOn,
                    LastUpdatedOn = row.s.LastCacheUpdate,
                    Identifier = row.s.Identifier,
                    TruncateSqlLogs = row.s.TruncateSqlLogs,
                    IntervalHour = row.s.IntervalHour,
                    StartHour = row.s.StartHour,
                    EndHour = row.s.EndHour,
                    RetentionSettings = ToDto(row.r)
                }).ToList();
            }
        }

        /// <summary>
        /// Null for no retention row.
        /// </summary>
        internal static AgentRetentionSettingsDto ToDto(AgentRetentionSetting ar)
        {
            return ar == null ? null : new AgentRetentionSettingsDto
            {
                agentRetentionSettingsId = ar.AgentRetentionSettingsId,
                agentSurrogateId = ar.AgentSurrogateID,
                name = ar.Name,
                onlineCopies = ar.OnlineCopies,
                onlineDays = ar.OnlineDays,
                archiveDays = ar.ArchiveDays,
                createdOn = ar.CreatedOn,
                lastUpdatedOn = ar.LastCacheUpdate,
                agentRetentionId = ar.AgentRetentionId,
                policyId = ar.PolicyId,
                retentionType = ar.RetentionType
            };
        }
    }
}

using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Gives the target agent the source agent's status rows of a job, for the status types the
    /// target does not hold yet.
    /// </summary>
    public class CopyJobStatusCommand : ICopyJobStatusCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public CopyJobStatusCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(Guid sourceAgentId, Guid targetAgentId, string jobId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var statuses = dataContext.GetTable<JobStatus>();
                var existingTypes = statuses.Where(s => s.AgentId == targetAgentId && s.JobId == jobId).Select(s => s.Type).ToList();
                var copies = statuses.Where(s => s.AgentId == sourceAgentId && s.JobId == jobId).ToList()
                    .Where(s => !existingTypes.Contains(s.Type))
                    .Select(s => new JobStatus
                    {
                        JobId = s.JobId,
                        AgentId = targetAgentId,
                        Type = s.Type,
                        Result = s.Result,
                        DateTime = s.DateTime,
                        OriginalSize = s.OriginalSize,
                        Errors = s.Errors,
                        Warnings = s.Warnings,
                        LogFile = s.LogFile,
                        IsDeferred = s.IsDeferred,
                        ReplicationStatus = s.ReplicationStatus,
                        JobGuid = s.JobGuid,
                        RansomwareStatusId = s.RansomwareStatusId
                    }).ToList();
                dataContext.GetTableForModification<JobStatus>().InsertAllOnSubmit(copies);
                dataContext.DataContext.SubmitChanges();
            }
        }
    }
}

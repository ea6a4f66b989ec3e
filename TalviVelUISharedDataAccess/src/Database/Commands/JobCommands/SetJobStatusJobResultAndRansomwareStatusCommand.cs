/*
 * Records a finished backup job's result and ransomware status on its JobStatus row. Execute finds
 * the row by job id, agent and BACKUP type. It then adjusts the result from the error and warning
 * counts, writes both values and submits. With no matching row, nothing is written.
 */
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Linq;
using System;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public class SetJobStatusJobResultAndRansomwareStatusCommand : ISetJobStatusJobResultAndRansomwareStatusCommand
    {
        public const string JobTypeBackup = "BACKUP";
        public const string JobTypeRestore = "RESTORE";
        private readonly IWebCcDatabase databaseFactory;

        public SetJobStatusJobResultAndRansomwareStatusCommand(IWebCcDatabase databaseFactory)
        {
            this.databaseFactory = (databaseFactory ?? throw new ArgumentNullException("databaseFactory"));
        }

        public void Execute(TalviVel.Shared.AgentAPI.SOAP.JobStatus newJobStatus, Guid agentId)
        {
            using (var dataContextAccess = this.databaseFactory.GetDataContext())
            {
                var jobsTable = dataContextAccess.GetTable<TalviVel.UI.Shared.DataAccess.Linq.JobStatus>();

                var jobRow = jobsTable
                    .SingleOrDefault(j => j.JobId == newJobStatus.jobId && j.AgentId == agentId && j.Type == JobTypeBackup);

                if (jobRow != null)
                {
                    jobRow.RansomwareStatusId = (int)newJobStatus.RansomwareDetected;
                    // This changes Result on the passed-in status object itself. It must therefore
                    // run before Result is copied to the row, and the caller sees the changed
                    // value too.
                    SetJobStatusResult(newJobStatus);
                    jobRow.Result = newJobStatus.Result.ToString();
                    dataContextAccess.DataContext.SubmitChanges();
                }
            }
        }
        private void SetJobStatusResult(TalviVel.Shared.AgentAPI.SOAP.JobStatus status)
        {
            // Only Success is adjusted, and errors take precedence over warnings. For example,
            // Success with 1 error and 3 warnings becomes FailureWithSnapshot, while Success with
            // 0 errors and 2 warnings becomes SuccessWithWarnings.
            if (status.Result == TalviVel.Shared.Constants.JobStatusResults.Success)
            {
                if (status.errors > 0)
                {
                    status.Result = TalviVel.Shared.Constants.JobStatusResults.FailureWithSnapshot;
                }
                else if (status.warnings > 0)
                {
                    status.Result = TalviVel.Shared.Constants.JobStatusResults.SuccessWithWarnings;
                }
            }
        }
    }
}

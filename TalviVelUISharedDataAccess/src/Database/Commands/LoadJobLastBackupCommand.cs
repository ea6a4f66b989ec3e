using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// The last backup and last successful backup of a job; null when the job has none.
    /// </summary>
    public class LoadJobLastBackupCommand : ILoadJobLastBackupCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadJobLastBackupCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public JobLastBackupDto Execute(Guid agentId, string jobId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<JobLastBackup>().Where(b => b.AgentId == agentId && b.JobId == jobId).ToList()
                    .Select(b => new JobLastBackupDto
                    {
                        latestBackupTime = b.LatestBackupTime,
                        lastBackupSize = (ulong)b.LastBackupSize,
                        originalSize = b.OriginalSize,
                        lastWarningNumber = b.LastWarningNumber,
                        lastErrorNumber = b.LastErrorNumber,
                        jobResult = b.JobResult,
                        lastSuccessfulBackupSize = (ulong)b.LastSuccessfulBackupSize,
                        lastSuccessfulBackupTime = b.LastSuccessfulBackupTime
                    }).SingleOrDefault();
            }
        }
    }
}

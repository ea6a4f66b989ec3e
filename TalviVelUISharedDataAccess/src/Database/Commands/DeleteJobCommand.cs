using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Removes a job the agent has destroyed, with its cached configuration, schedules and status
    /// rows. An unknown job is ignored.
    /// </summary>
    public class DeleteJobCommand : IDeleteJobCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public DeleteJobCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(Guid agentId, string jobId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                DeleteJobs(dataContext, agentId, dataContext.GetTable<Job>().Where(j => j.AgentId == agentId && j.JobId == jobId).ToList());
            }
        }

        /// <summary>
        /// Deletes the given jobs of one agent and the rows that hang off them, in one
        /// SubmitChanges.
        /// </summary>
        internal static void DeleteJobs(IDataContextAccess dataContext, Guid agentId, List<Job> jobs)
        {
            var surrogateIds = jobs.Select(j => j.JobSurrogateID).ToList();
            var jobIds = jobs.Select(j => j.JobId).ToList();

            dataContext.GetTableForModification<JobSource>().DeleteAllOnSubmit(dataContext.GetTable<JobSource>().Where(s => surrogateIds.Contains(s.JobSurrogateId)));
            dataContext.GetTableForModification<JobProcessingOption>().DeleteAllOnSubmit(dataContext.GetTable<JobProcessingOption>().Where(p => surrogateIds.Contains(p.JobSurrogateId)));
            dataContext.GetTableForModification<JobEncryption>().DeleteAllOnSubmit(dataContext.GetTable<JobEncryption>().Where(e => surrogateIds.Contains(e.JobSurrogateId)));
            dataContext.GetTableForModification<JobSchedule>().DeleteAllOnSubmit(dataContext.GetTable<JobSchedule>().Where(s => s.AgentId == agentId && jobIds.Contains(s.JobId)));
            dataContext.GetTableForModification<JobStatus>().DeleteAllOnSubmit(dataContext.GetTable<JobStatus>().Where(s => s.AgentId == agentId && jobIds.Contains(s.JobId)));
            dataContext.GetTableForModification<JobLastBackup>().DeleteAllOnSubmit(dataContext.GetTable<JobLastBackup>().Where(b => b.AgentId == agentId && jobIds.Contains(b.JobId)));
            dataContext.GetTableForModification<Job>().DeleteAllOnSubmit(jobs);
            dataContext.DataContext.SubmitChanges();
        }
    }
}

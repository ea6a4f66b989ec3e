using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Removes a job and its direct child jobs, as DeleteJobCommand removes one job.
    /// </summary>
    public class DeleteJobWithChildrenCommand : IDeleteJobWithChildrenCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public DeleteJobWithChildrenCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(Guid agentId, string jobId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var parentIds = dataContext.GetTable<Job>().Where(j => j.AgentId == agentId && j.JobId == jobId).Select(j => (int?)j.JobSurrogateID).ToList();
                var jobs = dataContext.GetTable<Job>().Where(j => j.AgentId == agentId && (j.JobId == jobId || parentIds.Contains(j.ParentJobSurrogateId))).ToList();
                DeleteJobCommand.DeleteJobs(dataContext, agentId, jobs);
            }
        }
    }
}

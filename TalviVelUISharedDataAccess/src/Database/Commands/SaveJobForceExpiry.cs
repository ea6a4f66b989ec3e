using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Sets the ForceExpiry flag of a job's cached configuration; true makes the next cached load
    /// go back to the agent. An unknown job is ignored.
    /// </summary>
    public class SaveJobForceExpiry : ISaveJobForceExpiry
    {
        private readonly IDatabaseFactory databaseFactory;

        public SaveJobForceExpiry(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(string jobId, Guid agentId, bool forceExpiry)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var job = dataContext.GetTable<Job>().FirstOrDefault(j => j.JobId == jobId && j.AgentId == agentId);
                if (job != null)
                {
                    job.ForceExpiry = forceExpiry;
                    dataContext.DataContext.SubmitChanges();
                }
            }
        }
    }
}

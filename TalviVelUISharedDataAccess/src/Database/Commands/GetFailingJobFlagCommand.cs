/*
 * Reads the IsFailingJob flag stored in JobLogsUpdated for one job, agent and type through a data
 * context from the factory, and reports false when no row matches.
 */
using System;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class GetFailingJobFlagCommand : IGetFailingJobFlagCommand
    {
        private IDatabaseFactory databaseFactory;

        public GetFailingJobFlagCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public bool Execute(string JobID, Guid agentId, string type)
        {
            bool isFailingJob = false;
            using (var context = databaseFactory.GetDataContext())
            {
                var table = context.GetTable<Linq.JobLogsUpdated>();
                // No ordering is applied, so when several rows match, the flag comes from
                // whichever row the database returns first.
                var results = table.Where(job => job.AgentID == agentId && job.JobID == JobID && job.Type == type).Select(job => job.IsFailingJob).ToList();
                if (results.Count > 0)
                {
                    isFailingJob = results[0];
                }

                return isFailingJob;
            }
        }
    }
}

using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// When the job's log of this type was last updated, as InsertIntoJobLogsUpdatedCommand stored
    /// it; DateTime.MinValue when never.
    /// </summary>
    public class GetMostRecentActivityDateCommand : IGetMostRecentActivityDateCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetMostRecentActivityDateCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public DateTime Execute(string JobID, Guid agentID, string type)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<JobLogsUpdated>().Where(j => j.AgentID == agentID && j.JobID == JobID && j.Type == type)
                    .Select(j => (DateTime?)j.LogLastUpdated).FirstOrDefault() ?? DateTime.MinValue;
            }
        }
    }
}

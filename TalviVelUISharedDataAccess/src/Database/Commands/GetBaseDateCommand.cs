using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// The base date stored with the job's log of this type; DateTime.MinValue when none.
    /// </summary>
    public class GetBaseDateCommand : IGetBaseDateCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetBaseDateCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public DateTime Execute(string jobID, Guid agentID, string type)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<JobLogsUpdated>().Where(j => j.AgentID == agentID && j.JobID == jobID && j.Type == type)
                    .Select(j => (DateTime?)j.BaseDate).FirstOrDefault() ?? DateTime.MinValue;
            }
        }
    }
}

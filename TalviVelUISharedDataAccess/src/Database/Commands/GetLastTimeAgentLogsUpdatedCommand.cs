using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// When the agent's logs were last read, as InsertIntoAgentLogsUpdatedCommand stored it;
    /// DateTime.MinValue when never.
    /// </summary>
    public class GetLastTimeAgentLogsUpdatedCommand : IGetLastTimeAgentLogsUpdatedCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetLastTimeAgentLogsUpdatedCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public DateTime Execute(Guid agentID)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<AgentLogsUpdated>().Where(l => l.AgentID == agentID).Select(l => (DateTime?)l.LastUpdated).SingleOrDefault() ?? DateTime.MinValue;
            }
        }
    }
}

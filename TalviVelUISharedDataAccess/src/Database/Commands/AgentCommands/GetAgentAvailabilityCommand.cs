using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// An agent is available when its presence has Status 1 and it was last present less than 30
    /// minutes ago, the rule LoadTotalNumberOfAgentsCommand counts online agents by.
    /// </summary>
    public class GetAgentAvailabilityCommand : IGetAgentAvailabilityCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetAgentAvailabilityCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public bool Execute(Guid agentId)
        {
            var presentSince = DateTime.UtcNow.AddMinutes(-30);
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<AgentPresence>().Any(p => p.AgentID == agentId && p.Status == 1 && p.LastPresent > presentSince);
            }
        }
    }
}

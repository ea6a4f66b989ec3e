using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// The ids of the undeleted agents that the filter selects: those online (as
    /// GetAgentAvailabilityCommand decides), the EDPM appliances, or all but the EDPM appliances.
    /// </summary>
    public class LoadAgentReferencesCommand : ILoadAgentReferencesCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadAgentReferencesCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public List<Guid> Execute(AgentReferenceFilter filter)
        {
            var edpm = AgentType.EdpmAppliance.ToString();
            var presentSince = DateTime.UtcNow.AddMinutes(-30);
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var agents = dataContext.GetTable<Linq.Agent>().Where(a => !a.IsDeleted);
                switch (filter)
                {
                    case AgentReferenceFilter.OnlineOnly:
                        agents = agents.Where(a => dataContext.GetTable<AgentPresence>().Any(p => p.AgentID == a.agentID && p.Status == 1 && p.LastPresent > presentSince));
                        break;
                    case AgentReferenceFilter.EdpmOnly:
                        agents = agents.Where(a => a.type == edpm);
                        break;
                    case AgentReferenceFilter.ExceptEdpm:
                        agents = agents.Where(a => a.type != edpm);
                        break;
                    default:
                        throw new ArgumentException("Unsupported filter parameter value");
                }

                return agents.Select(a => a.agentID).ToList();
            }
        }
    }
}

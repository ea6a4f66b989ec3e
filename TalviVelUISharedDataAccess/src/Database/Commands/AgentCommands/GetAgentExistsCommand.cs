using System;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// True when an agent row has the id, whether or not it is marked as deleted.
    /// </summary>
    public class GetAgentExistsCommand : IGetAgentExistsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetAgentExistsCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public bool Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<Linq.Agent>().Any(a => a.agentID == agentId);
            }
        }
    }
}

using System;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// When the agent last sent its data; null for an agent that never did or is unknown.
    /// </summary>
    public class GetAgentJobUploadTimeCommand : IGetAgentJobUploadTimeCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetAgentJobUploadTimeCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public DateTime? Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<Linq.Agent>().Where(a => a.agentID == agentId).Select(a => a.lastUpdate).SingleOrDefault();
            }
        }
    }
}

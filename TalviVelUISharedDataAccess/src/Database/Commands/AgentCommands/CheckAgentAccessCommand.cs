using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// A user may reach the agents assigned to the user in UserAgent.
    /// </summary>
    public class CheckAgentAccessCommand : ICheckAgentAccessCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public CheckAgentAccessCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public AgentAccess Execute(Guid agentId, Guid userId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<UserAgent>().Any(ua => ua.AgentID == agentId && ua.UserID == userId)
                    ? AgentAccess.Granted
                    : AgentAccess.Denied;
            }
        }
    }
}

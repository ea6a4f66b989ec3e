using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Replaces the agents assigned to a user with the given ones.
    /// </summary>
    public class SaveUserAgentsCommand : ISaveUserAgentsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public SaveUserAgentsCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(Guid userId, IEnumerable<Guid> agentIds)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var userAgents = dataContext.GetTableForModification<UserAgent>();
                userAgents.DeleteAllOnSubmit(dataContext.GetTable<UserAgent>().Where(ua => ua.UserID == userId));
                userAgents.InsertAllOnSubmit(agentIds.Distinct().Select(agentId => new UserAgent { UserID = userId, AgentID = agentId }));
                dataContext.DataContext.SubmitChanges();
            }
        }
    }
}

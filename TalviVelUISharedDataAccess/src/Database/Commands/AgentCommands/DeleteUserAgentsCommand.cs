using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Removes every user assignment of the given agents.
    /// </summary>
    public class DeleteUserAgentsCommand : IDeleteUserAgentsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public DeleteUserAgentsCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void Execute(IEnumerable<Guid> agentIds)
        {
            var ids = agentIds.ToList();
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                dataContext.GetTableForModification<UserAgent>().DeleteAllOnSubmit(dataContext.GetTable<UserAgent>().Where(ua => ids.Contains(ua.AgentID)));
                dataContext.DataContext.SubmitChanges();
            }
        }
    }
}

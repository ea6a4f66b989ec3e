/*
 * Deletes one custom command belonging to a given agent through a LINQ data context, refusing when
 * no such command exists.
 */
using System;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.CustomCommandCommands
{
    public class DeleteCustomCommandCommand : IDeleteCustomCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public DeleteCustomCommandCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new System.ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        public void Execute(System.Guid commandId, System.Guid agentId)
        {
            using (var dataContext = databaseFactory.GetDataContext())
            {
                // Matching on both command and agent id means a command owned by another agent is
                // treated as not found; SingleOrDefault also throws if more than one row matches.
                var customCommand = dataContext.GetTable<DataAccess.Linq.CustomCommand>()
                    .Where(ccs => ccs.CustomCommandId == commandId && ccs.AgentId == agentId)
                    .SingleOrDefault();

                if (customCommand == null)
                {
                    throw new ArgumentException("commandId");
                }

                dataContext.GetTableForModification<Linq.CustomCommand>().DeleteOnSubmit(customCommand);
                // Nothing is removed until this call sends the queued delete.
                dataContext.DataContext.SubmitChanges();
            }
        }
    }
}

/*
 * Sets or clears the ForceExpiry flag on one agent row and saves the change through the underlying
 * DataContext.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public class SaveAgentForceExpiryCommand : ISaveAgentForceExpiryCommand
    {
        private IDatabaseFactory databaseFactory;

        public SaveAgentForceExpiryCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        public void Execute(Guid agentId, bool forceExpiry)
        {
            using (IDataContextAccess dataContextAccess = this.databaseFactory.GetDataContext())
            {
                var dataContext = dataContextAccess.DataContext;
                // ToList loads every matching row and FirstOrDefault takes the first. An unknown
                // ID therefore gives null, and with duplicate IDs only the first row is updated.
                Linq.Agent agtRow = dataContextAccess.GetTable<Linq.Agent>().Where(row => row.agentID == agentId).ToList().FirstOrDefault();
                // An unknown agent ID is silently ignored: no exception is thrown and nothing is
                // written.
                if (agtRow != null)
                    {
                        agtRow.ForceExpiry = forceExpiry;
                        // SubmitChanges writes the modified entity using the change tracking of
                        // the context that loaded agtRow.
                        dataContext.SubmitChanges();
                    }
            }
        }
    }
}

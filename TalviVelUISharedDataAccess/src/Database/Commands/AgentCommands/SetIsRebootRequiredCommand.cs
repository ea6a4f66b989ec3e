/*
 * Sets the IsRebootRequired flag of one agent to true inside a transaction scope and saves it
 * through the data context.
 */
using System;
using System.Linq;
using System.Transactions;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
  internal class SetIsRebootRequiredCommand : ISetIsRebootRequiredCommand
  {
    private IDatabaseFactory databaseFactory;

    public SetIsRebootRequiredCommand(IDatabaseFactory databaseFactory)
    {
      if (databaseFactory == null)
      {
        throw new ArgumentNullException("databaseFactory");
      }

      this.databaseFactory = databaseFactory;
    }

    public void Execute(Guid agentId)
    {
      using (IDataContextAccess dataContextAccess = databaseFactory.GetDataContext())
      {
        using (TransactionScope scope = new TransactionScope())
        {
          // Single throws InvalidOperationException when no agent, or more than one agent, has
          // this ID. The scope then ends without Complete, so nothing is committed.
          dataContextAccess.GetTable<Linq.Agent>().Where(a => a.agentID == agentId).Single().IsRebootRequired = true;
          dataContextAccess.DataContext.SubmitChanges();
          scope.Complete();
        }
      }
    }
  }
}

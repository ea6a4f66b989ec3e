/*
 * Soft-deletes an agent by setting its IsDeleted flag and saving through a data context from the
 * injected factory, so the row itself is kept.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;


namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
	internal class MarkAgentAsDeletedCommand : IMarkAgentAsDeletedCommand
    {
	    private IDatabaseFactory databaseFactory;

	    public MarkAgentAsDeletedCommand(IDatabaseFactory databaseFactory)
        {
	        if (databaseFactory == null) { throw new ArgumentNullException("databaseFactory"); }
	        this.databaseFactory = databaseFactory;
        }

        public void Execute(Guid agentId)
        {
	        using (IDataContextAccess dataContextAccess = this.databaseFactory.GetDataContext())
	        {
		        // Single throws when no agent, or more than one, has this id, so nothing is saved
		        // in those cases.
		        Linq.Agent agent = dataContextAccess.GetTable<Linq.Agent>().Where(a => a.agentID == agentId).Single();

		        agent.IsDeleted = true;

		        // Submitted inside the using block, while the context that tracks the change is
		        // still alive.
		        dataContextAccess.DataContext.SubmitChanges();
	        }
        }
    }
}

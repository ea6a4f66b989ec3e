using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
	/// <summary>
	/// Clears the deleted flag that MarkAgentAsDeletedCommand sets.
	/// </summary>
	internal class MarkAgentAsUndeletedCommand : IMarkAgentAsUndeletedCommand
	{
		private IDatabaseFactory databaseFactory;

		public MarkAgentAsUndeletedCommand(IDatabaseFactory databaseFactory)
		{
			if (databaseFactory == null) { throw new ArgumentNullException("databaseFactory"); }
			this.databaseFactory = databaseFactory;
		}

		public void Execute(Guid agentId)
		{
			using (IDataContextAccess dataContextAccess = this.databaseFactory.GetDataContext())
			{
				Linq.Agent agent = dataContextAccess.GetTable<Linq.Agent>().Where(a => a.agentID == agentId).Single();
				agent.IsDeleted = false;
				dataContextAccess.DataContext.SubmitChanges();
			}
		}
	}
}

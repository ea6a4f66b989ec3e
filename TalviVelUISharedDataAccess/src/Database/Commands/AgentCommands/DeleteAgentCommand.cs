namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    using System;
    using System.Linq;

    using DataAccess.Database;
    using DataAccess.Linq;

    /// <summary>
    /// Db command to delete an agent.
    /// </summary>
    public class DeleteAgentCommand : IDeleteAgentCommand
    {
        /// <summary>
        /// The database factory.
        /// </summary>
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteAgentCommand"/> class.
        /// </summary>
        /// <param name="databaseFactory">
        /// The database factory.
        /// </param>
        public DeleteAgentCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Executes the delete agent command.
        /// </summary>
        /// <param name="agentId">
        /// The agent id.
        /// </param>
        public void Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                // Single throws InvalidOperationException when the agent does not exist, so
                // deleting an unknown id fails rather than doing nothing.
                var agent = dataContext.GetTable<Agent>().Single(a => a.agentID == agentId);
                // The row is only marked here. Nothing reaches the database until SubmitChanges.
                dataContext.GetTableForModification<Agent>().DeleteOnSubmit(agent);
                // Disposing the context without this call would discard the delete.
                dataContext.DataContext.SubmitChanges();
            }
        }
    }
}

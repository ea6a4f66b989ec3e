namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    using System;
    using System.Linq;

    using DataAccess.Database;
    using DataAccess.Linq;

    /// <summary>
    /// Db command to save agent scheduler state.
    /// </summary>
    public class SaveAgentSchedulerStateCommand : ISaveAgentSchedulerStateCommand
    {
        /// <summary>
        /// The database factory.
        /// </summary>
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="SaveAgentSchedulerStateCommand"/> class.
        /// </summary>
        /// <param name="databaseFactory">
        /// The database factory.
        /// </param>
        public SaveAgentSchedulerStateCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Executes the save agent scheduler state command.
        /// </summary>
        /// <param name="agentId">
        /// The agent id.
        /// </param>
        /// <param name="isSchedulerEnabled">
        /// The is Scheduler Enabled.
        /// </param>
        /// <returns>
        /// The <see cref="void"/>.
        /// </returns>
        public void Execute(Guid agentId, bool isSchedulerEnabled)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                // Changes to the agent loaded through dataContext are saved through this context.
                var writableDataContext = dataContext.DataContext;

                // Single throws when the agent does not exist, so the call fails instead of
                // ignoring an unknown id.
                var agent = dataContext.GetTable<Agent>()
                    .Single(row => row.agentID == agentId);
                // Setting the same value again leaves nothing to save, so SubmitChanges has no
                // update to send.
                agent.IsSchedulerEnabled = isSchedulerEnabled;
                writableDataContext.SubmitChanges();
            }
        }
    }
}

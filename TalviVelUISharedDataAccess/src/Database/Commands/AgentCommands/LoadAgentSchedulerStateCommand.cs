using System;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Loads agent scheduler state from the database
    /// </summary>
    public class LoadAgentSchedulerStateCommand : ILoadAgentSchedulerStateCommand
    {
        #region Constructor

        /// <summary>
        /// Initializes the instance of LoadAgentSchedulerStateCommand.
        /// </summary>
        /// <param name="databaseFactory">Database factory</param>
        public LoadAgentSchedulerStateCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }
        #endregion

        /// <summary>
        /// Loads the agent scheduler state from the database
        /// </summary>
        /// <param name="coordinatorId">Id of the agent for which the settings need to be loaded</param>
        /// <returns>Agent scheduler state</returns>
        public bool? Execute(Guid coordinatorId)
        {
            // Single throws when no agent or more than one agent has this id, so an unknown id
            // surfaces as an exception, not null.
            using (var context = databaseFactory.GetDataContext())
            {
                // A null result means the agent exists but its scheduler flag was never set, which
                // differs from false.
                return context.GetTable<DataAccess.Linq.Agent>().Where(agent => agent.agentID == coordinatorId).Single().IsSchedulerEnabled;
            }
        }

        private IDatabaseFactory databaseFactory;
    }
}

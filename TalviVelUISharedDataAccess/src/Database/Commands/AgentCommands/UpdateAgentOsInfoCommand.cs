namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    using System;
    using System.Linq;

    using DataAccess.Database;
    using DataAccess.Linq;

    /// <summary>
    /// Db command to update agent Os info.
    /// </summary>
    public class UpdateAgentOsInfoCommand : IUpdateAgentOsInfoCommand
    {
        /// <summary>
        /// The database factory.
        /// </summary>
        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateAgentOsInfoCommand"/> class.
        /// </summary>
        /// <param name="databaseFactory">
        /// The database factory.
        /// </param>
        public UpdateAgentOsInfoCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Executes the update agent Os info command.
        /// </summary>
        /// <param name="osType">
        /// The Os type.
        /// </param>
        /// <param name="osVersion">
        /// The Os version.
        /// </param>
        /// <param name="osMajorVersion">
        /// The Os major version.
        /// </param>
        /// <param name="osMinorVersion">
        /// The Os minor version.
        /// </param>
        /// <param name="agentId">
        /// The agent id.
        /// </param>
        /// <returns>
        /// The <see cref="void"/>.
        /// </returns>
        public void Execute(string osType, string osVersion, short osMajorVersion, short osMinorVersion, Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                // This is the same context that tracks the agent loaded below, so SubmitChanges
                // writes the changes made to that entity.
                var writableDataContext = dataContext.DataContext;

                // Single throws when no agent has this id. No row is created for an unknown agent.
                var agent = dataContext.GetTable<Agent>().Single(a => a.agentID == agentId);
                // All four OS fields are set before a single submit, so they are saved together in
                // one SubmitChanges call.
                agent.osType = osType;
                agent.osMajorVersion = osMajorVersion;
                agent.osMinorVersion = osMinorVersion;
                agent.osVersion = osVersion;

                // Only the changed columns are written. If this throws, none of the four values
                // are saved.
                writableDataContext.SubmitChanges();
            }
        }
    }
}

using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Provides functionality for Agent upgrades for agent heartbeating.
    /// </summary>
    internal class GetAgentUpgradeCommand : IGetAgentUpgradeCommand
    {
        /// <summary>
        /// Holds the kit type name "Standard" for this command.
        /// </summary>
        private const string StandardKitTypeName = "Standard";

        private readonly IDatabaseFactory databaseFactory;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GetAgentUpgradeCommand" /> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        /// <exception cref="System.ArgumentNullException">databaseFactory</exception>
        public GetAgentUpgradeCommand(IDatabaseFactory databaseFactory)
        {
            // Null is logged before throwing so misconfigured construction shows up in the logs.
            if (databaseFactory == null)
            {
                LogManager.Logger.Error("Constructed GetAgentUpgradeCommand with null database factory");
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }
  }
}

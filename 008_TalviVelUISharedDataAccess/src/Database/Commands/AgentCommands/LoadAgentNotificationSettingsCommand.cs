using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Holds only the factory, with no Execute method yet.
    /// </summary>
    public class LoadAgentNotificationSettingsCommand : ILoadAgentNotificationSettingsCommand
    {
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// Rejects a null factory at construction.
        /// </summary>
        public LoadAgentNotificationSettingsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

    }
}

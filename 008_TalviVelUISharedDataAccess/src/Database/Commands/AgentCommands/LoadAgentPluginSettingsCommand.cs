using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using System.Data.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Holds only the factory, with no Execute method yet.
    /// </summary>
    public class LoadAgentPluginSettingsCommand : ILoadAgentPluginSettingsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadAgentPluginSettingsCommand(IDatabaseFactory databaseFactory)
        {
            // Rejects a null factory at construction.
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }
    }
}

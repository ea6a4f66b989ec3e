using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Provides functionality for retrieving Agent upgrades
    /// </summary>
    public class GetAgentUpgradesCommand : IGetAgentUpgradesCommand
    {
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="GetAgentUpgradesCommand" /> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        /// <exception cref="System.ArgumentNullException">databaseFactory</exception>
        public GetAgentUpgradesCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                LogManager.Logger.Error("Constructed GetAgentUpgradesCommand with null database factory");
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Executes the command against the database context.
        /// </summary>
        /// <param name="includeDeactivated">if set to <c>true</c> [include deactivated].</param>
        /// <param name="fileHostPublicUrl">The file host public URL.</param>
        /// <param name="includeTemprorary">Whether or not to include temprorary agent upgrades in output.</param>
        /// <returns>an AgentUpgradeDto</returns>
        public IList<AgentUpgradeDto> Execute(bool includeDeactivated, string fileHostPublicUrl, bool includeTemprorary = false)
        {
            using (var ctx = this.databaseFactory.GetDataContext())
            {
                // ToList runs inside the using block so the query executes before the context is
                // disposed.
                return ctx
                       .GetTable<AgentUpgrade>()
                       .Where(u => (includeTemprorary || !u.IsTemprorary) && (includeDeactivated || u.IsActive))
                       .Select(u => u.ToDto(fileHostPublicUrl))
                       .ToList();
            }
        }
    }
}

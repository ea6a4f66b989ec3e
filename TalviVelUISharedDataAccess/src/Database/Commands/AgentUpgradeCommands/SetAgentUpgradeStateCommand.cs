using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Provides functionality for adding/updating/remove new AgentUpgrade kits
    /// on the global agent page of the ui.
    /// </summary>
    internal class SetAgentUpgradeStateCommand
    {
        private readonly IWebCcDatabase database;

        /// <summary>
        /// Initializes a new instance of the <see cref="SetAgentUpgradeStateCommand" /> class.
        /// </summary>
        /// <param name="database">The database factory.</param>
        /// <exception cref="System.ArgumentNullException">database</exception>
        public SetAgentUpgradeStateCommand(IWebCcDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            this.database = database;
        }

        /// <summary>
        /// Executes the command against the database context.
        /// </summary>
        /// <param name="active">if set to <c>true</c> [active].</param>
        /// <param name="fileHostPublicUrl">The file host public URL.</param>
        /// <param name="agentUpgradeId">The agent upgrade surrogate id.</param>
        /// <exception cref="DataAccessException">Thrown if AgentUpgrade does not exist.</exception>
        /// <returns>a AgentUpgradeDto</returns>
        public AgentUpgradeDto Execute(Guid agentUpgradeId, bool active, string fileHostPublicUrl)
        {
            using (var ctx = this.database.GetDataContext())
            {
                // Deactivating also queues removal of every company assignment for the kit, so
                // reactivating later does not restore them.
                if (!active)
                {
                    var comapnyAgentUpgrades = ctx.GetTable<CompanyAgentUpgrade>().Where(cau => cau.AgentUpgradeId == agentUpgradeId);
                    ctx.GetTableForModification<CompanyAgentUpgrade>().DeleteAllOnSubmit(comapnyAgentUpgrades);
                }

                // The lookup runs after the deletes are queued; if the kit is missing, the
                // exception skips SubmitChanges, so the queued deletes are never applied.
                var agentUpgrade = ctx.GetTable<AgentUpgrade>().SingleOrDefault(au => agentUpgradeId == au.AgentUpgradeId);

                if (agentUpgrade == null)
                {
                    throw new DataAccessException(DataAccessException.ReasonType.AgentUpgradeDoesNotExist);
                }

                agentUpgrade.IsActive = active;

                // if setting active = true then clear the IsTemprorary field.
                if (active)
                {
                    // Activation promotes a temporary kit to permanent; deactivation leaves the
                    // temporary flag as it was.
                    agentUpgrade.IsTemprorary = false;
                }

                ctx.DataContext.SubmitChanges();

                // The DTO reflects the values just submitted.
                return agentUpgrade.ToDto(fileHostPublicUrl);
            }
        }
    }
}

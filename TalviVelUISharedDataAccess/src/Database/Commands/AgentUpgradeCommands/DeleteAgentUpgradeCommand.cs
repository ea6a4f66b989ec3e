using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Provides functionality for adding/updating/remove new AgentUpgrade kits
    /// on the global agent page of the ui.
    /// </summary>
    public class DeleteAgentUpgradeCommand
    {
        private readonly IWebCcDatabase webCcDatabase;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeleteAgentUpgradeCommand" /> class.
        /// </summary>
        /// <param name="webCcDatabase">The web cc database factory.</param>
        /// <exception cref="System.ArgumentNullException">databaseFactory</exception>
        public DeleteAgentUpgradeCommand(IWebCcDatabase webCcDatabase)
        {
            if (webCcDatabase == null)
            {
                LogManager.Logger.Error("Constructed DeleteAgentUpgradeCommand with null database factory");
                // The reported parameter name is "databaseFactory", not the actual parameter's
                // name.
                throw new ArgumentNullException("databaseFactory");
            }

            this.webCcDatabase = webCcDatabase;
        }

        /// <summary>
        /// Deletes an agent upgrade from the system
        /// </summary>
        /// <param name="agentUpgradeId">The agent upgrade identifier.</param>
        /// <exception cref="DataAccessException">Thrown if AgentUpgrade does not exist.</exception>
        public void Execute(Guid agentUpgradeId)
        {
            using (var ctx = this.webCcDatabase.GetDataContext())
            {
                // SingleOrDefault throws if the id matched more than one row rather than returning
                // null.
                var upgrade = ctx.GetTable<AgentUpgrade>().SingleOrDefault(au => agentUpgradeId == au.AgentUpgradeId);

                if (upgrade == null)
                {
                    throw new DataAccessException(DataAccessException.ReasonType.AgentUpgradeDoesNotExist);
                }

                // Only the kit row is deleted here; company assignments referencing it are not
                // removed by this command.
                ctx.GetTableForModification<AgentUpgrade>().DeleteOnSubmit(upgrade);
                ctx.DataContext.SubmitChanges();
            }
        }
    }
}

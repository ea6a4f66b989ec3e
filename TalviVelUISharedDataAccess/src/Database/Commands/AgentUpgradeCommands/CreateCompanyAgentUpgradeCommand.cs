using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Provides functionality for creating CompanyAgentUpgrade entities.
    /// </summary>
    internal class CreateCompanyAgentUpgradeCommand : ICreateCompanyAgentUpgradeCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateCompanyAgentUpgradeCommand" /> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        /// <exception cref="System.ArgumentNullException">databaseFactory</exception>
        public CreateCompanyAgentUpgradeCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                LogManager.Logger.Error("Constructed CreateCompanyAgentUpgradeCommand with null database factory");
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Executes the command against the database context.
        /// </summary>
        /// <param name="dto">A CompanyAgentUpgradeDTO</param>
        public void Execute(CompanyAgentUpgradeDto dto)
        {
            using (var c = this.databaseFactory.GetDataContext())
            {
                // Built before the duplicate check, so it is discarded unused when a link already
                // exists.
                var compAgentUpgrade = new CompanyAgentUpgrade()
                {
                    CompanyId = dto.CompanyId,
                    AgentUpgradeId = dto.AgentUpgradeId,
                    Architecture = dto.Architecture,
                    OperatingSystem = dto.OperatingSystem,
                    AgentKitType = dto.AgentKitType,
                    UpgradeType = dto.UpgradeType,
                };

                // Duplicates are judged only on company and upgrade id; an existing link with
                // different architecture, OS or kit type still causes a silent return with no
                // update.
                if (c.GetTable<CompanyAgentUpgrade>().Any(agentUpgrade => agentUpgrade.CompanyId.Equals(dto.CompanyId) && agentUpgrade.AgentUpgradeId.Equals(dto.AgentUpgradeId)))
                {
                    // Returning quietly makes repeated calls idempotent; the check and insert are
                    // separate round trips, so two concurrent calls can both pass it.
                    return;
                }

                c.GetTableForModification<CompanyAgentUpgrade>().InsertOnSubmit(compAgentUpgrade);
                c.DataContext.SubmitChanges();
            }
        }
    }
}

/*
 * Decides whether an agent's registration for a vault computer may be deleted, throwing a
 * DataAccessException when one of the agent's jobs still refers to it and returning quietly
 * otherwise. The agent is loaded first, then its registration for that vault computer, and jobs
 * are checked through the agent's navigation collections within one data context disposed at the
 * end.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.Shared;
using System.Data.SqlClient;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class ValidateVaultRegistrationDeletabilityCommand : IValidateVaultRegistrationDeletabilityCommand
    {
        #region Fields

        private IDatabaseFactory databaseFactory;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="databaseFactory">Database Factory.</param>
        public ValidateVaultRegistrationDeletabilityCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        #endregion

        #region IValidateVaultRegistrationDeletabilityCommand Members

        /// <summary>
        /// Execute ValidateVaultRegistrationDeletability.
        /// </summary>
        /// <param name="agentId">Agent Id.</param>
        /// <param name="vaultComputerId">Vault Computer Id.</param>
        public void Execute(Guid agentId, string vaultComputerId)
        {
            // Single throws when no agent, or more than one, has this id, so an unknown agent
            // surfaces as that exception rather than a DataAccessException.
            using (var dataContextAccess = databaseFactory.GetDataContext())
            {
                //get agent
                Linq.Agent agent = dataContextAccess
                    .GetTable<Linq.Agent>()
                    .Where(a => a.agentID == agentId)
                    .Single();

                //get vault registration
                Guid vaultComputerIdGuid = new System.Guid(vaultComputerId);
                // vaultComputerId was parsed just above; a null or malformed string makes the Guid
                // constructor throw before this lookup.
                VaultRegistration vaultRegistration = agent.VaultRegistrations.SingleOrDefault(vr => vr.VaultComputerId == vaultComputerIdGuid);
                // Zero stands for no registration found; the job check below still runs with it.
                int vaultRegistrationId = vaultRegistration != null ? vaultRegistration.VaultRegistrationId : 0;

                //verifying if vault registration is associated with any job or source
                if (
                    agent.Jobs.Where(
                        j =>
                            (j.IsDeleted == false && j.VaultComputerId != null &&
                             j.VaultComputerId == vaultComputerIdGuid) ||
                            j.VaultRegistrationId == vaultRegistrationId)
                        .Any()
                    )
                {
                    // A job blocks deletion if it is not deleted and points at the vault computer
                    // directly, or if its VaultRegistrationId equals vaultRegistrationId whatever
                    // IsDeleted says; with no registration, jobs whose VaultRegistrationId is 0
                    // match.
                    throw new DataAccessException(
                        DataAccessException.ReasonType.CannotDeleteVaultRegistrationAssociatedWithJob);
                }
            }
        }

        #endregion
    }
}

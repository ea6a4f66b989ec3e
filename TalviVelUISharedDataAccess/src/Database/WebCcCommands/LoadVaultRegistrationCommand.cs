/*
 * Looks up the vault registration for a vault computer, but only when that registration belongs to
 * the given agent and the agent is not marked deleted. It does this by joining vault registrations
 * to agents on the surrogate key and copying the matched columns into a transfer object. Each call
 * opens and disposes its own data context.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.WebCcCommands
{
    public class LoadVaultRegistrationCommand
    {
        private readonly IWebCcDatabase database;
        internal LoadVaultRegistrationCommand(IWebCcDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentException("database");
            }
            this.database = database;
        }

        /// <summary>
        /// The result is null when the vault computer has no registration, or when its registration
        /// points at another agent or at a deleted one. SingleOrDefault throws if the join yields
        /// more than one row.
        /// </summary>
        public virtual VaultRegistrationDto Execute(Guid agentId, Guid vaultComputerId)
        {
            using (var context = this.database.GetDataContext())
            {
                // The SelectMany with a filtered inner agent query acts as an inner join. The
                // agent ID test sits inside that join, so a registration stored under a different
                // agent's surrogate ID drops out of the result.
                return context
                    .GetTable<VaultRegistration>()
                    .Where(vr => vr.VaultComputerId == vaultComputerId)
                    .SelectMany(vr => context.GetTable<Linq.Agent>().Where(a => ((a.agentID == agentId) && (a.IsDeleted == false) && (a.AgentSurrogateID == vr.AgentSurrogateID))), (vr, agent) =>
                        new VaultRegistrationDto
                        {
                            VaultRegistrationId = vr.VaultRegistrationId,
                            AgentSurrogateId = vr.AgentSurrogateID,
                            AgentId = agent.agentID,
                            VaultComputerId = vr.VaultComputerId,
                            VaultId = vr.VaultId,
                            AccountName = vr.AccountName,
                            ComputerName = vr.ComputerName,
                            VaultName = vr.VaultName,
                            VaultAddresses = vr.VaultAddresses,
                            UserName = vr.UserName,
                            RetryDelay = vr.RetryDelay,
                            RetryPeriod = vr.RetryPeriod,
                            Ports = vr.Ports,
                            BufferSize = vr.BufferSize,
                            EncryptionEnabled = vr.EncryptionEnabled,
                            Signature = vr.Signature,
                            CreatedOn = vr.CreatedOn,
                            LastUpdatedOn = vr.LastCacheUpdate,
                            ForceExpiry = vr.ForceExpiry,
                            VaultProfileId = vr.VaultProfileId,
                            VaultType = vr.VaultType
                        }
                    )
                    .SingleOrDefault();
            }
        }
    }
}

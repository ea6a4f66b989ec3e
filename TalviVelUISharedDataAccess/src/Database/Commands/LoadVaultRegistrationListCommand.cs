using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Loads the vault registrations of an agent as LoadVaultRegistrationCommand loads one.
    /// </summary>
    public class LoadVaultRegistrationListCommand : ILoadVaultRegistrationListCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadVaultRegistrationListCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public List<VaultRegistrationDto> Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return (from vr in dataContext.GetTable<VaultRegistration>()
                        join agent in dataContext.GetTable<Linq.Agent>() on vr.AgentSurrogateID equals agent.AgentSurrogateID
                        where agent.agentID == agentId
                        select new VaultRegistrationDto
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
                        }).ToList();
            }
        }
    }
}

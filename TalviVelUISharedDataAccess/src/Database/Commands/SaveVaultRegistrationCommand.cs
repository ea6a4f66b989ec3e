/*
 * Inserts or updates the VaultRegistration row that links an agent to one vault computer, through
 * a LINQ to SQL context. The agent's surrogate key is looked up from its GUID. An existing
 * registration is then searched for by that key and the vault computer ID. The settings are copied
 * either onto a new row queued for insert or onto the tracked existing row, and a single
 * SubmitChanges at the end writes whichever change was made.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    internal class SaveVaultRegistrationCommand : ISaveVaultRegistrationCommand
    {
        private IDatabaseFactory databaseFactory;
        
        public SaveVaultRegistrationCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            
            this.databaseFactory = databaseFactory;
        }

        public void Execute(VaultSettings vaultSettings, Guid agentId, VaultProfileDto vaultProfileDto = null)
        {
            using (var context = this.databaseFactory.GetDataContext())
            {
                var dataContext = context.DataContext;
                var vaultRegistrationTable = context.GetTableForModification<VaultRegistration>();
                // Single throws InvalidOperationException unless exactly one Agent row has this
                // ID, so an unknown agent stops the save before anything is written.
                var agent = context.GetTable<Linq.Agent>().Where(a => a.agentID == agentId).Single();
                int agentSurrogateId = agent.AgentSurrogateID;

                // Either update the existing or add new
                VaultRegistration vaultRegistration = context.GetTable<VaultRegistration>()
                    .Where(vr => vr.AgentSurrogateID == agentSurrogateId &&
                        vr.VaultComputerId.ToString().ToLower() == vaultSettings.vaultComputerId.ToLower()).SingleOrDefault();

                // One timestamp is taken so that a new row's LastCacheUpdate and CreatedOn are
                // equal.
                var serverUtcDateTime = DateTime.UtcNow;
                
                // A registration matches when its agent key is equal and its vault computer ID
                // equals the given one after both sides are lowercased, so the case of the GUID
                // text does not matter. SingleOrDefault gives null when nothing matches and throws
                // when more than one row matches.
                if (vaultRegistration == null)
                {
                    // Lists are stored as comma-joined text; for example, ports 1000 and 1001
                    // become "1000,1001". new Guid throws FormatException on malformed IDs, and
                    // Convert.ToInt16 throws OverflowException for a retry delay outside the Int16
                    // range.
                    vaultRegistration = new VaultRegistration()
                    {
                        AgentSurrogateID = agentSurrogateId,
                        VaultComputerId = new Guid(vaultSettings.vaultComputerId),
                        VaultId = new Guid(vaultSettings.vaultGuid),
                        AccountName = vaultSettings.account,
                        ComputerName = vaultSettings.computerName,
                        VaultName = vaultSettings.serverName,
                        VaultAddresses = String.Join(",", vaultSettings.networkAddresses),
                        UserName = vaultSettings.username,
                        RetryDelay = Convert.ToInt16(vaultSettings.retryDelay),
                        RetryPeriod = Convert.ToInt32(vaultSettings.retryPeriod),
                        Ports = String.Join(",", Array.ConvertAll<int, string>(vaultSettings.ports, delegate(int p) { return p.ToString(); })),
                        BufferSize = vaultSettings.tcpBufferSize,
                        EncryptionEnabled = vaultSettings.encryptionEnabled,
                        ForceExpiry = true,
                        Signature = vaultSettings.signature,
                        LastCacheUpdate = serverUtcDateTime,
						CreatedOn = serverUtcDateTime
                    };

					// Profile ID and vault type are set only on insert, and only when a profile is
					// supplied. Otherwise they keep their defaults.
					if (vaultProfileDto != null)
					{
						vaultRegistration.VaultProfileId = vaultProfileDto.VaultProfileID;
						vaultRegistration.VaultType = vaultProfileDto.VaultType;
					}

                    vaultRegistrationTable.InsertOnSubmit(vaultRegistration);
                }
                else
                {
                    // The update path leaves VaultId, CreatedOn, VaultProfileId and VaultType as
                    // first stored, even when a profile is passed in.
                    vaultRegistration.VaultComputerId = new Guid(vaultSettings.vaultComputerId);
                    vaultRegistration.AccountName = vaultSettings.account;
                    vaultRegistration.ComputerName = vaultSettings.computerName;
                    vaultRegistration.VaultName = vaultSettings.serverName;
                    vaultRegistration.VaultAddresses = String.Join(",", vaultSettings.networkAddresses);
                    vaultRegistration.UserName = vaultSettings.username;
                    vaultRegistration.RetryDelay = Convert.ToInt16(vaultSettings.retryDelay);
                    vaultRegistration.RetryPeriod = Convert.ToInt32(vaultSettings.retryPeriod);
                    vaultRegistration.Ports = String.Join(",", Array.ConvertAll<int, string>(vaultSettings.ports, delegate(int p) { return p.ToString(); }));
                    vaultRegistration.BufferSize = vaultSettings.tcpBufferSize;
                    vaultRegistration.EncryptionEnabled = vaultSettings.encryptionEnabled;
                    vaultRegistration.ForceExpiry = true;
                    vaultRegistration.Signature = vaultSettings.signature;
					vaultRegistration.LastCacheUpdate = serverUtcDateTime;
                }

                dataContext.SubmitChanges();
            }
        }
    }
}

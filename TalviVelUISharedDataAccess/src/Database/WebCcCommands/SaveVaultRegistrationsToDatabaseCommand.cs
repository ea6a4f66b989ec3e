/*
 * Makes an agent's stored vault registrations match the vault settings list passed in. Rows whose
 * vault computer ID is absent from the list are deleted, and settings whose vault computer ID has
 * no stored row are inserted. Settings that already have a row are left as they are and are not
 * updated. All deletes and inserts are queued on one data context and written by a single
 * SubmitChanges call, which runs only when something changed.
 */
using System;
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using System.Collections.ObjectModel;

namespace TalviVel.UI.Shared.DataAccess.Database.WebCcCommands
{
    public class SaveVaultRegistrationsToDatabaseCommand
    {
        private readonly IWebCcDatabase database;

        internal SaveVaultRegistrationsToDatabaseCommand(IWebCcDatabase database)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }
            this.database = database;
        }

        /// <summary>
        /// An empty list deletes every registration for the agent. The agent lookup uses Single, so
        /// it throws when no agent, or more than one, has this ID. Every vaultComputerId string is
        /// parsed with new Guid, which throws FormatException on a malformed value.
        /// </summary>
        public virtual void Execute(Guid agentId, Collection<VaultSettings> vaultSettingsList)
        {
            if (vaultSettingsList == null)
            {
                throw new ArgumentNullException("vaultSettingsList");
            }
            using (var context = this.database.GetDataContext())
            {
                // Retrieve the surrogate ID associated with this agent ID
                var agent = context.GetTable<Linq.Agent>().Where(a => a.agentID == agentId).Single();
                // This flag keeps SubmitChanges from running when the stored rows already match
                // the list.
                var changesMade = false;
                var agentSurrogateId = agent.AgentSurrogateID;
                // Get the matching recordset from the database
                var dbVaultRegistrationsForAgentInContext = context.GetTable<VaultRegistration>().Where(vaultRegistration => vaultRegistration.AgentSurrogateID == agentSurrogateId).ToList();
                var vaultRegistrations = context.GetTableForModification<VaultRegistration>();
                var newVaultRegistrations = new List<VaultRegistration>();
                // This is computed from the list loaded above, so it covers only rows that existed
                // before this call.
                var vaultRegistrationsNotFoundInAgentVaultSettings = GetVaultRegistrationsNotFoundInAgentVaultSettings(vaultSettingsList, dbVaultRegistrationsForAgentInContext);
                if (vaultRegistrationsNotFoundInAgentVaultSettings.Any())
                {
                    vaultRegistrations.DeleteAllOnSubmit(vaultRegistrationsNotFoundInAgentVaultSettings);
                    changesMade = true;
                }
                // Create a list of VaultRegistrations if they don't already exist
                foreach (var vaultSettings in vaultSettingsList)
                {
                    // The check runs against the stored rows only, not against rows queued in this
                    // loop. If the list names the same new vault computer twice, two rows are
                    // queued.
                    if (!this.VaultSettingsExists(dbVaultRegistrationsForAgentInContext, new Guid(vaultSettings.vaultComputerId)))
                    {
                        this.AddVaultSettings(newVaultRegistrations, vaultSettings, agentSurrogateId);
                        changesMade = true;
                    }
                }
                if (newVaultRegistrations.Any())
                {
                    vaultRegistrations.InsertAllOnSubmit(newVaultRegistrations);
                }
                // Write to Database
                if (changesMade)
                {
                    // Deletes and inserts go to the database together in this one call.
                    context.DataContext.SubmitChanges();
                }
            }
        }

        /// <summary>
        /// Keeps each stored registration whose VaultComputerId matches no entry in the settings
        /// list, after each entry's string ID is parsed to a Guid.
        /// </summary>
        private List<VaultRegistration> GetVaultRegistrationsNotFoundInAgentVaultSettings(Collection<VaultSettings> agentVaultSettingsList, List<VaultRegistration> vaultRegistrationsForAgentInDB)
        {
            return vaultRegistrationsForAgentInDB.Where(vr => !agentVaultSettingsList.Any(avr => new Guid(avr.vaultComputerId) == vr.VaultComputerId)).ToList();
        }

        private bool VaultSettingsExists(List<VaultRegistration> dbVaultRegistrationsForAgentInContext, Guid vaultComputerId)
        {
            return dbVaultRegistrationsForAgentInContext.Any(vr => vr.VaultComputerId == vaultComputerId);
        }

        /// <summary>
        /// Builds one new registration row from a settings entry. CreatedOn and LastCacheUpdate
        /// share one timestamp. List values are flattened with commas: ports 80 and 443 become
        /// "80,443". Convert.ToInt16 throws OverflowException when retryDelay falls outside the
        /// Int16 range.
        /// </summary>
        private void AddVaultSettings(List<VaultRegistration> vaultRegistrations, VaultSettings vaultSettings, int agentSurrogateId)
        {
            var currentTime = DateTime.UtcNow;
            var vaultRegistration = new VaultRegistration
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
                Ports = String.Join(",", Array.ConvertAll(vaultSettings.ports, p => p.ToString())),
                BufferSize = vaultSettings.tcpBufferSize,
                EncryptionEnabled = vaultSettings.encryptionEnabled,
                ForceExpiry = false,
                Signature = vaultSettings.signature,
                LastCacheUpdate = currentTime,
                CreatedOn = currentTime
            };
            vaultRegistrations.Add(vaultRegistration);
        }
    }
}

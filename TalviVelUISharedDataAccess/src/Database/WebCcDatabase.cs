using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands;
using TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands;
using TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands;
using TalviVel.UI.Shared.DataAccess.Database.WebCcCommands;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects.Appliance;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;

namespace TalviVel.UI.Shared.DataAccess.Database
{
    /// <summary>
    /// The WebCC database reached through one connection string. Each operation builds its command
    /// over this database, so connections and contexts come from the same string.
    /// </summary>
    [Serializable]
    public class WebCcDatabase : IWebCcDatabase
    {
        private readonly string connectionString;

        public WebCcDatabase(string connectionString)
        {
            this.connectionString = connectionString ?? throw new ArgumentNullException("connectionString");
        }

        public IDataContextAccess GetDataContext()
        {
            return new DataContextAccess<WebCCDataContext>(this.connectionString);
        }

        public IDbConnection GetDbConnection()
        {
            return new SqlConnection(this.connectionString);
        }

        public bool IsUpgradeStarted(Guid agentId)
        {
            return new GetAgentUpgradingCommand(this).Execute(agentId);
        }

        public AgentBackupVerifySettingsDto LoadAgentBackupVerifySettings(Guid agentId)
        {
            return new LoadAgentBackupVerifySettingsCommand(this).Execute(agentId);
        }

        public AgentRefreshDataDto LoadAgentRefreshData(Guid agentId)
        {
            return new LoadAgentRefreshDataCommand(this).Execute(agentId);
        }

        public AgentSettingsDto LoadAgentSettings(Guid agentId)
        {
            return new LoadAgentSettingsCommand(this).Execute(agentId);
        }

        public VaultRegistrationDto LoadVaultRegistration(Guid agentId, Guid vaultComputerId)
        {
            return new LoadVaultRegistrationCommand(this).Execute(agentId, vaultComputerId);
        }

        public void MarkAgentAsRebootRequired(Guid agentId)
        {
            new MarkAgentAsRebootRequiredCommand(this).Execute(agentId);
        }

        public void SaveJobVerificationEvent(JobVerificationEventDto jobVerificationEventDto)
        {
            new SaveJobVerificationEventCommand(this).Execute(jobVerificationEventDto);
        }

        public void SaveVaultRegistrationsToDatabase(Guid agentId, Collection<VaultSettings> vaultSettingsList)
        {
            new SaveVaultRegistrationsToDatabaseCommand(this).Execute(agentId, vaultSettingsList);
        }

        public void ScheduleJobForDeletionFromAgentAndVault(string jobId, Guid agentId, Guid deletedByUserId)
        {
            new ScheduleJobForDeletionCommand(this).Execute(agentId, jobId, deletedByUserId);
        }

        public void SetAdHocUpgradeStarted(Guid agentId, bool isAdHocUpgradeStarted)
        {
            new SetAdHocUpgradeStartedCommand(this).Execute(agentId, isAdHocUpgradeStarted);
        }

        public AgentUpgradeDto SetAgentUpgradeState(Guid agentUpgradeId, bool active, string fileHostPublicUrl)
        {
            return new SetAgentUpgradeStateCommand(this).Execute(agentUpgradeId, active, fileHostPublicUrl);
        }

        public void SetJobStatusResultAndRansomwareDetectedStatus(TalviVel.Shared.AgentAPI.SOAP.JobStatus jobStatus, Guid agentId)
        {
            new SetJobStatusJobResultAndRansomwareStatusCommand(this).Execute(jobStatus, agentId);
        }

        public void StoreSafesetReplicationStatus(SafesetReplicationStatus status)
        {
            new StoreSafesetReplicationStatusCommand(this).Execute(status);
        }

        public void UpdateAgentCertificateAndItsHash(Guid agentId, string agentCertBase64String, string agentCertHashBase64String)
        {
            new UpdateAgentCertificateAndItsHashCommand(this).Execute(agentId, agentCertBase64String, agentCertHashBase64String);
        }

        public void UpdateJobVaultRegistrationId(Guid agentId, string jobId)
        {
            new UpdateJobVaultRegistrationIdCommand(this).Execute(agentId, jobId);
        }

        public void UpdateVaultAddressInVaultProfileAndRegistrationsByProfileId(Guid vaultProfileId, string vaultAddress)
        {
            new UpdateVaultAddressInVaultProfileAndRegistrationsByProfileIdCommand(this).Execute(vaultProfileId, vaultAddress);
        }

        /// <summary>
        /// Counts, per company, the undeleted agents on the kit's operating system and architecture:
        /// those below the kit's version are eligible, those at it are upgraded, and eligible ones
        /// whose upgrade ended in Error are counted again as errors. A null company list means all
        /// companies; a company without such agents has no entry.
        /// </summary>
        public Dictionary<Guid, CompanyAgentUpgradeStatistics> LoadCompanyAgentsUpgradeStatisticsForUpgradeKitCommand(Guid agentUpgradeId, IEnumerable<Guid> companyGuids)
        {
            using (var context = this.GetDataContext())
            {
                var kit = context.GetTable<AgentUpgrade>().Single(u => u.AgentUpgradeId == agentUpgradeId);
                var kitVersion = new Version(kit.MajorVersion, kit.MinorVersion, kit.PatchVersion, kit.BuildVersion);

                var agents = from agent in context.GetTable<Linq.Agent>()
                             join os in context.GetTable<OSSuperType>() on agent.osType equals os.OSType
                             where !agent.IsDeleted && os.OSSuperType1 == kit.OperatingSystem && agent.architecture == kit.Architecture
                             select agent;
                if (companyGuids != null)
                {
                    var companyIds = companyGuids.ToList();
                    agents = agents.Where(a => companyIds.Contains(a.companyID));
                }

                return agents
                    .Select(a => new { a.companyID, a.majorVersion, a.minorVersion, a.patchVersion, a.buildVersion, a.UpgradeStatus })
                    .ToList()
                    .Select(a => new { a.companyID, Version = new Version(a.majorVersion, a.minorVersion, a.patchVersion, a.buildVersion), a.UpgradeStatus })
                    .GroupBy(a => a.companyID)
                    .ToDictionary(g => g.Key, g => new CompanyAgentUpgradeStatistics
                    {
                        UpgradedAgentsCount = g.Count(a => a.Version == kitVersion),
                        AgentsEligibleForUpgradeCount = g.Count(a => a.Version < kitVersion),
                        AgentsWithErrorsCount = g.Count(a => a.Version < kitVersion && a.UpgradeStatus == DatabaseAgentUpgradeEventRepositoryAccess.ErrorStatus)
                    });
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects.Appliance;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database
{
    /// <summary>
    /// The WebCC database: its connection and data context, and the operations of the commands
    /// under WebCcCommands that take this database.
    /// </summary>
    public interface IWebCcDatabase
    {
        IDataContextAccess GetDataContext();
        IDbConnection GetDbConnection();
        bool IsUpgradeStarted(Guid agentId);
        AgentBackupVerifySettingsDto LoadAgentBackupVerifySettings(Guid agentId);
        AgentRefreshDataDto LoadAgentRefreshData(Guid agentId);
        AgentSettingsDto LoadAgentSettings(Guid agentId);
        VaultRegistrationDto LoadVaultRegistration(Guid agentId, Guid vaultComputerId);
        void MarkAgentAsRebootRequired(Guid agentId);
        void SaveJobVerificationEvent(JobVerificationEventDto jobVerificationEventDto);
        void SaveVaultRegistrationsToDatabase(Guid agentId, Collection<VaultSettings> vaultSettingsList);
        void ScheduleJobForDeletionFromAgentAndVault(string jobId, Guid agentId, Guid deletedByUserId);
        void SetAdHocUpgradeStarted(Guid agentId, bool isAdHocUpgradeStarted);
        AgentUpgradeDto SetAgentUpgradeState(Guid agentUpgradeId, bool active, string fileHostPublicUrl);
        void SetJobStatusResultAndRansomwareDetectedStatus(TalviVel.Shared.AgentAPI.SOAP.JobStatus jobStatus, Guid agentId);
        void StoreSafesetReplicationStatus(SafesetReplicationStatus status);
        void UpdateAgentCertificateAndItsHash(Guid agentId, string agentCertBase64String, string agentCertHashBase64String);
        void UpdateJobVaultRegistrationId(Guid agentId, string jobId);
        void UpdateVaultAddressInVaultProfileAndRegistrationsByProfileId(Guid vaultProfileId, string vaultAddress);
        Dictionary<Guid, CompanyAgentUpgradeStatistics> LoadCompanyAgentsUpgradeStatisticsForUpgradeKitCommand(Guid agentUpgradeId, IEnumerable<Guid> companyGuids);
    }
}

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    #region Using directives

    using System;
    using System.Collections.Generic;
    using System.Data.Linq;
    using System.Linq;

    using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
    using TalviVel.UI.Shared.DataAccess.Linq;

    #endregion

    /// <summary>
    /// The query behind every public Execute: one agent query with the filters given, then one
    /// query per related table over the same filter, joined into AgentRecords in memory.
    /// </summary>
    public partial class LoadAgentInfosCommand
    {
        #region Methods

        /// <summary>
        /// A null filter argument does not filter. Null deletion statuses mean undeleted agents
        /// only. Online means presence Status 1 within the last 30 minutes. HeaderOnly leaves out
        /// features, groups and vault registrations; only WithCompanyName loads the company name.
        /// </summary>
        private List<AgentInfoDto> Execute(
            IEnumerable<Guid> companyIds,
            Guid? userId,
            Guid? agentId,
            string agentTypeString,
            List<AgentStatusFilter> agentStatuses,
            List<AgentDeletionStatusFilter> deletionStatuses,
            AgentListVerbosity verbosity)
        {
            var presentSince = DateTime.UtcNow.AddMinutes(-30);
            var statuses = deletionStatuses ?? new List<AgentDeletionStatusFilter> { AgentDeletionStatusFilter.NotDeleted };
            var withDeleted = statuses.Contains(AgentDeletionStatusFilter.Deleted);
            var withNotDeleted = statuses.Contains(AgentDeletionStatusFilter.NotDeleted);

            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var loadOptions = new DataLoadOptions();
                loadOptions.LoadWith<AgentGroupAgent>(g => g.AgentGroup);
                dataContext.DataContext.LoadOptions = loadOptions;

                var agents = dataContext.GetTable<Agent>().Where(a => (a.IsDeleted && withDeleted) || (!a.IsDeleted && withNotDeleted));
                if (companyIds != null)
                {
                    var ids = companyIds.ToList();
                    agents = agents.Where(a => ids.Contains(a.companyID));
                }

                if (userId != null)
                {
                    agents = agents.Where(a => dataContext.GetTable<UserAgent>().Any(ua => ua.AgentID == a.agentID && ua.UserID == userId));
                }

                if (agentId != null)
                {
                    agents = agents.Where(a => a.agentID == agentId);
                }

                if (agentTypeString != null)
                {
                    agents = agents.Where(a => a.type == agentTypeString);
                }

                if (agentStatuses != null)
                {
                    var withOnline = agentStatuses.Contains(AgentStatusFilter.Online);
                    var withOffline = agentStatuses.Contains(AgentStatusFilter.Offline);
                    agents = agents.Where(a => (a.AgentPresence != null && a.AgentPresence.Status == 1 && a.AgentPresence.LastPresent > presentSince) ? withOnline : withOffline);
                }

                var withCompanyName = verbosity == AgentListVerbosity.WithCompanyName;
                var records = (from a in agents
                               join os in dataContext.GetTable<OSSuperType>() on a.osType equals os.OSType into oses
                               from os in oses.DefaultIfEmpty()
                               select new AgentRecord
                               {
                                   AgentId = a.agentID,
                                   AgentSurrogateId = a.AgentSurrogateID,
                                   AgentName = a.agentName,
                                   CompanyId = a.companyID,
                                   Description = a.description,
                                   Type = a.type,
                                   OSType = a.osType,
                                   OSVersion = a.osVersion,
                                   OSMajorVersion = a.osMajorVersion,
                                   OSMinorVersion = a.osMinorVersion,
                                   AgentVersion = a.agentVersion,
                                   AgentPresence = a.AgentPresence,
                                   NumberOfJobs = a.numberOfJobs,
                                   AgentMode = a.AgentMode,
                                   SuccessfulBackups = a.successfulBackups,
                                   CancelledBackups = a.cancelledBackups,
                                   MissedBackups = a.missedBackups,
                                   FailedBackups = a.failedBackups,
                                   SuccessfulDeferredBackups = a.successfulDeferredBackups,
                                   BackupWithWarnings = a.backupWithWarnings,
                                   BackupWithErrors = a.backupWithErrors,
                                   SystemName = a.systemName,
                                   Architecture = a.architecture,
                                   AgentPrivateData = a.AgentPrivateData,
                                   Signature = a.Signature,
                                   LastUpdate = a.lastUpdate,
                                   Fqdn = a.fqdn,
                                   IsDeleted = a.IsDeleted,
                                   IsRebootRequired = a.IsRebootRequired,
                                   IsVaultCertResetNeeded = a.AgentVaultCertStatus != null && a.AgentVaultCertStatus != string.Empty,
                                   IsVSphereCertResetNeeded = a.AgentVSphereCertStatus != null && a.AgentVSphereCertStatus != string.Empty,
                                   OSSuperType = os,
                                   CompanyName = withCompanyName
                                       ? dataContext.GetTable<CompanyPartial>().Where(c => c.CompanyID == a.companyID).Select(c => c.CompanyName).FirstOrDefault()
                                       : null,
                                   IsAutoUpgradeEnabled = a.IsAutoUpgradeEnabled,
                                   MajorVersion = a.majorVersion,
                                   MinorVersion = a.minorVersion,
                                   PatchVersion = a.patchVersion,
                                   BuildVersion = a.buildVersion,
                                   LastUpgradeEventTime = a.LastUpgradeEventTime ?? DateTimeOffset.MinValue,
                                   LastAdHocUpgradeTime = a.LastAdHocUpgradeTime ?? DateTimeOffset.MinValue,
                                   ScheduledDeletionTime = dataContext.GetTable<ScheduledDeletion>()
                                       .Where(d => d.AgentId == a.agentID && d.JobId == null && d.TimeCancelled == null)
                                       .Min(d => d.ScheduledDeletionTime),
                                   UpgradeStatus = a.UpgradeStatus,
                                   AdHocUpgradeStarted = a.AdHocUpgradeStarted,
                                   HighestSkippedRate = a.HighestSkippedRate,
                                   LastBackupStatusOfHighestSkippedRate = a.LastBackupStatusOfHighestSkippedRate
                               }).ToList();

                if (verbosity != AgentListVerbosity.HeaderOnly)
                {
                    var features = (from f in dataContext.GetTable<FeatureOption>()
                                    join a in agents on f.AgentId equals a.agentID
                                    where this.featuresToLoad.Contains(f.Key)
                                    select f).ToList().ToLookup(f => f.AgentId);
                    var groups = (from g in dataContext.GetTable<AgentGroupAgent>()
                                  join a in agents on g.AgentID equals a.agentID
                                  select g).ToList().ToLookup(g => g.AgentID);
                    var registrations = (from v in dataContext.GetTable<VaultRegistration>()
                                         join a in agents on v.AgentSurrogateID equals a.AgentSurrogateID
                                         select v).ToList().ToLookup(v => v.AgentSurrogateID);
                    foreach (var record in records)
                    {
                        record.FeatureOptions = features[record.AgentId].ToList();
                        record.AgentGroups.AddRange(groups[record.AgentId]);
                        record.AgentVaultRegistrations.AddRange(registrations[record.AgentSurrogateId]);
                    }
                }

                var upgrades = (from cau in dataContext.GetTable<CompanyAgentUpgrade>()
                                join upgrade in dataContext.GetTable<AgentUpgrade>() on cau.AgentUpgradeId equals upgrade.AgentUpgradeId
                                where upgrade.IsActive && agents.Any(a => a.companyID == cau.CompanyId)
                                select new { cau, upgrade }).ToList()
                               .GroupBy(u => BuildKeyForCompanyAgentUpgrade(u.cau))
                               .ToDictionary(g => g.Key, g => g.First());

                return records.Select(record =>
                {
                    var dto = ToAgentInfoDto(record, presentSince);
                    if (upgrades.TryGetValue(BuildKeyForCompanyAgentUpgradeFromAgentRecord(record, StandardKitTypeName), out var companyUpgrade))
                    {
                        var kit = companyUpgrade.upgrade;
                        dto.IsUpgradeAvailable = new Version(kit.MajorVersion, kit.MinorVersion, kit.PatchVersion, kit.BuildVersion)
                            > new Version(record.MajorVersion, record.MinorVersion, record.PatchVersion, record.BuildVersion);
                        // Immediate upgrades are pushed regardless; automatic ones only to agents
                        // with automatic upgrades switched on.
                        dto.IsUpgradePending = dto.IsUpgradeAvailable
                            && (companyUpgrade.cau.UpgradeType == "Immediate" || (companyUpgrade.cau.UpgradeType == "Auto" && record.IsAutoUpgradeEnabled == true));
                    }

                    return dto;
                }).ToList();
            }
        }

        /// <summary>
        /// Feature flags are true when the agent reported the feature.
        /// </summary>
        private static AgentInfoDto ToAgentInfoDto(AgentRecord record, DateTime presentSince)
        {
            return new AgentInfoDto
            {
                Id = record.AgentId,
                Name = record.AgentName,
                CompanyId = record.CompanyId,
                CompanyName = record.CompanyName,
                Description = record.Description,
                Type = record.Type,
                OsType = record.OSType,
                OsSuperType = record.OSSuperType?.OSSuperType1,
                OsVersion = record.OSVersion,
                OsMajorVersion = record.OSMajorVersion,
                OsMinorVersion = record.OSMinorVersion,
                AgentVersion = record.AgentVersion,
                Online = record.AgentPresence != null && record.AgentPresence.Status == 1 && record.AgentPresence.LastPresent > presentSince,
                LastPresent = record.AgentPresence?.LastPresent ?? DateTime.MinValue,
                NumberOfJobs = record.NumberOfJobs ?? 0,
                AgentMode = record.AgentMode,
                SuccessfulBackups = record.SuccessfulBackups,
                CancelledBackups = record.CancelledBackups ?? 0,
                MissedBackups = record.MissedBackups,
                FailedBackups = record.FailedBackups ?? 0,
                SuccessfullyDeferredBackups = record.SuccessfulDeferredBackups,
                BackupsWithWarnings = record.BackupWithWarnings ?? 0,
                BackupsWithErrors = record.BackupWithErrors ?? 0,
                MajorVersion = record.MajorVersion,
                MinorVersion = record.MinorVersion,
                PatchVersion = record.PatchVersion,
                BuildVersion = record.BuildVersion,
                SystemName = record.SystemName,
                SystemArchitecture = record.Architecture,
                FullyQualifiedDomainName = record.Fqdn,
                AgentPrivateData = record.AgentPrivateData?.privateData,
                AssignedAgentGroupIds = record.AgentGroups.Select(g => g.AgentGroupID).ToList(),
                AssignedAgentGroupNames = record.AgentGroups.Select(g => g.AgentGroup?.Name).ToList(),
                Signature = record.Signature,
                LastUpdated = record.LastUpdate ?? DateTime.MinValue,
                IsDeleted = record.IsDeleted,
                IsRebootRequired = record.IsRebootRequired,
                IsVaultCertResetNeeded = record.IsVaultCertResetNeeded,
                IsVSphereCertResetNeeded = record.IsVSphereCertResetNeeded,
                ScheduledVaultDeletionTime = record.ScheduledDeletionTime,
                UpgradeStatus = record.UpgradeStatus,
                AdHocUpgradeStarted = record.AdHocUpgradeStarted,
                HighestSkippedRate = record.HighestSkippedRate,
                LastBackupStatusOfHighestSkippedRate = record.LastBackupStatusOfHighestSkippedRate,
                IsAutoUpgradeEnabled = record.IsAutoUpgradeEnabled,
                LastUpgradeEventTime = record.LastUpgradeEventTime,
                LastAdHocUpgradeTime = record.LastAdHocUpgradeTime,
                VaultRegistrationVaultTypes = record.AgentVaultRegistrations.Select(v => v.VaultType).Distinct().ToList(),
                VaultRegistrationCount = record.VaultRegistrationCount,
                AgentTimeZone = record.AgentTimeZoneFeature?.Value,
                CanCrossUncSearch = record.AgentCrossUncSearchFeature != null,
                CanAutoUpgrade = record.AutoUpgradeFeature != null,
                SupportReportsJobStatus = record.ReportsJobStatusFeature != null,
                SupportVmwareSupportVmGranularRestore = record.VmwareSupportVmGranularRestoreFeature != null,
                SupportVmwareSupportVmdkRestore = record.VmwareSupportVmdkRestoreFeature != null,
                SupportVmwareIntegratedVcenterManagement = record.VmwareIntegratedVcenterManagementFeature != null,
                SupportsVmwareAppAwareBackup = record.VmwareAppAwareBackupFeature != null,
                SupportOracleArchiveLogs = record.OracleArchiveLogsMaintenanceFeature != null,
                SupportJobRetry = record.JobRetryFeature != null,
                SupportExposeLogOptions = record.ExposeLogOptionFeature != null,
                SupportsVmwareRapidVmRecovery = record.VmwareRapidVmRecovery != null,
                SupportsVmBackupVerification = record.VmBackupVerification != null,
                SupportsAccessControls = record.AccessControlsFeature != null,
                SupportsLinuxBareMetalRestore = record.LinuxBareMetalRestoreFeature != null,
                SupportsDefaultEncryptionPassword = record.DefaultEncryptionPasswordFeature != null,
                SupportBackupEntireMachine = record.BackupEntireMachineFeature != null,
                SupportsHyperVGranularRestore = record.HyperVGranularRestore != null,
                SupportsHyperVAppAwareness = record.HyperVAppAwareness != null,
                SupportsHyperVRapidVmRecovery = record.HyperVRapidVmRecovery != null,
                SupportsSimplifiedScheduler = record.SimplifiedSchedulerFeature != null,
                SupportsRansomwareDetection = record.RansomWareDetectionFeature != null
            };
        }

        #endregion
    }
}

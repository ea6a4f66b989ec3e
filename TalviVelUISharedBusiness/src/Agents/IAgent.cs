/*
 * Defines the agent contract the UI business layer works through: loading and creating jobs,
 * vaults, logs, configuration and processes, starting restores, shares and upgrades, browsing
 * objects and catalogs, verifying credentials, and reading capability flags. Most job operations
 * key on a JobReference and vault operations on a VaultReference or a vault computer id. Available
 * and AgentFeatures let callers inspect the agent before they use the capability-dependent calls.
 */
using System;
using System.Collections.ObjectModel;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Browsing.SQL;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.CustomCommands;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VIMG;
using TalviVel.UI.Shared.Business.Jobs.Search;
using TalviVel.UI.Shared.Business.Log;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;
using LogFilterType = TalviVel.UI.Shared.Business.Log.LogFilterType;

namespace TalviVel.UI.Shared.Business.Agents
{
    public interface IAgent
    {
        bool Available { get; }

        IAgentFeatures AgentFeatures { get; }

        SystemInfo SystemInfo { get; }

        /// <summary>
        /// Needs a job log type plus the job reference, while LoadAgentLogFileCollection takes only
        /// an agent log type.
        /// </summary>
        LogFileCollection LoadJobLogFileCollection(LogType.Job type, JobReference jobReference);

        LogFileCollection LoadAgentLogFileCollection(LogType.Agent type);

        VaultCollection LoadVaultCollection();

        AgentConfiguration LoadAgentConfiguration();

        /// <summary>
        /// The second overload adds a VaultReference. Both return read-only collections, so callers
        /// cannot add or remove entries through them.
        /// </summary>
        ReadOnlyCollection<JobInfo> LoadJobInfoCollection();

        ReadOnlyCollection<JobInfo> LoadJobInfoCollection(VaultReference vaultReference);

        JobInfo LoadJobInfoById(string jobId);

        IJob LoadJob(JobReference jobReference);

        /// <summary>
        /// One of two CreateJob overloads. This one needs only a job type and a vault reference.
        /// The other builds a job from a vault computer id, a cache age and template settings.
        /// </summary>
        IJob CreateJob(JobType jobType, VaultReference vaultReference);

        /// <summary>
        /// Takes the job id, the safeset ids as unsigned integers, and a password. CatalogsMissing
        /// takes the same job id and safeset id array.
        /// </summary>
        int DownloadCatalogForJobFromVault(string jobId, uint[] safesetids, string password);

        Progress LoadProgress(int processId);

        /// <summary>
        /// Three deletion calls: scheduling removal from the agent and the vault, then soft or hard
        /// removal from the agent alone. The first two record the user id of whoever asked; the
        /// hard delete takes none.
        /// </summary>
        void ScheduleJobForDeletionFromAgentAndVault(JobReference jobReference, Guid deletedByUserId);

        void SoftDeleteJobFromAgent(JobReference jobReference, Guid deletedByUserId);

        void HardDeleteJobFromAgent(JobReference jobReference);

        Vault CreateVault(bool isNew);

        /// <summary>
        /// The vault parameter defaults to null, so callers may leave it out.
        /// </summary>
        Vault RegisterToVaultByVaultProfile(Guid vaultProfileId, string reRegisterAsAgentHostName, Vault vault = null);

        JobStatus LoadJobStatus(JobReference jobReference, JobStatus.JobStatusType jobStatusType);

        ReadOnlyCollection<Process> LoadProcessCollection();

        IObjectBrowseTree GetObjectBrowseTree(JobType jobType, string uncPath, string jobId);

        /// <summary>
        /// IEnumerable is fully qualified because System.Collections.Generic is not imported in
        /// this file. Safeset ids are passed as unsigned integers.
        /// </summary>
        ICatalogBrowseTree GetCatalogBrowseTree(JobReference jobReference, System.Collections.Generic.IEnumerable<uint> safesetIds, JobType jobType, Utils.PropertyBag propertyBag);

        IBrowseTree GetAlternateSafesetLocationBrowseTree();

        Vault LoadVault(VaultReference vaultReferrence);

        ReadOnlyCollection<JobType> LoadJobTypes();

        ReadOnlyCollection<JobType> LoadSupportedJobTypesForRestoreFromAnotherComputer();

        /// <summary>
        /// Three VerifyCredentials overloads: by data source type and credentials, the same checked
        /// against a named host, or SQL credentials for an existing job id.
        /// </summary>
        void VerifyCredentials(DataSourceType dataSourceType, Credentials credentials);

        void VerifyCredentials(DataSourceType dataSourceType, Credentials credentials, string hostname);

        void VerifyCredentials(DataSourceType dataSourceType, string jobId, SQLCredentials sqlCredentials);

        void UpdateDescription(string description);

        bool CanBeAccessedBy(Guid userId);

        string GetFileSystemDefaultFilter();

        /// <summary>
        /// Takes the vault computer id as a string, while IsDataEncryptionRequiredByVault takes it
        /// as a Guid.
        /// </summary>
        VaultFeatures GetVaultFeatures(string vaultComputerId);

        MountCapabilityStatus GetMountCapabilityStatus(MountType mountType);

        ExchangeMapiCapabilityStatus GetExchangeMapiCapabilityStatus();

        bool CatalogsMissing(string jobId, uint[] safesetIds);

        /// <summary>
        /// SupportsHyperVRapidVmRestore and SupportsVMApplicationAwareness are also declared on
        /// IAgentFeatures.
        /// </summary>
        bool SupportSQLVSSMounting { get; }

        bool SupportsHyperVMounting { get; }

        bool SupportsHyperVRapidVmRestore { get; }

        bool SupportsVMApplicationAwareness { get; }

        bool IsDataEncryptionRequiredByVault(Guid vaultComputerId);

        System.Collections.Generic.List<string> LoadVolumeImageAvailableDriveLetters();

        System.Collections.Generic.List<VIMGTargetRestoreLocation> LoadVolumeImageAvailableRestoreVolumes(string catalogNodeDisplayName, string catalogNodeId, long catalogNodeSize);

        CustomCommandScheduleEntry DefaultCustomCommandSchedule { get; }

        ReadOnlyCollection<string> GetSchedulableFiles();

        /// <summary>
        /// Pairs a useCache flag with a maxValidityForCacheInHours limit.
        /// LoadAgentConfigurationWithCache and CreateDefaultJob use the same cache-age pattern.
        /// </summary>
        CustomCommand GetCustomCommand(Guid commandId, bool useCache, int maxValidityForCacheInHours);

        System.Collections.Generic.List<CustomCommand> GetCustomCommands(Guid agentId);

        void SaveCustomCommand(CustomCommand customCommand, bool useCache);

        void DeleteCustomCommand(Guid commandId);

        void SetIsRebootRequired();

        /// <summary>
        /// Page number and page size are unsigned, so they cannot be negative. A CultureInfo is
        /// passed along with the filter.
        /// </summary>
        LogPageContent GetFilteredLogPage(string logName, LogFilterType filterType, uint pageNumber, uint pageSize, JobReference jobReference, System.Globalization.CultureInfo culture);

        /// <summary>
        /// Searches by a list of file names within a from and to date range.
        /// </summary>
        System.Collections.Generic.List<UNCJobSearchSafesetEntry> SearchJobCatalog(System.Collections.Generic.List<string> filenames, DateTime from, DateTime to);

        System.Collections.Generic.IEnumerable<RestoreJobResult> StartRestoreJobs(StartRestoreJobs request);

        void StartUpgrade();

        IJob CreateDefaultJob(Guid vaultComputerId, string password, string passwordHint, int maxValidityHoursForCachedData);

        /// <summary>
        /// Because of params, callers can pass any number of restore option objects, including
        /// none.
        /// </summary>
        int StartShare(JobReference jobReference, params AbstractRestoreOptions[] restoreOptionsArray);

        /// <summary>
        /// Builds a job from template settings with a schedule start time, using a cache age limit
        /// in hours.
        /// </summary>
        IJob CreateJob(Guid vaultComputerId, int maxValidityHoursForCachedData, JobSettingsFromJobTemplate jobSettingsFromJobTemplate, TimeSpan scheduleStartTime);

        AgentConfiguration LoadAgentConfigurationWithCache(bool fromCache, int maxValidityHoursForCachedData);

        void ClearRansomwareDetections(string jobId);
    }
}

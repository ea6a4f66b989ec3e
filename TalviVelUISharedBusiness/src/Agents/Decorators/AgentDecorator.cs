/*
 * Wraps another agent behind the same agent interface and, by default, forwards every member to it
 * unchanged, so a subclass changes one operation by overriding only that virtual member. The
 * wrapped agent is fixed at construction and exposed as DecoratedAgent, which subclasses call to
 * reach the inner behaviour. Five members that return jobs add one step: after the wrapped agent
 * produces the job, they point the job back at this decorator. This lets decorators be stacked,
 * and the outermost one ends up as the job's agent.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Browsing.SQL;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.CustomCommands;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VIMG;
using TalviVel.UI.Shared.Business.Jobs.Search;
using TalviVel.UI.Shared.Business.Log;
using TalviVel.UI.Shared.Business.Log.Reader;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;
using LiveFeatures = TalviVel.Shared.AgentAPI.SOAP.LiveFeatures;
using LogFilterType = TalviVel.UI.Shared.Business.Log.LogFilterType;
using OperatorAction = TalviVel.UI.Shared.Business.Processes.OperatorAction;
using Process = TalviVel.UI.Shared.Business.Processes.Process;
using Progress = TalviVel.UI.Shared.Business.Processes.Progress;
using BackupOptions = TalviVel.UI.Shared.Business.Jobs.BackupOptions;

namespace TalviVel.UI.Shared.Business.Agents.Decorators
{
    /// <summary>
    /// Coverage analysis skips this class; almost every member is a one-line forward to the wrapped
    /// agent.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public abstract class AgentDecorator : IAgentAPIInternal
    {
        /// <summary>
        /// Set once in the constructor and never null afterwards. It is public, so subclasses and
        /// callers can reach the inner agent directly, which skips any override in this decorator.
        /// Stacked decorators form a chain through this field.
        /// </summary>
        public readonly IAgentAPIInternal DecoratedAgent;

        /// <summary>
        /// Capability and state properties are not cached: each read asks the wrapped agent again,
        /// so a value can change between reads if the wrapped agent's value does.
        /// </summary>
        public virtual bool Available => DecoratedAgent.Available;

        public virtual IAgentFeatures AgentFeatures => DecoratedAgent.AgentFeatures;

        public virtual SystemInfo SystemInfo => DecoratedAgent.SystemInfo;

        public virtual bool SupportSQLVSSMounting => DecoratedAgent.SupportSQLVSSMounting;

        public virtual bool SupportsHyperVMounting => DecoratedAgent.SupportsHyperVMounting;

        public virtual bool SupportsHyperVRapidVmRestore => DecoratedAgent.SupportsHyperVRapidVmRestore;

        public virtual bool SupportsVMApplicationAwareness => DecoratedAgent.SupportsVMApplicationAwareness;

        /// <summary>
        /// The decorator forwards VerifyCredentials, TestEmailConfiguration and the log-path calls
        /// below without consulting these flags.
        /// </summary>
        public virtual bool CanVerifyCredentials => DecoratedAgent.CanVerifyCredentials;
        public virtual bool CanRetrievePathForLogFile => DecoratedAgent.CanRetrievePathForLogFile;
        public virtual bool CanTestEmailConfiguration => DecoratedAgent.CanTestEmailConfiguration;
        public virtual bool CanGetLogPaths => DecoratedAgent.CanGetLogPaths;

        public virtual bool SupportConsistentSignatures => DecoratedAgent.SupportConsistentSignatures;

        public virtual bool SupportSQLDatabaseWildcardsSelection => DecoratedAgent.SupportSQLDatabaseWildcardsSelection;

        /// <summary>
        /// Rejects a null inner agent at once, so no forwarded member has to guard against it, and
        /// the literal name matches the parameter so the exception reports the right argument.
        /// Because base constructors run first, new AgentUploadsMissingRetentions(null, repo,
        /// config) throws here before its own argument checks run.
        /// </summary>
        protected AgentDecorator(IAgentAPIInternal decorated)
        {
            DecoratedAgent = decorated ?? throw new ArgumentNullException("decorated");
        }
        /// <summary>
        /// The members from here on forward their arguments unchanged and return the wrapped
        /// agent's result as is; exceptions from the wrapped agent propagate without being caught
        /// or wrapped in this class.
        /// </summary>
        public virtual LogFileCollection LoadJobLogFileCollection(LogType.Job type, JobReference jobReference) => DecoratedAgent.LoadJobLogFileCollection(type, jobReference);
        public virtual LogFileCollection LoadAgentLogFileCollection(LogType.Agent type) => DecoratedAgent.LoadAgentLogFileCollection(type);
        public virtual VaultCollection LoadVaultCollection() => DecoratedAgent.LoadVaultCollection();
        public virtual AgentConfiguration LoadAgentConfiguration() => DecoratedAgent.LoadAgentConfiguration();
        public virtual ReadOnlyCollection<TalviVel.UI.Shared.Business.Jobs.JobInfo> LoadJobInfoCollection() => DecoratedAgent.LoadJobInfoCollection();
        public virtual ReadOnlyCollection<TalviVel.UI.Shared.Business.Jobs.JobInfo> LoadJobInfoCollection(VaultReference vaultReference) => DecoratedAgent.LoadJobInfoCollection(vaultReference);
        public virtual TalviVel.UI.Shared.Business.Jobs.JobInfo LoadJobInfoById(string jobId) => DecoratedAgent.LoadJobInfoById(jobId);
        /// <summary>
        /// Loads through the wrapped agent, then rewires the job to this decorator. With two
        /// decorators stacked, the inner one sets itself first and the outer one then overwrites
        /// it, so the outermost decorator is the one the job keeps.
        /// </summary>
        public virtual IJob LoadJob(JobReference jobReference)
        {
            IJob job = DecoratedAgent.LoadJob(jobReference);
            return SetAgentDecoratorInJob(job);
        }
        /// <summary>
        /// Same rewiring as LoadJob, applied to a job newly created for a given type and vault.
        /// </summary>
        public virtual IJob CreateJob(JobType jobType, VaultReference vaultReference)
        {
            IJob job = DecoratedAgent.CreateJob(jobType, vaultReference);
            return SetAgentDecoratorInJob(job);
        }
        public virtual int DownloadCatalogForJobFromVault(string jobId, uint[] safesetids, string password) => DecoratedAgent.DownloadCatalogForJobFromVault(jobId, safesetids, password);
        public virtual Progress LoadProgress(int processId) => DecoratedAgent.LoadProgress(processId);
        /// <summary>
        /// Scheduled, soft and hard deletion are separate calls to the wrapped agent; none of them
        /// falls back to another here.
        /// </summary>
        public virtual void ScheduleJobForDeletionFromAgentAndVault(JobReference jobReference, Guid deletedByUserId) => DecoratedAgent.ScheduleJobForDeletionFromAgentAndVault(jobReference, deletedByUserId);
        public virtual void SoftDeleteJobFromAgent(JobReference jobReference, Guid deletedByUserId) => DecoratedAgent.SoftDeleteJobFromAgent(jobReference, deletedByUserId);
        public virtual void HardDeleteJobFromAgent(JobReference jobReference) => DecoratedAgent.HardDeleteJobFromAgent(jobReference);
        public virtual Vault CreateVault(bool isNew) => DecoratedAgent.CreateVault(isNew);
        /// <summary>
        /// Through a reference typed as this decorator, the vault argument defaults to null.
        /// Through the interface, the interface's own default applies instead, because C# takes
        /// optional values from the static type at the call site. Either way the value is passed on
        /// explicitly.
        /// </summary>
        public virtual Vault RegisterToVaultByVaultProfile(Guid vaultProfileId, string reRegisterAsAgentHostName, Vault vault = null) => DecoratedAgent.RegisterToVaultByVaultProfile(vaultProfileId, reRegisterAsAgentHostName, vault);
        public virtual TalviVel.UI.Shared.Business.Jobs.JobStatus LoadJobStatus(JobReference jobReference, TalviVel.UI.Shared.Business.Jobs.JobStatus.JobStatusType jobStatusType) => DecoratedAgent.LoadJobStatus(jobReference, jobStatusType);
        public virtual ReadOnlyCollection<Process> LoadProcessCollection() => DecoratedAgent.LoadProcessCollection();
        public virtual IObjectBrowseTree GetObjectBrowseTree(JobType jobType, string uncPath, string jobId) => DecoratedAgent.GetObjectBrowseTree(jobType, uncPath, jobId);
        public virtual ICatalogBrowseTree GetCatalogBrowseTree(JobReference jobReference, IEnumerable<uint> safesetIds, JobType jobType, PropertyBag propertyBag) => DecoratedAgent.GetCatalogBrowseTree(jobReference, safesetIds, jobType, propertyBag);
        public virtual IBrowseTree GetAlternateSafesetLocationBrowseTree() => DecoratedAgent.GetAlternateSafesetLocationBrowseTree();
        public virtual Vault LoadVault(VaultReference vaultReferrence) => DecoratedAgent.LoadVault(vaultReferrence);
        public virtual ReadOnlyCollection<JobType> LoadJobTypes() => DecoratedAgent.LoadJobTypes();
        public virtual ReadOnlyCollection<JobType> LoadSupportedJobTypesForRestoreFromAnotherComputer() => DecoratedAgent.LoadSupportedJobTypesForRestoreFromAnotherComputer();
        /// <summary>
        /// The three overloads, along with the plugin overload further down, each forward to the
        /// wrapped overload of the same shape. Overload resolution happens at the caller, so the
        /// decorator never converts one form into another.
        /// </summary>
        public virtual void VerifyCredentials(DataSourceType dataSourceType, Credentials credentials) => DecoratedAgent.VerifyCredentials(dataSourceType, credentials);
        public virtual void VerifyCredentials(DataSourceType dataSourceType, Credentials credentials, string hostname) => DecoratedAgent.VerifyCredentials(dataSourceType, credentials, hostname);
        public virtual void VerifyCredentials(DataSourceType dataSourceType, string jobId, SQLCredentials sqlCredentials) => DecoratedAgent.VerifyCredentials(dataSourceType, jobId, sqlCredentials);
        public virtual void UpdateDescription(string description) => DecoratedAgent.UpdateDescription(description);
        public virtual bool CanBeAccessedBy(Guid userId) => DecoratedAgent.CanBeAccessedBy(userId);
        public virtual string GetFileSystemDefaultFilter() => DecoratedAgent.GetFileSystemDefaultFilter();
        public virtual VaultFeatures GetVaultFeatures(string vaultComputerId) => DecoratedAgent.GetVaultFeatures(vaultComputerId);
        public virtual MountCapabilityStatus GetMountCapabilityStatus(MountType mountType) => DecoratedAgent.GetMountCapabilityStatus(mountType);
        public virtual ExchangeMapiCapabilityStatus GetExchangeMapiCapabilityStatus() => DecoratedAgent.GetExchangeMapiCapabilityStatus();
        public virtual bool CatalogsMissing(string jobId, uint[] safesetIds) => DecoratedAgent.CatalogsMissing(jobId, safesetIds);
        public virtual bool IsDataEncryptionRequiredByVault(Guid vaultComputerId) => DecoratedAgent.IsDataEncryptionRequiredByVault(vaultComputerId);
        public virtual List<string> LoadVolumeImageAvailableDriveLetters() => DecoratedAgent.LoadVolumeImageAvailableDriveLetters();
        public virtual List<VIMGTargetRestoreLocation> LoadVolumeImageAvailableRestoreVolumes(string catalogNodeDisplayName, string catalogNodeId, long catalogNodeSize) => DecoratedAgent.LoadVolumeImageAvailableRestoreVolumes(catalogNodeDisplayName, catalogNodeId, catalogNodeSize);
        /// <summary>
        /// This property sits among the methods but, like the other properties, it is read from the
        /// wrapped agent on every access.
        /// </summary>
        public virtual CustomCommandScheduleEntry DefaultCustomCommandSchedule => DecoratedAgent.DefaultCustomCommandSchedule;
        public virtual ReadOnlyCollection<string> GetSchedulableFiles() => DecoratedAgent.GetSchedulableFiles();
        /// <summary>
        /// The cache flag and validity hours go to the wrapped agent untouched; any caching happens
        /// there, not in the decorator.
        /// </summary>
        public virtual CustomCommand GetCustomCommand(Guid commandId, bool useCache, int maxValidityForCacheInHours) => DecoratedAgent.GetCustomCommand(commandId, useCache, maxValidityForCacheInHours);
        public virtual List<CustomCommand> GetCustomCommands(Guid agentId) => DecoratedAgent.GetCustomCommands(agentId);
        public virtual void SaveCustomCommand(CustomCommand customCommand, bool useCache) => DecoratedAgent.SaveCustomCommand(customCommand, useCache);
        public virtual void DeleteCustomCommand(Guid commandId) => DecoratedAgent.DeleteCustomCommand(commandId);
        public virtual void SetIsRebootRequired() => DecoratedAgent.SetIsRebootRequired();
        public virtual LogPageContent GetFilteredLogPage(string logName, LogFilterType filterType, uint pageNumber, uint pageSize, JobReference jobReference, CultureInfo culture) => DecoratedAgent.GetFilteredLogPage(logName, filterType, pageNumber, pageSize, jobReference, culture);
        /// <summary>
        /// The @ prefix lets the contextual keyword from serve as a parameter name.
        /// </summary>
        public virtual List<UNCJobSearchSafesetEntry> SearchJobCatalog(List<string> filenames, DateTime @from, DateTime to) => DecoratedAgent.SearchJobCatalog(filenames, @from, to);
        public virtual IEnumerable<RestoreJobResult> StartRestoreJobs(StartRestoreJobs request) => DecoratedAgent.StartRestoreJobs(request);
        public virtual void StartUpgrade() => DecoratedAgent.StartUpgrade();

        /// <summary>
        /// Third of the five job-returning members that rewire their result to this decorator; the
        /// password and hint are passed through and not kept.
        /// </summary>
        public virtual IJob CreateDefaultJob(Guid vaultComputerId, string password, string passwordHint, int maxValidityHoursForCachedData)
        {
            IJob job = DecoratedAgent.CreateDefaultJob(vaultComputerId, password, passwordHint, maxValidityHoursForCachedData);
            return SetAgentDecoratorInJob(job);
        }
        /// <summary>
        /// The params array is forwarded as the same array object, so the wrapped agent sees
        /// exactly the caller's elements. A call with no options passes an empty array, not null.
        /// </summary>
        public virtual int StartShare(JobReference jobReference, params AbstractRestoreOptions[] restoreOptionsArray) => DecoratedAgent.StartShare(jobReference, restoreOptionsArray);

        /// <summary>
        /// Creates a job from template settings; the result is rewired like the other job-returning
        /// members.
        /// </summary>
        public virtual IJob CreateJob(Guid vaultComputerId, int maxValidityHoursForCachedData,
            JobSettingsFromJobTemplate jobSettingsFromJobTemplate, TimeSpan scheduleStartTime)
        {
            IJob job = DecoratedAgent.CreateJob(vaultComputerId, maxValidityHoursForCachedData, jobSettingsFromJobTemplate, scheduleStartTime);
            return SetAgentDecoratorInJob(job);
        }

        public virtual AgentConfiguration LoadAgentConfigurationWithCache(bool fromCache, int maxValidityHoursForCachedData) => DecoratedAgent.LoadAgentConfigurationWithCache(fromCache, maxValidityHoursForCachedData);

        public virtual void ClearRansomwareDetections(string jobId) => DecoratedAgent.ClearRansomwareDetections(jobId);

        /// <summary>
        /// Page readers come from the wrapped agent, and the decorator returns the reader it gets
        /// without wrapping it.
        /// </summary>
        public virtual ILogFilePageReader GetJobLogFilePageReader(string logFileName, JobReference jobReference) => DecoratedAgent.GetJobLogFilePageReader(logFileName, jobReference);
        public virtual ILogFilePageReader GetAgentLogFilePageReader(string logFileName) => DecoratedAgent.GetAgentLogFilePageReader(logFileName);

        public virtual ActiveDirectoryState GetActiveDirectoryState(string jobId, UInt32 safesetId) => DecoratedAgent.GetActiveDirectoryState(jobId, safesetId);

        public virtual bool IsClusterBackedUp(JobReference jobId, uint safesetId) => DecoratedAgent.IsClusterBackedUp(jobId, safesetId);

        /// <summary>
        /// The out value is assigned by the wrapped agent and flows straight to the caller; the
        /// decorator neither inspects nor replaces it.
        /// </summary>
        public virtual void SaveAgentConfigurationWithCache(AgentConfiguration agentConfiguration, int maxValidityHoursForCachedData, out AlertStatus agentResponse) => DecoratedAgent.SaveAgentConfigurationWithCache(agentConfiguration, maxValidityHoursForCachedData, out agentResponse);
        /// <summary>
        /// Last of the five rewiring members. A subclass that overrides any of these five must keep
        /// the rewiring itself, because SetAgentDecoratorInJob is private and unreachable from
        /// subclasses. Calling base.LoadJobWithCache instead of DecoratedAgent.LoadJobWithCache
        /// keeps it.
        /// </summary>
        public virtual IJob LoadJobWithCache(JobReference jobReference, bool fromCache, int maxValidityHoursForCachedData)
        {
            IJob job = DecoratedAgent.LoadJobWithCache(jobReference, fromCache, maxValidityHoursForCachedData);
            return SetAgentDecoratorInJob(job);
        }

        public virtual void SaveAgentConfiguration(AgentConfiguration agentConfiguration, out AlertStatus agentResponse) => DecoratedAgent.SaveAgentConfiguration(agentConfiguration, out agentResponse);
        public virtual void TestEmailConfiguration(NotificationOptions notificationOptions) => DecoratedAgent.TestEmailConfiguration(notificationOptions);
        public virtual bool StopRunningProcess(Process process) => DecoratedAgent.StopRunningProcess(process);
        public virtual void TerminateRunningProcess(Process process) => DecoratedAgent.TerminateRunningProcess(process);
        public virtual int StartBackup(JobReference jobReference, BackupOptions backupOptions) => DecoratedAgent.StartBackup(jobReference, backupOptions);
        public virtual int StartRestore(JobReference jobReference, params AbstractRestoreOptions[] restoreOptionsArray) => DecoratedAgent.StartRestore(jobReference, restoreOptionsArray);
        public virtual int StartSynch(JobReference jobReference) => DecoratedAgent.StartSynch(jobReference);
        public virtual ReadOnlyCollection<Safeset> LoadSafesets(JobReference jobReference) => DecoratedAgent.LoadSafesets(jobReference);
        public virtual void SaveVault(Vault vault) => DecoratedAgent.SaveVault(vault);
        public virtual void DeleteVault(Vault vault) => DecoratedAgent.DeleteVault(vault);
        public virtual void TestVault(Vault vault) => DecoratedAgent.TestVault(vault);
        public virtual void RegisterToVault(Vault vault) => DecoratedAgent.RegisterToVault(vault);
        public virtual ReadOnlyCollection<Computer> LoadComputersForVault(Vault vault) => DecoratedAgent.LoadComputersForVault(vault);
        public virtual ReadOnlyCollection<TalviVel.UI.Shared.Business.Jobs.JobInfo> LoadJobInfoListForComputerFromVault(Computer computer) => DecoratedAgent.LoadJobInfoListForComputerFromVault(computer);
        public virtual void DownloadJobForComputerFromVault(Computer computer, string jobName, string jobId) => DecoratedAgent.DownloadJobForComputerFromVault(computer, jobName, jobId);
        public virtual string GetAgentSystemName() => DecoratedAgent.GetAgentSystemName();
        public virtual bool JobTypeSupported(JobType jobType) => DecoratedAgent.JobTypeSupported(jobType);
        public virtual void VerifyCredentials(PluginOptions pluginConfiguration) => DecoratedAgent.VerifyCredentials(pluginConfiguration);
        /// <summary>
        /// Node factories are handed to the wrapped agent, which builds the returned nodes; the
        /// decorator creates none and returns the collection it receives.
        /// </summary>
        public virtual ICollection<INode> BrowseObjects(IObjectBrowseRequest browseRequest, INodeFactory nodeFactory) => DecoratedAgent.BrowseObjects(browseRequest, nodeFactory);
        public virtual ICollection<INode> BrowseAllObjects(IObjectBrowseRequest browseRequest, INodeFactory nodeFactory) => DecoratedAgent.BrowseAllObjects(browseRequest, nodeFactory);
        public virtual ICollection<INode> BrowseCatalog(ICatalogBrowseRequest browseRequest, ICatalogNodeFactory nodeFactory) => DecoratedAgent.BrowseCatalog(browseRequest, nodeFactory);
        public virtual ICollection<INode> BrowseAllCatalog(ICatalogBrowseRequest browseRequest, ICatalogNodeFactory nodeFactory) => DecoratedAgent.BrowseAllCatalog(browseRequest, nodeFactory);
        public virtual ReadOnlyCollection<string> GetCatalogSystemStateInfo(JobReference jobId, uint safesetId) => DecoratedAgent.GetCatalogSystemStateInfo(jobId, safesetId);
        public virtual string GetSubsystemState(string subsystem) => DecoratedAgent.GetSubsystemState(subsystem);
        public virtual string GetFileSystemSeparator() => DecoratedAgent.GetFileSystemSeparator();
        public virtual DataSourceType GetAlternateSafesetLocationSupportedDataSourceType() => DecoratedAgent.GetAlternateSafesetLocationSupportedDataSourceType();
        public virtual ICollection<INode> LoadSQLVSSRootNodes(ISQLNodeFactory nodeFactory) => DecoratedAgent.LoadSQLVSSRootNodes(nodeFactory);

        public virtual string[] GetFeatureOptions(string featureName) => DecoratedAgent.GetFeatureOptions(featureName);
        public virtual LiveFeatures GetLiveFeatures(LiveFeaturesRequest request) => DecoratedAgent.GetLiveFeatures(request);
        public virtual LogPage GetLogPage(string logName, LogBrowseInfo logBrowseInfo) => DecoratedAgent.GetLogPage(logName, logBrowseInfo);
        public virtual LogPage GetLogPage(string jobId, string logName, LogBrowseInfo logBrowseInfo) => DecoratedAgent.GetLogPage(jobId, logName, logBrowseInfo);
        public virtual FilteredLogPage GetFilteredLogPage(string jobid, string logName, FilteredLogBrowseInfo browserInfo) => DecoratedAgent.GetFilteredLogPage(jobid, logName, browserInfo);

        public virtual ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.FileInfo> LoadAgentLogFileList(string logType) => DecoratedAgent.LoadAgentLogFileList(logType);
        public virtual string GetAgentLogPath() => DecoratedAgent.GetAgentLogPath();
        public virtual ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.FileInfo> LoadJobLogFileList(string logType, string jobId) => DecoratedAgent.LoadJobLogFileList(logType, jobId);
        public virtual string GetJobLogPath(string jobId) => DecoratedAgent.GetJobLogPath(jobId);
        public virtual ReadOnlyCollection<JobTypeInfo> LoadJobTypeInfos() => DecoratedAgent.LoadJobTypeInfos();

        public virtual void SetOperatorAction(int processId, uint requestId, string action) => DecoratedAgent.SetOperatorAction(processId, requestId, action);
        public virtual OperatorAction GetOperatorAction(int processId) => DecoratedAgent.GetOperatorAction(processId);

        /// <summary>
        /// Job saves forward the job object itself, typed as AbstractJob rather than IJob.
        /// AgentUploadsMissingRetentions overrides both save members to run its own work before the
        /// save.
        /// </summary>
        public virtual void SaveExistingJobWithCache(AbstractJob job, bool includeCacheSave, out AlertStatus agentResponse) => DecoratedAgent.SaveExistingJobWithCache(job, includeCacheSave, out agentResponse);
        /// <summary>
        /// jobId is passed by ref, so an id the wrapped agent assigns to a new job reaches the
        /// caller's variable.
        /// </summary>
        public virtual void SaveNewJobWithCache(AbstractJob job, ref string jobId, bool includeCacheSave, out AlertStatus agentResponse) => DecoratedAgent.SaveNewJobWithCache(job, ref jobId, includeCacheSave, out agentResponse);

        /// <summary>
        /// Points an AbstractJob's agent member at this decorator and returns the same instance.
        /// Jobs of other IJob types are returned unchanged, and a null job matches no case and
        /// comes back as null. Without this step the job would keep the inner agent it was built
        /// with, and calls made through that member would skip this decorator's overrides.
        /// </summary>
        IJob SetAgentDecoratorInJob(IJob job)
        {
            switch (job)
            {
                case AbstractJob casted:
                    casted.agent = this;
                    break;
            }
            return job;
        }
    }
}

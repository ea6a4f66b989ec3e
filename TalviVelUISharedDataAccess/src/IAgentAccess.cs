using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using LiveFeatures = TalviVel.Shared.AgentAPI.SOAP.LiveFeatures;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Provides access to the Agent
    /// </summary>
    public interface IAgentAccess
    {
        /// <summary>
        /// True if the agent is available.
        /// </summary>
        bool Available { get; }

        /// <summary>
        /// Loads the agent's system information
        /// </summary>
        /// <returns></returns>
        SystemInfo LoadSystemInfo();

        /// <summary>
        /// Get the features for the feature
        /// </summary>
        /// <param name="featureName">Gets the feature keys of the feature name</param>
        /// <returns></returns>
        string[] GetFeatureOptions(string featureName);

        /// <summary>
        /// Retrieves the indicated list of live features supported by the agent.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        LiveFeatures GetLiveFeatures(LiveFeaturesRequest request);

        /// <summary>
        /// Get if this agent support the key GetliveFeature
        /// </summary>
        bool CanGetLiveFeatures { get; }

        /// <summary>
        /// Loads the vault registration from the database.
        /// </summary>
        /// <param name="vaultComputerId">The vault computer id.</param>
        /// <returns></returns>
        VaultRegistrationDto LoadVaultRegistrationFromDatabase(Guid vaultComputerId);

        /// <summary>
        /// Retrieve the list of vaults registered with the agent.
        /// </summary>
        /// <returns></returns>
        Collection<VaultSettings> LoadVaultList();

        /// <summary>
        /// Retrieve the list of vaults registered with the agent from the database cache.
        /// </summary>
        /// <returns></returns>
        Collection<VaultSettings> LoadVaultListFromDatabase();

        /// <summary>
        /// If Dataset is supported or not.
        /// </summary>
        bool CanSupportDatasets { get; }

        /// <summary>
        /// Gets summary information on all datasets configured on the agent.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<DatasetSummary> LoadDatasetSummaryList();

        /// <summary>
        /// Gets a signed item containing the complete configuration for the given dataset.
        /// </summary>
        /// <param name="datasetId">The dataset id.</param>
        /// <param name="signature">The signature.</param>
        /// <returns></returns>
        Dataset LoadDataset(string datasetId, out string signature);

        /// <summary>
        /// Gets the signed list of the complete configuration for all datasets.
        /// </summary>
        /// <param name="signature">The signature.</param>
        /// <returns></returns>
        ReadOnlyCollection<Dataset> LoadDatasetList(out string signature);

        /// <summary>
        /// Saves a new configuration for a dataset that has already been created.
        /// </summary>
        /// <param name="dataset">The dataset.</param>
        /// <param name="signature">The signature.</param>
        void SaveExistingDataset(Dataset dataset, ref string signature);

        /// <summary>
        /// Saves a new dataset configuraiton for a dataset that does not vaet exit.
        /// </summary>
        /// <param name="dataset">The dataset.</param>
        /// <param name="datasetId">The dataset id.</param>
        /// <param name="signature">The signature.</param>
        void SaveNewDataset(Dataset dataset, out string datasetId, out string signature);

        /// <summary>
        /// Saves the dataset list.
        /// </summary>
        /// <param name="datasets">The datasets.</param>
        /// <param name="signature">The signature.</param>
        void SaveDatasetList(Dataset[] datasets, ref string signature);

        /// <summary>
        /// Sets the state of the scheduler.
        /// </summary>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        void SetSchedulerState(bool isEnabled);

        /// <summary>
        /// Gets a value indicating whether this instance is scheduler enabled.
        /// </summary>
        /// <value><c>true</c> if this instance is scheduler enabled; otherwise, <c>false</c>.</value>
        bool IsSchedulerEnabled { get; }

        /// <summary>
        /// Removes the dataset.
        /// </summary>
        /// <param name="datasetId">The dataset id.</param>
        /// <param name="force">if set to <c>true</c> [force].</param>
        void RemoveDataset(string datasetId, bool force);

        /// <summary>
        /// Loads the agent configuration.
        /// </summary>
        /// <returns></returns>
        AgentConfiguration LoadAgentConfiguration();

        /// <summary>
        /// Loads the agent configuration, either from the cache, or from the live agent,
        /// depending on the validity of the cache and the value of fromCache.
        /// </summary>
        /// <param name="fromCache"></param>
        /// <param name="maxValidityHoursForCachedData"></param>
        /// <returns></returns>
        AgentConfiguration LoadAgentConfigurationWithCache(bool fromCache, int maxValidityHoursForCachedData);

        /// <summary>
        /// Loads the coordinator configuration.
        /// </summary>
        /// <returns></returns>
        CoordinatorConfiguration LoadCoordinatorConfiguration();

        /// <summary>
        /// Gets the node.
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <param name="nodeId">The node id.</param>
        /// <returns></returns>
        Node GetNode(Guid environmentId, string nodeId);

        /// <summary>
        /// Gets the node list.
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <returns></returns>
        ReadOnlyCollection<Node> GetNodeList(Guid environmentId);

        /// <summary>
        /// Saves the agent's configuration.
        /// </summary>
        /// <param name="agentConfiguration">The agent configuration.</param>
        /// <param name="signature">The signature.</param>
        /// <param name="agentResult">Contains the result code and message</param>
        void SaveAgentConfiguration(AgentConfiguration agentConfiguration, out string signature, out Result agentResult);

        /// <summary>
        /// Saves the configuration of an agent for which we have a cached configuration of.
        /// </summary>
        /// <param name="agentConfiguration">The agent configuration.</param>
        /// <param name="maxValidityHoursForCachedData"></param>
        /// <param name="signature">The signature.</param>
        /// <param name="agentResult">Contains the result code and message</param>
        void SaveAgentConfigurationWithCache(AgentConfiguration agentConfiguration, int maxValidityHoursForCachedData, out string signature, out Result agentResult);

        /// <summary>
        /// Saves the coordinator configuration.
        /// </summary>
        /// <param name="coordinatorConfiguration">The coordinator configuration.</param>
        /// <param name="signature">The signature.</param>
        /// <param name="agentResult">Contains the result code and message</param>
        void SaveCoordinatorConfiguration(CoordinatorConfiguration coordinatorConfiguration, out string signature, out Result agentResult);

        /// <summary>
        /// Checking if TestEmailConfiguration key is availabled
        /// </summary>
        bool CanTestEmailConfiguration { get; }

        /// <summary>
        /// Test the email configuration.
        /// </summary>
        /// <param name="notificationSettings">The notification settings.</param>
        void TestEmailConfiguration(NotificationSettings notificationSettings);

        /// <summary>
        /// Forces the notification.
        /// </summary>
        /// <param name="callType">Type of the call.</param>
        void ForceNotification(NotificationCallType callType);

        /// <summary>
        /// Cheking if the function VerifyDataSourceCredentials is avaiable or not
        /// Some agents may not have this function (like IBU).
        /// Used to figure out whether to show error instead of simply disabling.
        /// </summary>
        bool CanVerifyDataSourceCredentials { get; }

        /// <summary>
        /// Verifies the data source credentials.
        /// </summary>
        /// <param name="dataSourceType">Type of the data source.</param>
        /// <param name="credentials">The credentials.</param>
        void VerifyDataSourceCredentials(DataSourceType dataSourceType, Credentials credentials);

        /// <summary>
        /// Loads the vsphere host collection.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<DataSourceLiveObject> LoadVsphereHostCollection();

        /// <summary>
        /// Loads the vsphere datastore collection.
        /// </summary>
        /// <param name="hostUuId">The host uu id.</param>
        /// <returns></returns>
        ReadOnlyCollection<DataSourceLiveObject> LoadVsphereDatastoreCollection(string hostUuId = null);

        /// <summary>
        /// Loads the vsphere datastore folders collection.
        /// </summary>
        /// <param name="datastoreId">The datastore id.</param>
        /// <returns></returns>
        ReadOnlyCollection<DataSourceLiveObject> LoadVsphereDatastoreFoldersCollection(string datastoreId);

        /// <summary>
        /// Loads the root nodes for a SQL VSS browse selection tree.
        /// </summary>
        /// <returns>The list of root nodes in a browse selection tree.</returns>
        Collection<DataSourceLiveObject> LoadSQLVSSRootNodes();

        /// <summary>
        /// Loads the list of available drive letters that can be used during a volume image restore.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<DataSourceLiveObject> LoadVolumeImageAvailableDriveLetters();

        /// <summary>
        /// Loads the list of available restore volumes that can be used during a volume image restore.
        /// </summary>
        /// <param name="catalogNodeDisplayName">Display name of the catalog node.</param>
        /// <param name="catalogNodeId">The catalog node id.</param>
        /// <param name="catalogNodeSize">Size of the catalog node.</param>
        /// <returns></returns>
        ReadOnlyCollection<DataSourceLiveObject> LoadVolumeImageAvailableRestoreVolumes(string catalogNodeDisplayName, string catalogNodeId, long catalogNodeSize);

        /// <summary>
        /// Updates the description.
        /// </summary>
        /// <param name="description">The description.</param>
        void UpdateDescription(string description);

        /// <summary>
        /// Checks whether or not a user can access this agent.
        /// </summary>
        /// <param name="userId">The user id.</param>
        /// <returns>True if the user can access it, false if not.</returns>
        bool CanBeAccessedBy(Guid userId);

        /// <summary>
        /// Returns true if the running agent supports the the LoadJobStatus capability.
        /// </summary>
        bool CanLoadJobStatus { get; }

        /// <summary>
        /// Directly remove a job from the local agent. This should only be invoked as a 'cleanup' operation when a client running a job
        /// This also removes any child jobs the job has if it is a virtual machine.
        /// has been shutdown unexpectedly before notifying the agent to remove the job.  A job should never be in this state in normal operation.
        /// </summary>
        /// <param name="jobId">The id of the job to remove.</param>
        void HardDeleteJobFromAgent(string jobId);

        /// <summary>
        /// Loads the job status.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="statusType">Type of the status.</param>
        /// <returns></returns>
        JobStatus LoadJobStatus(string jobId, string statusType);

        /// <summary>
        /// Retrieves a list of all jobs configured on the agent.
        /// Includes Virtual Machines.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<JobInfo> LoadJobInfoList();

        /// <summary>
        /// Retrieves a list of all jobs configured on the agent.
        /// Apply filter to exclude some Virtual Machines.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<JobInfo> LoadJobInfoList(Guid vaultComputerId);

        /// <summary>
        /// Load job cionfiguration with the given job id.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        JobConfig LoadJob(string jobId);

        /// <summary>
        /// Loads the job configuration, either from the cache, or from the live agent,
        /// depending on the validity of the cache and the value of fromCache.
        /// </summary>
        /// <param name="jobId">The job id</param>
        /// <param name="fromCache">Whether or not to load from the cache.  Live load will be done if the cached data is not valid.</param>
        /// <param name="maxValidityHoursForCachedData">How long to wait from the time of the agent's last contact.</param>
        /// <returns></returns>
        JobConfig LoadJobWithCache(string jobId, bool fromCache, int maxValidityHoursForCachedData);

        /// <summary>
        /// Save an existing job to the cloudvault agent and cloudvault database.
        /// </summary>
        /// <param name="jobConfig">The job configuration.</param>
        /// <returns>The result of saving the job configuration.</returns>
        SaveExistingJobConfigurationResponse SaveExistingJob(JobConfig jobConfig);

        /// <summary>
        /// Save an existing job to the cloudvault agent and cloudvault database.
        /// </summary>
        /// <param name="jobConfig">The job configuration.</param>
        /// <param name="includeCacheSave">
        /// If true, the cloudvault database is updated with a cached copy of the job being saved.
        /// If false, no update to the cloudvault database will be attempted.
        /// </param>
        /// <returns>The result of saving the job configuration.</returns>
        SaveExistingJobConfigurationResponse SaveExistingJobWithCache(JobConfig jobConfig, bool includeCacheSave);

        /// <summary>
        /// Save a new job to the cloudvault agent and cloudvault database.
        /// </summary>
        /// <param name="jobConfig">The job configuration.</param>
        /// <returns>The result of saving the job configuration.</returns>
        SaveNewJobConfigurationResponse SaveNewJob(JobConfig jobConfig);

        /// <summary>
        /// Save a new job to the cloudvault agent and cloudvault database.
        /// </summary>
        /// <param name="jobConfig">The job configuration.</param>
        /// <param name="computerName">The name of the computer the agent is on.</param>
        /// <param name="includeCacheSave">
        /// If true, the cloudvault database is updated with a cached copy of the job being saved.
        /// If false, no update to the cloudvault database will be attempted.
        /// </param>
        /// <returns>The result of saving the job configuration.</returns>
        SaveNewJobConfigurationResponse SaveNewJobWithCache(JobConfig jobConfig, string computerName, bool includeCacheSave);

        /// <summary>
        /// Loads the process list.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        ReadOnlyCollection<Process> LoadProcessList(string jobId);

        /// <summary>
        /// Loads the composite process list.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        ReadOnlyCollection<CompositeProcess> LoadCompositeProcessList(string jobId);

        /// <summary>
        /// Loads the composite process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns></returns>
        CompositeProcess LoadCompositeProcess(int processId);

        /// <summary>
        /// Loads the progress.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns></returns>
        Progress LoadProgress(int processId);

        /// <summary>
        /// Stops the running process.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <param name="terminate">if set to <c>true</c> [terminate].</param>
        void StopRunningProcess(int processId, bool terminate);

        /// <summary>
        /// Run a new process.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="operation">The operation.</param>
        /// <param name="parameters">Parameters approriate to the barbie version supported by the agent.</param>
        /// <returns></returns>
        int RunProcess(string jobId, string operation, JobStartParameters parameters);

        /// <summary>
        /// Loads the safeset list.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        ReadOnlyCollection<SafesetInfo> LoadSafesetList(string jobId);

        /// <summary>
        /// Downloads the catalogs to the agent for the specified safesets in the catalog including any dependent safesets
        /// as necessary.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="safesetIds">The safeset ids.</param>
        /// <returns></returns>
        int DownloadCatalogs(string jobId, uint[] safesetIds);

        /// <summary>
        /// Downloads the catalogs to the agent for the specified safesets in the catalog including any dependent safesets
        /// as necessary.  Also downloads full and incremental catalogs for the less than/equal to date range specificed in restoreCatalogParms
        /// if isFullIncremental is set to true.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="restoreCatalogInfo">Download catalogs to the local agent, including range of catalogs leading up to ReferenceDate if DownloadFullIncremental is set to true.</param>
        /// <returns></returns>
        int DownloadCatalogs(string jobId, RestoreCatalogInfo restoreCatalogInfo);

        /// <summary>
        /// Loads the job type list.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<JobType> LoadJobTypeList();

        /// <summary>
        /// Loads the agent log file list.
        /// </summary>
        /// <param name="logType">Type of the log.</param>
        /// <returns></returns>
        ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.FileInfo> LoadAgentLogFileList(string logType);

        /// <summary>
        /// Loads the list of log files for a job.
        /// </summary>
        /// <param name="logType">Type of the log.</param>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.FileInfo> LoadJobLogFileList(string logType, string jobId);

        /// <summary>
        /// Loads the job log file list.
        /// </summary>
        /// <param name="filterParams">The filter params.</param>
        /// <returns></returns>
        ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.FileInfo> LoadJobLogFileList(PairList filterParams);

        /// <summary>
        /// If the GetLogPaths feature is supported.
        /// </summary>
        bool CanGetLogPaths { get; }

        /// <summary>
        /// Gets the agent log path.
        /// </summary>
        /// <returns></returns>
        string GetAgentLogPath();

        /// <summary>
        /// Gets the job log path.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        string GetJobLogPath(string jobId);

        /// <summary>
        /// Gets the log's contents of the specified portion.
        /// </summary>
        /// <param name="logName">Name of the log.</param>
        /// <param name="logBrowseInfo">The log browse info.</param>
        /// <returns></returns>
        LogPage GetLogPage(string logName, LogBrowseInfo logBrowseInfo);

        /// <summary>
        /// Gets the job log's contents of the specified portion.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="logName">Name of the log.</param>
        /// <param name="logBrowseInfo">The log browse info.</param>
        /// <returns></returns>
        LogPage GetLogPage(string jobId, string logName, LogBrowseInfo logBrowseInfo);

        /// <summary>
        /// Gets the filtered log page.
        /// </summary>
        /// <param name="logName">Name of the log.</param>
        /// <param name="logBrowseInfo">The log browse info.</param>
        /// <returns></returns>
        FilteredLogPage GetFilteredLogPage(string logName, FilteredLogBrowseInfo logBrowseInfo);

        /// <summary>
        /// Gets the filtered log page.
        /// </summary>
        /// <param name="jobid">The jobid.</param>
        /// <param name="logName">Name of the log.</param>
        /// <param name="browserInfo">The browser info.</param>
        /// <returns></returns>
        FilteredLogPage GetFilteredLogPage(string jobid, string logName, FilteredLogBrowseInfo browserInfo);

        /// <summary>
        /// Registers to vault.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        /// <param name="signature">The signature.</param>
        void RegisterToVault(VaultSettings vaultSettings, out string signature);

        /// <summary>
        /// Reregisters to the vault.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        /// <param name="computer">The computer.</param>
        void ReRegisterToVault(VaultSettings vaultSettings, VaultComputer computer);

        /// <summary>
        /// Registers to the vault by vault profile.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        /// <param name="vaultProfileId">The vault profile id.</param>
        void RegisterToVaultByVaultProfile(VaultSettings vaultSettings, Guid vaultProfileId);

        /// <summary>
        /// Reregisters to the vault by vault profile.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        /// <param name="vaultProfileId">The vault profile id.</param>
        /// <param name="ReRegisterAsAgentHostName">The agent host name of the underying agent that is being ReRegistered.  Typically, this value is Null Or Empty to indicate the entire vault should be ReRegistered with the specified vault profile.  If the parameter is set, this will cause the
        /// original agent name from the UnderlyingComputerName column to be changed to the name provided, and the Vault will be propagated for the specific computer host name, only.</param>
        /// <returns></returns>
        void ReRegisterToVaultByVaultProfile(VaultSettings vaultSettings, Guid vaultProfileId, string ReRegisterAsAgentHostName);

        /// <summary>
        /// Saves the vault.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        /// <param name="signature">The signature.</param>
        void SaveVault(VaultSettings vaultSettings, out string signature);

        /// <summary>
        /// Deletes the vault.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        void DeleteVault(VaultSettings vaultSettings);

        /// <summary>
        /// Tests the vault.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        void TestVault(VaultSettings vaultSettings);

        /// <summary>
        /// Loads the computers for vault.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        /// <returns></returns>
        ReadOnlyCollection<VaultComputer> LoadComputersForVault(VaultSettings vaultSettings);

        /// <summary>
        /// Loads the job info list for computer from vault.
        /// </summary>
        /// <param name="vaultComputerId">The vault computer id.</param>
        /// <param name="vaultComputer">The vault computer.</param>
        /// <returns></returns>
        ReadOnlyCollection<JobInfo> LoadJobInfoListForComputerFromVault(Guid vaultComputerId, VaultComputer vaultComputer);

        /// <summary>
        /// Downloads the job for computer from vault.
        /// </summary>
        /// <param name="vaultComputerId">The vault computer id.</param>
        /// <param name="vaultComputer">The vault computer.</param>
        /// <param name="jobName">Name of the job.</param>
        /// <param name="jobId">The job id.</param>
        void DownloadJobForComputerFromVault(Guid vaultComputerId, VaultComputer vaultComputer, string jobName, string jobId);

        /// <summary>
        /// Gets the vault supported features.
        /// </summary>
        /// <param name="vaultComputerId">The vault computer id.</param>
        /// <returns></returns>
        Pair[] GetVaultSupportedFeatures(string vaultComputerId);

        /// <summary>
        /// Browses the objects.
        /// </summary>
        /// <param name="browseRequest">The browse request.</param>
        /// <param name="dataSourceType">Type of the data source.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        ReadOnlyCollection<ObjectEntryInfo> BrowseObjects(ObjectBrowseInfo browseRequest, DataSourceType dataSourceType, out BrowsePosition position);

        /// <summary>
        /// Browses the catalog.
        /// </summary>
        /// <param name="browseRequest">The browse request.</param>
        /// <param name="jobId">The job id.</param>
        /// <param name="safesetIds">The safeset ids.</param>
        /// <param name="position">The position.</param>
        /// <returns></returns>
        ReadOnlyCollection<SafesetEntryInfo> BrowseCatalog(ObjectBrowseInfo browseRequest, string jobId, IEnumerable<uint> safesetIds, out BrowsePosition position);

        /// <summary>
        /// Gets the catalog system state info.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="safesetId">The safeset id.</param>
        /// <returns></returns>
        ReadOnlyCollection<string> GetCatalogSystemStateInfo(string jobId, uint safesetId);

        /// <summary>
        /// Gets the state of the subsystem.
        /// </summary>
        /// <param name="subsystem">The subsystem.</param>
        /// <returns></returns>
        string GetSubsystemState(string subsystem);

        /// <summary>
        /// Sets the operator action.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <param name="requestId">The request id.</param>
        /// <param name="action">The action.</param>
        void SetOperatorAction(int processId, uint requestId, string action);

        /// <summary>
        /// Gets the operator action.
        /// </summary>
        /// <param name="processId">The process id.</param>
        /// <returns></returns>
        OperatorAction GetOperatorAction(int processId);

        /// <summary>
        /// Loads the virtual servers.
        /// </summary>
        /// <param name="filter">The filter.</param>
        /// <returns></returns>
        ReadOnlyCollection<VirtualServerInfo> LoadVirtualServers(string filter);

        /// <summary>
        /// Creates the virtual server.
        /// </summary>
        /// <param name="virtualServer">The virtual server.</param>
        /// <param name="certificate">The certificate.</param>
        /// <param name="authKey">The auth key.</param>
        /// <returns></returns>
        SystemInfo CreateVirtualServer(NewVirtualServer virtualServer, out byte[] certificate, out byte[] authKey);

        /// <summary>
        /// Gets the volume list.
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <returns></returns>
        ReadOnlyCollection<Volume> GetVolumeList(Guid environmentId);

        /// <summary>
        /// Gets the virtual machines.
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <param name="jobId">Limit the virtual machine list to a single job.</param>
        /// <param name="includeGuestInfo">Include guest operating system and guest computer name with each virtual machine</param>
        /// <param name="includeBackupStatus">Indicates whether or not backup status (last backup date) should be included.</param>
        /// <returns></returns>
        ReadOnlyCollection<VirtualMachine> GetVirtualMachines(Guid? environmentId, Guid? jobId, bool includeGuestInfo, bool includeBackupStatus);

        /// <summary>
        /// Loads the job configuration from the database.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns></returns>
        JobConfig LoadJobConfigurationFromDatabase(string jobId);

        /// <summary>
        /// Hards the delete job and any children.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        void HardDeleteJobAndAnyChildren(string jobId);

        /// <summary>
        /// Soft delete this job from the local agent.  For a VM job, this will also soft delete the child jobs.
        /// </summary>
        /// <param name="jobId">The id of the job to delete.</param>
        /// <param name="userId">The id of the user initiating the delete operation.</param>
        void SoftDeleteJobFromAgent(string jobId, Guid userId);

        /// <summary>
        /// Saves the existing job configuration.
        /// </summary>
        /// <param name="jobConfig">The job config.</param>
        /// <param name="environmentId">The environment id.</param>
        /// <param name="agentResponse">Includes a job token if the config is for a VM job, null otherwise</param>
        void SaveExistingJobConfiguration(JobConfig jobConfig, Guid environmentId, out Result agentResponse);

        /// <summary>
        /// Saves the new job configuration.
        /// </summary>
        /// <param name="jobConfig">The job config.</param>
        /// <param name="computerName">Name of the computer.</param>
        /// <param name="environmentId">The environment id.</param>
        /// <param name="agentResponse">Includes a job token if the config is for a VM job, null otherwise</param>
        void SaveNewJobConfiguration(JobConfig jobConfig, string computerName, Guid environmentId, out Result agentResponse);

        /// <summary>
        /// Retrieves the list of VM environments (vCenter server and cluster) configured in the coordinator.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.Environment> GetEnvironmentList();

        /// <summary>
        /// Retrieves the specified VM environment (vCenter server and cluster) configured in the coordinator.
        /// </summary>
        /// <returns></returns>
        TalviVel.Shared.AgentAPI.SOAP.Environment GetEnvironment(Guid environmentId);

        /// <summary>
        /// Registers the environment.
        /// </summary>
        /// <param name="environmentId">The environment id.</param>
        /// <param name="hostOrClusterName">Name of the host or cluster.</param>
        /// <param name="usernameAndDomain">The username and domain.</param>
        /// <param name="password">The password.</param>
        /// <returns></returns>
        TalviVel.Shared.AgentAPI.SOAP.Environment RegisterEnvironment(string environmentId, string hostOrClusterName,
            string usernameAndDomain, string password);

        /// <summary>
        /// Loads the restore point list.
        /// </summary>
        /// <param name="vaultComputerIdVmIdPairList">The vault computer id vm id pair list.</param>
        /// <returns></returns>
        ReadOnlyCollection<VirtualMachineSafesetInfo> loadRestorePointList(Pair[] vaultComputerIdVmIdPairList);

        /// <summary>
        /// Recovers the coordinator.
        /// </summary>
        /// <param name="environments">The environments.</param>
        /// <param name="environmentCredentials">The environment credentials.</param>
        /// <param name="sourceCoordinatorConfig">The source coordinator config.</param>
        /// <param name="agentPrivateData">The agent private data.</param>
        /// <param name="vaults">The vaults.</param>
        /// <param name="jobs">The jobs.</param>
        /// <param name="agentInfo">The agent info.</param>
        /// <param name="sourceAgentId">The source agent id.</param>
        /// <param name="jobsToMarkAsDeleted">The list of job IDs that should be marked as deleted in the CV DB after the coordinator recovery succeeds.</param>
        void RecoverCoordinator(
            TalviVel.Shared.AgentAPI.SOAP.Environment[] environments, EnvironmentRegistration[] environmentCredentials,
            CoordinatorConfiguration sourceCoordinatorConfig, CustomObject agentPrivateData, 
            VaultSettings[] vaults, JobConfig[] jobs, AgentInfoDto agentInfo, Guid sourceAgentId, String[] jobsToMarkAsDeleted);

        /// <summary>
        /// Gets the restorable virtual machines.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<RestorableVirtualMachine> GetRestorableVirtualMachines(bool includeBackupStatus);
        
        /// <summary>
        /// Loads the protected virtual machine list.
        /// </summary>
        /// <returns></returns>
        Dictionary<Guid, Tuple<string, string, DateTimeOffset?>> LoadProtectedVirtualmachineList();

        /// <summary>
        /// Gets the environment list.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.Environment> GetEnvironmentListOfOfflineAgent();
        /// <summary>
        /// The offline counterpart of LoadCoordinatorConfiguration, paired with
        /// GetEnvironmentListOfOfflineAgent. It is for the case where Available may be false and
        /// the agent cannot be asked directly.
        /// </summary>
        CoordinatorConfiguration LoadCoordinatorConfigurationOfOfflineAgent();

        /// <summary>
        /// Gets the schedulable files.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<String> GetSchedulableFiles();

        /// <summary>
        /// Gets the custom command.
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="useCache"></param>
        /// <param name="maxValidityForCacheInHours"></param>
        /// <returns></returns>
        CustomCommandDto GetCustomCommand(Guid commandId, bool useCache, int maxValidityForCacheInHours);

        /// <summary>
        /// Gets the custom commands.
        /// </summary>
        /// <returns></returns>
        ReadOnlyCollection<CustomCommandDto> GetCustomCommands();

        /// <summary>
        /// Saves the custom command.
        /// </summary>
        /// <param name="customCommandDto"></param>
        /// <param name="useCache"></param>
        void SaveCustomCommand(CustomCommandDto customCommandDto, bool useCache);

        /// <summary>
        /// Deletes the custom command.
        /// </summary>
        /// <param name="commandId"></param>
        /// <returns></returns>
        void DeleteCustomCommand(Guid commandId);

        /// <summary>
        /// Sets agent reboot required state
        /// </summary>
        /// <returns></returns>
        void SetIsRebootRequired();

        /// <summary>
        /// Search in all job's latest catalogs for files matching, from/to date range, and optional list of filename patters
        /// </summary>
        /// <param name="filenames">A list of filename patterns to search for.  If this list is empty or null, all files within the range of from/to dates will be returned</param>
        /// <param name="from">First date in range of files to search.  If set to DateTime.Min, no lower limit in date range will be applied to the search</param>
        /// <param name="to">Last date in range of files to search.  If set to DateTime.Max, no upper limit in date range will be applied to the search.</param>
        /// <returns></returns>
        List<UNCJobSearchSafesetEntryDto> SearchJobCatalog(List<String> filenames, DateTime from, DateTime to);

        /// <summary>
        /// Start restore (aka job catalog restore / UNJA) on multiple jobs with a single request.
        /// This will call the StartRestore agent method on each job and return the result per toob.
        /// </summary>
        /// <param name="jobRestoreRequest">A start restore request object containing job ids and restore request specied as a string containing one or more comma delimited items.</param>
        /// <returns></returns>
        ReadOnlyCollection<jobRestoreResult> StartRestoreJobs(startJobsRestoreRequest jobRestoreRequest);
        /// <summary>
        /// Takes no arguments and returns nothing. Any outcome of the upgrade has to be read
        /// through other members, such as the upgrade-attempt members of IAgentRepositoryAccess.
        /// </summary>
        void StartUpgrade();
        /// <summary>
        /// Unlike HardDeleteJobFromAgent and SoftDeleteJobFromAgent, this only schedules the
        /// deletion. It covers both the agent and the vault, and records the user who asked for it.
        /// </summary>
        void ScheduleJobForDeletionFromAgentAndVault(string jobId, Guid deletedByUserId);
        /// <summary>
        /// processId is an int, like the ids RunProcess returns. The target datastore is passed as
        /// a UUID string, in the same form as the hostUuId accepted by
        /// LoadVsphereDatastoreCollection.
        /// </summary>
        void StartVSphereRvmrMigration(int processId, string migrateDatastoreUuid);
        /// <summary>
        /// Identified only by processId. It pairs with StartVSphereRvmrMigration for the same
        /// process.
        /// </summary>
        void CancelVSphereRvmrMigration(int processId);
        /// <summary>
        /// Takes the same kind of processId as the other Rvmr members, with the operation settings
        /// carried in parameters.
        /// </summary>
        void MigrateRvmr(int processId, RVMRMigrateOperationParameters parameters);
        /// <summary>
        /// Every option, including which jobs are affected, travels in the one parameters object.
        /// </summary>
        void ClearRansomwareDetections(clearJobsRansomwareDetectionsParameters parameters);
    }
}

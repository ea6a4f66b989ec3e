namespace TalviVel.Shared.AgentAPI.SOAP
{
    /// <summary>
    /// The agent's management service. Every operation reports its status in a <see cref="Result"/>,
    /// alone or inside its response, and returns its data in out parameters or in the response.
    /// </summary>
    public interface Ibuagent_management
    {
        /// <summary>
        /// The address of the agent's service.
        /// </summary>
        string Url { get; set; }

        Result APIVersion(string component, uint clientVersion, out uint version);

        Result AgentPath(string pathType, string jobId, out string path);

        Result GetLiveFeatures(LiveFeaturesRequest request, out LiveFeatures liveFeatures);

        Result MailServerTest(NotificationSettings notificationSettings);

        Result QuerySchedulerState(out string state);

        Result RVMRMigrateOperation(int processId, RVMRMigrateOperationParameters parameters);

        Result SetSchedulerState(string state);

        Result VerifyDataSourceCredentials(string dataSource, Credentials credentials, Pair[] parameters);

        Result availableVirtualServers(string filter, out VirtualServerInfo[] virtualServers);

        Result catalogSearch(catalogSearchRequest request, out SafesetEntryInfo[] entries);

        Result clearJobsRansomwareDetections(clearJobsRansomwareDetectionsParameters parameters);

        Result createVault(VaultSettings vaultSettings, out string vaultComputerId, out string signature);

        Result createVirtualServer(NewVirtualServer virtualServer, out byte[] certificate, out byte[] authKey, out SystemInfo systemInfo);

        Result deleteDataset(string datasetId, bool force);

        Result deleteJob(string jobId);

        Result deleteVault(string vaultComputerId);

        Result downloadCatalogs(string jobId, uint[] safesetIds, out int safesetsDownloaded);

        Result downloadJobForComputer(string vaultComputerId, VaultComputer computer, string jobName);

        Result forceNotify(string callType, Pair[] parameters);

        Result getCatalogSystemStateInfo(string jobId, uint safesetId, out string[] entries);

        Result getDataSourceLiveObjects(string dataSource, string query, Pair[] queryOptions, Credentials credentials, out DataSourceLiveObject[] liveObjects);

        Result getEnvironment(string environmentId, out Environment environment);

        Result getEnvironmentList(out Environment[] environments);

        Result getFeatureOptions(string featureName, out string[] featureOptions);

        Result getFilteredLogPage(string jobId, string logName, FilteredLogBrowseInfo browseInfo, out FilteredLogPage logPage);

        Result getLiveOptions(string optionsType, out string[] options);

        Result getLogPage(string jobId, string logName, LogBrowseInfo browseInfo, out LogPage logPage);

        Result getNode(string environmentId, string nodeId, out Node node);

        Result getNodeList(string environmentId, out Node[] nodes);

        Result getOperatorAction(int processId, out OperatorAction operatorAction);

        Result getRestorableVirtualMachinesList(PairList parameters, out RestorableVirtualMachine[] virtualMachines);

        Result getSubsystemState(string subsystem, out string state);

        Result getSystemInfo(out SystemInfo systemInfo);

        Result getVirtualMachinesList(PairList parameters, out VirtualMachine[] virtualMachines);

        Result getVolumeList(string environmentId, out Volume[] volumes);

        Result loadCompositeProcess(int processId, out CompositeProcess process);

        Result loadCompositeProcesses(string jobId, out CompositeProcess[] processes);

        Result loadComputersForVault(VaultSettings vaultSettings, out VaultComputer[] computers);

        Result loadCoordinatorConfiguration(out CoordinatorConfiguration configuration);

        Result loadDataset(string datasetId, out Dataset dataset, out string signature);

        Result loadDatasetList(out Dataset[] datasets, out string signature);

        Result loadDatasetSummaryList(out DatasetSummary[] datasetSummaries);

        Result loadJobList(string vaultComputerId, out JobInfo[] jobs);

        Result loadJobStatus(string jobId, string statusType, out JobStatus jobStatus);

        Result loadJobsForComputer(string vaultComputerId, VaultComputer computer, out JobInfo[] jobs);

        Result loadLogFileList(string logType, string jobId, out FileInfo[] files);

        Result loadLogFileList2(PairList parameters, out FileInfo[] files);

        Result loadProcesses(string jobId, out Process[] processes);

        Result loadProgress(int processId, out Progress progress);

        Result loadSafesetList(string jobId, out SafesetInfo[] safesets);

        Result loadScheduleConfiguration(string identifier, out ScheduleEntry[] schedules, out string signature);

        Result loadVaults(out VaultSettings[] vaults);

        Result loadVirtualMachineSafesetList(Pair[] virtualMachines, out VirtualMachineSafesetInfo[] safesets);

        Result recoverCoordinator(EnvironmentRegistration[] environments, CoordinatorConfiguration configuration, CustomObject agentPrivateData, VaultSettings[] vaults, JobConfig[] jobs);

        Result registerEnvironment(EnvironmentRegistration registration, out Environment environment);

        Result removeScheduleEntries(string identifier);

        Result restoreCatalogFiles(string jobId, RestoreCatalogInfo restoreCatalogInfo, out int safesetsDownloaded);

        Result restoreVault(VaultSettings vaultSettings, VaultComputer computer);

        Result saveCoordinatorConfiguration(CoordinatorConfiguration configuration, out string signature);

        Result saveDataset(Dataset dataset, ref string signature, out string datasetId);

        Result saveDatasetList(Dataset[] datasets, ref string signature);

        Result saveScheduleConfiguration(string identifier, ScheduleEntry[] schedules, ref string signature);

        Result saveVault(VaultSettings vaultSettings, out string signature);

        Result setOperatorAction(int processId, uint requestId, string action);

        Result startAdHocAutoUpgrade();

        Result startJobsRestore(startJobsRestoreRequest request, out jobRestoreResult[] restoreResults);

        Result stopProcess(int processId, bool terminate);

        Result testVaultRegistration(VaultSettings vaultSettings);

        Result vSphereRVMRMigrateOperation(int processId, vSphereRVMRMigrateOperationParameters parameters);

        Result vaultSupportedFeatures(string vaultComputerId, out Pair[] features);

        SaveBackupPlanResponse SaveBackupPlan(string environmentId, string jobId, JobConfig jobConfig);

        SaveExistingJobConfigurationResponse SaveExistingJobConfiguration(bool saveSchedule, JobConfig jobConfig);

        SaveNewJobConfigurationResponse SaveNewJobConfiguration(bool saveSchedule, JobConfig jobConfig);

        StartJobResponse StartJob(string jobId, string operation, JobStartParameters parameters);

        BrowseObjectsResponse BrowseObjects(ObjectBrowseInfo browseInfo, string dataSource);

        BrowseSafesetCatalogResponse BrowseSafesetCatalog(ObjectBrowseInfo browseInfo, string jobId, uint[] safesetIds);

        LoadAgentConfigurationResponse LoadAgentConfiguration();

        LoadJobConfigurationResponse LoadJobConfiguration(string jobId, bool loadSchedule);

        SaveAgentConfigurationResponse SaveAgentConfiguration(AgentConfiguration agentConfiguration);
    }
}

namespace TalviVel.Shared.AgentAPI.SOAP
{
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;

    /// <summary>
    /// SOAP 1.1 client of the agent's management service. Requests go to <see cref="SoapHttpClientProtocol.Url"/>
    /// through <see cref="System.Net.WebRequest.Create(System.Uri)"/>, so any scheme registered there can carry them.
    /// </summary>
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "buagent_managementSoap", Namespace = ServiceNamespace)]
    public partial class buagent_management : SoapHttpClientProtocol, Ibuagent_management
    {
        /// <summary>
        /// The XML namespace of the service, its operations and their messages.
        /// </summary>
        public const string ServiceNamespace = "urn:buagent_management";

        /// <remarks/>
        public buagent_management()
        {
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/APIVersion", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result APIVersion(string component, uint clientVersion, out uint version)
        {
            object[] results = this.Invoke("APIVersion", new object[] { component, clientVersion });
            version = (uint)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/AgentPath", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result AgentPath(string pathType, string jobId, out string path)
        {
            object[] results = this.Invoke("AgentPath", new object[] { pathType, jobId });
            path = (string)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/GetLiveFeatures", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result GetLiveFeatures(LiveFeaturesRequest request, out LiveFeatures liveFeatures)
        {
            object[] results = this.Invoke("GetLiveFeatures", new object[] { request });
            liveFeatures = (LiveFeatures)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/MailServerTest", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result MailServerTest(NotificationSettings notificationSettings)
        {
            object[] results = this.Invoke("MailServerTest", new object[] { notificationSettings });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/QuerySchedulerState", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result QuerySchedulerState(out string state)
        {
            object[] results = this.Invoke("QuerySchedulerState", new object[0]);
            state = (string)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/RVMRMigrateOperation", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result RVMRMigrateOperation(int processId, RVMRMigrateOperationParameters parameters)
        {
            object[] results = this.Invoke("RVMRMigrateOperation", new object[] { processId, parameters });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/SetSchedulerState", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result SetSchedulerState(string state)
        {
            object[] results = this.Invoke("SetSchedulerState", new object[] { state });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/VerifyDataSourceCredentials", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result VerifyDataSourceCredentials(string dataSource, Credentials credentials, Pair[] parameters)
        {
            object[] results = this.Invoke("VerifyDataSourceCredentials", new object[] {
                        dataSource,
                        credentials,
                        parameters});
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/availableVirtualServers", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result availableVirtualServers(string filter, out VirtualServerInfo[] virtualServers)
        {
            object[] results = this.Invoke("availableVirtualServers", new object[] { filter });
            virtualServers = (VirtualServerInfo[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/catalogSearch", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result catalogSearch(catalogSearchRequest request, out SafesetEntryInfo[] entries)
        {
            object[] results = this.Invoke("catalogSearch", new object[] { request });
            entries = (SafesetEntryInfo[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/clearJobsRansomwareDetections", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result clearJobsRansomwareDetections(clearJobsRansomwareDetectionsParameters parameters)
        {
            object[] results = this.Invoke("clearJobsRansomwareDetections", new object[] { parameters });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/createVault", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result createVault(VaultSettings vaultSettings, out string vaultComputerId, out string signature)
        {
            object[] results = this.Invoke("createVault", new object[] { vaultSettings });
            vaultComputerId = (string)results[1];
            signature = (string)results[2];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/createVirtualServer", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result createVirtualServer(NewVirtualServer virtualServer, out byte[] certificate, out byte[] authKey, out SystemInfo systemInfo)
        {
            object[] results = this.Invoke("createVirtualServer", new object[] { virtualServer });
            certificate = (byte[])results[1];
            authKey = (byte[])results[2];
            systemInfo = (SystemInfo)results[3];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/deleteDataset", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result deleteDataset(string datasetId, bool force)
        {
            object[] results = this.Invoke("deleteDataset", new object[] { datasetId, force });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/deleteJob", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result deleteJob(string jobId)
        {
            object[] results = this.Invoke("deleteJob", new object[] { jobId });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/deleteVault", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result deleteVault(string vaultComputerId)
        {
            object[] results = this.Invoke("deleteVault", new object[] { vaultComputerId });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/downloadCatalogs", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result downloadCatalogs(string jobId, uint[] safesetIds, out int safesetsDownloaded)
        {
            object[] results = this.Invoke("downloadCatalogs", new object[] { jobId, safesetIds });
            safesetsDownloaded = (int)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/downloadJobForComputer", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result downloadJobForComputer(string vaultComputerId, VaultComputer computer, string jobName)
        {
            object[] results = this.Invoke("downloadJobForComputer", new object[] {
                        vaultComputerId,
                        computer,
                        jobName});
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/forceNotify", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result forceNotify(string callType, Pair[] parameters)
        {
            object[] results = this.Invoke("forceNotify", new object[] { callType, parameters });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getCatalogSystemStateInfo", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getCatalogSystemStateInfo(string jobId, uint safesetId, out string[] entries)
        {
            object[] results = this.Invoke("getCatalogSystemStateInfo", new object[] { jobId, safesetId });
            entries = (string[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getDataSourceLiveObjects", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getDataSourceLiveObjects(string dataSource, string query, Pair[] queryOptions, Credentials credentials, out DataSourceLiveObject[] liveObjects)
        {
            object[] results = this.Invoke("getDataSourceLiveObjects", new object[] {
                        dataSource,
                        query,
                        queryOptions,
                        credentials});
            liveObjects = (DataSourceLiveObject[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getEnvironment", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getEnvironment(string environmentId, out Environment environment)
        {
            object[] results = this.Invoke("getEnvironment", new object[] { environmentId });
            environment = (Environment)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getEnvironmentList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getEnvironmentList(out Environment[] environments)
        {
            object[] results = this.Invoke("getEnvironmentList", new object[0]);
            environments = (Environment[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getFeatureOptions", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getFeatureOptions(string featureName, out string[] featureOptions)
        {
            object[] results = this.Invoke("getFeatureOptions", new object[] { featureName });
            featureOptions = (string[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getFilteredLogPage", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getFilteredLogPage(string jobId, string logName, FilteredLogBrowseInfo browseInfo, out FilteredLogPage logPage)
        {
            object[] results = this.Invoke("getFilteredLogPage", new object[] {
                        jobId,
                        logName,
                        browseInfo});
            logPage = (FilteredLogPage)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getLiveOptions", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getLiveOptions(string optionsType, out string[] options)
        {
            object[] results = this.Invoke("getLiveOptions", new object[] { optionsType });
            options = (string[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getLogPage", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getLogPage(string jobId, string logName, LogBrowseInfo browseInfo, out LogPage logPage)
        {
            object[] results = this.Invoke("getLogPage", new object[] {
                        jobId,
                        logName,
                        browseInfo});
            logPage = (LogPage)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getNode", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getNode(string environmentId, string nodeId, out Node node)
        {
            object[] results = this.Invoke("getNode", new object[] { environmentId, nodeId });
            node = (Node)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getNodeList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getNodeList(string environmentId, out Node[] nodes)
        {
            object[] results = this.Invoke("getNodeList", new object[] { environmentId });
            nodes = (Node[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getOperatorAction", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getOperatorAction(int processId, out OperatorAction operatorAction)
        {
            object[] results = this.Invoke("getOperatorAction", new object[] { processId });
            operatorAction = (OperatorAction)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getRestorableVirtualMachinesList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getRestorableVirtualMachinesList(PairList parameters, out RestorableVirtualMachine[] virtualMachines)
        {
            object[] results = this.Invoke("getRestorableVirtualMachinesList", new object[] { parameters });
            virtualMachines = (RestorableVirtualMachine[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getSubsystemState", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getSubsystemState(string subsystem, out string state)
        {
            object[] results = this.Invoke("getSubsystemState", new object[] { subsystem });
            state = (string)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getSystemInfo", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getSystemInfo(out SystemInfo systemInfo)
        {
            object[] results = this.Invoke("getSystemInfo", new object[0]);
            systemInfo = (SystemInfo)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getVirtualMachinesList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getVirtualMachinesList(PairList parameters, out VirtualMachine[] virtualMachines)
        {
            object[] results = this.Invoke("getVirtualMachinesList", new object[] { parameters });
            virtualMachines = (VirtualMachine[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/getVolumeList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result getVolumeList(string environmentId, out Volume[] volumes)
        {
            object[] results = this.Invoke("getVolumeList", new object[] { environmentId });
            volumes = (Volume[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadCompositeProcess", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadCompositeProcess(int processId, out CompositeProcess process)
        {
            object[] results = this.Invoke("loadCompositeProcess", new object[] { processId });
            process = (CompositeProcess)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadCompositeProcesses", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadCompositeProcesses(string jobId, out CompositeProcess[] processes)
        {
            object[] results = this.Invoke("loadCompositeProcesses", new object[] { jobId });
            processes = (CompositeProcess[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadComputersForVault", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadComputersForVault(VaultSettings vaultSettings, out VaultComputer[] computers)
        {
            object[] results = this.Invoke("loadComputersForVault", new object[] { vaultSettings });
            computers = (VaultComputer[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadCoordinatorConfiguration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadCoordinatorConfiguration(out CoordinatorConfiguration configuration)
        {
            object[] results = this.Invoke("loadCoordinatorConfiguration", new object[0]);
            configuration = (CoordinatorConfiguration)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadDataset", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadDataset(string datasetId, out Dataset dataset, out string signature)
        {
            object[] results = this.Invoke("loadDataset", new object[] { datasetId });
            dataset = (Dataset)results[1];
            signature = (string)results[2];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadDatasetList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadDatasetList(out Dataset[] datasets, out string signature)
        {
            object[] results = this.Invoke("loadDatasetList", new object[0]);
            datasets = (Dataset[])results[1];
            signature = (string)results[2];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadDatasetSummaryList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadDatasetSummaryList(out DatasetSummary[] datasetSummaries)
        {
            object[] results = this.Invoke("loadDatasetSummaryList", new object[0]);
            datasetSummaries = (DatasetSummary[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadJobList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadJobList(string vaultComputerId, out JobInfo[] jobs)
        {
            object[] results = this.Invoke("loadJobList", new object[] { vaultComputerId });
            jobs = (JobInfo[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadJobStatus", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadJobStatus(string jobId, string statusType, out JobStatus jobStatus)
        {
            object[] results = this.Invoke("loadJobStatus", new object[] { jobId, statusType });
            jobStatus = (JobStatus)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadJobsForComputer", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadJobsForComputer(string vaultComputerId, VaultComputer computer, out JobInfo[] jobs)
        {
            object[] results = this.Invoke("loadJobsForComputer", new object[] { vaultComputerId, computer });
            jobs = (JobInfo[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadLogFileList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadLogFileList(string logType, string jobId, out FileInfo[] files)
        {
            object[] results = this.Invoke("loadLogFileList", new object[] { logType, jobId });
            files = (FileInfo[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadLogFileList2", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadLogFileList2(PairList parameters, out FileInfo[] files)
        {
            object[] results = this.Invoke("loadLogFileList2", new object[] { parameters });
            files = (FileInfo[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadProcesses", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadProcesses(string jobId, out Process[] processes)
        {
            object[] results = this.Invoke("loadProcesses", new object[] { jobId });
            processes = (Process[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadProgress", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadProgress(int processId, out Progress progress)
        {
            object[] results = this.Invoke("loadProgress", new object[] { processId });
            progress = (Progress)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadSafesetList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadSafesetList(string jobId, out SafesetInfo[] safesets)
        {
            object[] results = this.Invoke("loadSafesetList", new object[] { jobId });
            safesets = (SafesetInfo[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadScheduleConfiguration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadScheduleConfiguration(string identifier, out ScheduleEntry[] schedules, out string signature)
        {
            object[] results = this.Invoke("loadScheduleConfiguration", new object[] { identifier });
            schedules = (ScheduleEntry[])results[1];
            signature = (string)results[2];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadVaults", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadVaults(out VaultSettings[] vaults)
        {
            object[] results = this.Invoke("loadVaults", new object[0]);
            vaults = (VaultSettings[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/loadVirtualMachineSafesetList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result loadVirtualMachineSafesetList(Pair[] virtualMachines, out VirtualMachineSafesetInfo[] safesets)
        {
            object[] results = this.Invoke("loadVirtualMachineSafesetList", new object[] { virtualMachines });
            safesets = (VirtualMachineSafesetInfo[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/recoverCoordinator", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result recoverCoordinator(EnvironmentRegistration[] environments, CoordinatorConfiguration configuration, CustomObject agentPrivateData, VaultSettings[] vaults, JobConfig[] jobs)
        {
            object[] results = this.Invoke("recoverCoordinator", new object[] {
                        environments,
                        configuration,
                        agentPrivateData,
                        vaults,
                        jobs});
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/registerEnvironment", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result registerEnvironment(EnvironmentRegistration registration, out Environment environment)
        {
            object[] results = this.Invoke("registerEnvironment", new object[] { registration });
            environment = (Environment)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/removeScheduleEntries", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result removeScheduleEntries(string identifier)
        {
            object[] results = this.Invoke("removeScheduleEntries", new object[] { identifier });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/restoreCatalogFiles", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result restoreCatalogFiles(string jobId, RestoreCatalogInfo restoreCatalogInfo, out int safesetsDownloaded)
        {
            object[] results = this.Invoke("restoreCatalogFiles", new object[] { jobId, restoreCatalogInfo });
            safesetsDownloaded = (int)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/restoreVault", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result restoreVault(VaultSettings vaultSettings, VaultComputer computer)
        {
            object[] results = this.Invoke("restoreVault", new object[] { vaultSettings, computer });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/saveCoordinatorConfiguration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result saveCoordinatorConfiguration(CoordinatorConfiguration configuration, out string signature)
        {
            object[] results = this.Invoke("saveCoordinatorConfiguration", new object[] { configuration });
            signature = (string)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/saveDataset", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result saveDataset(Dataset dataset, ref string signature, out string datasetId)
        {
            object[] results = this.Invoke("saveDataset", new object[] { dataset, signature });
            signature = (string)results[1];
            datasetId = (string)results[2];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/saveDatasetList", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result saveDatasetList(Dataset[] datasets, ref string signature)
        {
            object[] results = this.Invoke("saveDatasetList", new object[] { datasets, signature });
            signature = (string)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/saveScheduleConfiguration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result saveScheduleConfiguration(string identifier, ScheduleEntry[] schedules, ref string signature)
        {
            object[] results = this.Invoke("saveScheduleConfiguration", new object[] {
                        identifier,
                        schedules,
                        signature});
            signature = (string)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/saveVault", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result saveVault(VaultSettings vaultSettings, out string signature)
        {
            object[] results = this.Invoke("saveVault", new object[] { vaultSettings });
            signature = (string)results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/setOperatorAction", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result setOperatorAction(int processId, uint requestId, string action)
        {
            object[] results = this.Invoke("setOperatorAction", new object[] {
                        processId,
                        requestId,
                        action});
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/startAdHocAutoUpgrade", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result startAdHocAutoUpgrade()
        {
            object[] results = this.Invoke("startAdHocAutoUpgrade", new object[0]);
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/startJobsRestore", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result startJobsRestore(startJobsRestoreRequest request, out jobRestoreResult[] restoreResults)
        {
            object[] results = this.Invoke("startJobsRestore", new object[] { request });
            restoreResults = (jobRestoreResult[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/stopProcess", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result stopProcess(int processId, bool terminate)
        {
            object[] results = this.Invoke("stopProcess", new object[] { processId, terminate });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/testVaultRegistration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result testVaultRegistration(VaultSettings vaultSettings)
        {
            object[] results = this.Invoke("testVaultRegistration", new object[] { vaultSettings });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/vSphereRVMRMigrateOperation", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result vSphereRVMRMigrateOperation(int processId, vSphereRVMRMigrateOperationParameters parameters)
        {
            object[] results = this.Invoke("vSphereRVMRMigrateOperation", new object[] { processId, parameters });
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/vaultSupportedFeatures", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public Result vaultSupportedFeatures(string vaultComputerId, out Pair[] features)
        {
            object[] results = this.Invoke("vaultSupportedFeatures", new object[] { vaultComputerId });
            features = (Pair[])results[1];
            return (Result)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/SaveBackupPlan", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SaveBackupPlanResponse SaveBackupPlan(string environmentId, string jobId, JobConfig jobConfig)
        {
            object[] results = this.Invoke("SaveBackupPlan", new object[] {
                        environmentId,
                        jobId,
                        jobConfig});
            return (SaveBackupPlanResponse)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/SaveExistingJobConfiguration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SaveExistingJobConfigurationResponse SaveExistingJobConfiguration(bool saveSchedule, JobConfig jobConfig)
        {
            object[] results = this.Invoke("SaveExistingJobConfiguration", new object[] { saveSchedule, jobConfig });
            return (SaveExistingJobConfigurationResponse)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/SaveNewJobConfiguration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SaveNewJobConfigurationResponse SaveNewJobConfiguration(bool saveSchedule, JobConfig jobConfig)
        {
            object[] results = this.Invoke("SaveNewJobConfiguration", new object[] { saveSchedule, jobConfig });
            return (SaveNewJobConfigurationResponse)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/StartJob", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public StartJobResponse StartJob(string jobId, string operation, JobStartParameters parameters)
        {
            object[] results = this.Invoke("StartJob", new object[] {
                        jobId,
                        operation,
                        parameters});
            return (StartJobResponse)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/BrowseObjects", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public BrowseObjectsResponse BrowseObjects(ObjectBrowseInfo browseInfo, string dataSource)
        {
            object[] results = this.Invoke("BrowseObjects", new object[] { browseInfo, dataSource });
            return (BrowseObjectsResponse)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/BrowseSafesetCatalog", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public BrowseSafesetCatalogResponse BrowseSafesetCatalog(ObjectBrowseInfo browseInfo, string jobId, uint[] safesetIds)
        {
            object[] results = this.Invoke("BrowseSafesetCatalog", new object[] {
                        browseInfo,
                        jobId,
                        safesetIds});
            return (BrowseSafesetCatalogResponse)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/LoadAgentConfiguration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoadAgentConfigurationResponse LoadAgentConfiguration()
        {
            object[] results = this.Invoke("LoadAgentConfiguration", new object[0]);
            return (LoadAgentConfigurationResponse)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/LoadJobConfiguration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public LoadJobConfigurationResponse LoadJobConfiguration(string jobId, bool loadSchedule)
        {
            object[] results = this.Invoke("LoadJobConfiguration", new object[] { jobId, loadSchedule });
            return (LoadJobConfigurationResponse)results[0];
        }

        /// <remarks/>
        [SoapDocumentMethod(ServiceNamespace + "/SaveAgentConfiguration", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public SaveAgentConfigurationResponse SaveAgentConfiguration(AgentConfiguration agentConfiguration)
        {
            object[] results = this.Invoke("SaveAgentConfiguration", new object[] { agentConfiguration });
            return (SaveAgentConfigurationResponse)results[0];
        }
    }
}

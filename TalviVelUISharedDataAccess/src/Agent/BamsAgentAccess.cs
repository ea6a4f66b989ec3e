/*
 * Turns the IAgentAccess operations the UI needs into calls on the agent's SOAP service, reached
 * through bamsService.Reference. Most methods make one agent call and pass the returned Result
 * through ThrowIfError, so an agent-side error reaches the caller as an exception; returned arrays
 * are then wrapped in a Collection or ReadOnlyCollection. The agent's API version is fetched on
 * the first read of BamsVersion and cached. The Can... properties compare that version with the
 * minimum-version constants, and the dataset, email-test, credential-check and live-feature calls
 * test them before contacting the agent. Some methods do local work around the call: building
 * query Pairs, parsing search dates, copying vault task ids into a saved job, or deleting a new
 * job whose save failed.
 */
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.Logging;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Environment = TalviVel.Shared.AgentAPI.SOAP.Environment;
using LiveFeatures = TalviVel.Shared.AgentAPI.SOAP.LiveFeatures;
using UiLogManager = TalviVel.UI.Shared.Logging.LogManager;

namespace TalviVel.UI.Shared.DataAccess.Agent
{
    /// <summary>
    /// The only state an instance holds is the service reference and the cached agent version, so
    /// two instances over the same service each fetch the version once on their own.
    /// </summary>
    [Serializable]
    public class BamsAgentAccess : IAgentAccess
    {
        #region Private fields
        /// <summary>
        /// Sent with BAMS_VERSION to APIVersion as the name and version of the API this client
        /// speaks; the agent answers with its own version number, which BamsVersion caches.
        /// </summary>
        internal const string BAMS_IDENTIFIER = "BAMS";
        /// <summary>
        /// Also the threshold CanGetLiveFeatures tests, so live features need an agent reporting at
        /// least 7.
        /// </summary>
        internal const uint BAMS_VERSION = 7;
        /// <summary>
        /// Minimum agent versions for optional operations. An agent reporting 5 passes the
        /// job-status (2), log-path (4), email-test (4) and dataset (5) checks but fails credential
        /// verification (6) and live features (7).
        /// </summary>
        internal const uint LOAD_JOB_STATUS_MINIMUM_BAMS_VERSION = 2;
        internal const uint GET_LOG_PATHS_MINIMUM_BAMS_VERSION = 4;
        internal const uint TEST_EMAIL_CONFIGURATION_MINIMUM_BAMS_VERSION = 4;
        internal const uint SUPPORT_DATASETS_MINIMUM_BAMS_VERSION = 5;
        internal const uint VERIFY_DATASOURCE_CREDENTALS_BAMS_VERSION = 6;
        internal const uint SUPPORT_LIVE_FEATURE_VERSION = 7;

        /// <summary>
        /// Set once by the constructor and never null afterwards, so the members call through it
        /// without checking. Protected so derived classes can reach the agent directly.
        /// </summary>
        protected IBamsService bamsService;
        /// <summary>
        /// Null until BamsVersion is first read; after that it holds the version the agent
        /// reported.
        /// </summary>
        private uint? bamsVersion;
        #endregion

        #region Constructors
        /// <summary>
        /// Rejecting null here is what lets every later member dereference bamsService.Reference
        /// without a check.
        /// </summary>
        public BamsAgentAccess(IBamsService bamsService)
        {
            if (bamsService == null)
                throw new ArgumentNullException("bamsService");
            this.bamsService = bamsService;
        }
        #endregion

        #region Internal properties
        internal IBamsService BamsService
        {
            get { return this.bamsService; }
        }

        /// <summary>
        /// Lazily asks the agent for its API version and caches it for the life of this instance.
        /// If the APIVersion call fails, ThrowIfError throws before the assignment, so nothing is
        /// cached and the next read asks again. Virtual so a derived class can supply the version
        /// without a live agent.
        /// </summary>
        internal virtual uint BamsVersion
        {
            get
            {
                if (!bamsVersion.HasValue)
                {
                    uint version;
                    // The out value is stored only after the Result has passed ThrowIfError, so
                    // the cache never holds a version from a failed call.
                    bamsService.Reference.APIVersion(BAMS_IDENTIFIER, BAMS_VERSION, out version).ThrowIfError();
                    bamsVersion = version;
                }
                return bamsVersion.Value;
            }
        }
        #endregion

        #region ICurrentAgentAccess Members
        /// <summary>
        /// A probe, not an error path: any exception, including a transport failure, is swallowed
        /// and reported as false, while an error Result also gives false. Each read makes a fresh
        /// getSystemInfo call; nothing is cached.
        /// </summary>
        public virtual bool Available
        {
            get
            {
                var isAvailable = false;

                try
                {
                    SystemInfo systemInfo;
                    isAvailable = bamsService.Reference.getSystemInfo(out systemInfo).IsSuccess;
                }
                catch { }
                
                return isAvailable;
            }
        }

        /// <summary>
        /// Makes the same getSystemInfo call as Available, but here a failure reaches the caller as
        /// an exception instead of becoming false.
        /// </summary>
        public virtual SystemInfo LoadSystemInfo()
        {
            SystemInfo systemInfo;
            bamsService.Reference.getSystemInfo(out systemInfo).ThrowIfError();
            return systemInfo;
        }
        #endregion

        #region Log Management
        /// <summary>
        /// The job id scopes the filtered log to one job. This overload and the one below differ
        /// only in whether the caller supplies that id.
        /// </summary>
        public virtual FilteredLogPage GetFilteredLogPage(string jobid, string logName, FilteredLogBrowseInfo browserInfo)
        {
            var logPage = (FilteredLogPage)null;
            bamsService.Reference.getFilteredLogPage(jobid, logName, browserInfo, out logPage).ThrowIfError();
            return logPage;
        }       
        #endregion

        #region Support Methods
        /// <summary>
        /// Passes an empty job id, the same form LoadAgentLogFileList and the two-argument
        /// GetLogPage use for agent-level logs.
        /// </summary>
        public FilteredLogPage GetFilteredLogPage(string logName, FilteredLogBrowseInfo logBrowseInfo)
        {
            FilteredLogPage filteredLogPage;
            bamsService.Reference.getFilteredLogPage("", logName, logBrowseInfo, out filteredLogPage).ThrowIfError();
            return filteredLogPage;
        }
        #endregion

        #region Features

        /// <summary>
        /// A missing feature is not treated as an error: ERR_FEATURE_NOT_FOUND yields an empty
        /// array, so callers can iterate the result without a null check. Any other failing status
        /// throws; on success the agent's array is returned as is.
        /// </summary>
        public virtual string[] GetFeatureOptions(string featureName)
        {
            string[] featureOptions;
            var result = bamsService.Reference.getFeatureOptions(featureName, out featureOptions);
            // The status is compared before ThrowIfError runs, because that call would otherwise
            // turn the not-found status into an exception.
            if (result.status == (int)ErrorType.ERR_FEATURE_NOT_FOUND)
            {
                featureOptions = new string[] {};
            }
            else
            {
                result.ThrowIfError();
            }
            return featureOptions;
        }

        /// <summary>
        /// Compares the cached version with BAMS_VERSION (7). Reading BamsVersion here can itself
        /// trigger the one-time version query, so this property can throw if the agent cannot be
        /// reached.
        /// </summary>
        public bool CanGetLiveFeatures
        {
            get { return this.BamsVersion >= BAMS_VERSION; }
        }

        /// <summary>
        /// An older agent gets a BamsException carrying ERR_NOT_SUPPORTED, not the
        /// NotSupportedException the dataset and email guards throw. A caller that handles one of
        /// these exception types does not catch the other.
        /// </summary>
        public LiveFeatures GetLiveFeatures(LiveFeaturesRequest request)
        {
            if (CanGetLiveFeatures)
            {
                LiveFeatures response;
                bamsService.Reference.GetLiveFeatures(request, out response).ThrowIfError();
                return response;
            }
            else
            {
                throw new BamsException(new Result((int)ErrorType.ERR_NOT_SUPPORTED));
            }            
        }
        #endregion

        #region Manage vaults

        #region Synchronous get vaults
        /// <summary>
        /// Collection&lt;T&gt; wraps the array without copying it, so the returned collection has a
        /// fixed size: Add and Remove throw NotSupportedException, while replacing an item by index
        /// writes into the array.
        /// </summary>
        public virtual Collection<VaultSettings> LoadVaultList()
        {
            VaultSettings[] vaultList;
            bamsService.Reference.loadVaults(out vaultList).ThrowIfError();
            return new Collection<VaultSettings>(vaultList);            
        }

        public virtual VaultRegistrationDto LoadVaultRegistrationFromDatabase(Guid vaultComputerId)
        {
            throw new NotImplementedException();
        }

        public virtual Collection<VaultSettings> LoadVaultListFromDatabase()
        {
            throw new NotImplementedException();
        }
        #endregion

        #endregion  

        #region Log file list

        /// <summary>
        /// The empty job id asks the agent for its own log files. LoadJobLogFileList makes the same
        /// call with a job id.
        /// </summary>
        public ReadOnlyCollection<FileInfo> LoadAgentLogFileList(string logType)
        {
            FileInfo[] logFileList;
            bamsService.Reference.loadLogFileList(logType, string.Empty, out logFileList).ThrowIfError();
            return new ReadOnlyCollection<FileInfo>(logFileList);
        }

        /// <summary>
        /// Same loadLogFileList call as LoadAgentLogFileList, scoped to one job by jobId. The
        /// ReadOnlyCollection wraps the agent's array, and its constructor throws
        /// ArgumentNullException if that array is null.
        /// </summary>
        public ReadOnlyCollection<FileInfo> LoadJobLogFileList(string logType, string jobId)
        {
            FileInfo[] logFileList;
            bamsService.Reference.loadLogFileList(logType, jobId, out logFileList).ThrowIfError();
            return new ReadOnlyCollection<FileInfo>(logFileList);
        }

        #endregion

        #region Datasets

        /// <summary>
        /// True when the agent reports version 5 or later. Every dataset method below depends on
        /// this through EnsureDatasetsAreSupported.
        /// </summary>
        public bool CanSupportDatasets
        {
            get
            {
                return this.BamsVersion >= SUPPORT_DATASETS_MINIMUM_BAMS_VERSION;
            }
        }

        /// <summary>
        /// The guard runs first, so on an older agent the only call made is the one-time version
        /// query, and the dataset call itself is never sent.
        /// </summary>
        public ReadOnlyCollection<DatasetSummary> LoadDatasetSummaryList()
        {
            EnsureDatasetsAreSupported();
            DatasetSummary[] datasetSummaryList;
            bamsService.Reference.loadDatasetSummaryList(out datasetSummaryList).ThrowIfError();
            return new ReadOnlyCollection<DatasetSummary>(datasetSummaryList);
        }
        
        /// <summary>
        /// Shared precondition for the dataset operations. Its message names the required version,
        /// and its first use in a session may trigger the version query.
        /// </summary>
        private void EnsureDatasetsAreSupported()
        {
            if (!this.CanSupportDatasets)
                throw new NotSupportedException("This operation requires BAMS version " + SUPPORT_DATASETS_MINIMUM_BAMS_VERSION);
        }

        /// <summary>
        /// The signature returned with the dataset is the value the save methods take back by
        /// reference when the dataset is written.
        /// </summary>
        public Dataset LoadDataset(string datasetId, out string signature)
        {
            EnsureDatasetsAreSupported();

            Dataset dataset;
            bamsService.Reference.loadDataset(datasetId, out dataset, out signature).ThrowIfError();
            return dataset;
        }

        /// <summary>
        /// Returns the whole list together with one signature, which SaveDatasetList expects back.
        /// </summary>
        public ReadOnlyCollection<Dataset> LoadDatasetList(out string signature)
        {
            EnsureDatasetsAreSupported();
            Dataset[] datasets;
            bamsService.Reference.loadDatasetList(out datasets, out signature).ThrowIfError();
            return new ReadOnlyCollection<Dataset>(datasets);
        }

        /// <summary>
        /// The caller's signature goes to the agent, and the agent's updated value is written back
        /// into the same variable. The dataset id the agent returns is discarded, because the
        /// dataset already exists.
        /// </summary>
        public void SaveExistingDataset(Dataset dataset, ref string signature)
        {
            EnsureDatasetsAreSupported();
            string datasetId;
            bamsService.Reference.saveDataset(dataset, ref signature, out datasetId).ThrowIfError();
        }

        /// <summary>
        /// A new dataset is saved with an empty signature. The local exists because an out
        /// parameter cannot be passed by ref. The caller gets back both the id the agent assigned
        /// and the signature for the next save.
        /// </summary>
        public void SaveNewDataset(Dataset dataset, out string datasetId, out string signature)
        {
            EnsureDatasetsAreSupported();
            var signatureValueToPass = string.Empty;
            bamsService.Reference.saveDataset(dataset, ref signatureValueToPass, out datasetId).ThrowIfError();
            signature = signatureValueToPass;
        }

        /// <summary>
        /// Like SaveExistingDataset: the signature passes by ref and is refreshed with the agent's
        /// value on success.
        /// </summary>
        public void SaveDatasetList(Dataset[] datasets, ref string signature)
        {
            EnsureDatasetsAreSupported();
            bamsService.Reference.saveDatasetList(datasets, ref signature).ThrowIfError();
        }

        /// <summary>
        /// The force flag is passed to deleteDataset unchanged.
        /// </summary>
        public void RemoveDataset(string datasetId, bool force)
        {
            EnsureDatasetsAreSupported();
            bamsService.Reference.deleteDataset(datasetId, force).ThrowIfError();
        }
        #endregion

        #region Manage coordinator

        /// <summary>
        /// The newer response style wraps the Result and the payload together, so the Result is
        /// checked before the configuration is read from the response.
        /// </summary>
        public virtual AgentConfiguration LoadAgentConfiguration()
        {
            var response = bamsService.Reference.LoadAgentConfiguration();
            response.Result.ThrowIfError();
            return response.AgentConfiguration;
        }


        public virtual AgentConfiguration LoadAgentConfigurationWithCache(bool fromCache,
            int maxValidityHoursForCachedData)
        {
            throw new NotImplementedException();
        }

        public virtual CoordinatorConfiguration LoadCoordinatorConfiguration()
        {
            CoordinatorConfiguration coordinatorConfiguration;
            bamsService.Reference.loadCoordinatorConfiguration(out coordinatorConfiguration).ThrowIfError();
            return coordinatorConfiguration;
        }

        #endregion

        #region Save to db

        /// <summary>
        /// Both out values are assigned only after ThrowIfError has passed, so agentResult can only
        /// hold a successful Result; failures reach the caller as exceptions.
        /// </summary>
        public virtual void SaveAgentConfiguration(AgentConfiguration agentConfiguration, out string signature, out Result agentResult)
        {      
            var response = bamsService.Reference.SaveAgentConfiguration(agentConfiguration);
            response.Result.ThrowIfError();
            agentResult = response.Result;
            signature = response.Signature;
        }

        public virtual void SaveAgentConfigurationWithCache(AgentConfiguration agentConfiguration, int maxValidityHoursForCachedData, out string signature, out Result agentResult)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Here agentResult is assigned from the agent call before it is checked, and the signature
        /// comes straight from the call's out parameter.
        /// </summary>
        public virtual void SaveCoordinatorConfiguration(CoordinatorConfiguration coordinatorConfiguration, out string signature, out Result agentResult)
        {
            agentResult = bamsService.Reference.saveCoordinatorConfiguration(coordinatorConfiguration, out signature);
            agentResult.ThrowIfError();
        }
        #endregion

        #region Manage jobs

        /// <summary>
        /// True for agent version 2 or later.
        /// </summary>
        public virtual bool CanLoadJobStatus
        {
            get
            {
                return this.BamsVersion >= LOAD_JOB_STATUS_MINIMUM_BAMS_VERSION;
            }
        }

        /// <summary>
        /// Removes the job with a single deleteJob call. HardDeleteJobAndAnyChildren below makes
        /// the same call with no further steps.
        /// </summary>
        public virtual void HardDeleteJobFromAgent(string jobId)
        {
            bamsService.Reference.deleteJob(jobId).ThrowIfError();
        }

        public virtual void HardDeleteJobAndAnyChildren(string jobId)
        {
            bamsService.Reference.deleteJob(jobId).ThrowIfError();
        }

        public virtual void SoftDeleteJobFromAgent(string jobId, Guid userId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A job the agent does not know yields null rather than an exception, so callers must
        /// handle a null status. Any other BamsException is rethrown with a bare throw, which keeps
        /// its stack trace.
        /// </summary>
        public virtual JobStatus LoadJobStatus(string jobId, string statusType)
        {
            JobStatus jobStatus;
            Result result = bamsService.Reference.loadJobStatus(jobId, statusType, out jobStatus);

            try
            {
                result.ThrowIfError();
            }
            catch (BamsException ex)
            {
                // The check uses the error code of the exception's RootCause.
                if (ex.RootCause.ErrorCode == ErrorType.ERR_JOB_NOT_FOUND)
                {
                    return null;
                }
                throw;
            }

            return jobStatus;
        }

        /// <summary>
        /// Forwards an empty string as the vault computer id to the string overload, which passes
        /// it to loadJobList unchanged.
        /// </summary>
        public ReadOnlyCollection<JobInfo> LoadJobInfoList()
        {
            return LoadJobInfoList(string.Empty);
        }

        /// <summary>
        /// The Guid is sent in its default "D" string form.
        /// </summary>
        public ReadOnlyCollection<JobInfo> LoadJobInfoList(Guid vaultComputerId)
        {
            return LoadJobInfoList(vaultComputerId.ToString());
        }

        /// <summary>
        /// The single place where the job list is fetched. The public overloads differ only in the
        /// id string they pass.
        /// </summary>
        protected virtual ReadOnlyCollection<JobInfo> LoadJobInfoList(string vaultComputerId)
        {
            JobInfo[] jobInfoList;
            bamsService.Reference.loadJobList(vaultComputerId, out jobInfoList).ThrowIfError();
            return new ReadOnlyCollection<JobInfo>(jobInfoList);
        }

        /// <summary>
        /// Passes true as the first argument of LoadJobConfiguration and returns only the
        /// JobConfig, after its Result has passed ThrowIfError.
        /// </summary>
        public virtual JobConfig LoadJob(string jobId)
        {
            var response = bamsService.Reference.LoadJobConfiguration(jobId, true);
            response.Result.ThrowIfError();
            return response.JobConfig;
        }

        public virtual JobConfig LoadJobWithCache(string jobId, bool fromCache, int maxValidityHoursForCachedData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the whole response rather than just a status, so callers can read whatever else
        /// the agent sent back after a successful save.
        /// </summary>
        public virtual SaveExistingJobConfigurationResponse SaveExistingJob(JobConfig jobConfig)
        {
            var response = bamsService.Reference.SaveExistingJobConfiguration(true, jobConfig);
            response.Result.ThrowIfError();
            return response;
        }

        public virtual SaveExistingJobConfigurationResponse SaveExistingJobWithCache(JobConfig jobConfig, bool includeCacheSave)
        {
            throw new NotImplementedException();
        }

        public virtual SaveNewJobConfigurationResponse SaveNewJob(JobConfig jobConfig)
        {
            var response = bamsService.Reference.SaveNewJobConfiguration(true, jobConfig);
            response.Result.ThrowIfError();
            return response;
        }

        public virtual SaveNewJobConfigurationResponse SaveNewJobWithCache(JobConfig jobConfig, string computerName, bool includeCacheSave)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// True for agent version 4 or later. GetAgentLogPath and GetJobLogPath do not test it
        /// themselves, so callers check it before calling them.
        /// </summary>
        public bool CanGetLogPaths
        {
            get
            {
                return this.BamsVersion >= GET_LOG_PATHS_MINIMUM_BAMS_VERSION;
            }
        }

        /// <summary>
        /// Asks AgentPath for the LOG path type with an empty job id. The type is sent as the enum
        /// member's name.
        /// </summary>
        public string GetAgentLogPath()
        {
            var logPath = string.Empty;
            this.BamsService.Reference.AgentPath(AgentPathType.LOG.ToString(), string.Empty, out logPath).ThrowIfError();
            return logPath;
        }

        /// <summary>
        /// Same AgentPath call as GetAgentLogPath, using the JOB_LOG type with the job id.
        /// </summary>
        public string GetJobLogPath(string jobId)
        {
            var logPath = string.Empty;
            this.BamsService.Reference.AgentPath(AgentPathType.JOB_LOG.ToString(), jobId, out logPath).ThrowIfError();
            return logPath;
        }

        #endregion

        #region Email notification

        /// <summary>
        /// True for agent version 4 or later. TestEmailConfiguration enforces it.
        /// </summary>
        public bool CanTestEmailConfiguration
        {
            get
            {
                return this.BamsVersion >= TEST_EMAIL_CONFIGURATION_MINIMUM_BAMS_VERSION;
            }
        }

        /// <summary>
        /// On an agent older than version 4 this throws NotSupportedException without sending the
        /// settings. Otherwise the agent tests the mail server with them, and a failure arrives as
        /// an exception.
        /// </summary>
        public void TestEmailConfiguration(NotificationSettings notificationSettings)
        {
            if (!this.CanTestEmailConfiguration)
                throw new NotSupportedException("This operation requires BAMS version " + TEST_EMAIL_CONFIGURATION_MINIMUM_BAMS_VERSION);

            bamsService.Reference.MailServerTest(notificationSettings).ThrowIfError();
        }
        #endregion

        #region Processes

        public ReadOnlyCollection<Process> LoadProcessList(string jobId)
        {
            Process[] processList;
            bamsService.Reference.loadProcesses(jobId, out processList).ThrowIfError();
            return new ReadOnlyCollection<Process>(processList);
        }
        
        public ReadOnlyCollection<CompositeProcess> LoadCompositeProcessList(string jobId)
        {
            CompositeProcess[] compositeProcessList;
            bamsService.Reference.loadCompositeProcesses(jobId, out compositeProcessList).ThrowIfError();
            return new ReadOnlyCollection<CompositeProcess>(compositeProcessList);
        }
        
        /// <summary>
        /// Takes a process id, such as the one RunProcess returns, and loads that process's
        /// composite details.
        /// </summary>
        public CompositeProcess LoadCompositeProcess(int processId)
        {
            CompositeProcess compositeProcess;
            bamsService.Reference.loadCompositeProcess(processId, out compositeProcess).ThrowIfError();
            return compositeProcess;
        }

        /// <summary>
        /// Progress is looked up by process id, so it can be polled with the id RunProcess
        /// returned.
        /// </summary>
        public Progress LoadProgress(int processId)
        {
            Progress progress;
            bamsService.Reference.loadProgress(processId, out progress).ThrowIfError();
            return progress;
        }

        /// <summary>
        /// Passes the terminate flag through with the process id.
        /// </summary>
        public void StopRunningProcess(int processId, bool terminate)
        {
            bamsService.Reference.stopProcess(processId, terminate).ThrowIfError();
        }

        /// <summary>
        /// Starts the operation on the job and returns the process id the agent assigned. That id
        /// is what LoadProgress, StopRunningProcess and the operator-action methods take.
        /// </summary>
        public virtual int RunProcess(string jobId, string operation, JobStartParameters parameters)
        {
            StartJobResponse response = bamsService.Reference.StartJob(jobId, operation, parameters);
            response.Result.ThrowIfError();
            return response.ProcessId;
        }

        #endregion

        #region Manage safesets
        public virtual ReadOnlyCollection<SafesetInfo> LoadSafesetList(string jobId)
        {
            SafesetInfo[] safesetInfoList;
            bamsService.Reference.loadSafesetList(jobId, out safesetInfoList).ThrowIfError();
            return new ReadOnlyCollection<SafesetInfo>(safesetInfoList);
        }
        
        /// <summary>
        /// Downloads catalogs for the listed safeset ids and returns the count the agent reports as
        /// downloaded.
        /// </summary>
        public int DownloadCatalogs(string jobId, uint[] safesetIds)
        {
            int safesetsDownloaded;
            bamsService.Reference.downloadCatalogs(jobId, safesetIds, out safesetsDownloaded).ThrowIfError();
            return safesetsDownloaded;
        }
        
        /// <summary>
        /// Same purpose as the overload above, but the selection travels in a RestoreCatalogInfo
        /// and the agent's restoreCatalogFiles call does the work.
        /// </summary>
        public int DownloadCatalogs(string jobId, RestoreCatalogInfo restoreCatalogInfo)
        {
            int safesetsDownloaded;
            bamsService.Reference.restoreCatalogFiles(jobId, restoreCatalogInfo, out safesetsDownloaded).ThrowIfError();
            return safesetsDownloaded;
        }

        #endregion

        #region Manage vault
        /// <summary>
        /// Writes the vaultComputerId the agent assigned back into the caller's VaultSettings, so
        /// the same object can later be passed to DeleteVault, which sends only that id.
        /// </summary>
        public virtual void RegisterToVault(VaultSettings vaultSettings, out string signature)
        {
            string vaultComputerId;
            bamsService.Reference.createVault(vaultSettings, out vaultComputerId, out signature).ThrowIfError();
            vaultSettings.vaultComputerId = vaultComputerId;
        }

        public virtual void RegisterToVaultByVaultProfile(VaultSettings vaultSettings, Guid vaultProfileId)
        {
            throw new NotImplementedException();
        }

        public virtual void ReRegisterToVaultByVaultProfile(VaultSettings vaultSettings, Guid vaultProfileId, string ReRegisterAsAgentHostName)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Re-registers using the given vault computer through restoreVault.
        /// </summary>
        public virtual void ReRegisterToVault(VaultSettings vaultSettings, VaultComputer computer)
        {
            bamsService.Reference.restoreVault(vaultSettings, computer).ThrowIfError();
        }

        /// <summary>
        /// Returns the agent's new signature for the saved vault settings.
        /// </summary>
        public virtual void SaveVault(VaultSettings vaultSettings, out string signature)
        {
            bamsService.Reference.saveVault(vaultSettings, out signature).ThrowIfError();
            
        }

        /// <summary>
        /// Only the vaultComputerId from the settings is sent to the agent.
        /// </summary>
        public virtual void DeleteVault(VaultSettings vaultSettings)
        {
            bamsService.Reference.deleteVault(vaultSettings.vaultComputerId).ThrowIfError();
        }

        public void TestVault(VaultSettings vaultSettings)
        {
            bamsService.Reference.testVaultRegistration(vaultSettings).ThrowIfError();
        }

        /// <summary>
        /// The settings are cloned so that vaultGuid is cleared only on the copy sent to the agent;
        /// the caller's object keeps its value.
        /// </summary>
        public virtual ReadOnlyCollection<VaultComputer> LoadComputersForVault(VaultSettings vaultSettings)
        {
            VaultComputer[] computerList;
            var vaultSettingsForAgent = Cloner.Clone(vaultSettings);
            vaultSettingsForAgent.vaultGuid = null;
            bamsService.Reference.loadComputersForVault(vaultSettingsForAgent, out computerList).ThrowIfError();
            return new ReadOnlyCollection<VaultComputer>(computerList);
        }

        /// <summary>
        /// After loading, every returned JobInfo is stamped with the requested vault computer id in
        /// string form, so each entry records which vault computer it came from.
        /// </summary>
        public virtual ReadOnlyCollection<JobInfo> LoadJobInfoListForComputerFromVault(Guid vaultComputerId, VaultComputer vaultComputer)
        {
            JobInfo[] jobInfoList;
            bamsService.Reference.loadJobsForComputer(vaultComputerId.ToString(), vaultComputer, out jobInfoList).ThrowIfError();
            var vaultComputerIdString = vaultComputerId.ToString();
            foreach (var jobInfo in jobInfoList)
            {
                jobInfo.vaultComputerId = vaultComputerIdString;
            }
            return new ReadOnlyCollection<JobInfo>(jobInfoList);
        }

        public virtual void DownloadJobForComputerFromVault(Guid vaultComputerId, VaultComputer vaultComputer, string jobName, string jobId)
        {
            bamsService.Reference.downloadJobForComputer(vaultComputerId.ToString(), vaultComputer, jobName).ThrowIfError();
        }

        /// <summary>
        /// Returns the agent's feature Pairs for the given vault computer.
        /// </summary>
        public virtual Pair[] GetVaultSupportedFeatures(string vaultComputerId)
        {
            var features = (Pair[])null;
            bamsService.Reference.vaultSupportedFeatures(vaultComputerId, out features).ThrowIfError();
            return features;
        }
        #endregion

        #region Browse
        /// <summary>
        /// The data source type is sent as its enum name. The position returned with the entries is
        /// what a caller needs to continue the browse.
        /// </summary>
        public virtual ReadOnlyCollection<ObjectEntryInfo> BrowseObjects(ObjectBrowseInfo browseRequest, DataSourceType dataSourceType, out BrowsePosition position)
        {
            var response = bamsService.Reference.BrowseObjects(browseRequest, dataSourceType.ToString());
            response.Result.ThrowIfError();
            position = response.BrowsePosition;
            return new ReadOnlyCollection<ObjectEntryInfo>(response.Entries);
        }

        /// <summary>
        /// Fails early on a null request before contacting the agent. safesetIds is enumerated once
        /// into an array, and ToArray throws ArgumentNullException if it is null.
        /// </summary>
        public virtual ReadOnlyCollection<SafesetEntryInfo> BrowseCatalog(ObjectBrowseInfo browseRequest, string jobId, IEnumerable<uint> safesetIds, out BrowsePosition position)
        {
            if (browseRequest == null)
            {
                throw new ArgumentNullException("browseRequest");
            }

            var arrSafesetIds = safesetIds.ToArray();
            var response = bamsService.Reference.BrowseSafesetCatalog(browseRequest, jobId, arrSafesetIds);
            response.Result.ThrowIfError();
            position = response.BrowsePosition;
            return new ReadOnlyCollection<SafesetEntryInfo>(response.Entries);
        }

        /// <summary>
        /// Lists the system-state entries in one safeset's catalog for the job.
        /// </summary>
        public virtual ReadOnlyCollection<string> GetCatalogSystemStateInfo(string jobId, uint safesetId)
        {
            string[] systemStateEntries;
            bamsService.Reference.getCatalogSystemStateInfo(jobId, safesetId, out systemStateEntries).ThrowIfError();
            return new ReadOnlyCollection<string>(systemStateEntries);
        }
        #endregion

        #region Explicit methods by Data Source
        /// <summary>
        /// Sends the call type as its enum name with null as the second argument.
        /// </summary>
        public void ForceNotification(NotificationCallType callType)
        {
            bamsService.Reference.forceNotify(callType.ToString(), null).ThrowIfError();
        }
        #endregion

        #region Logging
        /// <summary>
        /// Passes an empty job id to read an agent-level log. The overload below takes the job id
        /// from the caller.
        /// </summary>
        public LogPage GetLogPage(string logName, LogBrowseInfo logBrowseInfo)
        {
            LogPage logPage;
            bamsService.Reference.getLogPage(string.Empty, logName, logBrowseInfo, out logPage).ThrowIfError();
            return logPage;
        }

        public LogPage GetLogPage(string jobId, string logName, LogBrowseInfo logBrowseInfo)
        {
            LogPage logPage;
            bamsService.Reference.getLogPage(jobId, logName, logBrowseInfo, out logPage).ThrowIfError();
            return logPage;
        }
        #endregion

        #region CBT Virtual Machine Credential Verification
        /// <summary>
        /// True for agent version 6 or later. VerifyDataSourceCredentials enforces it.
        /// </summary>
        public bool CanVerifyDataSourceCredentials
        {
            get
            {
                return this.BamsVersion >= VERIFY_DATASOURCE_CREDENTALS_BAMS_VERSION;
            }
        }

        /// <summary>
        /// On an older agent this throws NotSupportedException before the credentials are sent.
        /// Otherwise the data source type goes as its enum name with a null third argument.
        /// </summary>
        public void VerifyDataSourceCredentials(DataSourceType dataSourceType, Credentials credentials)
        {
            if (!this.CanVerifyDataSourceCredentials)
                throw new NotSupportedException("This operation requires BAMS version " + VERIFY_DATASOURCE_CREDENTALS_BAMS_VERSION);

            bamsService.Reference.VerifyDataSourceCredentials(dataSourceType.ToString(), credentials, null).ThrowIfError();
        }
        #endregion

        #region VMWare Infrastructure Explorer
        /// <summary>
        /// Live-object query with neither options nor the fourth argument, returning the host list.
        /// </summary>
        public ReadOnlyCollection<DataSourceLiveObject> LoadVsphereHostCollection()
        {
            DataSourceLiveObject[] dataSourceLiveObject;
            bamsService.Reference.getDataSourceLiveObjects(DataSourceType.DATASOURCE_TYPE_VSPHERE.ToString(), LiveObjectQueries_VSPHERE.GET_HOST_LIST.ToString(), null, null, out dataSourceLiveObject).ThrowIfError();
            return new ReadOnlyCollection<DataSourceLiveObject>(dataSourceLiveObject);
        }

        public void SaveVault(VaultSettings vaultSettings)
        {
            string signature;
            // This overload discards the signature; an agent failure is raised as in the overload
            // that returns it.
            bamsService.Reference.saveVault(vaultSettings, out signature).ThrowIfError();
        }

        /// <summary>
        /// The host filter is optional. A null or empty hostUuId sends no options and the agent
        /// returns all datastores; "abc" sends the single pair HOST_UUID=abc.
        /// </summary>
        public ReadOnlyCollection<DataSourceLiveObject> LoadVsphereDatastoreCollection(string hostUuId = null)
        {
            DataSourceLiveObject[] dataSourceLiveObject;
            Pair[] queryOption = string.IsNullOrEmpty(hostUuId) ? null : new Pair[] { new Pair(LiveObjectsQueryOptionItems.HOST_UUID.ToString(), hostUuId) };
            bamsService.Reference.getDataSourceLiveObjects(DataSourceType.DATASOURCE_TYPE_VSPHERE.ToString(), LiveObjectQueries_VSPHERE.GET_DATASTORE_LIST.ToString(), queryOption, null, out dataSourceLiveObject).ThrowIfError();
            return new ReadOnlyCollection<DataSourceLiveObject>(dataSourceLiveObject);
        }

        /// <summary>
        /// Unlike the datastore query, the datastore id pair is always sent, even when datastoreId
        /// is null.
        /// </summary>
        public ReadOnlyCollection<DataSourceLiveObject> LoadVsphereDatastoreFoldersCollection(string datastoreId)
        {
            DataSourceLiveObject[] dataSourceLiveObject;
            var queryOption = new Pair[]
                                  {
                                      new Pair(LiveObjectQueryOptionNames_VSPHERE.DATASTORE_ID.ToString(), datastoreId)
                                  };
            bamsService.Reference.getDataSourceLiveObjects(DataSourceType.DATASOURCE_TYPE_VSPHERE.ToString(), LiveObjectQueries_VSPHERE.GET_FOLDERLIST_FOR_DATASTORE.ToString(),
                queryOption, null, out dataSourceLiveObject).ThrowIfError();
            return new ReadOnlyCollection<DataSourceLiveObject>(dataSourceLiveObject);
        }
        #endregion

        #region Job Type Management
        public virtual ReadOnlyCollection<JobType> LoadJobTypeList()
        {
            throw new Exception("not implemented");
        } 
        #endregion

        #region SQL VSS Browse Root

        /// <summary>
        /// Returns a Collection, not a read-only one, over the agent's array of root nodes.
        /// </summary>
        public virtual Collection<DataSourceLiveObject> LoadSQLVSSRootNodes()
        {
            DataSourceLiveObject[] dataSourceLiveObject;
            bamsService.Reference.getDataSourceLiveObjects(DataSourceType.DATASOURCE_TYPE_VSS_SQL.ToString(), LiveObjectQueries_SQL.GET_ROOT_NODES.ToString(), null, null, out dataSourceLiveObject).ThrowIfError();
            return new Collection<DataSourceLiveObject>(dataSourceLiveObject);
        }
        #endregion

        #region Volume Image Restore

        /// <summary>
        /// Asks the volume-image data source for the drive letters available for a restore.
        /// </summary>
        public virtual ReadOnlyCollection<DataSourceLiveObject> LoadVolumeImageAvailableDriveLetters()
        {
            DataSourceLiveObject[] availableDriveLetters;
            bamsService.Reference.getDataSourceLiveObjects(DataSourceType.DATASOURCE_TYPE_VOLUME_IMAGE.ToString(), LiveObjectQueries_VOLUMEIMAGE.AVAILABLE_DRIVE_LETTERS.ToString(), null, null, out availableDriveLetters).ThrowIfError();
            return new ReadOnlyCollection<DataSourceLiveObject>(availableDriveLetters);
        }

        /// <summary>
        /// Splits the catalog node id into a volume Guid or a display name. For "Disk{&lt;guid
        /// text&gt;}" the text between the braces is parsed, and the display name stays empty. If
        /// there is no '{', or the id is null or empty, the whole id becomes the display name.
        /// </summary>
        public virtual ReadOnlyCollection<DataSourceLiveObject> LoadVolumeImageAvailableRestoreVolumes(string catalogNodeDisplayName, string catalogNodeId, long catalogNodeSize)
        {
            DataSourceLiveObject[] availableVolumes;
            Guid volumeId = Guid.Empty;
            string volumeDisplayName = string.Empty;

            if (!string.IsNullOrEmpty(catalogNodeId) && catalogNodeId.Contains('{'))
            {
                try
                {
                    // When '}' is missing or comes before '{', the length is negative and
                    // Substring throws; the catch then treats the whole id as a display name, as
                    // it does for text that is not a valid Guid.
                    var startIndex = catalogNodeId.IndexOf('{') + 1;
                    var length = catalogNodeId.IndexOf('}') - startIndex;
                    volumeId = new Guid(catalogNodeId.Substring(startIndex, length));
                }
                catch (Exception)
                {
                    volumeDisplayName = catalogNodeId;
                }
            }
            else
            {
                volumeDisplayName = catalogNodeId;
            }
            var destNameParam = new Pair(RestoreVolumeDestinationParameters.DESTINATION_NAME.ToString(), catalogNodeDisplayName);
            // An unparsed volume is sent as an empty string rather than a Guid string. All four
            // parameters are always sent, some possibly empty.
            var destVolumeIdParam = new Pair(RestoreVolumeDestinationParameters.DESTINATION_VOLUME_ID.ToString(), volumeId == Guid.Empty ? string.Empty : volumeId.ToString());
            var destSizeParam = new Pair(RestoreVolumeDestinationParameters.DESTINATION_SIZE.ToString(), catalogNodeSize.ToString());
            var destDispNameParam = new Pair(RestoreVolumeDestinationParameters.DESTINATION_DISPLAY_NAME.ToString(), volumeDisplayName);

            var queryParameters = new[] { destNameParam, destVolumeIdParam, destSizeParam, destDispNameParam };

            bamsService.Reference.getDataSourceLiveObjects(DataSourceType.DATASOURCE_TYPE_VOLUME_IMAGE.ToString(), LiveObjectQueries_VOLUMEIMAGE.AVAILABLE_RESTORE_VOLUMES.ToString(), queryParameters, null, out availableVolumes).ThrowIfError();
            return new ReadOnlyCollection<DataSourceLiveObject>(availableVolumes);
        }
        #endregion

        public virtual void UpdateDescription(string description)
        {
            throw new NotImplementedException();
        }

        public virtual bool CanBeAccessedBy(Guid userId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sends the operator's action for one pending request, identified by requestId, of the
        /// given process.
        /// </summary>
        public virtual void SetOperatorAction(int processId, uint requestId, string action)
        {
            bamsService.Reference.setOperatorAction(processId, requestId, action).ThrowIfError();
        }

        /// <summary>
        /// Returns the operator action the agent reports for the process.
        /// </summary>
        public virtual OperatorAction GetOperatorAction(int processId)
        {
            OperatorAction operatorAction;
            bamsService.Reference.getOperatorAction(processId, out operatorAction).ThrowIfError();
            return operatorAction;
        }

        #region Subsystem
        /// <summary>
        /// The state comes back as the agent's raw string.
        /// </summary>
        public virtual string GetSubsystemState(string subsystem)
        {
            var subsystemState = string.Empty;
            bamsService.Reference.getSubsystemState(subsystem, out subsystemState).ThrowIfError();
            return subsystemState;
        }
        #endregion

        #region Hyper-V

        public virtual ReadOnlyCollection<VirtualServerInfo> LoadVirtualServers(string filter)
        {
            VirtualServerInfo[] virtualServers;
            bamsService.Reference.availableVirtualServers(filter, out virtualServers).ThrowIfError();
            return new ReadOnlyCollection<VirtualServerInfo>(virtualServers);
        }

        /// <summary>
        /// Besides the new server's SystemInfo, the agent returns a certificate and an auth key
        /// through the byte array out parameters.
        /// </summary>
        public virtual SystemInfo CreateVirtualServer(NewVirtualServer virtualServer, out byte[] certificate, out byte[] authKey)
        {
            SystemInfo systemInfo;
            bamsService.Reference.createVirtualServer(virtualServer, out certificate, out authKey, out systemInfo).ThrowIfError();
            return systemInfo;
        }
        #endregion

        #region GetNode
        /// <summary>
        /// Both ids are sent as strings in the getNode call.
        /// </summary>
        public virtual Node GetNode(Guid environmentId, string nodeId)
        {
            Node node;
            bamsService.Reference.getNode(environmentId.ToString(), nodeId.ToString(), out node).ThrowIfError();
            return node;
        }        
        #endregion

        #region Environment Management
        public virtual ReadOnlyCollection<Node> GetNodeList(Guid environmentId)
        {
            Node[] nodeList;
            bamsService.Reference.getNodeList(environmentId.ToString(), out nodeList).ThrowIfError();
            return new ReadOnlyCollection<Node>(nodeList);
        }

        public virtual ReadOnlyCollection<Volume> GetVolumeList(Guid environmentId)
        {
            Volume[] volumeList;
            bamsService.Reference.getVolumeList(environmentId.ToString(), out volumeList).ThrowIfError();
            return new ReadOnlyCollection<Volume>(volumeList);
        }
        
        /// <summary>
        /// Builds an optional filter list. environmentId wins over jobId, so when both are given
        /// only environmentId is sent. The flags are added only when true, with the value "True".
        /// With no environment, a jobId and includeGuestInfo set, the entries are [jobId,
        /// includeGuestInfo=True]; with nothing set the array is empty.
        /// </summary>
        public virtual ReadOnlyCollection<VirtualMachine> GetVirtualMachines(Guid? environmentId, Guid? jobId,
            bool includeGuestInfo, bool includeBackupStatus)
        {
            var list = new List<Pair>();
            if (environmentId.HasValue)
            {
                list.Add(new Pair("environmentId", environmentId.ToString()));
            }
            else if (jobId.HasValue)
            {
                list.Add(new Pair("jobId", jobId.ToString()));
            }

            if (includeGuestInfo)
            {
                list.Add(new Pair("includeGuestInfo", true.ToString()));
            }

            if (includeBackupStatus)
            {
                list.Add(new Pair("includeBackupStatus", true.ToString()));
            }

            var pairList = new PairList { entries = list.ToArray() };

            VirtualMachine[] virtualMachinesList;
            bamsService.Reference.getVirtualMachinesList(pairList, out virtualMachinesList).ThrowIfError();
            return new ReadOnlyCollection<VirtualMachine>(virtualMachinesList);
        }

        #endregion

        #region Job Management
        
        public virtual JobConfig LoadJobConfigurationFromDatabase(string jobId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves the plan and assigns agentResult before checking it. After a successful save, each
        /// include item of the first source gets one alternate: VaultTaskId set to the value of the
        /// first VaultIds entry whose field matches the item's startLocation, ignoring case. For
        /// example, "c:\data" matches "C:\DATA". Only sources[0] is processed.
        /// </summary>
        public virtual void SaveExistingJobConfiguration(JobConfig jobConfig, Guid environmentId, out Result agentResult)
        {
            var saveBackupPlanResponse = bamsService.Reference.SaveBackupPlan(environmentId.ToString(), jobConfig.jobId, jobConfig);
            agentResult = saveBackupPlanResponse.Result;
            saveBackupPlanResponse.Result.ThrowIfError();
            if (jobConfig.sources != null && jobConfig.sources.Count() > 0)
            {
                var sourceIncludeList = jobConfig.sources[0].include;
                foreach (var includeItem in sourceIncludeList)
                {
                    // First throws InvalidOperationException when no VaultIds entry matches an
                    // include item. The plan has already been saved at that point.
                    includeItem.specs[0].alternates = new[]{ new Pair("VaultTaskId",
                                                            saveBackupPlanResponse.VaultIds
                                                            .Where(vti => vti.field.ToUpper() == includeItem.startLocation.ToUpper())
                                                            .Select(vti => vti.value).First())};
                }
            }
        }

        /// <summary>
        /// If the save call throws or returns an error, the method tries to delete the job just
        /// sent, ignores any failure of that delete, and rethrows the original exception. Only
        /// after a successful save are the vault task ids copied into the include items, as in
        /// SaveExistingJobConfiguration.
        /// </summary>
        public virtual void SaveNewJobConfiguration(JobConfig jobConfig, string computerName, Guid environmentId, out Result agentResponse)
        {
            SaveBackupPlanResponse saveBackupPlanResponse;
            try
            {
                saveBackupPlanResponse = bamsService.Reference.SaveBackupPlan(environmentId.ToString(), jobConfig.jobId, jobConfig);
                agentResponse = saveBackupPlanResponse.Result;
                saveBackupPlanResponse.Result.ThrowIfError();
            }
            catch (Exception e)
            {
                try
                {
                    // The Result of this delete is not checked, and any exception from it is
                    // swallowed, so the save failure is what the caller sees.
                    bamsService.Reference.deleteJob(jobConfig.jobId);
                }
                catch { }
                throw e;
            }
            // Same VaultTaskId mapping as in SaveExistingJobConfiguration. This line is reached
            // only when the save succeeded, so saveBackupPlanResponse is assigned here.
            if (jobConfig.sources != null && jobConfig.sources.Count() > 0)
            {
                var sourceIncludeList = jobConfig.sources[0].include;
                foreach (var includeItem in sourceIncludeList)
                {
                    includeItem.specs[0].alternates = new[]{ new Pair("VaultTaskId",
                                                            saveBackupPlanResponse.VaultIds
                                                            .Where(vti => vti.field.ToUpper() == includeItem.startLocation.ToUpper())
                                                            .Select(vti => vti.value).First())};
                }
            }
        }
        #endregion 

        #region Environment Management
        public virtual ReadOnlyCollection<Environment> GetEnvironmentList()
        {
            Environment[] fitnessEnvironmentList;
            bamsService.Reference.getEnvironmentList(out fitnessEnvironmentList).ThrowIfError();
            return new ReadOnlyCollection<Environment>(fitnessEnvironmentList);
        }

        /// <summary>
        /// The environment id is sent in its string form.
        /// </summary>
        public virtual Environment GetEnvironment(Guid environmentId)
        {
            Environment fitnessEnvironment;
            bamsService.Reference.getEnvironment(environmentId.ToString(), out fitnessEnvironment).ThrowIfError();
            return fitnessEnvironment;
        }

        /// <summary>
        /// Splits one "user and domain" string into username and domain with CredentialsHelper. The
        /// credentials are static and for backup use. passwordChanged is true whenever a password
        /// is supplied, including an empty one, and false only for null.
        /// </summary>
        public virtual Environment RegisterEnvironment(string environmentId, string hostOrClusterName, string usernameAndDomain, string password)
        {
            var environmentRegistration = new EnvironmentRegistration
            {
                id = environmentId,
                name = hostOrClusterName,
                credentials = new Credentials
                {
                     username = CredentialsHelper.ExtractUsername(usernameAndDomain),
                     domain = CredentialsHelper.ExtractDomain(usernameAndDomain),
                     Method = CredentialMethod.STATIC,
                     password = password,
                     passwordChanged = password != null,
                     Consumer = CredentialConsumer.BACKUP
                }                
            };
            Environment environment;
            bamsService.Reference.registerEnvironment(environmentRegistration, out environment).ThrowIfError();
            return environment;
        }
        #endregion       

        #region Schedule
        /// <summary>
        /// true maps to ACTIVE and false to PAUSED; the agent receives the enum member's name.
        /// </summary>
        public virtual void SetSchedulerState(bool isEnabled)
        {
            string state = isEnabled ? SchedulerState.ACTIVE.ToString() : SchedulerState.PAUSED.ToString();
            bamsService.Reference.SetSchedulerState(state).ThrowIfError();
        }
        #endregion

        #region supports detailed job logs
        /// <summary>
        /// The filter travels as a PairList through loadLogFileList2, unlike the string-based
        /// overload above.
        /// </summary>
        public virtual ReadOnlyCollection<FileInfo> LoadJobLogFileList(PairList filterParams)
        {
            FileInfo[] logFileList;
            bamsService.Reference.loadLogFileList2(filterParams, out logFileList).ThrowIfError();
            return new ReadOnlyCollection<FileInfo>(logFileList);
        }

        /// <summary>
        /// Each read queries the agent. The state is upper-cased with invariant rules before being
        /// compared with the ACTIVE name, so "active" also counts as enabled, and any other state
        /// gives false.
        /// </summary>
        public virtual bool IsSchedulerEnabled
        {
            get
            {
                string state;
                bamsService.Reference.QuerySchedulerState(out state).ThrowIfError();
                return state.ToUpperInvariant() == SchedulerState.ACTIVE.ToString();
            }
        }

        #endregion
        #region Restore Operations
        /// <summary>
        /// Each Pair carries a vault computer id and a VM id, and the agent returns the matching
        /// restore points.
        /// </summary>
        public ReadOnlyCollection<VirtualMachineSafesetInfo> loadRestorePointList(Pair[] vaultComputerIdVmIdPairList)
        {
            VirtualMachineSafesetInfo[] safesetInfoList;
            bamsService.Reference.loadVirtualMachineSafesetList(vaultComputerIdVmIdPairList, out safesetInfoList).ThrowIfError();
            return new ReadOnlyCollection<VirtualMachineSafesetInfo>(safesetInfoList);
        }
        
        #endregion

        #region Disaster Recovery

        /// <summary>
        /// The agent is sent one recoverCoordinator call with the environment credentials, source
        /// coordinator configuration, private data, vaults and jobs.
        /// </summary>
        public virtual void RecoverCoordinator(Environment[] environments, EnvironmentRegistration[] environmentCredentials, CoordinatorConfiguration sourceCoordinatorConfig,
                                                CustomObject agentPrivateData, VaultSettings[] vaults, JobConfig[] jobs, AgentInfoDto agentInfo, Guid sourceAgentId, string[] jobsToMarkAsDeleted)
        {
            bamsService.Reference.recoverCoordinator(environmentCredentials, sourceCoordinatorConfig, agentPrivateData, vaults, jobs).ThrowIfError();
        }
        #endregion

        #region Virtual machines
        /// <summary>
        /// The only option sent is includeBackupStatus, added as "True" when requested; otherwise
        /// the entry array is empty.
        /// </summary>
        public ReadOnlyCollection<RestorableVirtualMachine> GetRestorableVirtualMachines(bool includeBackupStatus)
        {
            RestorableVirtualMachine[] virtualMachinesList;

            var list = new List<Pair>();            

            if (includeBackupStatus)
            {
                list.Add(new Pair("includeBackupStatus", true.ToString()));
            }

            var pairList = new PairList { entries = list.ToArray() };            
            this.bamsService.Reference.getRestorableVirtualMachinesList(pairList, out virtualMachinesList).ThrowIfError();
            return new ReadOnlyCollection<RestorableVirtualMachine>(virtualMachinesList);
        }

        public virtual Dictionary<Guid, Tuple<string, string, DateTimeOffset?>> LoadProtectedVirtualmachineList()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Agent - offline mode
        public virtual CoordinatorConfiguration LoadCoordinatorConfigurationOfOfflineAgent()
        {
            throw new NotImplementedException();
        }

        public virtual ReadOnlyCollection<Environment> GetEnvironmentListOfOfflineAgent()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Custom Commands
        public virtual CustomCommandDto GetCustomCommand(Guid commandId, bool useCache, int maxValidityForCacheInHours)
        {
            throw new NotImplementedException();
        }

        public virtual ReadOnlyCollection<CustomCommandDto> GetCustomCommands()
        {
            throw new NotImplementedException();
        }

        public virtual void SaveCustomCommand(CustomCommandDto customCommandDto, bool useCache)
        {
            throw new NotImplementedException();
        }

        public virtual void DeleteCustomCommand(Guid commandId)
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Custom Commands Redesign

        /// <summary>
        /// Removes the schedule entries that belong to the given file to execute.
        /// </summary>
        public void DeleteCustomCommand(string fileToExecute)
        {            
            this.BamsService.Reference.removeScheduleEntries(fileToExecute).ThrowIfError();
        }

        public virtual ReadOnlyCollection<string> GetSchedulableFiles()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Fetches the schedulable file names as the SCHEDULEABLE_FILES type of live options and
        /// copies them into a list before wrapping it.
        /// </summary>
        protected virtual ReadOnlyCollection<string> GetSchedulableFilesFromAgent()
        {
            var schedulableFiles = new string[0];

            this.BamsService.Reference.getLiveOptions(LiveFeatureType.LIVE_OPTIONS_TYPE_SCHEDULEABLE_FILES.ToString(), out schedulableFiles).ThrowIfError();

            return new ReadOnlyCollection<string>(schedulableFiles.ToList());
        }

        /// <summary>
        /// Loads the file's schedule configuration and keeps only entries whose identifier equals
        /// the file name, ignoring case. Each kept entry gets its position, in agent order, as its
        /// index. For entries "a.bat", "A.BAT" and "b.bat" with file "a.bat", indexes 0 and 1 are
        /// kept. The signature is stored for SaveCustomCommand.
        /// </summary>
        protected virtual CustomCommandDto GetCustomCommand(string fileToExecute)
        {
            ScheduleEntry[] schedules = new ScheduleEntry[0];
            string signature = "";

            this.BamsService.Reference.loadScheduleConfiguration(fileToExecute, out schedules, out signature).ThrowIfError();

            CustomCommandDto cmd = new CustomCommandDto()
            {
                Schedules = new List<CustomCommandScheduleEntryDto>(),
                Signature = signature,
                FileToExecute = fileToExecute
            };

            // The query is lazy, so Count and ElementAt each re-run the filter over the schedules
            // array.
            IEnumerable<ScheduleEntry> fileScheduleEntries = schedules.Where(s => s.identifier.ToUpperInvariant() == fileToExecute.ToUpperInvariant());

            for (int i = 0; i < fileScheduleEntries.Count(); i++)
            {
                CustomCommandScheduleEntryDto schEntry = new CustomCommandScheduleEntryDto(fileScheduleEntries.ElementAt(i), i);

                cmd.Schedules.Add(schEntry);
            }



            return cmd;
        }

        /// <summary>
        /// Entries are sorted by Priority, then each is converted with the DTO's file name. The
        /// Signature loaded by GetCustomCommand goes with them, so the DTO passed here must come
        /// from that load. The refreshed signature stays in the local.
        /// </summary>
        protected virtual void SaveCustomCommand(CustomCommandDto customCommandDto)
        {
            var scheduleEntries = customCommandDto.Schedules.OrderBy(s => s.Priority).Select(s => s.ToSoapObject(customCommandDto.FileToExecute)).ToArray();
            string scheduleSignature = customCommandDto.Signature;
            this.BamsService.Reference.saveScheduleConfiguration(customCommandDto.FileToExecute, scheduleEntries, ref scheduleSignature).ThrowIfError();
        }
        #endregion

        #region IsRebootRequired
        public virtual void SetIsRebootRequired()
        {
            throw new NotImplementedException();
        }
        #endregion

        #region Search
        /// <summary>
        /// Searches catalogs by file name patterns within a safeset date range, converting each hit
        /// into a DTO. A null result from the agent gives an empty list.
        /// </summary>
        public List<UNCJobSearchSafesetEntryDto> SearchJobCatalog(List<String> filenames, DateTime from, DateTime to)
        {
            var result = new List<UNCJobSearchSafesetEntryDto>();
            var searchRequest = new catalogSearchRequest { filenamePatterns = filenames.ToArray(), safesetDate = new DateFilter() };
            // Both bounds use the invariant culture and the "yyyy-MM-ddTHH:mm:ss.ffzzz" pattern:
            // hundredths of a second followed by a UTC offset such as +02:00.
            searchRequest.safesetDate.from = from.ToString("yyyy-MM-ddTHH:mm:ss.ffzzz", System.Globalization.CultureInfo.InvariantCulture);
            searchRequest.safesetDate.to = to.ToString("yyyy-MM-ddTHH:mm:ss.ffzzz", System.Globalization.CultureInfo.InvariantCulture);

            SafesetEntryInfo[] searchResults = null;
            this.BamsService.Reference.catalogSearch(searchRequest, out searchResults).ThrowIfError();

            if (searchResults != null)
            {
                DateTime parsedFileTime = DateTime.MinValue;
                DateTime parsedEndTime = DateTime.MinValue;

                foreach (var item in searchResults)
                {
                    // Dates are parsed with the current culture. One that fails is logged and
                    // replaced by DateTime.MinValue, so a single bad entry does not abort the
                    // whole result.
                    if (!DateTime.TryParse(item.date, out parsedFileTime))
                    {
                        UiLogManager.Logger.Warning("Invalid safeset file date {0} from Agent. Using DateTime.MinValue instead.", item.date);
                        parsedFileTime = DateTime.MinValue;
                    }

                    if (!DateTime.TryParse(item.BackupDate, out parsedEndTime))
                    {
                        UiLogManager.Logger.Warning("Invalid safeset backup date {0} from Agent. Using DateTime.MinValue instead.", item.BackupDate);
                        parsedEndTime = DateTime.MinValue;
                    }

                    // JobName is the part of JobId before the first ':'; "Nightly:123" gives
                    // "Nightly", and an id with no ':' is used whole. A null spec gives an empty
                    // file name.
                    result.Add(new UNCJobSearchSafesetEntryDto
                    {
                        Id = item.safesetId,
                        JobId = item.JobId,
                        JobName = string.IsNullOrEmpty(item.JobId) ? string.Empty : item.JobId.Split(':')[0],
                        Size = item.size,
                        Filename = item.spec != null ? item.spec.name : string.Empty,
                        FilePath = item.FilePath,
                        ModifiedDate = parsedFileTime,
                        BackupDate = parsedEndTime,
                        SafesetEncrypted = item.SafesetEncrypted
                    });
                }
            }

            return result;
        }

        /// <summary>
        /// Starts restores for the requested jobs and returns one result per job as the agent
        /// reports it.
        /// </summary>
        public virtual ReadOnlyCollection<jobRestoreResult> StartRestoreJobs(startJobsRestoreRequest jobRestoreRequest)
        {
            jobRestoreResult[] restoreResult = null;
            bamsService.Reference.startJobsRestore(jobRestoreRequest, out restoreResult).ThrowIfError();
            return new ReadOnlyCollection<jobRestoreResult>(restoreResult);
        }

        #endregion

       /// <summary>
       /// Asks the agent to start an ad hoc automatic upgrade.
       /// </summary>
       public virtual void StartUpgrade()
        {
            this.bamsService.Reference.startAdHocAutoUpgrade().ThrowIfError();
        }

        public virtual void ScheduleJobForDeletionFromAgentAndVault(string jobId, Guid deletedByUserId)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Sends START with the target datastore uuid as its only parameter for the running
        /// process.
        /// </summary>
        public virtual void StartVSphereRvmrMigration(int processId, string migrateDatastoreUuid)
        {
            var request = new vSphereRVMRMigrateOperationParameters
            {
                operation = vSphereRVMRMigrationOperationType.START.ToString(),
                parameters = new Pair[] { new Pair(vSphereRVMRMigrationOpParameters.DATASTORE_UUID.ToString(), migrateDatastoreUuid) }
            };

            this.BamsService.Reference.vSphereRVMRMigrateOperation(processId, request).ThrowIfError();
        }
        /// <summary>
        /// Sends CANCEL with an empty parameter array for the same process.
        /// </summary>
        public virtual void CancelVSphereRvmrMigration(int processId)
        {
            var request = new vSphereRVMRMigrateOperationParameters
            {
                operation = vSphereRVMRMigrationOperationType.CANCEL.ToString(),
                parameters = new Pair[] { }
            };

            this.BamsService.Reference.vSphereRVMRMigrateOperation(processId, request).ThrowIfError();
        }

        /// <summary>
        /// Passes caller-built migration parameters straight to RVMRMigrateOperation for the
        /// process.
        /// </summary>
        public void MigrateRvmr(int processId, RVMRMigrateOperationParameters parameters)
        {
            this.BamsService.Reference.RVMRMigrateOperation(processId, parameters).ThrowIfError();
        }

        /// <summary>
        /// Forwards the parameters unchanged to clearJobsRansomwareDetections; an error Result
        /// becomes an exception.
        /// </summary>
        public virtual void ClearRansomwareDetections(clearJobsRansomwareDetectionsParameters parameters)
        {
            this.BamsService.Reference.clearJobsRansomwareDetections(parameters).ThrowIfError();
        }
    }
}

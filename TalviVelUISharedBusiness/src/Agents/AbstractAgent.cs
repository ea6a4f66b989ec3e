/*
 * Wraps one agent connection, held in agentAccess, in business-level operations. Each public
 * method checks its arguments, converts business objects to SOAP or DTO form, calls agentAccess
 * and wraps the reply in business objects such as JobInfo, Safeset, Vault, Process or INode. The
 * constructor sets the shared fields agentAccess, agentFeatures and systemInfo, and later calls
 * only read them; AgentFeatures flags choose between call variants. Many methods translate
 * BamsException root-cause codes and DataAccessException reasons into business exception reasons.
 * Jobs start through RunProcess with an operation-name string, browsing pages through
 * BrowsePosition, and live-feature answers are folded into numeric status values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Net;

using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Browsing.Exchange;
using TalviVel.UI.Shared.Business.Browsing.Exchange.Catalog;
using TalviVel.UI.Shared.Business.Browsing.FileSystem;
using TalviVel.UI.Shared.Business.Browsing.FileSystem.Catalog;
using TalviVel.UI.Shared.Business.Browsing.Oracle;
using TalviVel.UI.Shared.Business.Browsing.SQL;
using TalviVel.UI.Shared.Business.Browsing.SQL.Catalog;
using TalviVel.UI.Shared.Business.Browsing.VIMG;
using TalviVel.UI.Shared.Business.Browsing.VIMG.Catalog;
using TalviVel.UI.Shared.Business.Browsing.Vsphere;
using TalviVel.UI.Shared.Business.Browsing.Vsphere.Catalog;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Companies;
using TalviVel.UI.Shared.Business.CustomCommands;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.VIMG;
using TalviVel.UI.Shared.Business.Jobs.Schedule;
using TalviVel.UI.Shared.Business.Jobs.Search;
using TalviVel.UI.Shared.Business.Log;
using static TalviVel.UI.Shared.Business.Log.LogType;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.Agent;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;

using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using BackupOptions = TalviVel.UI.Shared.Business.Jobs.BackupOptions;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;
using DataSource = TalviVel.UI.Shared.Business.Jobs.DataSource;
using JobInfo = TalviVel.UI.Shared.Business.Jobs.JobInfo;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;
using LiveFeatures = TalviVel.Shared.Constants.LiveFeatures;
using Process = TalviVel.UI.Shared.Business.Processes.Process;
using JobStatus = TalviVel.UI.Shared.Business.Jobs.JobStatus;
using LogFilterType = TalviVel.UI.Shared.Business.Log.LogFilterType;
using OperatorAction = TalviVel.UI.Shared.Business.Processes.OperatorAction;
using Progress = TalviVel.UI.Shared.Business.Processes.Progress;
using ScheduleEntry = TalviVel.UI.Shared.Business.Jobs.Schedule.ScheduleEntry;
using ScheduleCycle = TalviVel.UI.Shared.Business.Jobs.Schedule.ScheduleCycle;

namespace TalviVel.UI.Shared.Business.Agents
{
    /// <summary>
    /// Base class for agent business objects. Subclasses supply the abstract members and may
    /// override the virtual hooks, such as GetAgentFeatures, GetJobOperation and LoadSafesets; the
    /// other members delegate to agentAccess.
    /// </summary>
    [Serializable()]
    public abstract class AbstractAgent : BusinessObject, IAgentInternal, IAgent
    {
        /// <summary>
        /// LoadJobTypes drops these three types unless JobFactory.AllowEndOfLifedJobs() is true, so
        /// JobTypeSupported also reports them as unsupported.
        /// LoadSupportedJobTypesForRestoreFromAnotherComputer and the browse-tree factories still
        /// handle them.
        /// </summary>
        protected static readonly Set<JobType> EndOfLifedJobTypes = new Set<JobType>(JobType.SqlServer, JobType.ExchangeMapi, JobType.SharePoint);

        /// <summary>
        /// Direct agent data access. Other classes should use the wrapper methods provided
        /// in AbstractAgent to access it.
        /// </summary>
        protected IAgentAccess agentAccess;

        /// <summary>
        /// Built once by the constructor through the virtual GetAgentFeatures and returned by the
        /// virtual AgentFeatures property. Feature checks such as
        /// SupportsRestoreCatalogWithPassword, SupportsBrowseAlternateSafestLocation and
        /// SupportsAutoUpgrade go through that property, so an override of it changes them all.
        /// </summary>
        protected IAgentFeatures agentFeatures;
        /// <summary>
        /// Never null after construction. GetFileSystemSeparator, GetFileSystemDefaultFilter and
        /// GetAgentSystemName read it, and LoadJob passes it on when it builds a NormalAgent.
        /// </summary>
        protected SystemInfo systemInfo;

        /// <summary>
        /// Subclasses implement these members. Each agent kind fills them in against its own access
        /// layer.
        /// </summary>
        public abstract LogPageContent GetFilteredLogPage(string logFileName, LogFilterType filterType, uint pageNumber,
            uint pageSize, JobReference jobReference, CultureInfo culture);

        public abstract IJob CreateDefaultJob(Guid vaultComputerId, string password, string passwordHint,
            int maxValidityHoursForCachedData);

        public abstract IJob CreateJob(Guid vaultComputerId, int maxValidityHoursForCachedData,
            JobSettingsFromJobTemplate jobSettingsFromJobTemplate, TimeSpan scheduleStartTime);

        public abstract AgentConfiguration LoadAgentConfigurationWithCache(bool fromCache,
            int maxValidityHoursForCachedData);

        public abstract void ClearRansomwareDetections(string jobId);

        public abstract List<UNCJobSearchSafesetEntry> SearchJobCatalog(List<string> filenames, DateTime from, DateTime to);

        #region ctor

        /// <summary>
        /// Both arguments are required and are checked before any field is set, so a failed
        /// construction leaves no partly built agent.
        /// </summary>
        protected internal AbstractAgent(IAgentAccess agentAccess, SystemInfo systemInfo)
        {
            if (ReferenceEquals(agentAccess, null))
            {
                throw new ArgumentNullException("agentAccess");
            }

            if (systemInfo == null)
            {
                throw new ArgumentNullException("systemInfo");
            }

            this.agentAccess = agentAccess;
            // GetAgentFeatures is virtual and runs here, before systemInfo is assigned and before
            // a derived constructor's body runs. An override must not depend on systemInfo or on
            // fields the subclass constructor sets.
            this.agentFeatures = GetAgentFeatures();
            this.systemInfo = systemInfo;
        }

        #endregion ctor

        #region Properties

        public bool Available
        {
            // Forwarded on every read with no caching, so the value follows the current state of
            // the access layer.
            get { return agentAccess.Available; }
        }

        public virtual IAgentFeatures AgentFeatures
        {
            get { return agentFeatures; }
        }

        public SystemInfo SystemInfo
        {
            get { return systemInfo; }
        }

        #endregion Properties

        #region Methods

        protected virtual IAgentFeatures GetAgentFeatures()
        {
            // Default feature set built from this agent. Subclasses return their own
            // IAgentFeatures.
            return new AgentFeatures(this);
        }

        #region Log Methods

        public LogFileCollection LoadJobLogFileCollection(Log.LogType.Job type, JobReference jobReference)
        {
            // A job log collection needs a job, so a null reference is rejected here instead of
            // inside LogFileCollection.Load.
            if (ReferenceEquals(jobReference, null))
            {
                throw new ArgumentNullException("jobReference");
            }

            return LogFileCollection.Load(this, type, jobReference);
        }

        public LogFileCollection LoadAgentLogFileCollection(Log.LogType.Agent type)
        {
            // The agent-level overload needs no job reference.
            return LogFileCollection.Load(this, type);
        }

        /// <summary>
        /// Explicit interface member, visible only through IAgentInternal. It reads the same access
        /// flag as the public CanGetLogPaths property.
        /// </summary>
        bool IAgentInternal.CanRetrievePathForLogFile { get { return this.agentAccess.CanGetLogPaths; } }

        #endregion

        #region Vault Methods

        public virtual VaultProfileVaultType GetVaultType(Guid vaultComputerId)
        {
            // Reads the registration stored for the vault computer id. A missing record becomes a
            // JobBusinessException with reason VaultRegistrationDoesNotExist instead of a null
            // result.
            VaultRegistrationDto vault = this.agentAccess.LoadVaultRegistrationFromDatabase(vaultComputerId);

            if (vault == null)
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.VaultRegistrationDoesNotExist);
            }

            // The stored vault type string is parsed, with Unknown passed as the fallback value.
            return EnumParser.Parse(vault.VaultType, VaultProfileVaultType.Unknown);
        }

        public virtual VaultCollection LoadVaultCollection()
        {
            // Builds a fresh collection on each call. LoadVault relies on this and indexes the
            // result.
            return VaultCollection.Load(agentAccess, this);
        }

        #endregion Vault Methods

        #region Config Methods

        public AgentConfiguration LoadAgentConfiguration()
        {
            // Fetches the configuration from the agent on each call, with no cache, and ties it to
            // this agent.
            return new AgentConfiguration(agentAccess.LoadAgentConfiguration(), this);
        }

        /// <summary>
        /// Saves the configuration to the agent.
        /// </summary>
        /// <param name="agentConfiguration">Configuration to save. Required.</param>
        public void SaveAgentConfiguration(AgentConfiguration agentConfiguration, out AlertStatus agentResponse)
        {
            if (agentConfiguration == null)
            {
                throw new ArgumentNullException("agentConfiguration");
            }

            // The business configuration is flattened into its SOAP form before sending.
            TalviVel.Shared.AgentAPI.SOAP.AgentConfiguration request = agentConfiguration.ToSoapObject();
            string hmac;
            Result result;
            // The save returns an HMAC and a Result through out parameters.
            this.agentAccess.SaveAgentConfiguration(request, out hmac, out result);
            // The returned HMAC is written back onto the caller's configuration object, so that
            // object carries the agent's current signature for any later save.
            agentConfiguration.Signature = hmac;
            // The agent's Result reaches the caller only through the agentResponse out parameter,
            // wrapped in an AlertStatus.
            agentResponse = new AlertStatus(result);
        }

        #endregion Config Methods

        #region Job Methods

        public ReadOnlyCollection<JobInfo> LoadJobInfoCollection()
        {
            // Wraps every SOAP job entry the agent returns, in the agent's order, and exposes the
            // list read-only.
            List<JobInfo> jobList = new List<JobInfo>();

            foreach (TalviVel.Shared.AgentAPI.SOAP.JobInfo soapJobInfo in agentAccess.LoadJobInfoList())
            {
                JobInfo jobInfo = new JobInfo(soapJobInfo);
                jobList.Add(jobInfo);
            }

            return new ReadOnlyCollection<JobInfo>(jobList);
        }

        public ReadOnlyCollection<JobInfo> LoadJobInfoCollection(VaultReference vaultReference)
        {
            List<JobInfo> jobList = new List<JobInfo>();

            // Only jobs for the given vault computer are requested. vaultReference is dereferenced
            // without a null check, so it must not be null.
            foreach (TalviVel.Shared.AgentAPI.SOAP.JobInfo soapJobInfo in agentAccess.LoadJobInfoList(vaultReference.VaultComputerId))
            {
                JobInfo jobInfo = new JobInfo(soapJobInfo);
                jobList.Add(jobInfo);
            }

            return new ReadOnlyCollection<JobInfo>(jobList);
        }

        public JobInfo LoadJobInfoById(string jobId)
        {
            JobInfo result;

            // Loads the whole job list and keeps the first entry whose jobId matches the string
            // exactly. String == is an ordinal, case-sensitive comparison.
            TalviVel.Shared.AgentAPI.SOAP.JobInfo soapObject =
                agentAccess.LoadJobInfoList().Where(entry => entry.jobId == jobId).FirstOrDefault();

            if (soapObject == null)
            {
                // An unknown id raises JobDoesNotExist instead of returning null.
                throw new JobBusinessException(JobBusinessException.ReasonType.JobDoesNotExist);
            }

            result = new JobInfo(soapObject);

            return result;
        }

        public JobStatus LoadJobStatus(JobReference jobReference, JobStatus.JobStatusType jobStatusType)
        {
            if (ReferenceEquals(jobReference, null))
            {
                throw new ArgumentNullException("jobReference");
            }

            // JobStatus.Load returns null for a job with no recorded status.
            JobStatus jobStatus = JobStatus.Load(agentAccess, jobReference, jobStatusType);

            if (ReferenceEquals(jobStatus, null))
            {
                // The null case is turned into a never-run status, so callers always get an object
                // for a valid job reference.
                return JobStatus.CreateNeverRunJobStatus(jobReference, jobStatusType);
            }

            return jobStatus;
        }

        public virtual IJob LoadJob(JobReference jobReference)
        {
            // The configuration is loaded before the try block, so a failure there is not wrapped
            // as LoadJobFailed.
            AgentConfiguration agentConfiguration = new AgentConfiguration(agentAccess.LoadAgentConfiguration(), this);

            try
            {
                var jobInfo = agentAccess.LoadJob(jobReference.JobId);
                // A vSphere agent restores vSphere jobs only; its other jobs are held by a normal
                // agent on the same access.
                IAgentInternal holder = this is VsphereAgent && jobInfo.Type != JobTypeName.VSphere ? new NormalAgent(agentAccess, systemInfo) : this;
                // JobFactory builds the concrete job from the agent's job data, the configuration
                // and the chosen holder agent.
                return JobFactory.Load(jobInfo, agentConfiguration, holder);
            }
            catch (BamsException ex)
            {
                // Only BamsException is mapped to LoadJobFailed; other exception types propagate
                // unchanged.
                throw new JobBusinessException(JobBusinessException.ReasonType.LoadJobFailed, ex);
            }
        }

        public virtual IJob CreateJob(JobType jobType, VaultReference vaultReference)
        {
            // Each call loads a fresh configuration from the agent before JobFactory creates the
            // job.
            AgentConfiguration agentConfiguration = this.LoadAgentConfiguration();
            return JobFactory.Create(jobType, agentConfiguration, this, vaultReference);
        }

        /// <summary>
        /// Permanetly deletes the job from Agent.
        /// </summary>
        public virtual void HardDeleteJobFromAgent(JobReference jobReference)
        {
            if (ReferenceEquals(jobReference, null))
            {
                throw new ArgumentNullException("jobReference");
            }

            // Only the job id is sent; the agent performs the removal.
            agentAccess.HardDeleteJobFromAgent(jobReference.JobId);
        }
        #endregion Job Methods

        #region Notification Methods

        bool IAgentInternal.CanTestEmailConfiguration
        {
            get { return this.agentAccess.CanTestEmailConfiguration; }
        }

        public void TestEmailConfiguration(NotificationOptions notificationOptions)
        {
            // The options are required because they are converted to the SOAP NotificationSettings
            // request below.
            if (notificationOptions == null)
            {
                throw new ArgumentNullException("notificationOptions");
            }

            NotificationSettings request = notificationOptions.ToSoapObject();
            this.agentAccess.TestEmailConfiguration(request);
        }

        #endregion Notification Methods

        #region Process Methods

        public ReadOnlyCollection<Computer> LoadComputersForVault(Vault vault)
        {
            if (vault == null)
            {
                throw new ArgumentNullException("vault");
            }
            // The vault is sent in SOAP form. The agent may return null, which is treated as an
            // empty list below.
            ReadOnlyCollection<VaultComputer> vaultComputers = agentAccess.LoadComputersForVault(vault.ToSoapObject());

            List<Computer> computers = new List<Computer>();

            if (vaultComputers != null)
            {
                // Each computer is tied to the vault's reference and to this agent, which
                // LoadJobInfoListForComputerFromVault and DownloadJobForComputerFromVault later
                // read back.
                computers.AddRange(vaultComputers.Select(entry => new Computer(entry, vault.VaultReference, this)));
            }

            return new ReadOnlyCollection<Computer>(computers);
        }

        public ReadOnlyCollection<JobInfo> LoadJobInfoListForComputerFromVault(Computer computer)
        {
            if (computer == null)
            {
                throw new ArgumentNullException("computer");
            }

            // The vault computer id is needed to address the request, so a computer without a
            // vault reference is rejected up front.
            if (computer.VaultReference == null)
            {
                throw new ArgumentException("Computer.VaultReference cannot be null when loading jobs");
            }

            // Load the job list from the agent
            ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.JobInfo> jobInfos =
                agentAccess.LoadJobInfoListForComputerFromVault(
                    computer.VaultReference.VaultComputerId,
                    computer.ToSoapObject());

            List<JobInfo> jobList = new List<JobInfo>();

            // A null reply gives an empty read-only collection instead of an exception.
            if (!ReferenceEquals(jobInfos, null))
            {
                jobList.AddRange(jobInfos.Select(soapJobInfo => new JobInfo(soapJobInfo)));
            }

            return new ReadOnlyCollection<JobInfo>(jobList);
        }

        /// <summary>
        /// Convenience method to load the progress of an agent process
        /// </summary>
        public Progress LoadProgress(int processId)
        {
            // Only positive ids are accepted; 0 and negative values throw ArgumentException before
            // the agent is called.
            if (processId <= 0)
            {
                throw new ArgumentException("processId cannot be 0 or negtive number", "processId");
            }

            return new Progress(agentAccess.LoadProgress(processId));
        }

        #endregion Process Methods

        /// <summary>
        /// Downloads the job file needed for restore from DMA
        /// </summary>
        public void DownloadJobForComputerFromVault(Computer computer, string jobName, string jobId)
        {
            // There are no argument checks here. computer and its VaultReference are dereferenced
            // directly, so both must be non-null.
            this.agentAccess.DownloadJobForComputerFromVault(computer.VaultReference.VaultComputerId, computer.ToSoapObject(), jobName, jobId);
        }

        public int DownloadCatalogForJobFromVault(string jobId, uint[] safesetids, string password)
        {
            if (string.IsNullOrEmpty(jobId))
            {
                throw new ArgumentNullException("jobId");
            }

            // A null array and an empty array both raise ArgumentNullException, so at least one
            // safeset id must be given.
            if (safesetids == null || safesetids.Count() == 0)
            {
                throw new ArgumentNullException("safesetids");
            }

            // Agents that support catalogs with passwords get a RestoreCatalogInfo carrying the
            // ids and password. Other agents get the id array alone, and the password is not sent.
            if (AgentFeatures.SupportsRestoreCatalogWithPassword)
            {
                RestoreCatalogInfo info = new RestoreCatalogInfo();
                info.safesetIds = safesetids;
                info.password = password;
                // The int returned by DownloadCatalogs is passed through unchanged.
                return this.agentAccess.DownloadCatalogs(jobId, info);
            }
            else
            {
                return this.agentAccess.DownloadCatalogs(jobId, safesetids);
            }
        }

        /// <summary>
        /// Convenience method to load the agent process list
        /// </summary>
        public ReadOnlyCollection<Process> LoadProcessCollection()
        {
            // The process list is rebuilt with job ids. Processes arrive with a job name only, so
            // each is first matched to a job by name. Job names that belong to more than one job
            // are settled by asking the agent for each such job's processes. Finally every process
            // is wrapped with the job type of its matched job.
            List<Process> processList = new List<Process>();
            // This processLIst doesnot have Job Id
            ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.Process> soapProcessList =
                agentAccess.LoadProcessList(string.Empty);
            // This second list copies the references of the first, so jobId values set later on
            // entries of soapProcessList also appear here. Processes found only through per-job
            // queries are appended to it.
            List<TalviVel.Shared.AgentAPI.SOAP.Process> soapProcessListWithJobId =
                new List<TalviVel.Shared.AgentAPI.SOAP.Process>(soapProcessList);

            // load job info list
            ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.JobInfo>
                soapJobInfoList = agentAccess.LoadJobInfoList();
            List<string> subProcess = new List<string>();
            foreach (TalviVel.Shared.AgentAPI.SOAP.Process processEntry in soapProcessList)
            {
                // First pass: the first job whose name equals the process's job name supplies the
                // jobId. With duplicate names this can be the wrong job; the per-job pass below
                // corrects it.
                TalviVel.Shared.AgentAPI.SOAP.JobInfo jobInfo =
                    soapJobInfoList.FirstOrDefault(j => j.name == processEntry.jobName);

                if (jobInfo != null)
                {
                    processEntry.jobId = jobInfo.jobId;
                }

                IEnumerable<TalviVel.Shared.AgentAPI.SOAP.JobInfo> jobInfoList =
                    soapJobInfoList.Where(j => j.name == processEntry.jobName);
                // Example: jobs with ids 1 and 2 are both named Daily, and process 7 runs Daily.
                // The first pass sets process 7 to job 1 and adds ids 1 and 2 here. Querying job 2
                // later returns process 7, which then ends with jobId 2.
                if (jobInfoList.Count() > 1)
                {
                    // there are multi jobs which have the same job name
                    // but we cannot retrive job id from process object
                    // as workaround, we will keep all the names for now
                    // and query the agent to retrive the job corresponding to processes
                    // and save to the object with the same process id.
                    subProcess.AddRange(jobInfoList.Select(j => j.jobId));
                }
            }

            // A duplicated name adds its job ids once for each process that carries it, so
            // duplicates are removed before the agent is queried per job.
            subProcess = subProcess.Distinct().ToList();
            foreach (string job in subProcess)
            {
                // One agent call per ambiguous job id. Each returned process is matched to the
                // first-pass list by processId; SingleOrDefault throws if two listed processes
                // share an id.
                foreach (TalviVel.Shared.AgentAPI.SOAP.Process processEntry in agentAccess.LoadProcessList(job))
                {
                    TalviVel.Shared.AgentAPI.SOAP.Process process = soapProcessList.
                        SingleOrDefault(p => p.processId == processEntry.processId);

                    if (process != null)
                    {
                        // A process already listed takes this job's id and overwrites any guess
                        // from the first pass. If several ambiguous jobs return the same process,
                        // the last one queried wins.
                        process.jobId = job;
                    }
                    else
                    {
                        // A process returned only by the per-job query is tagged with that job and
                        // added so it still appears in the result.
                        processEntry.jobId = job;
                        soapProcessListWithJobId.Add(processEntry);
                    }
                }
            }

            foreach (TalviVel.Shared.AgentAPI.SOAP.Process processEntry in soapProcessListWithJobId)
            {
                // SingleOrDefault throws InvalidOperationException if two job entries share a
                // jobId. A process whose jobId matches no job gets JobType.Undefined.
                TalviVel.Shared.AgentAPI.SOAP.JobInfo jobInfo = soapJobInfoList.
                    SingleOrDefault(j => j.jobId == processEntry.jobId);

                // create process entry bo
                Process process = new Process(
                    processEntry,
                    this,
                    jobInfo == null
                    ? Jobs.JobType.Undefined
                    : new Jobs.JobType(jobInfo.type));

                processList.Add(process);
            }

            return new ReadOnlyCollection<Process>(processList);
        }

        /// <summary>
        /// Stop running process. Return true if agent responds ok, otherwise return false.
        /// </summary>
        public bool StopRunningProcess(Process process)
        {
            // A null process throws ArgumentNullException before the try block, so that case is
            // not reported as false.
            bool success = false;
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            // Any exception from the stop request is caught and the method returns false; the
            // exception itself is not reported to the caller.
            try
            {
                agentAccess.StopRunningProcess(process.ProcessId, false);
                success = true;
            }
            catch
            {
            }

            return success;
        }

        /// <summary>
        /// Terminates running process.
        /// </summary>
        public void TerminateRunningProcess(Process process)
        {
            if (process == null)
            {
                throw new ArgumentNullException("process");
            }

            // The same agent call as StopRunningProcess with the flag set to true. Unlike
            // StopRunningProcess, exceptions propagate to the caller.
            agentAccess.StopRunningProcess(process.ProcessId, true);
        }

        public virtual int StartBackup(JobReference jobReference, BackupOptions backupOptions)
        {
            if (ReferenceEquals(jobReference, null))
            {
                throw new ArgumentNullException("jobReference");
            }

            if (ReferenceEquals(backupOptions, null))
            {
                throw new ArgumentNullException("backupOptions");
            }

            JobStartParameters jobStartParameters = new JobStartParameters();
            // The agent call takes an array of backup options, so the single options object is
            // wrapped in a one-element array.
            jobStartParameters.backup = new TalviVel.Shared.AgentAPI.SOAP.BackupOptions[] { backupOptions.ToSoapObject() };

            // The operation is sent by its enum name, and the agent's RunProcess result is
            // returned as the method result.
            return agentAccess.RunProcess(jobReference.JobId, JobOperationTypes.Backup.ToString(), jobStartParameters);
        }

        public virtual int StartRapidVmRestore(JobReference jobReference, params AbstractRestoreOptions[] restoreOptionsArray)
        {
            // The InstantRestore operation is fixed here, so the GetJobOperation hook is bypassed.
            // Validation and the online-safeset check happen in the private StartRestore.
            return StartRestore(jobReference, JobOperationTypes.InstantRestore, restoreOptionsArray);
        }

        public int StartShare(JobReference jobReference, params AbstractRestoreOptions[] restoreOptionsArray)
        {
            if (ReferenceEquals(jobReference, null))
            {
                throw new ArgumentNullException("jobReference");
            }

            if (ReferenceEquals(restoreOptionsArray, null))
            {
                throw new ArgumentNullException("restoreOptionsArray");
            }

            // A params array can be empty, so an empty call is rejected explicitly.
            if (restoreOptionsArray.Length == 0)
            {
                throw new ArgumentException("Must provide at least one restore options argument");
            }

            JobOperationTypes jobOperation = JobOperationTypes.Share;
            // This runs outside the try block. Its InvalidOperationException, or a failure in its
            // catalog browse, reaches the caller without being wrapped as StartRestoreFailed.
            jobOperation = LastMinuteAdjustmentsForVolumeImageRestores(jobOperation, jobReference, restoreOptionsArray);

            try
            {
                JobStartParameters jobStartParameters = new JobStartParameters();
                jobStartParameters.restore = restoreOptionsArray.Select((opt => opt.ToSoapObject())).ToArray();

                return agentAccess.RunProcess(jobReference.JobId, jobOperation.ToString(), jobStartParameters);
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.StartRestoreFailed, ex);
            }
        }

        /// <summary>
        /// Kicks off the restore.
        /// </summary>
        /// <returns>processId of the agent</returns>
        public virtual int StartRestore(JobReference jobReference, params AbstractRestoreOptions[] restoreOptions)
        {
            // The operation is chosen by the virtual hook before any argument check. The default
            // ignores its argument and always returns Restore.
            JobOperationTypes jobOperation = GetJobOperation(restoreOptions);

            return StartRestore(jobReference, jobOperation, restoreOptions);
        }

        /// <summary>
        /// Override point for agents that start restores under another operation name;
        /// restoreOptionsArray may still be null or empty when this is called.
        /// </summary>
        protected virtual JobOperationTypes GetJobOperation(AbstractRestoreOptions[] restoreOptionsArray)
        {
            return JobOperationTypes.Restore;
        }

        private int StartRestore(JobReference jobReference, JobOperationTypes jobOperation, params AbstractRestoreOptions[] restoreOptionsArray)
        {
            Safeset safeset = null;

            if (ReferenceEquals(jobReference, null))
            {
                throw new ArgumentNullException("jobReference");
            }

            if (ReferenceEquals(restoreOptionsArray, null))
            {
                throw new ArgumentNullException("restoreOptions");
            }

            if (restoreOptionsArray.Length == 0)
            {
                throw new ArgumentException("Must provide at least one restore options argument.", "restoreOptionsArray");
            }

            // The online check is skipped for JobReference.Empty, which has no safesets to load.
            if (!jobReference.Equals(JobReference.Empty))
            {
                foreach (AbstractRestoreOptions restoreOptions in restoreOptionsArray)
                {
                    if (restoreOptions.SafesetId > 0)
                    {
                        // LoadSafesets is called again for each options entry with a positive
                        // SafesetId, so N such entries cost N agent round trips. A safeset id not
                        // found in the job passes the check.
                        safeset = LoadSafesets(jobReference).ToList().Find(s => s.Id == restoreOptions.SafesetId);
                        // Only a safeset that was found and is not Online blocks the restore with
                        // SafesetNotOnline.
                        if (!ReferenceEquals(safeset, null) && safeset.StatusType != SafesetStatusType.Online)
                        {
                            throw new RestoreOptionsBusinessException(RestoreOptionsBusinessException.ReasonType.SafesetNotOnline);
                        }
                    }
                }
            }

            JobStartParameters jobStartParameters = new JobStartParameters();
            // All options are sent in their given order as one restore request.
            jobStartParameters.restore = restoreOptionsArray.Select((r => r.ToSoapObject())).ToArray();

            return agentAccess.RunProcess(jobReference.JobId, jobOperation.ToString(), jobStartParameters);
        }

        private JobOperationTypes LastMinuteAdjustmentsForVolumeImageRestores(
            JobOperationTypes jobOperation,
            JobReference jobReference,
            params AbstractRestoreOptions[] restoreOptionsArray)
        {
            // Only the first options entry is examined. Shares whose first entry is not a VIMG
            // option keep the passed operation.
            if (restoreOptionsArray[0] is TalviVel.UI.Shared.Business.Jobs.Restore.VIMG.VIMGRestoreOptions)
            {
                TalviVel.UI.Shared.Business.Jobs.Restore.VIMG.VIMGRestoreOptions vimgOptions =
                    restoreOptionsArray[0] as TalviVel.UI.Shared.Business.Jobs.Restore.VIMG.VIMGRestoreOptions;

                if (vimgOptions.IncludeSqlVolumes)
                {
                    // SQL-aware volume image shares allow one selection. More than one throws
                    // here, and zero makes First() throw InvalidOperationException.
                    if (restoreOptionsArray[0].SelectionItems.Count() > 1)
                    {
                        throw new InvalidOperationException("SelectionItems.Count > 1");
                    }

                    RestoreSelectionItem selection = restoreOptionsArray[0].SelectionItems.First();

                    // The operation switches to VolumeImageSqlRestore. The drive shown for the
                    // selection becomes part of every database address built below.
                    jobOperation = JobOperationTypes.VolumeImageSqlRestore;
                    var restoreDriveLetter = selection.DisplayItem;

                    var safesetIds = new uint[] { restoreOptionsArray[0].SafesetId };
                    var vimgSqlCatalogRequest = new VIMGCatalogBrowseRequest(selection.NodeId, 1000, jobReference, safesetIds);

                    var soapVimgSqlCatalogRequestWithType = vimgSqlCatalogRequest.ToSoapObject();
                    // The catalog browse under the selected node is switched to list all
                    // databases, using only the first entry's safeset id.
                    soapVimgSqlCatalogRequestWithType.RestoreBrowseOption = RestoreBrowseType.GetAllDatabases;
                    BrowsePosition position;
                    // Only the entries from this single call are used; the returned position is
                    // not consulted.
                    ReadOnlyCollection<SafesetEntryInfo> dbEntries =
                        agentAccess.BrowseCatalog(
                        soapVimgSqlCatalogRequestWithType, jobReference.JobId, safesetIds, out position);

                    foreach (SafesetEntryInfo soapSafesetEntryInfo in dbEntries)
                    {
                        //The dirty little secret of this hack is that the VIMG UI shows the user that details of the databases
                        //but the user isn't the one who has to construct this address. These strings are mostly harmless, but only if they
                        //don't mess up.
                        string sqlDbAddress = string.Format(
                            "{0}\\{1}\\{2}",
                            VIMGRestoreOptions.VolumeImageSqlDatabasePrefix,
                            restoreDriveLetter,
                            soapSafesetEntryInfo.spec.displayName);

                        // Appends to the caller's own options object. Sharing the same options
                        // twice adds each database address twice.
                        vimgOptions.RestoreAppData.Add(sqlDbAddress);
                    }
                }
            }

            return jobOperation;
        }

        public int StartSynch(JobReference jobReference)
        {
            if (ReferenceEquals(jobReference, null))
            {
                throw new ArgumentNullException("jobReference");
            }

            // Synch takes no start options, so an empty parameter object is sent.
            JobStartParameters jobStartParameters = new JobStartParameters();

            return agentAccess.RunProcess(jobReference.JobId, JobOperationTypes.Synch.ToString(), jobStartParameters);
        }

        public virtual ReadOnlyCollection<Safeset> LoadSafesets(JobReference jobReference)
        {
            if (jobReference == null)
            {
                throw new ArgumentNullException("jobReference");
            }

            // One agent call per invocation. StartRestore calls this once for each options entry
            // that names a safeset.
            ReadOnlyCollection<SafesetInfo> soapSafesetList = agentAccess.LoadSafesetList(jobReference.JobId);
            List<Safeset> safesetList = new List<Safeset>();

            foreach (SafesetInfo soapSafesetInfo in soapSafesetList)
            {
                Safeset safeset = new Safeset(soapSafesetInfo);
                safesetList.Add(safeset);
            }

            // The result is ordered by Safeset.SafesetCompare, not by the agent's order.
            safesetList.Sort(new Safeset.SafesetCompare());

            return new ReadOnlyCollection<Safeset>(safesetList);
        }

        #region Vault Methods

        public virtual Vault CreateVault(bool isNew)
        {
            // Only builds the business object for this agent; nothing is sent until
            // RegisterToVault, SaveVault or another call.
            return new Vault(this, isNew);
        }

        public virtual void RegisterToVault(Vault vault)
        {
            if (vault == null)
            {
                throw new ArgumentNullException("vault");
            }

            // Re-registration reuses an existing vault computer and needs the computer to register
            // as. The non-re-register branch registers a new computer instead.
            if (vault.ReRegister)
            {
                if (vault.ReRegisterAsComputer == null)
                {
                    throw new ArgumentException("ReRegisterAsComputer", "vault");
                }

                TalviVel.Shared.AgentAPI.SOAP.VaultSettings vaultSoap = vault.ToSoapObject();

                agentAccess.ReRegisterToVault(vaultSoap, vault.ReRegisterAsComputer.ToSoapObject());
            }
            else
            {
                string hmac;
                TalviVel.Shared.AgentAPI.SOAP.VaultSettings vaultSoap = vault.ToSoapObject();
                agentAccess.RegisterToVault(vaultSoap, out hmac);
                // The vault reference is read from the same SOAP object after the call, so the
                // vaultComputerId left there by RegisterToVault is used. new Guid throws if that
                // value is null or not a GUID string. The returned HMAC is not used.
                vault.VaultReference = new VaultReference(new Guid(vaultSoap.vaultComputerId));
            }
        }

        public virtual Vault RegisterToVaultByVaultProfile(Guid vaultProfileId, string reRegisterAsAgentHostName, Vault vault = null)
        {
            if (vaultProfileId == Guid.Empty)
            {
                throw new ArgumentException("vaultProfileId");
            }

            // With no vault passed, a new one bound to this agent is created and sent in SOAP
            // form.
            if (vault == null)
            {
                vault = new Vault(this, true);
            }

            TalviVel.Shared.AgentAPI.SOAP.VaultSettings vaultSoap = vault.ToSoapObject();

            try
            {
                // An empty or null host name registers a new agent; otherwise the agent
                // re-registers as the named host.
                if (string.IsNullOrEmpty(reRegisterAsAgentHostName))
                {
                    this.agentAccess.RegisterToVaultByVaultProfile(vaultSoap, vaultProfileId);
                }
                else
                {
                    this.agentAccess.ReRegisterToVaultByVaultProfile(vaultSoap, vaultProfileId, reRegisterAsAgentHostName);
                }
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                // Three known root-cause codes map to specific VaultBusinessException reasons. Any
                // other BamsException becomes CreateVaultFailed with the localized agent message.
                if (ex.RootCause.ErrorCode == AgentStatusCodes.Errors.VaultProfileCannotRegisterAgent)
                {
                    throw new VaultBusinessException(VaultBusinessException.ReasonType.CannotRegisterAgent, ex);
                }
                else if (ex.RootCause.ErrorCode == AgentStatusCodes.Errors.VaultProfileFailedToConnectToDMA)
                {
                    throw new VaultBusinessException(VaultBusinessException.ReasonType.CannotConnect, ex);
                }
                else if (ex.RootCause.ErrorCode == AgentStatusCodes.Errors.RegistrationProcessVaultUnsupportedAgent)
                {
                    throw new VaultBusinessException(VaultBusinessException.ReasonType.VaultDoesNotSupportTheAgent, ex);
                }
                else
                {
                    throw new VaultBusinessException(VaultBusinessException.ReasonType.CreateVaultFailed, ex.ToLocalizedString(), ex);
                }
            }
            catch (DataAccessException ex)
            {
                if (ex.ErrorCode == DataAccessException.ReasonType.CannotFindSpecifiedVaultProfile)
                {
                    throw new VaultBusinessException(VaultBusinessException.ReasonType.CannotFindSpecifiedVaultProfile, ex);
                }
                else if (ex.ErrorCode == DataAccessException.ReasonType.CannotFindComputerFromVaultThatHasMatchingHostName)
                {
                    // This reason is raised without the DataAccessException as inner exception,
                    // unlike the other branches.
                    throw new VaultBusinessException(VaultBusinessException.ReasonType.CannotFindComputerFromVaultThatHasMatchingHostName);
                }

                throw new VaultBusinessException(VaultBusinessException.ReasonType.GenericCannotRegisterAgent, ex);
            }
            catch (Exception ex)
            {
                throw new VaultBusinessException(VaultBusinessException.ReasonType.GenericCannotRegisterAgent, ex);
            }

            // A new Vault is built from the SOAP object after registration, not the vault that was
            // passed in, so the caller should use the returned instance.
            return new Vault(vaultSoap, this);
        }

        public void SaveVault(Vault vault)
        {
            if (vault == null)
            {
                throw new ArgumentNullException("vault");
            }

            TalviVel.Shared.AgentAPI.SOAP.VaultSettings vaultSoap = vault.ToSoapObject();

            string hmac;

            // The HMAC returned by the save is not stored on the vault, unlike
            // SaveAgentConfiguration, which keeps its HMAC.
            this.agentAccess.SaveVault(vaultSoap, out hmac);
        }

        public void DeleteVault(Vault vault)
        {
            if (vault == null)
            {
                throw new ArgumentNullException("vault");
            }

            TalviVel.Shared.AgentAPI.SOAP.VaultSettings vaultSoap = vault.ToSoapObject();

            this.agentAccess.DeleteVault(vaultSoap);
        }

        public void TestVault(Vault vault)
        {
            if (vault == null)
            {
                throw new ArgumentNullException("vault");
            }

            TalviVel.Shared.AgentAPI.SOAP.VaultSettings vaultSoap = vault.ToSoapObject();

            this.agentAccess.TestVault(vaultSoap);
        }

        public string GetAgentSystemName()
        {
            // Reads the cached SystemInfo taken at construction; the agent is not queried.
            return this.SystemInfo.SystemName;
        }

        #endregion Vault Methods

        #region Browse Methods

        public virtual IObjectBrowseTree GetObjectBrowseTree(JobType jobType, string path, string jobId)
        {
            // Picks the live-object browse tree for the job type. Types with no branch, such as
            // ExchangeMapi or SharePoint, get null, so callers must check the result.
            if (jobType.Equals(JobType.LocalFile))
            {
                return new FileSystemBrowseTree(this);
            }
            else if (jobType.Equals(JobType.SqlServer))
            {
                return new SQLBrowseTree(this, jobId);
            }
            else if (jobType.Equals(JobType.SqlServer2012))
            {
                return new SQLVSSBrowseTree(this, jobId);
            }
            else if (jobType.Equals(JobType.Exchange))
            {
                return new Exchange2003BrowseTree(this);
            }
            else if (jobType.Equals(JobType.ExchangeVss))
            {
                return new Exchange2007BrowseTree(this);
            }
            else if (jobType.Equals(JobType.Exchange2010))
            {
                return new Exchange2010BrowseTree(this);
            }
            else if (jobType.Equals(JobType.VSphere))
            {
                return new VsphereBrowseTree(this);
            }
            else if (jobType.Equals(JobType.Unc))
            {
                // Only UNC trees receive the start path and job id.
                return new UncFileSystemBrowseTree(this, path, jobId);
            }

            else if (jobType.Equals(JobType.Nfs))
            {
                return new NFSBrowseTree(this);
            }
            else if (jobType.Equals(JobType.Oracle))
            {
                return new OracleBrowseTree(this);
            }
            else if (jobType.Equals(JobType.VolumeImage))
            {
                return new VIMGFileSystemBrowseTree(this);
            }

            return null;
        }

        public ICatalogBrowseTree GetCatalogBrowseTree(JobReference jobReference, IEnumerable<uint> safesetIds, JobType jobType, PropertyBag propertyBag)
        {
            // LocalFile, Nfs and Oracle catalogs share the plain file-system catalog tree. Both
            // SQL types pass their job type on to one SQL tree.
            if (jobType.Equals(JobType.LocalFile) || jobType.Equals(JobType.Nfs))
            {
                return new FileSystemCatalogBrowseTree(this, jobReference, safesetIds);
            }
            else if (jobType.Equals(JobType.SqlServer) || jobType.Equals(JobType.SqlServer2012))
            {
                return new SQLCatalogBrowseTree(this, jobReference, safesetIds, jobType);
            }
            else if (jobType.Equals(JobType.Exchange))
            {
                return new Exchange2003CatalogBrowseTree(this, jobReference, safesetIds);
            }
            else if (jobType.Equals(JobType.ExchangeVss))
            {
                return new Exchange2007CatalogBrowseTree(this, jobReference, safesetIds);
            }
            else if (jobType.Equals(JobType.Exchange2010))
            {
                return new Exchange2010CatalogBrowseTree(this, jobReference, safesetIds);
            }
            else if (jobType.Equals(JobType.VSphere))
            {
                return new VsphereCatalogBrowseTree(this, jobReference, safesetIds);
            }
            else if (jobType.Equals(JobType.Unc))
            {
                return new UncFileSystemCatalogBrowseTree(this, jobReference, safesetIds);
            }
            else if (jobType.Equals(JobType.Oracle))
            {
                return new FileSystemCatalogBrowseTree(this, jobReference, safesetIds);
            }
            else if (jobType.Equals(JobType.VolumeImage) && propertyBag != null && propertyBag.Has("IncludeAppAwareObjects") && propertyBag.Get<bool>("IncludeAppAwareObjects"))
            {
                return new VIMGCatalogBrowseTree(this, jobReference, safesetIds, propertyBag);
            }

            return null;
        }

        public virtual IBrowseTree GetAlternateSafesetLocationBrowseTree()
        {
            // The data source type comes from the agent's feature flag, so the tree browses
            // alternate safeset locations when supported and the plain file system otherwise.
            DataSourceType dataSourceType = GetAlternateSafesetLocationSupportedDataSourceType();

            return new AlternateSafesetLocationBrowseTree(this, dataSourceType);
        }

        public DataSourceType GetAlternateSafesetLocationSupportedDataSourceType()
        {
            if (AgentFeatures.SupportsBrowseAlternateSafestLocation)
            {
                return DataSourceType.AlternateSafeset;
            }

            return DataSourceType.FileSystem;
        }

        public ICollection<INode> BrowseObjects(IObjectBrowseRequest browseRequest, INodeFactory nodeFactory)
        {
            if (browseRequest == null)
            {
                throw new ArgumentNullException("browseRequest");
            }

            if (nodeFactory == null)
            {
                throw new ArgumentNullException("nodeFactory");
            }

            BrowsePosition position;
            // Returns a single page. When the agent reports more entries, the factory adds a
            // trailing More node that carries the request for the next page.
            ReadOnlyCollection<ObjectEntryInfo> nodes =
                agentAccess.BrowseObjects(browseRequest.ToSoapObject(), browseRequest.DataSourceType, out position);

            List<INode> children = new List<INode>();

            foreach (ObjectEntryInfo soapObjectEntryInfo in nodes)
            {
                // Each entry is built with the path separator reported by the agent for this page.
                // Nodes are added even if the factory returns null.
                INode node = nodeFactory.Create(browseRequest, position.separator, soapObjectEntryInfo);
                children.Add(node);
            }

            if (position.more)
            {
                INode node = nodeFactory.CreateMore(browseRequest, position);
                children.Add(node);
            }

            return new ReadOnlyCollection<INode>(children);
        }

        /// <summary>
        /// Browses all nodes, regardless of more or not
        /// </summary>
        /// <param name="browseRequest">Object browse request</param>
        /// <param name="nodeFactory">node factory</param>
        /// <returns>collection of nodes</returns>
        public ICollection<INode> BrowseAllObjects(IObjectBrowseRequest browseRequest, INodeFactory nodeFactory)
        {
            // Walks every page. The next request is taken from the More node that the factory
            // would show, so the factory's CreateMore must return a More instance or the cast
            // throws InvalidCastException. The loop ends only when the agent reports no more
            // entries. Neither argument is null-checked.
            BrowsePosition position;
            List<ObjectEntryInfo> allNodes = new List<ObjectEntryInfo>();

            ICollection<ObjectEntryInfo> nodes =
                agentAccess.BrowseObjects(browseRequest.ToSoapObject(), browseRequest.DataSourceType, out position);

            allNodes.AddRange(nodes);

            while (position.more)
            {
                IObjectBrowseRequest moreNode =
                    (IObjectBrowseRequest)((More)(nodeFactory.CreateMore(browseRequest, position))).BrowseRequest;
                nodes = agentAccess.BrowseObjects(moreNode.ToSoapObject(), moreNode.DataSourceType, out position);

                allNodes.AddRange(nodes);
            }

            List<INode> children = new List<INode>();

            foreach (ObjectEntryInfo soapObjectEntryInfo in allNodes)
            {
                // The separator is taken from the last page's position. Unlike BrowseObjects, null
                // nodes are dropped.
                INode node = nodeFactory.Create(browseRequest, position.separator, soapObjectEntryInfo);
                if (node != null)
                {
                    children.Add(node);
                }
            }

            return new ReadOnlyCollection<INode>(children);
        }

        /// <summary>
        /// Convenience method to load the system state info of a safeset catalog
        /// </summary>
        public ReadOnlyCollection<string> GetCatalogSystemStateInfo(JobReference jobReference, uint safesetId)
        {
            // jobReference is dereferenced without a null check.
            return agentAccess.GetCatalogSystemStateInfo(jobReference.JobId, safesetId);
        }

        public bool CatalogsMissing(string jobId, uint[] safesetIds)
        {
            bool catalogs = false;
            // Probes for catalogs with a detect request. The browse result is ignored; only
            // whether the call throws matters.
            var browseRequest = new DetectCatalogBrowseRequest(new JobReference(jobId), safesetIds);
            try
            {
                BrowsePosition browsePosition;
                agentAccess.BrowseCatalog(browseRequest.ToSoapObject(), browseRequest.JobReference.JobId, browseRequest.SafesetIds, out browsePosition);
                catalogs = false;
            }
            catch (BamsException ex)
            {
                // Only the CatalogNotFound root cause means missing catalogs. Every other agent
                // error is read as catalogs present, so the method returns false.
                if (ex.RootCause.ErrorCode == AgentStatusCodes.Errors.CatalogNotFound)
                {
                    catalogs = true;
                }
                else
                {
                    catalogs = false;
                }
            }
            catch (Exception ex)
            {
                // Non-Bams exceptions are rethrown to the caller; only BamsException is turned
                // into a result.
                throw ex;
            }

            return catalogs;
        }

        /// <summary>
        /// Convenience metehod to load the catalog list
        /// </summary>
        /// <param name="browseRequest">Catalog browse request</param>
        /// <param name="nodeFactory">node factory</param>
        /// <returns>collection of nodes</returns>
        public ICollection<INode> BrowseCatalog(ICatalogBrowseRequest browseRequest, ICatalogNodeFactory nodeFactory)
        {
            if (browseRequest == null)
            {
                throw new ArgumentNullException("browseRequest");
            }

            if (nodeFactory == null)
            {
                throw new ArgumentNullException("nodeFactory");
            }

            BrowsePosition position;
            // One page, as in BrowseObjects. The separator for every node comes from the position
            // of this page.
            ReadOnlyCollection<SafesetEntryInfo> nodes = agentAccess.BrowseCatalog(
                browseRequest.ToSoapObject(),
                browseRequest.JobReference.JobId,
                browseRequest.SafesetIds,
                out position);

            List<INode> children = new List<INode>();

            foreach (SafesetEntryInfo soapObjectEntryInfo in nodes)
            {
                INode node = nodeFactory.Create(browseRequest, position.separator, soapObjectEntryInfo);
                children.Add(node);
            }

            if (position.more)
            {
                INode node = nodeFactory.CreateMore(browseRequest, position);
                children.Add(node);
            }

            return new ReadOnlyCollection<INode>(children);
        }

        /// <summary>
        /// Browses all nodes, regardless of more or not
        /// </summary>
        /// <param name="browseRequest">Catalog browse request</param>
        /// <param name="nodeFactory">node factory</param>
        /// <returns>collection of nodes</returns>
        public ICollection<INode> BrowseAllCatalog(ICatalogBrowseRequest browseRequest, ICatalogNodeFactory nodeFactory)
        {
            BrowsePosition position;
            List<SafesetEntryInfo> allNodes = new List<SafesetEntryInfo>();

            // The safeset ids are copied once, and every page below sends this original set. Only
            // the request body and job id come from the More node.
            List<uint> safesetIds = new List<uint>(browseRequest.SafesetIds);
            ICollection<SafesetEntryInfo> nodes =
                agentAccess.BrowseCatalog(browseRequest.ToSoapObject(), browseRequest.JobReference.JobId, safesetIds.ToArray(), out position);

            allNodes.AddRange(nodes);

            while (position.more)
            {
                ICatalogBrowseRequest moreNode =
                    (ICatalogBrowseRequest)((More)(nodeFactory.CreateMore(browseRequest, position))).BrowseRequest;
                nodes = agentAccess.BrowseCatalog(
                    moreNode.ToSoapObject(),
                    moreNode.JobReference.JobId,
                    safesetIds.ToArray(),
                    out position);

                allNodes.AddRange(nodes);
            }

            List<INode> children = new List<INode>();

            foreach (SafesetEntryInfo soapObjectEntryInfo in allNodes)
            {
                // The separator comes from the last page fetched, and null nodes are dropped.
                ICatalogNode node = nodeFactory.Create(browseRequest, position.separator, soapObjectEntryInfo);
                if (node != null)
                {
                    children.Add(node);
                }
            }

            return new ReadOnlyCollection<INode>(children);
        }

        public string GetSubsystemState(string subsystem)
        {
            return agentAccess.GetSubsystemState(subsystem);
        }

        public bool CanVerifyCredentials
        {
            get { return agentAccess.CanVerifyDataSourceCredentials; }
        }

        public void VerifyCredentials(PluginOptions pluginOptions)
        {
            if (pluginOptions == null)
            {
                throw new ArgumentNullException("pluginConfiguration");
            }

            // Uses the plug-in options' own source type and credentials with no host name.
            VerifyCredentials(pluginOptions.SourceType, pluginOptions.Credentials);
        }

        public void VerifyCredentials(DataSourceType dataSourceType, Credentials credentials)
        {
            VerifyCredentials(dataSourceType, credentials, null);
        }

        public void VerifyCredentials(DataSourceType dataSourceType, Credentials credentials, string hostname)
        {
            if (credentials == null)
            {
                throw new ArgumentNullException("credentials");
            }

            try
            {
                var soapCredentials = credentials.ToSoapObject();

                // A non-empty host name is added to the credential context under the HostnameOrIP
                // key; a null or empty one sends the credentials unchanged.
                if (!String.IsNullOrEmpty(hostname))
                {
                    soapCredentials.SetCredentialsContext(FieldNames.HostnameOrIP.ToString(), hostname);
                }

                agentAccess.VerifyDataSourceCredentials(dataSourceType, soapCredentials);
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                // The agent error is logged before translation, so the log keeps the original
                // exception as well as the business exception thrown below.
                LogManager.Logger.Error(ex);

                var bamsErrorCode = ex.RootCause.ErrorCode;
                switch (bamsErrorCode)
                {
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsInsufficientPermissions:
                        {
                            // For the all-databases wildcard the message says at least one SQL
                            // instance failed, not the single data source.
                            if (dataSourceType == DataSourceType.AllSqlDatabasesWildcard)
                            {
                                throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialInsufficientPermissionsForAtLeastOneSqlInstance, ex.ToLocalizedString(), ex);
                            }
                            throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialInsufficientPermissions, ex.ToLocalizedString(), ex);
                        }
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsConnectionOrLoginTimedout:
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialConnectionError, ex.ToLocalizedString(), ex);
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsInvalidCredentials:
                        {
                            if (dataSourceType == DataSourceType.AllSqlDatabasesWildcard)
                            {
                                throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialsInvalidForAtLeastOneSqlInstance, ex.ToLocalizedString(), ex);
                            }
                            throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.InvalidCredentials, ex.ToLocalizedString(), ex);
                        }
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsConsumerUnsupported:
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialConsumerUnsupported, ex.ToLocalizedString(), ex);
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsMethodUnsupported:
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialMethodUnsupported, ex.ToLocalizedString(), ex);
                    default:
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialGeneralFailure, ex.ToLocalizedString(), ex);
                }
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
                throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialGeneralFailure, ex);
            }
        }

        public void VerifyCredentials(DataSourceType dataSourceType, string jobId, Common.SQLCredentials sqlCredentials)
        {
            if (sqlCredentials == null)
            {
                throw new ArgumentNullException("credentials");
            }
            // The check needs either a password or a job id. Both empty throws
            // CredentialNoPasswordOrJobId before the agent is called.
            if (string.IsNullOrEmpty(sqlCredentials.Password) && string.IsNullOrEmpty(jobId))
            {
                throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialNoPasswordOrJobId);
            }

            try
            {
                var soapCredentials = sqlCredentials.ToSoapObject();

                // When the converted credentials have no password, the job id is added to the
                // credential context so the agent has something to verify against.
                if (String.IsNullOrEmpty(soapCredentials.password))
                {
                    soapCredentials.SetCredentialsContext(FieldNames.JobId.ToString(), jobId);
                }

                agentAccess.VerifyDataSourceCredentials(dataSourceType, soapCredentials);
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                LogManager.Logger.Error(ex);

                TalviVel.Shared.AgentStatusCodes.Errors bamsErrorCode = ex.RootCause.ErrorCode;
                switch (bamsErrorCode)
                {
                    // Compared with the general overload, this one adds an offline SQL instance
                    // case; the other codes map the same way.
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsInstanceOffline:
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.AtLeastOneSqlInstanceOffline, ex.ToLocalizedString(), ex);
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsInsufficientPermissions:
                        if (dataSourceType == DataSourceType.AllSqlDatabasesWildcard)
                        {
                            throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialInsufficientPermissionsForAtLeastOneSqlInstance, ex.ToLocalizedString(), ex);
                        }
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialInsufficientPermissions, ex.ToLocalizedString(), ex);
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsConnectionOrLoginTimedout:
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialConnectionError, ex.ToLocalizedString(), ex);
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsInvalidCredentials:
                        if (dataSourceType == DataSourceType.AllSqlDatabasesWildcard)
                        {
                            throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialsInvalidForAtLeastOneSqlInstance, ex.ToLocalizedString(), ex);
                        }
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.InvalidCredentials, ex.ToLocalizedString(), ex);
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsConsumerUnsupported:
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialConsumerUnsupported, ex.ToLocalizedString(), ex);
                    case TalviVel.Shared.AgentStatusCodes.Errors.VerifyCredentialsMethodUnsupported:
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialMethodUnsupported, ex.ToLocalizedString(), ex);
                    default:
                        throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialGeneralFailure, ex.ToLocalizedString(), ex);
                }
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex);
                throw new PluginOptionsBusinessException(PluginOptionsBusinessException.ReasonType.CredentialGeneralFailure, ex);
            }
        }

        #endregion Browse Methods

        public Vault LoadVault(VaultReference vaultReferrence)
        {
            if (vaultReferrence == null)
            {
                throw new ArgumentNullException("vaultReferrence");
            }

            // Loads the whole vault list from the agent and picks the entry by its indexer; the
            // lookup is repeated on every call.
            return this.LoadVaultCollection()[vaultReferrence];
        }

        public virtual ReadOnlyCollection<JobType> LoadJobTypes()
        {
            // The guard is read once per call, before the list is built.
            bool allowEndOfLifedJobs = JobFactory.AllowEndOfLifedJobs();

            List<JobType> jobTypeList = new List<JobType>();
            foreach (TalviVel.Shared.AgentAPI.SOAP.JobType soapJobType in agentAccess.LoadJobTypeList())
            {
                JobType type = new JobType(soapJobType.name);
                if (allowEndOfLifedJobs || !EndOfLifedJobTypes.Contains(type)) // exclude end-of-lifed job types if guard isn't set
                {
                    jobTypeList.Add(type);
                }
            }
            return new ReadOnlyCollection<JobType>(jobTypeList);
        }

        public virtual ReadOnlyCollection<JobType> LoadSupportedJobTypesForRestoreFromAnotherComputer()
        {
            List<JobType> jobTypeList = new List<JobType>();
            foreach (TalviVel.Shared.AgentAPI.SOAP.JobType soapJobType in agentAccess.LoadJobTypeList())
            {
                JobType type = new JobType(soapJobType.name);
                // Unlike LoadJobTypes, end-of-lifed types are not filtered out here.
                jobTypeList.Add(type); // add all job types
            }

            return new ReadOnlyCollection<JobType>(jobTypeList);
        }

        public virtual ReadOnlyCollection<JobTypeInfo> LoadJobTypeInfos()
        {
            List<JobTypeInfo> jobTypeInfoList = new List<JobTypeInfo>();
            foreach (TalviVel.Shared.AgentAPI.SOAP.JobType soapJobType in agentAccess.LoadJobTypeList())
            {
                JobTypeInfo jobTypeInfo = new JobTypeInfo();
                jobTypeInfo.Type = new JobType(soapJobType.name);
                foreach (TalviVel.Shared.AgentAPI.SOAP.DataSource soapDataSource in soapJobType.dataSources)
                {
                    // Data source names must match a DataSourceType member exactly. Enum.Parse is
                    // case-sensitive here and throws ArgumentException for an unknown name, which
                    // fails the whole call.
                    jobTypeInfo.DataSources.Add(new DataSource { dataSourceType = (DataSourceType)Enum.Parse(typeof(DataSourceType), soapDataSource.name), IsBrowseable = soapDataSource.browseable });
                }
                jobTypeInfoList.Add(jobTypeInfo);
            }

            return new ReadOnlyCollection<JobTypeInfo>(jobTypeInfoList);
        }

        public virtual bool JobTypeSupported(JobType jobType)
        {
            // Compares by OriginalValue against the filtered list from LoadJobTypes. Each call
            // queries the agent, and end-of-lifed types count as unsupported unless the guard
            // allows them.
            JobType type = LoadJobTypes().Where(jt => (jt.OriginalValue == jobType.OriginalValue)).FirstOrDefault();

            if (ReferenceEquals(type, null))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns a string containing the file system separator. This implementation uses the systemInfo OS
        /// type to determine the correct separator, but subclasses might have more reliable ways to determine
        /// the OS type and therefore should be overriding this method and providing the implementation themselves.
        /// </summary>
        /// <exception cref="NotSupportedException">Might be thrown by the default implementation if the OS type
        /// is not supported.</exception>
        /// <returns>File system separator for the agent (may or may not be the same as for the current client).</returns>
        public string GetFileSystemSeparator()
        {
            switch (this.SystemInfo.OsSuperType)
            {
                case SystemInfo.SuperType.WINDOWS:
                case SystemInfo.SuperType.NETWARE:
                    return "\\";
                case SystemInfo.SuperType.UNIX:
                    return "/";
                default:
                    throw new NotSupportedException("Unsupported OS super type " + this.SystemInfo.OsSuperType);
            }
        }

        /// <summary>
        /// Returns a string containing the file system default filter (*.* or *). This implementation uses the systemInfo OS
        /// type to determine the correct name, but subclasses might have more reliable ways to determine
        /// the OS type and therefore should be overriding this method and providing the implementation themselves.
        /// </summary>
        /// <exception cref="NotSupportedException">Might be thrown by the default implementation if the OS type
        /// is not supported.</exception>
        /// <returns>File system filter for the agent (may or may not be the same as for the current client).</returns>
        public string GetFileSystemDefaultFilter()
        {
            switch (this.SystemInfo.OsSuperType)
            {
                case SystemInfo.SuperType.WINDOWS:
                case SystemInfo.SuperType.NETWARE:
                    return "*.*";
                case SystemInfo.SuperType.UNIX:
                    return "*";
                default:
                    throw new NotSupportedException("Unsupported OS super type " + this.SystemInfo.OsSuperType);
            }
        }

        public virtual VaultFeatures GetVaultFeatures(string vaultComputerId)
        {
            // The vault id is sent as a string, and the feature pairs are wrapped without
            // interpretation here.
            Pair[] features = agentAccess.GetVaultSupportedFeatures(vaultComputerId);

            return new VaultFeatures(vaultComputerId, features);
        }

        /// <summary>
        /// Load SQLVSS root nodes
        /// </summary>
        /// <param name="sqlNodeFactory">SQL node factory object</param>
        /// <returns>Collection of nodes representing SQLVSS root nodes</returns>
        public ICollection<INode> LoadSQLVSSRootNodes(ISQLNodeFactory sqlNodeFactory)
        {
            if (sqlNodeFactory == null)
            {
                throw new ArgumentNullException("nodeFactory");
            }

            // Each live object becomes a root node through the SQL factory, in the order the agent
            // returns them. The result is a mutable Collection, unlike most lists here.
            Collection<DataSourceLiveObject> dataSourceLiveObjects = agentAccess.LoadSQLVSSRootNodes();
            List<INode> roots = new List<INode>();

            foreach (DataSourceLiveObject liveObject in dataSourceLiveObjects)
            {
                INode node = sqlNodeFactory.Create(liveObject);
                roots.Add(node);
            }

            return new Collection<INode>(roots);
        }

        public List<string> LoadVolumeImageAvailableDriveLetters()
        {
            ReadOnlyCollection<DataSourceLiveObject> liveObjects = agentAccess.LoadVolumeImageAvailableDriveLetters();
            List<string> driveLetters = new List<string>();

            foreach (DataSourceLiveObject liveObject in liveObjects)
            {
                // The live object's name is the drive letter string passed to the caller.
                driveLetters.Add(liveObject.name);
            }

            return driveLetters;
        }

        public List<VIMGTargetRestoreLocation> LoadVolumeImageAvailableRestoreVolumes(string catalogNodeDisplayName, string catalogNodeId, long catalogNodeSize)
        {
            ReadOnlyCollection<DataSourceLiveObject> datasourceLiveObjects =
                agentAccess.LoadVolumeImageAvailableRestoreVolumes(catalogNodeDisplayName, catalogNodeId, catalogNodeSize);

            List<VIMGTargetRestoreLocation> targetVolumes = new List<VIMGTargetRestoreLocation>();

            foreach (DataSourceLiveObject liveObject in datasourceLiveObjects)
            {
                // A null entry aborts the whole call, and the volumes built so far are discarded.
                if (ReferenceEquals(liveObject, null))
                {
                    throw new ArgumentNullException("liveObject");
                }

                // -1 is passed as the fallback to EnumParser.Parse, and each status starts as -1
                // until its attribute is found.
                RestoreVolumeDestinationStatus availableStatus = (RestoreVolumeDestinationStatus)(-1);
                RestoreVolumeDestinationStatus missingStatus = (RestoreVolumeDestinationStatus)(-1);
                RestoreVolumeDestinationStatus notInFullBackupStatus = (RestoreVolumeDestinationStatus)(-1);
                string notAvailableReason = string.Empty;

                // Attribute fields are matched by comparing against the ToString of the named enum
                // members. A field repeated later overwrites the earlier value, and unknown fields
                // are ignored.
                foreach (Pair pair in liveObject.attributes)
                {
                    if (pair.field == LogInfoLevel.AgentCommonQueue.ToString())
                    {
                        availableStatus = EnumParser.Parse(pair.value, (RestoreVolumeDestinationStatus)(-1));
                    }

                    if (pair.field == LogInfoLevel.AgentDriverAbove.ToString())
                    {
                        missingStatus = EnumParser.Parse(pair.value, (RestoreVolumeDestinationStatus)(-1));
                    }

                    if (pair.field == LogInfoLevel.AgentDriverBelow.ToString())
                    {
                        notInFullBackupStatus = EnumParser.Parse(pair.value, (RestoreVolumeDestinationStatus)(-1));
                    }

                    if (pair.field == RestoreVolumeDestinationParameters.DestinationNotAvailableReason.ToString())
                    {
                        notAvailableReason = pair.value;
                    }
                }

                // Every live object yields one target, even when none of its attributes matched.
                targetVolumes.Add(new VIMGTargetRestoreLocation(
                    liveObject.id, liveObject.name, availableStatus, missingStatus, notInFullBackupStatus, notAvailableReason));
            }

            return targetVolumes;
        }

        public void UpdateDescription(string description)
        {
            // Null is rejected but an empty description is passed to the agent.
            if (description == null)
            {
                throw new ArgumentNullException("description");
            }

            this.agentAccess.UpdateDescription(description);
        }

        public bool CanBeAccessedBy(Guid userId)
        {
            // Access is decided by the access layer; no check is made here.
            return this.agentAccess.CanBeAccessedBy(userId);
        }

        /// <summary>
        /// Returns a Log Page.
        /// </summary>
        /// <param name="logName">Name of the log</param>
        /// <param name="logBrowseInfo">Info that controls browsing of a file, like from-to-offsets</param>
        /// <returns>Returns a Log Page.</returns>
        public LogPage GetLogPage(string logName, LogBrowseInfo logBrowseInfo)
        {
            // Plain pass-through; page bounds come from logBrowseInfo.
            return this.agentAccess.GetLogPage(logName, logBrowseInfo);
        }

        /// <summary>
        /// Returns a Log Page.
        /// </summary>
        /// <param name="jobId">Id of the job</param>
        /// <param name="logName">Name of the log</param>
        /// <param name="logBrowseInfo">Info that controls browsing of a file, like from-to-offsets</param>
        /// <returns>Returns a Log Page.</returns>
        public LogPage GetLogPage(string jobId, string logName, LogBrowseInfo logBrowseInfo)
        {
            return this.agentAccess.GetLogPage(jobId, logName, logBrowseInfo);
        }

        /// <summary>
        /// Returns a filtered log page.
        /// </summary>
        /// <param name="jobid">Job id</param>
        /// <param name="logName">Log file name</param>
        /// <param name="browserInfo">browse info</param>
        /// <returns>Returns FilteredLogPage object.</returns>
        public FilteredLogPage GetFilteredLogPage(string jobid, string logName, FilteredLogBrowseInfo browserInfo)
        {
            // Returns the access layer's page object directly, unlike the abstract overload that
            // returns LogPageContent.
            return this.agentAccess.GetFilteredLogPage(jobid, logName, browserInfo);
        }

        /// <summary>
        /// Loads the agent log file list.
        /// </summary>
        /// <param name="logType">Log type. One of the following: current</param>
        public ReadOnlyCollection<FileInfo> LoadAgentLogFileList(string logType)
        {
            return this.agentAccess.LoadAgentLogFileList(logType);
        }

        /// <summary>
        /// Same flag as IAgentInternal.CanRetrievePathForLogFile. Check it before calling
        /// GetAgentLogPath or GetJobLogPath.
        /// </summary>
        public bool CanGetLogPaths { get { return this.agentAccess.CanGetLogPaths; } }

        public string GetAgentLogPath()
        {
            return this.agentAccess.GetAgentLogPath();
        }

        /// <summary>
        /// Loads a list of log files of the specified type.
        /// </summary>
        /// <param name="logType">Log type. One of the following: current</param>
        /// <param name="jobId">Job Nameid</param>
        public ReadOnlyCollection<FileInfo> LoadJobLogFileList(string logType, string jobId)
        {
            return this.agentAccess.LoadJobLogFileList(logType, jobId);
        }

        public string GetJobLogPath(string jobId)
        {
            return this.agentAccess.GetJobLogPath(jobId);
        }

        public string[] GetFeatureOptions(string featureName)
        {
            return this.agentAccess.GetFeatureOptions(featureName);
        }

        /// <summary>
        /// Explicit interface members, reachable only through IAgentInternal. The read side wraps
        /// the agent's answer in an OperatorAction.
        /// </summary>
        void IAgentInternal.SetOperatorAction(int processId, uint requestId, string action)
        {
            this.agentAccess.SetOperatorAction(processId, requestId, action);
        }

        OperatorAction IAgentInternal.GetOperatorAction(int processId)
        {
            return new OperatorAction(this.agentAccess.GetOperatorAction(processId));
        }

        /// <summary>
        /// Gets the capabilities (e.g. installed features) of the agent. The request object allows only particular features to be queried.
        /// </summary>
        /// <param name="request">The details of the live features request.</param>
        /// <returns>The capabilitity test results.</returns>
        public virtual TalviVel.Shared.AgentAPI.SOAP.LiveFeatures GetLiveFeatures(LiveFeaturesRequest request)
        {
            try
            {
                return this.agentAccess.GetLiveFeatures(request);
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                // InvalidParameters from the agent is read as the agent not supporting
                // live-feature queries. GetLiveFeaturesStatus and GetMountCapabilityStatus turn
                // this reason into a not-supported result instead of an error.
                if (ex.RootCause.ErrorCode == AgentStatusCodes.Errors.InvalidParameters)
                {
                    throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.LiveFeaturesNotSupportedFromAgent, ex.ToLocalizedString(), ex);
                }

                throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.FailedToLoadAgentLiveFeatures, ex.ToLocalizedString(), ex);
            }
            catch (WebException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.FailedToLoadAgentLiveFeatures, ex);
            }
        }

        /// <summary>
        /// Folds the agent's answers into one value of the enum type, returned as ulong. The type
        /// parameter is named Enum, so inside this method Enum means that parameter, not
        /// System.Enum.
        /// </summary>
        public ulong GetLiveFeaturesStatus<Enum>(LiveFeatures[] features, Dictionary<object, Enum> map, Enum defaultValue, Enum notSupported)
            where Enum : struct, IConvertible
        {
            // The struct and IConvertible constraints still admit non-enum types such as int, so
            // enum-ness is checked at run time.
            if (!typeof(Enum).IsEnum)
            {
                throw new InvalidOperationException(typeof(Enum).Name + " is not an enum!");
            }

            // The default value is kept in status, and ret starts equal to it; ret == status later
            // means nothing has matched yet.
            ulong status = defaultValue.ToUInt64(CultureInfo.InvariantCulture);

            ulong ret = status;

            LiveFeaturesRequest request = new LiveFeaturesRequest();
            var list = new List<string>();
            foreach (LiveFeatures feature in features)
            {
                list.Add(feature.ToString());
            }
            // Features are sent by their enum member names.
            request.features = list.ToArray();

            try
            {
                TalviVel.Shared.AgentAPI.SOAP.LiveFeatures result = this.GetLiveFeatures(request);

                foreach (NamedList namedList in result.namedProperties)
                {
                    // Only the first value of each named property is parsed. An empty values list
                    // or an unparsable value throws, which the last catch wraps as
                    // FailedToLoadAgentLiveFeatures.
                    LiveFeatureStatus featureStatus = EnumParser.Parse<LiveFeatureStatus>(namedList.values[0]);

                    // Any NotSupported answer sets the result to notSupported and stops,
                    // discarding values gathered so far.
                    if (featureStatus == LiveFeatureStatus.NotSupported)
                    {
                        ret = notSupported.ToUInt64(CultureInfo.InvariantCulture);
                        break;
                    }

                    KeyValuePair<string, LiveFeatureStatus> combination = new KeyValuePair<string, LiveFeatureStatus>(namedList.field, featureStatus);

                    // A (field, status) key is tried before a bare status key. KeyValuePair is a
                    // struct, so a freshly built pair equals a stored one with the same field and
                    // status.
                    if (map.ContainsKey(combination))
                    {
                        ulong dependentOn = map[combination].ToUInt64(CultureInfo.InvariantCulture);

                        // The first match replaces the default, and later matches are added.
                        // Example: matches worth A then B give A + B. If A equals the default
                        // numerically, B replaces it instead of adding.
                        if (ret == status)
                        {
                            ret = dependentOn;
                        }
                        else
                        {
                            ret += dependentOn;
                        }
                    }
                    else if (map.ContainsKey(featureStatus))
                    {
                        ulong dependentOn = map[featureStatus].ToUInt64(CultureInfo.InvariantCulture);

                        if (ret == status)
                        {
                            ret = dependentOn;
                        }
                        else
                        {
                            ret += dependentOn;
                        }
                    }
                }
            }
            catch (AgentFeaturesBusinessException ex)
            {
                // The agent not supporting live features yields notSupported. Other reasons are
                // rethrown, and the following catch does not rewrap them.
                if (ex.Reason == AgentFeaturesBusinessException.ReasonType.LiveFeaturesNotSupportedFromAgent)
                {
                    ret = notSupported.ToUInt64(CultureInfo.InvariantCulture);
                }
                else
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.FailedToLoadAgentLiveFeatures, ex);
            }

            return ret;
        }

        public ExchangeMapiCapabilityStatus GetExchangeMapiCapabilityStatus()
        {
            // Server availability and ANSI file availability each map to their own value when
            // Available. A bare NotAvailable from either feature maps to RestoreNotAvailable, and
            // any status not in the map adds nothing.
            var map = new Dictionary<object, ExchangeMapiCapabilityStatus>();
            KeyValuePair<string, LiveFeatureStatus> combo = new KeyValuePair<string, LiveFeatureStatus>(LiveFeatures.EXCHANGE_SERVER_MAPI_AVAILABILITY.ToString(), LiveFeatureStatus.Available);
            map[combo] = ExchangeMapiCapabilityStatus.RestoreToServerAvailable;
            combo = new KeyValuePair<string, LiveFeatureStatus>(LiveFeatures.EXCHANGE_FILE_ANSI_MAPI_AVAILABILITY.ToString(), LiveFeatureStatus.Available);
            map[combo] = ExchangeMapiCapabilityStatus.RestoreToFileAnsiAvailable;
            map[LiveFeatureStatus.NotAvailable] = ExchangeMapiCapabilityStatus.RestoreNotAvailable;

            LiveFeatures[] features = new LiveFeatures[] { LiveFeatures.EXCHANGE_SERVER_MAPI_AVAILABILITY, LiveFeatures.EXCHANGE_FILE_ANSI_MAPI_AVAILABILITY };

            // Default and not-supported are both NotSupported. With no map matches the result is
            // NotSupported; with server Available and file NotAvailable it is
            // RestoreToServerAvailable plus RestoreNotAvailable.
            return (ExchangeMapiCapabilityStatus)this.GetLiveFeaturesStatus<ExchangeMapiCapabilityStatus>(features, map, ExchangeMapiCapabilityStatus.NotSupported, ExchangeMapiCapabilityStatus.NotSupported);
        }

        public MountCapabilityStatus GetMountCapabilityStatus(MountType mountType)
        {
            MountCapabilityStatus mountCaps;
            LiveFeaturesRequest request = new LiveFeaturesRequest();
            // Only CBFS and VRA fill the request. For any other mount type the features array is
            // left unset.
            switch (mountType)
            {
                case MountType.CBFS:
                    request.features = new string[1] { LiveFeatures.CBFS_AVAILABILITY.ToString() };
                    break;
                case MountType.VRA:
                    request.features = new string[1] { LiveFeatures.HYPERV_AVAILABILITY.ToString() };
                    break;
            }

            try
            {
                TalviVel.Shared.AgentAPI.SOAP.LiveFeatures results = this.GetLiveFeatures(request);

                // Only the first value of the first named property is read. An empty reply or an
                // unknown name throws, and the last catch wraps it as
                // FailedToLoadAgentLiveFeatures.
                LiveFeatureStatus status = (LiveFeatureStatus)System.Enum.Parse(typeof(LiveFeatureStatus), results.namedProperties[0].values[0]);

                switch (status)
                {
                    case LiveFeatureStatus.Available:
                        mountCaps = MountCapabilityStatus.Available;
                        break;
                    case LiveFeatureStatus.NotAvailable:
                        mountCaps = MountCapabilityStatus.NotAvailable;
                        break;
                    case LiveFeatureStatus.NotInstalled:
                        mountCaps = MountCapabilityStatus.NotInstalled;
                        break;
                    case LiveFeatureStatus.RebootRequired:
                        mountCaps = MountCapabilityStatus.RebootRequired;
                        break;
                    default:
                        mountCaps = MountCapabilityStatus.Undefined;
                        break;
                }
            }
            catch (AgentFeaturesBusinessException ex)
            {
                // The agent not supporting live features gives NotSupported; other feature errors
                // are rethrown.
                if (ex.Reason == AgentFeaturesBusinessException.ReasonType.LiveFeaturesNotSupportedFromAgent)
                {
                    mountCaps = MountCapabilityStatus.NotSupported;
                }
                else
                {
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw new AgentFeaturesBusinessException(AgentFeaturesBusinessException.ReasonType.FailedToLoadAgentLiveFeatures, ex);
            }

            return mountCaps;
        }

        public bool SupportSQLVSSMounting
        {
            get
            {
                return AgentFeatures.SupportSQLVSSGranularRestore;
            }
        }

        public bool SupportsHyperVMounting
        {
            get
            {
                return AgentFeatures.SupportsHyperVGranularRestore;
            }
        }

        public bool SupportsHyperVRapidVmRestore
        {
            get
            {
                return this.AgentFeatures.SupportsHyperVRapidVmRestore;
            }
        }

        public bool SupportsVmBackupVerification
        {
            get
            {
                return this.AgentFeatures.SupportsVmBackupVerification;
            }
        }

        public bool SupportsVMApplicationAwareness
        {
            get
            {
                return this.AgentFeatures.SupportsVMApplicationAwareness;
            }
        }

        public bool IsDataEncryptionRequiredByVault(Guid vaultComputerId)
        {
            // The vault features are fetched from the agent on each call; nothing is cached.
            VaultFeatures vaultFeatures = this.GetVaultFeatures(vaultComputerId.ToString());

            return vaultFeatures.DataEncryptionRequired;
        }

        public bool SupportConsistentSignatures
        {
            get
            {
                return this.AgentFeatures.SupportConsistentSignatures;
            }
        }

        public bool SupportSQLDatabaseWildcardsSelection
        {
            get
            {
                return this.AgentFeatures.SupportsSQLDatabaseWildcardsSelection;
            }
        }

        public ReadOnlyCollection<string> GetSchedulableFiles()
        {
            try
            {
                return agentAccess.GetSchedulableFiles();
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                // Only BamsException is wrapped as FailedToGetSchedulableFiles; other exceptions
                // propagate.
                throw new AgentBusinessException(AgentBusinessException.ReasonType.FailedToGetSchedulableFiles, ex);
            }
        }

        public CustomCommandScheduleEntry DefaultCustomCommandSchedule
        {
            // Each read returns a new, default entry, so changes to it are not kept by the agent.
            get { return new CustomCommandScheduleEntry(); }
        }

        public CustomCommand GetCustomCommand(Guid commandId, bool useCache, int maxValidityForCacheInHours)
        {
            try
            {
                // The cache flag and maximum age in hours are passed to the access layer. An
                // ArgumentException from it is reported as CustomCommandNotFound.
                return new CustomCommand(agentAccess.GetCustomCommand(commandId, useCache, maxValidityForCacheInHours));
            }
            catch (ArgumentException ex)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.CustomCommandNotFound, ex);
            }
        }

        public List<CustomCommand> GetCustomCommands(Guid agentId)
        {
            try
            {
                // Every failure, including conversion of a single command, is wrapped as
                // FailedToLoadCustomCommands, so no partial list is returned.
                return agentAccess.GetCustomCommands().Select(
                    (CustomCommandDto customCommand) => { return new CustomCommand(customCommand); })
                    .ToList();
            }
            catch (Exception ex)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.FailedToLoadCustomCommands, ex);
            }
        }

        public void SaveCustomCommand(CustomCommand customCommand, bool useCache)
        {
            try
            {
                // The save works on a DTO and may fill in its CommandId and Signature.
                CustomCommandDto dto = customCommand.ToDto();
                agentAccess.SaveCustomCommand(dto, useCache);
                // The id and signature are copied back only after a successful save, so the
                // caller's command can be saved again with matching values.
                customCommand.CommandId = dto.CommandId;
                customCommand.Signature = dto.Signature;
            }
            catch (DataAccessException ex)
            {
                if (ex.ErrorCode == DataAccessException.ReasonType.CustomCommandDoesNotExist)
                {
                    throw new CustomCommandBusinessException(CustomCommandBusinessException.ReasonType.CustomCommandDoesNotExist, ex);
                }

                throw new CustomCommandBusinessException(CustomCommandBusinessException.ReasonType.SaveCustomCommandFailed, ex);
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                // A FailedSignatureComparison root cause becomes SignatureMismatch; other agent
                // errors become SaveCustomCommandFailed.
                if (ex.RootCause.ErrorCode == AgentStatusCodes.Errors.FailedSignatureComparison)
                {
                    throw new CustomCommandBusinessException(CustomCommandBusinessException.ReasonType.SignatureMismatch, ex);
                }

                throw new CustomCommandBusinessException(CustomCommandBusinessException.ReasonType.SaveCustomCommandFailed, ex);
            }
        }

        public void DeleteCustomCommand(Guid commandId)
        {
            try
            {
                // An ArgumentException from the access layer is reported as CustomCommandNotFound.
                agentAccess.DeleteCustomCommand(commandId);
            }
            catch (ArgumentException ex)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.CustomCommandNotFound, ex);
            }
        }

        public void SetIsRebootRequired()
        {
            try
            {
                // Only ArgumentException is translated; other exceptions propagate.
                agentAccess.SetIsRebootRequired();
            }
            catch (ArgumentException ex)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.CustomCommandNotFound, ex);
            }
        }

        public IEnumerable<RestoreJobResult> StartRestoreJobs(TalviVel.UI.Shared.Business.Jobs.Restore.StartRestoreJobs request)
        {
            // Requests are sent ordered by JobId, then by SafesetId, whatever the caller's order.
            var results = this.agentAccess.StartRestoreJobs(new TalviVel.Shared.AgentAPI.SOAP.startJobsRestoreRequest()
            {
                publicOptions = request.GlobalOptions.ToSoapObject(),
                restoreRequests = request.Requests.OrderBy(r => r.JobId)
                    .ThenBy(r => r.RestoreOptions.SafesetId)
                    .Select(r => r.ToSoapObject()).ToArray()
            });

            // Select is deferred, so RestoreJobResult objects are built each time the returned
            // sequence is enumerated.
            return results.Select(r => new RestoreJobResult(r));
        }

        public void StartUpgrade()
        {
            // The feature flag is checked first, so an unsupported agent is never asked to
            // upgrade.
            if (!AgentFeatures.SupportsAutoUpgrade)
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.AutoUpgradeIsNotSupported);
            }

            try
            {
                // Any failure of the upgrade call becomes StartUpgradeFailed with the original as
                // inner exception.
                agentAccess.StartUpgrade();
            }
            catch (Exception ex)
            {
                throw new AgentUpgradeBusinessException(AgentUpgradeBusinessException.ReasonType.StartUpgradeFailed, ex);
            }
        }

        #endregion Methods

        #region LT

        /// <summary>
        /// Adds a monthly and a daily schedule entry to the job. Both retention names must exist,
        /// matched case-insensitively. GetVaultType can throw VaultRegistrationDoesNotExist before
        /// any entry is added.
        /// </summary>
        public virtual void CreateDefaultJobSchedules(IJob job, System.Guid vaultComputerId)
        {
            // Check if retentions exist.
            if (!job.ProcessingOptions.AllowedRetentions.Any(a => a.Name.Equals(ProcessingOptions.MonthlyRetentionName, StringComparison.OrdinalIgnoreCase)) ||
                !job.ProcessingOptions.AllowedRetentions.Any(a => a.Name.Equals(ProcessingOptions.DailyRetentionName, StringComparison.OrdinalIgnoreCase)))
            {
                throw new AgentBusinessException(AgentBusinessException.ReasonType.AgentDefaultRetentionsAreMissing);
            }

            // Load the type from vault computer.
            VaultProfileVaultType vaultType = this.GetVaultType(vaultComputerId);

            // Create Monthly schedule entry.
            ScheduleEntry monthIndividualScheduleEntry = job.Schedule.CreateScheduleEntry();
            // The monthly entry uses the monthly retention and a monthly cycle; its day-of-month
            // mask is given as a string.
            monthIndividualScheduleEntry.Options.RetentionName = ProcessingOptions.MonthlyRetentionName;
            monthIndividualScheduleEntry.Cycle.Type = ScheduleCycle.CycleType.Monthly;
            monthIndividualScheduleEntry.Cycle.DaysOfMonth = new DaysOfMonth("1000000000000000000000000000000", false);
            monthIndividualScheduleEntry.Enabled = true;

            // Create Daily schedule entry.
            ScheduleEntry dailyScheduleEntry = job.Schedule.CreateScheduleEntry();
            // Only the retention and enabled flag are set; the daily entry keeps the cycle type
            // CreateScheduleEntry gave it.
            dailyScheduleEntry.Options.RetentionName = ProcessingOptions.DailyRetentionName;
            dailyScheduleEntry.Enabled = true;

            // Modify schedule entry based on vault types
            if (vaultType == VaultProfileVaultType.DownMarketAppliance)
            {
                // DMA vault.
                monthIndividualScheduleEntry.Cycle.Time = Schedule.DEFAULT_DMA_SCHEDULED_TIME;
                // For down-market appliance vaults both entries run at the fixed DMA time.
                // Otherwise the daily entry copies the monthly entry's time as created.
                dailyScheduleEntry.Cycle.Time = Schedule.DEFAULT_DMA_SCHEDULED_TIME;
            }
            else
            {
                // Use monthly time for daily.
                dailyScheduleEntry.Cycle.Time = monthIndividualScheduleEntry.Cycle.Time;
            }

            // Entries are added only after both are configured, monthly first.
            job.Schedule.Add(monthIndividualScheduleEntry);
            job.Schedule.Add(dailyScheduleEntry);
        }

        /// <summary>
        /// Certain operations will fail unless agent vault registration data is found in the host BAMS.
        /// This method attempts to load and insert the registration into the host BAMS if such record
        /// has been found in the agent.
        /// </summary>
        /// <returns>Returns the matching hostname, or string.Empty if not found</returns>
        protected string LoadVaultRegistrationIntoDatabaseIfMissing(string jobId, Guid vaultComputerId)
        {
            // This logic is only needed if we have a database-assisted connector (we have a database to save to).
            if (this.agentAccess is DatabaseAssistedAgentAccess)
            {
                // This local shadows the field, so later uses of agentAccess in this block refer
                // to the cast instance.
                DatabaseAssistedAgentAccess agentAccess = this.agentAccess as DatabaseAssistedAgentAccess;

                // SingleOrDefault throws if the database holds two registrations for the vault
                // computer. new Guid throws on a malformed id string.
                var localRegistration = agentAccess.LoadVaultListFromDatabase().SingleOrDefault(v => new Guid(v.vaultComputerId) == vaultComputerId);

                if (ReferenceEquals(localRegistration, null))
                {
                    // Only a registration missing locally is looked up on the agent; if the agent
                    // has none either, the method returns string.Empty.
                    var remoteRegistration = agentAccess.LoadVaultListFromAgent().SingleOrDefault(r => (new Guid(r.vaultComputerId)) == vaultComputerId);

                    if (!ReferenceEquals(remoteRegistration, null))
                    {
                        // The registration is saved to the database first, then the job's vault
                        // registration id is updated, so that the registration exists when the
                        // update runs.
                        agentAccess.SaveRegistrationToDb(remoteRegistration);
                        agentAccess.UpdateJobVaultRegistrationId(jobId);

                        //NOTE: this means that we updated the host - only in database - with a new registration record
                        return remoteRegistration.serverName;
                    }
                }
                else
                {
                    return localRegistration.serverName;
                }
            }

            return string.Empty;
        }

        public virtual void ScheduleJobForDeletionFromAgentAndVault(JobReference jobReference, Guid deletedByUserId)
        {
            // jobReference is dereferenced without a null check; the agent schedules removal from
            // both agent and vault.
            this.agentAccess.ScheduleJobForDeletionFromAgentAndVault(jobReference.JobId, deletedByUserId);
        }

        public virtual void SoftDeleteJobFromAgent(JobReference jobReference, Guid deletedByUserId)
        {
            try
            {
                this.agentAccess.SoftDeleteJobFromAgent(jobReference.JobId, deletedByUserId);
            }
            catch (DataAccessException ex)
            {
                // Only a job already scheduled for deletion gets a business reason. Other data
                // access errors are rethrown with throw;, which keeps their stack trace.
                if (ex.ErrorCode == DataAccessException.ReasonType.CannotDeleteJobScheduledForDeletion)
                {
                    throw new JobBusinessException(JobBusinessException.ReasonType.CannotDeleteJobScheduledForDeletion, ex);
                }

                throw;
            }
        }
        #endregion LT
    }
}

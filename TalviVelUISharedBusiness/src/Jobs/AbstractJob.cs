using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.Business.Agents;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Browsing;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs.AppAware;
using TalviVel.UI.Shared.Business.Jobs.Encryption;
using TalviVel.UI.Shared.Business.Jobs.Include;
using TalviVel.UI.Shared.Business.Jobs.Log;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Utils;
using TalviVel.UI.Shared.Business.Vaults;
using Progress = TalviVel.UI.Shared.Business.Processes.Progress;

namespace TalviVel.UI.Shared.Business.Jobs
{
    /// <summary>
    /// Base of the jobs of an agent: a job loaded from its configuration on the agent, or a new
    /// one with the agent's defaults. The job's operations go to the agent that holds it.
    /// </summary>
    [Serializable]
    public abstract class AbstractJob : IJob
    {
        /// <summary>
        /// The agent holding the job; a decorating agent puts itself here.
        /// </summary>
        internal IAgentInternal agent;

        protected AbstractConfiguration agentConfiguration;

        /// <summary>
        /// Null until a new job is saved.
        /// </summary>
        protected JobReference jobReference;

        protected string signature;
        protected VaultReference vaultReference;
        protected IProcessingOptions processingOptions;
        protected LogOptions logOptions;
        protected EncryptionOptions encryptionOptions;
        protected BackupSelectionItemCollection includeItemCollection;
        protected BackupSelectionItemCollection excludeItemCollection;
        protected IAppAwareSettings appAwareSettings;

        /// <summary>
        /// Template for ToSoapObject: fields this class does not model are carried through.
        /// </summary>
        protected JobConfig soapObject;

        private string name;
        private string description;
        private Schedule.Schedule schedule;

        [field: NonSerialized]
        public event JobChangedHandler OnJobChanged;

        /// <summary>
        /// A job as stored on the agent.
        /// </summary>
        internal AbstractJob(JobConfig jobConfig, AbstractConfiguration agentConfiguration, IAgentInternal agent)
        {
            if (jobConfig == null)
            {
                throw new ArgumentNullException("jobConfig");
            }

            this.soapObject = jobConfig;
            this.agent = agent;
            this.agentConfiguration = agentConfiguration;
            this.jobReference = new JobReference(jobConfig.jobId);
            this.JobType = new JobType(jobConfig.type);
            this.name = jobConfig.name;
            this.description = jobConfig.description;
            this.signature = jobConfig.signature;
            if (!string.IsNullOrEmpty(jobConfig.vaultComputerId))
            {
                this.vaultReference = new VaultReference(new Guid(jobConfig.vaultComputerId));
            }

            this.logOptions = jobConfig.log == null ? new LogOptions() : new LogOptions(jobConfig.log);
            this.encryptionOptions = jobConfig.encryption == null
                ? new EncryptionOptions(EncryptionOptions.DEFAULT_ENCRYPTION_METHOD, agent.AgentFeatures.SupportedEncryptionMethods)
                : new EncryptionOptions(jobConfig.encryption, agent.AgentFeatures.SupportedEncryptionMethods);
            if (jobConfig.processing == null)
            {
                this.CreateProcessingOptions();
            }
            else
            {
                this.LoadProcessingOptions(jobConfig.processing);
            }

            this.processingOptions.VaultReference = this.vaultReference;
            this.schedule = new Schedule.Schedule(this, jobConfig.schedule);

            JobSource[] jobSources = jobConfig.sources ?? new JobSource[0];
            this.LoadIncludeItems(jobSources);
            this.LoadExcludeItems(jobSources);
            this.LoadAppAwareSettings(jobConfig);
            this.EnableVMApplicationAwareness = jobConfig.ApplicationAwareness;
            this.NumberOfRetries = jobConfig.NumberOfRetries;
            this.DelayBeforeRetry = jobConfig.DelayBeforeRetry;
            this.EnableRansomwareDetection = jobConfig.ransomwareDetectionParameters != null && jobConfig.ransomwareDetectionParameters.ransomwaredetectionenabled;
        }

        /// <summary>
        /// A new native job with the agent's defaults, backing up to the given vault.
        /// </summary>
        internal AbstractJob(AbstractConfiguration agentConfiguration, IAgentInternal agent, VaultReference vaultReference)
            : this(agent)
        {
            this.agentConfiguration = agentConfiguration;
            this.vaultReference = vaultReference;
            this.soapObject.nativeJob = true;
            this.encryptionOptions = new EncryptionOptions(EncryptionOptions.DEFAULT_ENCRYPTION_METHOD, agent.AgentFeatures.SupportedEncryptionMethods);
            this.CreateProcessingOptions();
            this.processingOptions.VaultReference = vaultReference;
        }

        /// <summary>
        /// An empty job of the agent, with no configuration.
        /// </summary>
        internal AbstractJob(IAgentInternal agent)
        {
            this.agent = agent;
            this.soapObject = new JobConfig();
            this.JobType = JobType.Undefined;
            this.logOptions = new LogOptions();
            this.schedule = new Schedule.Schedule(this, null);
            this.CreateIncludeCollection();
            this.CreateExcludeCollection();
        }

        public JobType JobType { get; protected set; }

        public virtual string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    this.RaiseJobChanged();
                }
            }
        }

        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                if (this.description != value)
                {
                    this.description = value;
                    this.RaiseJobChanged();
                }
            }
        }

        public EncryptionOptions EncryptionOptions
        {
            get { return this.encryptionOptions; }
        }

        public BackupSelectionItemCollection IncludeItems
        {
            get { return this.includeItemCollection; }
        }

        public BackupSelectionItemCollection ExcludeItems
        {
            get { return this.excludeItemCollection; }
        }

        public JobReference JobReference
        {
            get { return this.jobReference; }
        }

        public LogOptions LogOptions
        {
            get { return this.logOptions; }
        }

        public bool NativeJob
        {
            get { return this.soapObject.nativeJob; }
        }

        public IProcessingOptions ProcessingOptions
        {
            get { return this.processingOptions; }
        }

        public Schedule.Schedule Schedule
        {
            get { return this.schedule; }
        }

        public VaultReference VaultReference
        {
            get
            {
                return this.vaultReference;
            }

            set
            {
                if (this.vaultReference != value)
                {
                    this.vaultReference = value;
                    if (this.processingOptions != null)
                    {
                        this.processingOptions.VaultReference = value;
                    }

                    this.RaiseJobChanged();
                }
            }
        }

        public string VaultName { get; set; }

        /// <summary>
        /// Only a backup plan belongs to an environment; other jobs ignore it.
        /// </summary>
        public virtual Guid EnvironmentId
        {
            set { }
        }

        /// <summary>
        /// The signature the agent gave the job when it was last saved.
        /// </summary>
        internal string Signature
        {
            get { return this.signature; }
            set { this.signature = value; }
        }

        public virtual ReadOnlyCollection<BackupType> AvailableBackupTypes
        {
            get { return new ReadOnlyCollection<BackupType>(new List<BackupType>()); }
        }

        public virtual bool SupportMount
        {
            get { return false; }
        }

        public bool IsVaultSupportRandomRestore
        {
            get { return this.GetVaultFeatures().SupportRandomRestore; }
        }

        public virtual MountCapabilityStatus MountCapabilityStatus
        {
            get { return MountCapabilityStatus.NotSupported; }
        }

        public virtual bool SupportsSqlServerAwarenessDbRestore
        {
            get { return false; }
        }

        public int NumberOfRetries { get; set; }

        public int DelayBeforeRetry { get; set; }

        public bool EnableVMApplicationAwareness { get; set; }

        public IAppAwareSettings AppAwareSettings
        {
            get { return this.appAwareSettings; }
            set { this.appAwareSettings = value; }
        }

        public bool EnableRansomwareDetection { get; set; }

        public IBrowseTree GetCatalogBrowseTree(uint safesetId, PropertyBag propertyBag = null)
        {
            return this.GetCatalogBrowseTree(new[] { safesetId }, propertyBag);
        }

        public virtual IBrowseTree GetCatalogBrowseTree(IEnumerable<uint> safesetIds, PropertyBag propertyBag = null)
        {
            return this.agent.GetCatalogBrowseTree(this.jobReference, safesetIds, this.JobType, propertyBag);
        }

        /// <summary>
        /// Only jobs of files can be searched.
        /// </summary>
        public virtual ICatalogSearcher GetCatalogSearcher(IEnumerable<uint> safestIds)
        {
            throw new NotSupportedException(this.GetType().Name + " does not support catalog search.");
        }

        public virtual BackupOptions GetDefaultBackupOptions()
        {
            return new BackupOptions(this.processingOptions.ToSoapObject(), this.agent.GetFileSystemSeparator());
        }

        public abstract AbstractRestoreOptions GetDefaultRestoreOptions();

        /// <summary>
        /// Fills the restore options with the job's log settings and its vault as the source,
        /// without bandwidth throttling.
        /// </summary>
        protected AbstractRestoreOptions GetDefaultRestoreOptions(AbstractRestoreOptions restoreOptions)
        {
            restoreOptions.LogDetailLevel = this.logOptions.DetailLevel;
            restoreOptions.LogToFile = this.logOptions.CreateLogFile;
            restoreOptions.EnableBandwidthThrottling = false;
            restoreOptions.SafesetLocation = new SafesetLocation(SafesetLocationType.Vault, this.vaultReference.VaultComputerId.ToString());
            return restoreOptions;
        }

        public ReadOnlyCollection<Safeset> LoadSafesets()
        {
            return this.agent.LoadSafesets(this.jobReference);
        }

        /// <summary>
        /// A new job is created on the agent and gets its reference; an existing one is replaced.
        /// </summary>
        public virtual void SaveWithCache(bool includeCacheSave, out AlertStatus warnings)
        {
            IAgentAPIInternal agentApi = this.agent as IAgentAPIInternal;
            if (agentApi == null)
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.SaveJobFailed);
            }

            this.PreProcessingJobConfig();
            this.Validate();
            this.ValidateJobWithIntraDailySchedules();
            try
            {
                if (this.jobReference == null)
                {
                    string jobId = null;
                    agentApi.SaveNewJobWithCache(this, ref jobId, includeCacheSave, out warnings);
                    this.jobReference = new JobReference(jobId);
                }
                else
                {
                    agentApi.SaveExistingJobWithCache(this, includeCacheSave, out warnings);
                }
            }
            catch (BusinessException)
            {
                throw;
            }
            catch (TalviVel.Shared.BamsException ex)
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.SaveJobFailed, ex.ToLocalizedString(), ex);
            }
        }

        public int StartBackup(BackupOptions backupOptions)
        {
            return this.agent.StartBackup(this.jobReference, backupOptions);
        }

        public int StartRestore(AbstractRestoreOptions restoreOptions)
        {
            return this.agent.StartRestore(this.jobReference, restoreOptions);
        }

        public int StartSynch()
        {
            return this.agent.StartSynch(this.jobReference);
        }

        public int StartShare(AbstractRestoreOptions restoreOptions)
        {
            return this.agent.StartShare(this.jobReference, restoreOptions);
        }

        /// <summary>
        /// With no ids given, the catalogs of all the job's safesets are checked.
        /// </summary>
        public bool IsCatalogPresent(params uint[] safesetIds)
        {
            if (safesetIds == null || safesetIds.Length == 0)
            {
                safesetIds = this.LoadSafesets().Select(s => s.Id).ToArray();
            }

            return !this.agent.CatalogsMissing(this.jobReference.JobId, safesetIds);
        }

        public int DownloadCatalogFromVault(uint[] safesetIds, string password)
        {
            return this.agent.DownloadCatalogForJobFromVault(this.jobReference.JobId, safesetIds, password);
        }

        public Progress LoadProcessProgress(int processId)
        {
            return this.agent.LoadProgress(processId);
        }

        public VaultFeatures GetVaultFeatures()
        {
            return this.agent.GetVaultFeatures(this.vaultReference.VaultComputerId.ToString());
        }

        /// <summary>
        /// The job as the agent stores it; the job types add their sources.
        /// </summary>
        internal virtual JobConfig ToSoapObject()
        {
            JobConfig jobConfig = TalviVel.Shared.Cloner.Clone(this.soapObject);
            jobConfig.jobId = this.jobReference == null ? null : this.jobReference.JobId;
            jobConfig.name = this.name;
            jobConfig.description = this.description;
            jobConfig.signature = this.signature;
            jobConfig.vaultComputerId = this.vaultReference == null ? null : this.vaultReference.VaultComputerId.ToString();
            jobConfig.log = this.logOptions.ToSoapObject();
            jobConfig.encryption = this.encryptionOptions.ToSoapObject();
            jobConfig.processing = this.processingOptions.ToSoapObject();
            jobConfig.schedule = this.schedule.ToSoapObject();
            jobConfig.ApplicationAwareness = this.EnableVMApplicationAwareness;
            jobConfig.NumberOfRetries = this.NumberOfRetries;
            jobConfig.DelayBeforeRetry = this.DelayBeforeRetry;
            jobConfig.ransomwareDetectionParameters = new RansomwareDetectionParameters { ransomwaredetectionenabled = this.EnableRansomwareDetection };
            return jobConfig;
        }

        internal virtual void Validate()
        {
            if (string.IsNullOrEmpty(this.name))
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.NameMissing);
            }

            if (this.vaultReference == null)
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.VaultReferenceMissing);
            }

            this.encryptionOptions.Validate();
            this.includeItemCollection.Validate();
        }

        /// <summary>
        /// A schedule that runs within the day needs an agent with the simplified scheduler.
        /// </summary>
        protected void ValidateJobWithIntraDailySchedules()
        {
            if (this.schedule.HasIntraDailyEntry && !this.agent.AgentFeatures.SupportsSimplifiedScheduler)
            {
                throw new JobBusinessException(JobBusinessException.ReasonType.AgentOrVaultDoesNotHaveFeatureToSupportJobWithIntraDailySchedule);
            }
        }

        /// <summary>
        /// Adjusts the selection before it is saved.
        /// </summary>
        protected internal virtual void PreProcessingJobConfig()
        {
        }

        protected virtual void CreateProcessingOptions()
        {
            this.processingOptions = new ProcessingOptions(this.agentConfiguration, this.agent.AgentFeatures.SupportedCompressionLevels, this.agentConfiguration.Retentions);
        }

        protected virtual void LoadProcessingOptions(JobProcessing jobProcessing)
        {
            this.processingOptions = new ProcessingOptions(jobProcessing, this.agent.AgentFeatures.SupportedCompressionLevels, this.agentConfiguration.Retentions);
        }

        protected virtual void CreateIncludeCollection()
        {
            this.includeItemCollection = new BackupSelectionItemCollection();
        }

        protected virtual void CreateExcludeCollection()
        {
            this.excludeItemCollection = new BackupSelectionItemCollection();
        }

        /// <summary>
        /// The include list of the first source.
        /// </summary>
        protected virtual void LoadIncludeItems(JobSource[] jobSources)
        {
            this.includeItemCollection = new BackupSelectionItemCollection(jobSources.FirstOrDefault(), this, true);
        }

        /// <summary>
        /// The exclude list of the first source.
        /// </summary>
        protected virtual void LoadExcludeItems(JobSource[] jobSources)
        {
            this.excludeItemCollection = new BackupSelectionItemCollection(jobSources.FirstOrDefault(), this, false);
        }

        /// <summary>
        /// Only jobs of virtual machines have application-aware settings.
        /// </summary>
        protected virtual void LoadAppAwareSettings(JobConfig jobConfig)
        {
        }

        private void RaiseJobChanged()
        {
            JobChangedHandler handler = this.OnJobChanged;
            if (handler != null)
            {
                handler(this);
            }
        }
    }
}

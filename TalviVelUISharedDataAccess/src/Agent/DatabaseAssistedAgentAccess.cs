using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.Database.Commands;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.RepositoryAccess;
using TalviVel.UI.Shared.DataAccess.SerializationObjects;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Transactions;
using System.Xml.Serialization;
using Environment = TalviVel.Shared.AgentAPI.SOAP.Environment;

namespace TalviVel.UI.Shared.DataAccess.Agent
{
    /// <summary>
    /// Provides the database assisted agent access.
    /// </summary>
    [Serializable]
    public class DatabaseAssistedAgentAccess : BamsAgentAccess
    {
        /// <summary>
        /// The value assigned to a job's scheduleLoaded marker when the schedule was loaded.
        /// </summary>
        public static string ScheduleLoaded = "LOADED";

        private readonly Guid agentId;
        private readonly IDatabaseFactory databaseFactory;
        private KeyValuePair<string, string>[] featureList = null;
        private readonly IDefaultRetentionRepositoryAccess defaultRetentionRepositoryAccess;
        private readonly IUserRepositoryAccess userRepositoryAccess;
        private readonly IWebCcDatabase webCcDatabase;

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAssistedAgentAccess" /> class.
        /// </summary>
        /// <param name="bamsService">The BAM service.</param>
        /// <param name="dbFactory">The database factory.</param>
        /// <param name="webCcDatabase">The web cc database.</param>
        public DatabaseAssistedAgentAccess(IBamsService bamsService, IDatabaseFactory dbFactory, IWebCcDatabase webCcDatabase)
            : base(bamsService)
        {
            databaseFactory = dbFactory;
            this.webCcDatabase = webCcDatabase;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseAssistedAgentAccess" /> class.
        /// </summary>
        /// <param name="bamsService">The BAM service.</param>
        /// <param name="agentId">The agent id.</param>
        /// <param name="databaseFactory">The database factory.</param>
        /// <param name="webCcDatabase">The web cc database.</param>
        /// <param name="defaultRetentionRepositoryAccess">The default retention repository access.</param>
        /// <param name="userRepositoryAccess">The user repository access.</param>
        public DatabaseAssistedAgentAccess(IBamsService bamsService, Guid agentId, IDatabaseFactory databaseFactory, IWebCcDatabase webCcDatabase, IDefaultRetentionRepositoryAccess defaultRetentionRepositoryAccess = null, IUserRepositoryAccess userRepositoryAccess = null)
            : base(bamsService)
        {
            this.agentId = agentId;
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
            this.webCcDatabase = webCcDatabase ?? throw new ArgumentNullException("webCcDatabase");
            this.defaultRetentionRepositoryAccess = defaultRetentionRepositoryAccess;
            this.userRepositoryAccess = userRepositoryAccess;
        }

        /// <summary>
        /// Gets a value indicating whether this instance is available.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is available; otherwise, <c>false</c>.
        /// </value>
        public override bool Available
        {
            get
            {
                return DetermineFromDatabaseIfAgentIsAvailable();
            }
        }

        /// <summary>
        /// Determines the availability of the agent from the database.
        /// </summary>
        /// <returns>indication that the agent was online</returns>
        private bool DetermineFromDatabaseIfAgentIsAvailable()
        {
            return databaseFactory.GetAgentAvailabilityCommand().Execute(agentId);
        }

        /// <summary>
        /// Gets or sets a value indicating whether [fail over to agent].
        /// </summary>
        /// <value>
        /// <c>true</c> if [fail over to agent]; otherwise, <c>false</c>.
        /// </value>
        public bool FailOverToAgent { get; set; } = true;

        /// <summary>
        /// Gets the feature options.
        /// </summary>
        /// <param name="featureName">Name of the feature.</param>
        /// <returns></returns>
        public override string[] GetFeatureOptions(string featureName)
        {
            if (string.IsNullOrEmpty(featureName))
            {
                throw new ArgumentNullException("featureName");
            }

            if (featureList == null)
            {
                featureList = this.LoadFeaturesFromDatabase();
            }

            // Features from the database win whenever there are any. The agent is asked only when
            // the database holds no features at all. The result is cached in this instance after
            // the first load, even when it is empty.
            if (featureList.Length != 0)
            {
                return featureList.Where(pairValue => pairValue.Key == featureName).Select(pairValue => pairValue.Value).ToArray();
            }

            // Returns null, not an empty array, when the database has nothing and the agent cannot
            // be reached.
            if (FailOverToAgent && Available)
            {
                return base.GetFeatureOptions(featureName);
            }

            return null;
        }

        private KeyValuePair<string, string>[] LoadFeaturesFromDatabase()
        {
            return databaseFactory.GetLoadFeaturesCommand().Execute(agentId);
        }

        /// <summary>
        /// Gets detailed status for a specific job.
        /// </summary>
        /// <param name="jobId">The Job id.</param>
        /// <param name="statusType">Type of status entry to retrieve.</param>
        /// <returns>
        /// The requested job status
        /// </returns>
        public override JobStatus LoadJobStatus(string jobId, string statusType)
        {
            if (jobId == null)
            {
                throw new ArgumentNullException("jobId");
            }

            if (statusType == null)
            {
                throw new ArgumentNullException("statusType");
            }

            JobStatus result = this.LoadJobStatusFromDatabase(jobId, statusType);

            if (FailOverToAgent && result == null)
            {
                result = this.LoadJobStatusFromAgent(jobId, statusType);
            }

            return result;
        }

        private JobStatus LoadJobStatusFromAgent(string jobId, string statusType)
        {
            return base.LoadJobStatus(jobId, statusType);
        }

        private JobStatus LoadJobStatusFromDatabase(string jobId, string statusType)
        {
            return databaseFactory.GetLoadJobStatusCommand().Execute(jobId, agentId, statusType);
        }

        /// <summary>
        /// Gets and returns the jobs currently registered on the vault for the specified computer for this agent id.
        /// </summary>
        /// <param name="vaultComputerId">database id for the vault registration.</param>
        /// <returns>
        /// Collection of JobInfo objects.
        /// </returns>
        protected override ReadOnlyCollection<JobInfo> LoadJobInfoList(string vaultComputerId)
        {
            ReadOnlyCollection<JobInfo> list;

            // An empty id means all jobs for this agent. Any other value filters the jobs by vault
            // registration.
            if (vaultComputerId == string.Empty)
            {
                list = this.LoadJobInfoListFromDatabase();
            }
            else
            {
                list = this.LoadJobInfoListFromDatabase(vaultComputerId);
            }

            // The agent is asked only if the database has no jobs and the agent has never uploaded
            // its jobs. An empty list after an upload is taken as a real empty list.
            if (FailOverToAgent && list.Count == 0 && !this.IsAgentJobUploaded())
            {
                list = this.LoadJobInfoListFromAgent(vaultComputerId);
            }

            return list;
        }

        private bool IsAgentJobUploaded()
        {
            return databaseFactory.GetAgentJobUploadTimeCommand().Execute(agentId).HasValue;
        }

        /// <summary>
        /// Gets and returns the jobs being stored in the database for agent id.
        /// </summary>
        /// <returns>
        /// Collection of JobInfo objects.
        /// </returns>
        private ReadOnlyCollection<JobInfo> LoadJobInfoListFromDatabase()
        {
            return databaseFactory.GetLoadJobInfoListCommand().Execute(agentId);
        }

        /// <summary>
        /// Gets and returns the jobs being stored in the database for agent id.
        /// </summary>
        /// <param name="vaultComputerId">database id for the vault registration.</param>
        /// <returns>
        /// Collection of JobInfo objects.
        /// </returns>
        private ReadOnlyCollection<JobInfo> LoadJobInfoListFromDatabase(string vaultComputerId)
        {
            return databaseFactory.GetLoadJobInfoListCommand().Execute(agentId, vaultComputerId);
        }

        /// <summary>
        /// Gets and returns the jobs from the agent.
        /// </summary>
        /// <param name="vaultComputerId">database id for the vault registration.</param>
        /// <returns>
        /// Collection of JobInfo objects.
        /// </returns>
        private ReadOnlyCollection<JobInfo> LoadJobInfoListFromAgent(string vaultComputerId)
        {
            return base.LoadJobInfoList(vaultComputerId);
        }

        /// <summary>
        /// Loads the agent 'system' information, such as type, version, OS info, etc.
        /// </summary>
        /// <returns>
        /// SystemInfo object.
        /// </returns>
        public override SystemInfo LoadSystemInfo()
        {
            var systemInfo = databaseFactory.GetLoadSystemInfoCommand().Execute(agentId);
            return systemInfo;
        }

        /// <summary>
        /// Gets a value indicating whether this instance can load the job status.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance can load the job status; otherwise, <c>false</c>.
        /// </value>
        public override bool CanLoadJobStatus
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Deserializes the data source XML.
        /// </summary>
        /// <param name="dataSourceXml">The data source XML.</param>
        /// <returns>Array of data sources</returns>
        private DataSource[] DeserializeDataSourceXml(string dataSourceXml)
        {
            var serializer = new XmlSerializer(typeof(SourceType[]));

            DataSource[] dataSources = ((SourceType[])serializer.Deserialize(new StringReader(dataSourceXml)))
                .Select(s => new DataSource()
                {
                    browseable = s.IsBrowsable,
                    name = s.DataType
                })
                .ToArray();

            return dataSources;
        }

        /// <summary>
        /// Loads the job type list.
        /// </summary>
        /// <returns>A collection of job types.</returns>
        public override ReadOnlyCollection<JobType> LoadJobTypeList()
        {
            var dtos = databaseFactory.GetLoadAgentJobTypeListCommand().Execute(agentId);
            List<JobType> jobTypes = new List<JobType>();
            foreach (var jobTypeDto in dtos)
            {
                var jobType = new JobType()
                {
                    name = EnumParser.Parse(jobTypeDto.Name, JobTypeName.JOB_TYPE_UNKNOWN),
                    dataSources = DeserializeDataSourceXml(jobTypeDto.DataSourcesXml)
                };

                jobTypes.Add(jobType);
            }

            return new ReadOnlyCollection<JobType>(jobTypes);
        }

        /// <summary>
        /// Destroys a job on this agent for the given agent.job id.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        public override void HardDeleteJobFromAgent(string jobId)
        {
            base.HardDeleteJobFromAgent(jobId);
            databaseFactory.GetDeleteJobCommand().Execute(agentId, jobId);
        }

        /// <summary>
        /// Deletes the job and any children jobs on the agent for the given agent.job id.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        public override void HardDeleteJobAndAnyChildren(string jobId)
        {
            try
            {
                base.HardDeleteJobAndAnyChildren(jobId);
            }
            catch (BamsException bamsException)
            {
                // Access denied from the agent is tolerated, so the database row is still removed.
                // Any other agent error stops the delete before the database changes.
                if (bamsException.RootCause.ErrorCode != AgentStatusCodes.Errors.AccessDenied)
                {
                    // We will try to delete the job from the database even if not able to delete from the agent
                    throw;
                }
            }

            databaseFactory.GetDeleteJobWithChildrenCommand().Execute(this.agentId, jobId);
        }

        /// <summary>
        /// Deletes the job from the agent.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <param name="deletedByUserId">The user id who performed this operation</param>
        public override void SoftDeleteJobFromAgent(string jobId, Guid deletedByUserId)
        {
            // Single() requires exactly one database row for this job. A job already queued for
            // vault deletion cannot be soft-deleted.
            JobInfoDto jobInfoDto = this.databaseFactory.GetLoadJobsCommand().Execute(null, null, this.agentId, jobId).Single();
            if (jobInfoDto.ScheduledVaultDeletionTime != null)
            {
                throw new DataAccessException(DataAccessException.ReasonType.CannotDeleteJobScheduledForDeletion);
            }

            try
            {
                base.HardDeleteJobAndAnyChildren(jobId);
            }
            catch (BamsException bamsException)
            {
                if (bamsException.RootCause.ErrorCode != AgentStatusCodes.Errors.AccessDenied)
                {
                    // We will try to delete the job from the database even if not able to delete from the agent
                    throw;
                }
            }

            this.databaseFactory.GetMarkJobAsDeletedCommand().Execute(this.agentId, jobId, deletedByUserId);
        }

        /// <summary>
        /// Schedules a job to delete from the agent and vault.
        /// </summary>
        /// <param name="jobId">The job to delete.</param>
        /// <param name="deletedByUserId">The user id who performed this operation.</param>
        public override void ScheduleJobForDeletionFromAgentAndVault(string jobId, Guid deletedByUserId)
        {
            JobInfoDto jobInfo = this.databaseFactory.GetLoadJobsCommand().Execute(null, null, this.agentId, jobId).Single();
            // A zero registration id means the job is not yet linked to a vault. It is resolved
            // before scheduling.
            if (jobInfo.VaultRegistrationId == 0)
            {
                this.UpdateJobVaultRegistrationId(jobId);
            }

            // Scheduling runs only once, so a job that already has a deletion time is left as it
            // is.
            if (jobInfo.ScheduledVaultDeletionTime == null)
            {
                this.webCcDatabase.ScheduleJobForDeletionFromAgentAndVault(jobId, this.agentId, deletedByUserId);
            }
        }

        /// <summary>
        /// Updates the agent's description.
        /// </summary>
        /// <param name="description">A brief description of the agent.</param>
        public override void UpdateDescription(string description)
        {
            databaseFactory.GetUpdateAgentDescriptionCommand().Execute(this.agentId, description);
        }

        /// <summary>
        /// Determines whether or not a given user can access this agent
        /// </summary>
        /// <param name="userId">Unique Id for the user.</param>
        /// <returns>true if the specified user can access, otherwise false</returns>
        public override bool CanBeAccessedBy(Guid userId)
        {
            return databaseFactory.GetCheckAgentAccessCommand().Execute(this.agentId, userId) == AgentAccess.Granted;
        }

        /// <summary>
        /// Loads the agent's coordinator configuration.
        /// </summary>
        /// <returns>CoordinatorConfiguration object.</returns>
        public override CoordinatorConfiguration LoadCoordinatorConfiguration()
        {
            var coordinatorConfiguration = this.LoadCoordinatorConfigurationFromDatabase();
            string agentDescription = coordinatorConfiguration?.AgentDescription;
            string agentName = coordinatorConfiguration?.AgentName;
            // With failover on, a database configuration that has no signature is treated as never
            // synced. It is reloaded from the agent, given defaults and saved back. The
            // description and name from the database are kept over the agent's values.
            if (this.FailOverToAgent)
            {
                if ((coordinatorConfiguration == null) || (coordinatorConfiguration.signature == null))
                {
                    coordinatorConfiguration = base.LoadCoordinatorConfiguration();
                    this.SetDefaultBandwidthThrottlingSettings(coordinatorConfiguration);
                    this.SetDefaultRetentionSettings(coordinatorConfiguration);
                    coordinatorConfiguration.AgentDescription = agentDescription;
                    coordinatorConfiguration.AgentName = agentName;
                    this.SaveCoordinatorConfiguration(coordinatorConfiguration, out string signature, out Result result);
                }
            }

            return coordinatorConfiguration;
        }

        /// <summary>
        /// Loads the agent coordinator configuration of an un-reachable agent
        /// </summary>
        /// <returns>CoordinatorConfiguration object.</returns>
        public override CoordinatorConfiguration LoadCoordinatorConfigurationOfOfflineAgent()
        {
            // Load settings from DB directly
            var coordinatorConfiguration = this.LoadCoordinatorConfigurationFromDatabase();

            // Default settings applied here for the following case -
            // When a new Service is licensed and the agent is unreachable,
            // we still should be able to show the default settings on the UI
            // In this scenario, the signature = NULL in the database. Also, since we don't follow
            // Plan > Default settings for Retentions and Throttling settings, the 3 tables will be empty in the DB
            // We'll check for empty objects and set them with default data for the Retention and Throttling
            // And for Notification settings, follow the BAM behavior (set it to LogOnly)
            if (coordinatorConfiguration.signature == null || coordinatorConfiguration.bandwidthThrottling == null)
            {
                this.SetDefaultBandwidthThrottlingSettings(coordinatorConfiguration);
            }

            if (coordinatorConfiguration.signature == null || coordinatorConfiguration.retentions == null || coordinatorConfiguration.retentions.Length == 0)
            {
                this.SetDefaultRetentionSettings(coordinatorConfiguration);
            }

            if (coordinatorConfiguration.signature == null || coordinatorConfiguration.notification == null)
            {
                coordinatorConfiguration.notification = new NotificationSettings() { credentials = new Credentials() { Consumer = CredentialConsumer.NotApplicable, Method = CredentialMethod.SharedSecret } };
            }

            return coordinatorConfiguration;
        }

        /// <summary>
        /// Loads the coordinator configuration from the database.
        /// </summary>
        /// <returns>CoordinatorConfiguration object.</returns>
        private CoordinatorConfiguration LoadCoordinatorConfigurationFromDatabase()
        {
            CoordinatorConfiguration coordinatorConfiguration = new CoordinatorConfiguration();

            // Single() throws unless there is exactly one agent record for this agent id.
            AgentInfoDto agentInfoDto = this.databaseFactory.GetLoadAgentInfosCommand().Execute(AgentInfoFilter.Agent, agentId).Single();
            coordinatorConfiguration.signature = agentInfoDto.Signature;
            coordinatorConfiguration.AgentDescription = agentInfoDto.Description;
            coordinatorConfiguration.AgentName = agentInfoDto.Name;

            BandwidthThrottlingSettings bandwidthThrottlingSettings = this.LoadAgentBandWidthThrottlingSettingsSoapObject();
            var notificationSettings = this.LoadAgentNotificationSettingsSoapObject();
            var agentRetentionSettings = this.LoadAgentRetentionSettingsSoapObjects();

            if (notificationSettings != null)
            {
                coordinatorConfiguration.notification = notificationSettings;
            }

            if (bandwidthThrottlingSettings != null)
            {
                coordinatorConfiguration.bandwidthThrottling = bandwidthThrottlingSettings;
            }

            coordinatorConfiguration.retentions =
                agentRetentionSettings != null ? agentRetentionSettings.ToArray() : null;

            var nodeCredentials = this.LoadCoordinatorEnvironmentCredentials();
            coordinatorConfiguration.nodeCredentials =
                nodeCredentials != null ? nodeCredentials.ToArray() : null;

            return coordinatorConfiguration;
        }

        private IList<NodeCredentials> LoadCoordinatorEnvironmentCredentials()
        {
            IList<EnvironmentCredentialsDto> credentials = this.databaseFactory.GetLoadCoordinatorEnvironmentCredentialsCommand().Execute(this.agentId);
            IList<NodeCredentials> nodeCredentials = null;
            if (credentials != null)
            {
                nodeCredentials = new List<NodeCredentials>();
                foreach (var dto in credentials)
                {
                    nodeCredentials.Add(dto.ToSoapObject());
                }
            }

            return nodeCredentials;
        }

        /// <summary>
        /// Saves the coordinator configuration.
        /// </summary>
        /// <param name="coordinatorConfiguration">The coordinator configuration.</param>
        /// <param name="signature">The signature.</param>
        /// <param name="agentResult">The agent result.</param>
        public override void SaveCoordinatorConfiguration(CoordinatorConfiguration coordinatorConfiguration, out string signature, out Result agentResult)
        {
            // We want to wrap saving to DB and the Agent within same transaction
            using (TransactionScope trans = new TransactionScope())
            {
                // Save new config to DB
                this.databaseFactory.GetSaveCoordinatorConfigurationCommand().Execute(coordinatorConfiguration, this.agentId);

                try
                {
                    // Save new config to agent
                    base.SaveCoordinatorConfiguration(coordinatorConfiguration, out signature, out agentResult);
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }

                // Apply the agent-created signature to the persisted model
                coordinatorConfiguration.signature = signature;
                trans.Complete();
            }
        }

        /// <summary>
        /// Gets the state of the scheduler (enabled/disabled).
        /// </summary>
        /// <returns>
        /// disabled
        /// </returns>
        public override bool IsSchedulerEnabled
        {
            get
            {
                bool? isEnabled = null;

                isEnabled = this.databaseFactory.GetLoadAgentSchedulerStateCommand().Execute(this.agentId);

                if (this.FailOverToAgent && !isEnabled.HasValue)
                {
                    isEnabled = base.IsSchedulerEnabled;
                    this.databaseFactory.GetSaveAgentSchedulerStateCommand().Execute(this.agentId, isEnabled.Value);
                }

                return isEnabled.Value;
            }
        }

        /// <summary>
        /// Loads the job, filling in the passphrase hint from the database when the agent has none.
        /// </summary>
        /// <param name="jobId">The job id.</param>
        /// <returns>
        /// The job configuration
        /// </returns>
        public override JobConfig LoadJob(string jobId)
        {
            JobConfig job = base.LoadJob(jobId);

            // The agent's hint takes precedence. The database hint is used only when the agent
            // returns none.
            if (string.IsNullOrEmpty(job.encryption.PasswordHint))
            {
                string jobEncryptionHint = this.databaseFactory.GetLoadJobEncryptionHintCommand().Execute(job.jobId, agentId);

                if (!string.IsNullOrEmpty(jobEncryptionHint))
                {
                    job.encryption.PasswordHint = jobEncryptionHint;
                }
            }

            return job;
        }

        /// <summary>
        /// Loads a job configuration. If 'fromCache' is true then this attempts to look first in the 'persisted' location (usually a local database).
        /// </summary>
        /// <param name="jobId">The job unique identifier.</param>
        /// <param name="fromCache">Whether or not to load from cache.</param>
        /// <param name="maxValidityHoursForCachedData">The max validity for cached data.</param>
        /// <returns>
        /// The JobConfig object
        /// </returns>
        public override JobConfig LoadJobWithCache(string jobId, bool fromCache, int maxValidityHoursForCachedData)
        {
            JobConfig result = null;
            // A validity of zero or less turns off writing the job back to the cache after an
            // agent load.
            bool includeCacheSave = maxValidityHoursForCachedData > 0;
            if (fromCache)
            {
                try
                {
                    var jobConfigurationDto = this.databaseFactory.GetLoadJobConfigurationCommand().Execute(null, jobId, this.agentId, maxValidityHoursForCachedData);
                    if (jobConfigurationDto != null)
                    {
                        result = jobConfigurationDto.ToSoapObject();

                        var jobScheduleList = this.databaseFactory.GetLoadJobScheduleListCommand().Execute(jobId, this.agentId);
                        // scheduleLoaded is set only when a schedule list came back, which marks
                        // the schedule as filled in from the database.
                        if (jobScheduleList != null)
                        {
                            result.schedule = jobScheduleList.Select(s => s.ToSoapObject()).ToArray();
                            result.scheduleLoaded = ScheduleLoaded;
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.Logger.Error(ex, "Load JOB or SCHEDULE config from db failed, force loading from agent");
                    result = this.LoadJobConfigurationFromAgentAndCacheToDB(jobId, includeCacheSave);
                }

                // A cached job with no sources is treated as not cached, so it is loaded again
                // from the agent. If sources is null, Any() throws ArgumentNullException.
                if (result == null || !result.sources.Any())
                {
                    LogManager.Logger.Info("JOB data is not cached in db, force loading from agent");
                    result = this.LoadJobConfigurationFromAgentAndCacheToDB(jobId, includeCacheSave);
                }
            }
            else
            {
                result = this.LoadJobConfigurationFromAgentAndCacheToDB(jobId, includeCacheSave);
            }

            return result;
        }

        private JobConfig LoadJobConfigurationFromAgentAndCacheToDB(string jobId, bool includeCacheSave)
        {
            JobConfig result = base.LoadJob(jobId);
            // SQL volume names are found by browsing the agent and joined with ", ". Only the
            // first 1000 folders are collected, because the page size is set to 1000 in
            // GetVolumeList.
            if (result.EnableSqlApplicationAwareness)
            {
                result.SqlVolumes = this.GetVolumeList(DataSourceType.SqlServer);
            }

            if (includeCacheSave)
            {
                try
                {
                    this.databaseFactory.GetSaveJobConfigurationCommand().Execute(this.agentId, result, null);
                }
                catch (Exception ex)
                {
                    LogManager.Logger.Error(ex, "Save JOB configuration data to db failed");
                    this.databaseFactory.GetSaveJobForceExpiryCommand().Execute(result.jobId, this.agentId, true);
                }
            }

            return result;
        }

        private string GetVolumeList(DataSourceType applicationDataSource)
        {
            ObjectBrowseInfo info = new ObjectBrowseInfo
            {
                search = false,
                loadType = BrowseLoadType.Preloaded.ToString(),
                page = 1,
                pageSize = 1000,
                sortKey = null,
                sortDescending = false,
                credentials = null,
                jobId = null
            };

            ObjectSelector selector = new ObjectSelector()
            {
                startLocation = string.Empty,
                displayLocation = null,
                separator = null,
                containerSpecs = null,
                specs = new[] { new ObjectSpec() { name = "*.*", localize = false } },
                ReturnType = ObjectReturnType.Folders,
                recursive = false,
                dateFilters = null
            };

            info.filters = new[] { selector };
            BrowsePosition position = new BrowsePosition();
            var objectEntries = this.BrowseObjects(info, applicationDataSource, out position);

            return string.Join(", ", objectEntries.Select(v => v.spec.displayName).ToArray());
        }

        private void BackgroundReLoadJobConfigurationFromAgent(object parameters)
        {
            try
            {
                string jobId = ((string[])parameters)[0];
                var includeCacheSave = Convert.ToBoolean(((string[])parameters)[1]);
                this.LoadJobConfigurationFromAgentAndCacheToDB(jobId, includeCacheSave);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex, "Background thread failed to save to agent.. just logging error.");
            }
        }

        /// <summary>
        /// Saves an existing job with cached data enabled or disabled.
        /// </summary>
        /// <param name="jobConfig">The job configuration.</param>
        /// <param name="includeCacheSave">True or false.</param>
        /// <returns>
        /// The response from the save job call
        /// </returns>
        public override SaveExistingJobConfigurationResponse SaveExistingJobWithCache(JobConfig jobConfig, bool includeCacheSave)
        {
            SaveExistingJobConfigurationResponse result;
            try
            {
                result = base.SaveExistingJob(jobConfig);
                jobConfig.signature = result.Signature;

                this.databaseFactory.GetSaveJobCommand().ExecuteSaveExistingJob(this.agentId, jobConfig, null);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex, "SaveExistingJobWithCache");
                throw;
            }
            finally
            {
                // Reload JobConfig when backup data cache is off OR when cache update failed
                this.databaseFactory.GetSaveJobForceExpiryCommand().Execute(jobConfig.jobId, this.agentId, true);
            }

            // The reload runs in the background and refreshes the cache from the agent after the
            // save. It gets the jobId and the flag as a string array, which
            // BackgroundReLoadJobConfigurationFromAgent unpacks by position.
            if (includeCacheSave)
            {
                string[] threadParams = { jobConfig.jobId, includeCacheSave.ToString() };
                var thread = new Thread(this.BackgroundReLoadJobConfigurationFromAgent) { IsBackground = true };
                thread.Start(threadParams);
            }

            return result;
        }

        /// <summary>
        /// Saves a new job with cached data enabled or disabled.
        /// </summary>
        /// <param name="jobConfig">The job configuration.</param>
        /// <param name="computerName">Name of the computer.</param>
        /// <param name="includeCacheSave">True or false.</param>
        /// <returns>
        /// The response from the save job call
        /// </returns>
        public override SaveNewJobConfigurationResponse SaveNewJobWithCache(JobConfig jobConfig, string computerName, bool includeCacheSave)
        {
            SaveNewJobConfigurationResponse result;
            try
            {
                result = base.SaveNewJob(jobConfig);
                jobConfig.signature = result.Signature;

                // The agent assigns the job id for a new job. The id must be copied into jobConfig
                // before the database save and before the force-expiry call in finally.
                jobConfig.jobId = result.JobId;
                this.databaseFactory.GetSaveJobCommand().ExecuteSaveNewJob(this.agentId, jobConfig, computerName);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex, "SaveNewJob");
                throw;
            }
            finally
            {
                // Reload JobConfig when backup data cache is off OR when cache update failed
                this.databaseFactory.GetSaveJobForceExpiryCommand().Execute(jobConfig.jobId, this.agentId, true);
            }

            // Agent counts are updated only after a new job is saved with no exception.
            this.databaseFactory.GetUpdateAgentCountsCommand().Execute(this.agentId);

            if (includeCacheSave)
            {
                string[] threadParams = { jobConfig.jobId, includeCacheSave.ToString() };
                var thread = new Thread(this.BackgroundReLoadJobConfigurationFromAgent) { IsBackground = true };
                thread.Start(threadParams);
            }

            return result;
        }

        /// <summary>
        /// Modifies a new job configuration.
        /// </summary>
        /// <param name="jobConfig">The job configuration.</param>
        /// <param name="environmentId">The Environment id.</param>
        /// <param name="agentResponse">Agent response</param>
        public override void SaveExistingJobConfiguration(JobConfig jobConfig, Guid environmentId, out Result agentResponse)
        {
            this.databaseFactory.GetValidateJobConfigurationCommand().Execute(this.agentId, jobConfig, false);
            base.SaveExistingJobConfiguration(jobConfig, environmentId, out agentResponse);
            this.databaseFactory.GetSaveJobConfigurationCommand().Execute(this.agentId, jobConfig, null);
        }

        /// <summary>
        /// Registers a new job configuration.
        /// </summary>
        /// <param name="jobConfig">The job configuration.</param>
        /// <param name="computerName">Name of the computer.</param>
        /// <param name="environmentId">The Environment id.</param>
        /// <param name="agentResponse">Agent response object</param>
        public override void SaveNewJobConfiguration(JobConfig jobConfig, string computerName, Guid environmentId, out Result agentResponse)
        {
            this.databaseFactory.GetValidateJobConfigurationCommand().Execute(this.agentId, jobConfig, true);
            base.SaveNewJobConfiguration(jobConfig, computerName, environmentId, out agentResponse);
            this.databaseFactory.GetSaveJobConfigurationCommand().Execute(this.agentId, jobConfig, computerName);
            this.databaseFactory.GetUpdateAgentCountsCommand().Execute(this.agentId);
        }

        /// <summary>
        /// Downloads a job for this agent from a specific vault computer (and saves it to database too)
        /// </summary>
        /// <param name="vaultComputerId">Unique id for the vault computer's vault settings</param>
        /// <param name="vaultComputer">Unique id and host name for the vault computer</param>
        /// <param name="jobName">Job name for the job that we want to download from the vault</param>
        /// <param name="jobId">Job id for the job that we want to download from the vault</param>
        public override void DownloadJobForComputerFromVault(Guid vaultComputerId, VaultComputer vaultComputer, string jobName, string jobId)
        {
            base.DownloadJobForComputerFromVault(vaultComputerId, vaultComputer, jobName, jobId);
            var jobConfig = base.LoadJob(jobId);

            databaseFactory.GetSaveJobCommand().ExecuteSaveExistingJob(this.agentId, jobConfig, vaultComputer.hostName);
        }

        /// <summary>
        /// Loads the job configuration for a particular job of this agent, only from the database (no agent fail-over).
        /// </summary>
        /// <param name="jobId">The job id (for this agent).</param>
        /// <returns></returns>
        public override JobConfig LoadJobConfigurationFromDatabase(string jobId)
        {
            var jobConfigurationDto = databaseFactory.GetLoadJobConfigurationCommand().Execute(null, jobId, this.agentId, 0);
            var jobScheduleList = databaseFactory.GetLoadJobScheduleListCommand().Execute(jobId, this.agentId);

            JobConfig result = jobConfigurationDto?.ToSoapObject();

            if (result != null && jobScheduleList != null)
            {
                result.schedule = jobScheduleList.ToList().Select(s => s.ToSoapObject()).ToArray();
                result.scheduleLoaded = ScheduleLoaded;
            }

            return result;
        }

        /// <summary>
        /// Saves the agent configuration to agent and update database cache when cache is enabled.
        /// </summary>
        /// <param name="agentConfiguration">The agent configuration.</param>
        /// <param name="maxValidityHoursForCachedData">The maximum validity hours for cached data.</param>
        /// <param name="signature">The signature.</param>
        /// <param name="agentResult">The agent result.</param>
        public override void SaveAgentConfigurationWithCache(AgentConfiguration agentConfiguration, int maxValidityHoursForCachedData, out string signature, out Result agentResult)
        {
            try
            {
                base.SaveAgentConfiguration(agentConfiguration, out signature, out agentResult);
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex, "SaveAgentConfigurationWithCache");
                throw;
            }
            finally
            {
                // Making ForceExpiry parameter = true tells our LoadAgentConfigurationWithCache method to DEFINITELY pull fresh data from the agent
                this.databaseFactory.GetSaveAgentForceExpiryCommand().Execute(this.agentId, true);
            }

            // The background refresh rebuilds the cache from the agent off the request thread. It
            // runs only when caching is enabled.
            if (maxValidityHoursForCachedData > 0)
            {
                var thread = new Thread(this.BackgroundLoadAgentConfigurationFromAgent) { IsBackground = true };
                thread.Start(maxValidityHoursForCachedData);
            }
        }

        /// <summary>
        /// Any exception is swallowed here. An unhandled exception on this background thread would
        /// end the process.
        /// </summary>
        private void BackgroundLoadAgentConfigurationFromAgent(object maxValidityHoursForCachedData)
        {
            try
            {
                LoadAgentConfigurationWithCache(false, (int)maxValidityHoursForCachedData);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Loads the agent configuration with caching from database.
        /// </summary>
        /// <param name="fromCache">if set to <c>true</c> [from cache].</param>
        /// <param name="maxValidityHoursForCachedData">The maximum validity hours for cached data.</param>
        /// <returns>
        /// AgentConfiguration object.
        /// </returns>
        public override AgentConfiguration LoadAgentConfigurationWithCache(bool fromCache, int maxValidityHoursForCachedData)
        {
            AgentRefreshDataDto agentRefreshData = null;

            if (fromCache)
            {
                agentRefreshData = this.LoadAgentRefreshData();
                var lastTimeStamp = agentRefreshData.LastCacheUpdate ?? DateTime.MinValue;
                var hoursDifference = DateTimeFormatter.GetTotalHourDifference(DateTime.UtcNow, lastTimeStamp);

                // When the cached data is neither force-expired nor too old, it is taken from the database itself.
                if (!agentRefreshData.ForceExpiry && hoursDifference <= maxValidityHoursForCachedData && !string.IsNullOrEmpty(agentRefreshData.Signature))
                {
                    var config = new AgentConfiguration();
                    AgentBehaviorSettings agentBehaviorSettings;
                    BandwidthThrottlingSettings bandWidthSetting;
                    FileLockManagerSettings fileLockManagerSettings;
                    NotificationSettings notificationSettings;
                    AgentSettingsDto agentSettingsDto;
                    AgentBackupVerifySettingsDto backupVerifyOptionsDto;
                    IList<PluginSettings> pluginSettings;
                    IList<RetentionSettings> retentionSettings;
                    AutoUpgradeSettings autoUpgradeSettings;

                    try
                    {
                        agentSettingsDto = this.LoadAgentSettings();
                        backupVerifyOptionsDto = this.LoadAgentBackupVerifySettings();
                        agentBehaviorSettings = this.LoadAgentBehaviorSettingsSoapObject();
                        bandWidthSetting = this.LoadAgentBandWidthThrottlingSettingsSoapObject();
                        fileLockManagerSettings = this.LoadAgentFileLockManagerSettingsSoapObject();
                        notificationSettings = this.LoadAgentNotificationSettingsSoapObject();
                        pluginSettings = this.LoadAgentPluginSettingsSoapObjects();
                        retentionSettings = this.LoadAgentRetentionSettingsSoapObjects();
                        autoUpgradeSettings = this.LoadAutoUpgradeSettings();
                    }
                    catch (Exception ex)
                    {
                        LogManager.Logger.Error(ex, "Load agent config from db failed, force loading from agent");
                        return this.LoadAgentConfigurationFromAgentAndCacheToDb(maxValidityHoursForCachedData, agentRefreshData);
                    }

                    // Plugins and retentions may be null and still count as cached. The six
                    // settings checked here must all be present, or the whole configuration is
                    // reloaded from the agent.
                    if (agentBehaviorSettings != null
                        && bandWidthSetting != null
                        && fileLockManagerSettings != null
                        && notificationSettings != null
                        && agentSettingsDto != null
                        && backupVerifyOptionsDto != null)
                    {
                        config.agentBehavior = agentBehaviorSettings;
                        config.bandwidthThrottling = bandWidthSetting;
                        config.fileLockManager = fileLockManagerSettings;
                        config.notification = notificationSettings;
                        config.plugins = pluginSettings != null ? pluginSettings.ToArray() : null;
                        config.retentions = retentionSettings != null ? retentionSettings.ToArray() : null;
                        config.signature = agentRefreshData.Signature;
                        config.servicePriority = Convert.ToInt16(agentSettingsDto.ServicePriority);
                        config.autoUpgradeSettings = autoUpgradeSettings;

                        // A null Enabled means the value was never set. In that case
                        // verifyBackupEnabledSpecified is false, so the serializer leaves the
                        // field out and does not send false.
                        config.verifyBackupEnabledSpecified = backupVerifyOptionsDto.Enabled != null;
                        config.verifyBackupEnabled = backupVerifyOptionsDto.Enabled == true;

                        return config;
                    }
                    else
                    {
                        LogManager.Logger.Info("Agent data is not cached in db, force loading from agent");
                    }
                }
                else
                {
                    LogManager.Logger.Info("Agent data in DB has expired, force loading from agent");
                }
            }

            return this.LoadAgentConfigurationFromAgentAndCacheToDb(maxValidityHoursForCachedData, agentRefreshData);
        }

        private AgentConfiguration LoadAgentConfigurationFromAgentAndCacheToDb(int maxValidityHoursForCachedData, AgentRefreshDataDto agentRefreshData)
        {
            AgentConfiguration result;
            try
            {
                result = base.LoadAgentConfiguration();
            }
            catch(Exception ex)
            {
                LogManager.Logger.Error(ex, "Load agent configuration from agent failed");
                throw;
            }

            agentRefreshData = agentRefreshData ?? this.LoadAgentRefreshData();

            // A missing signature together with a missing LastCacheUpdate marks an agent whose
            // configuration was never cached. Only in that case are default retentions pushed to
            // the agent. The configuration is then read back so that the result carries the
            // signature the agent created.
            if (string.IsNullOrEmpty(agentRefreshData.Signature))
            {
                // This can only happen when agent is offline and this record don't exist
                if (!agentRefreshData.LastCacheUpdate.HasValue)
                {
                    // This can happen if the agent cannot be accessed for its retention settings;
                    if (result.retentions == null || result.retentions.Length == 0)
                    {
                        RetentionSettings[] defaultRetentions = this.defaultRetentionRepositoryAccess.GetDefaultRetentions()
                            .Where(r => r.retentionType.Equals("DEFAULT", StringComparison.InvariantCultureIgnoreCase))
                            .Select((r, i) =>
                            {
                                var retention = r.ToSoapObject();
                                retention.id = i.ToString();
                                return retention;
                            })
                            .ToArray();

                        result.retentions = defaultRetentions;

                        // Append default abort options for File Lock Manager
                        if (result.fileLockManager != null && this.IsExposeLogOptionsSupported())
                        {
                            result.fileLockManager.abortOptions = FileLockManagerAbortAction.DoNotLog.ToString();
                        }

                        base.SaveAgentConfiguration(result, out string newSignature, out Result agentResult);
                        result = base.LoadAgentConfiguration();
                    }
                }
            }

            // The database copy is written only when caching is on, meaning a validity above zero.
            // A failed write is logged and swallowed, because the caller already has a good
            // configuration from the agent.
            if (maxValidityHoursForCachedData > 0)
            {
                try
                {
                    this.databaseFactory.GetSaveAgentConfigurationCommand().Execute(result, this.agentId);
                }
                catch (Exception ex)
                {
                    LogManager.Logger.Error(ex, "Save agent configuration to db failed");
                }
            }

            return result;
        }

        /// <summary>
        /// Determines whether [is expose log options supported].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is expose log options supported]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsExposeLogOptionsSupported()
        {
            var result = false;

            string[] featureOptions = this.GetFeatureOptions(FeatureType.IsExposeLogOptionsSupported.ToString());

            if (featureOptions != null && featureOptions.Any())
            {
                bool.TryParse(featureOptions.First(), out result);
            }

            return result;
        }

        private AgentBehaviorSettings LoadAgentBehaviorSettingsSoapObject()
        {
            var agentBehaviorSettingsDto = this.databaseFactory.GetLoadAgentBehaviorSettingsCommand().Execute(this.agentId);
            if (agentBehaviorSettingsDto == null)
            {
                return null;
            }

            return agentBehaviorSettingsDto.ToSoapObject();
        }

        private BandwidthThrottlingSettings LoadAgentBandWidthThrottlingSettingsSoapObject()
        {
            var agentBandwidthThrottlingSettingsDto = this.databaseFactory.GetLoadAgentBandwidthThrottlingSettingsCommand().Execute(this.agentId);
            if (agentBandwidthThrottlingSettingsDto == null)
            {
                return null;
            }

            return agentBandwidthThrottlingSettingsDto.ToSoapObject();
        }

        private FileLockManagerSettings LoadAgentFileLockManagerSettingsSoapObject()
        {
            var agentFileLockManagerSettingsDto = this.databaseFactory.GetLoadAgentFileLockManagerSettingsCommand().Execute(this.agentId);
            if (agentFileLockManagerSettingsDto == null)
            {
                return null;
            }

            return agentFileLockManagerSettingsDto.ToSoapObject();
        }

        private NotificationSettings LoadAgentNotificationSettingsSoapObject()
        {
            var agentNotificationSettingsDto = this.databaseFactory.GetLoadAgentNotificationSettingsCommand().Execute(this.agentId);
            if (agentNotificationSettingsDto == null)
            {
                return null;
            }

            return agentNotificationSettingsDto.ToSoapObject();
        }

        private IList<PluginSettings> LoadAgentPluginSettingsSoapObjects()
        {
            var dtos = this.databaseFactory.GetLoadAgentPluginSettingsCommand().Execute(this.agentId);
            if (dtos == null)
            {
                return null;
            }

            return dtos.Select(item => item.ToSoapObject()).ToList();
        }

        private IList<RetentionSettings> LoadAgentRetentionSettingsSoapObjects()
        {
            IList<AgentRetentionSettingsDto> agentRetentionSettingsDtos = this.databaseFactory.GetLoadAgentRetentionSettingsListCommand().Execute(this.agentId);

            if (agentRetentionSettingsDtos != null)
            {
                IList<RetentionSettings> agentRetentionSettings = new List<RetentionSettings>();
                foreach (AgentRetentionSettingsDto dto in agentRetentionSettingsDtos)
                {
                    RetentionSettings retentionSettings = dto.ToSoapObject();
                    agentRetentionSettings.Add(retentionSettings);
                }

                return agentRetentionSettings;
            }

            return null;
        }

        private AgentRefreshDataDto LoadAgentRefreshData()
        {
            var agentRefreshDataDto = this.webCcDatabase.LoadAgentRefreshData(this.agentId);
            return agentRefreshDataDto;
        }

        private AutoUpgradeSettings LoadAutoUpgradeSettings()
        {
            return this.databaseFactory.GetLoadAutoUpgradeSettingsCommand().Execute(this.agentId);
        }

        private AgentSettingsDto LoadAgentSettings()
        {
            return this.webCcDatabase.LoadAgentSettings(this.agentId);
        }

        private AgentBackupVerifySettingsDto LoadAgentBackupVerifySettings()
        {
            return this.webCcDatabase.LoadAgentBackupVerifySettings(this.agentId);
        }

        /// <summary>
        /// Loads the vault registration (registration only, no vault credentials or settings) from the database.
        /// </summary>
        /// <param name="vaultComputerId">The vault computer id.</param>
        /// <returns>
        /// The VaultRegistration instance
        /// </returns>
        public override VaultRegistrationDto LoadVaultRegistrationFromDatabase(Guid vaultComputerId)
        {
            return this.webCcDatabase.LoadVaultRegistration(this.agentId, vaultComputerId);
        }

        /// <summary>
        /// Loads the vault list list from database (no fail-over to AGENT).
        /// </summary>
        /// <returns>
        /// collection of Vault Settings objects
        /// </returns>
        public override Collection<VaultSettings> LoadVaultListFromDatabase()
        {
            return new Collection<VaultSettings>(
                this.databaseFactory.GetLoadVaultRegistrationListCommand()
                .Execute(this.agentId).Select(v => v.ToSoapObject()).ToList());
        }

        /// <summary>
        /// Registers a new vault for this agent.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        /// <param name="signature">The signature that was generated based on the type of service web request.
        /// This signature will be sent to the cloud service for validation</param>
        public override void RegisterToVault(VaultSettings vaultSettings, out string signature)
        {
            // Call to register and get the computer id
            // Then save to the DB
            signature = this.RegisterAgentToVaultWithoutSavingSettingsToDB(vaultSettings);

            //save this particular vault registration to database
            this.SaveRegistrationToDb(vaultSettings);
        }

        /// <summary>
        /// Re-registers an existing vault registration to get it to create a new data location for this agent.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        /// <param name="computer">Vault computer to re-register to.</param>
        public override void ReRegisterToVault(VaultSettings vaultSettings, VaultComputer computer)
        {
            this.ReRegisterAgentToVaultWithoutSavingToDB(vaultSettings, computer);
            databaseFactory.GetSaveVaultRegistrationCommand().Execute(vaultSettings, agentId, null);
        }

        /// <summary>
        /// Registers a new vault profile for this agent.
        /// </summary>
        /// <param name="vaultSettings">The vault registration settings</param>
        /// <param name="vaultProfileId">The client vault profile id</param>
        public override void RegisterToVaultByVaultProfile(VaultSettings vaultSettings, Guid vaultProfileId)
        {
            var vaultProfileDto = this.UpdateVaultSettingsWithValuesFromVaultProfile(vaultSettings, vaultProfileId);

            // Call to register and get the computer id
            // Then save to the DB
            RegisterAgentToVaultWithoutSavingSettingsToDB(vaultSettings);

            databaseFactory.GetSaveVaultRegistrationCommand().Execute(vaultSettings, agentId, vaultProfileDto);
        }

        /// <summary>
        /// Re-registers an existing vault registration to get it to create a new data location for this agent.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        /// <param name="vaultProfileId">The client vault profile id</param>
        /// <param name="reRegisterAsAgentHostName">The ReRegisterAsComputerName </param>
        public override void ReRegisterToVaultByVaultProfile(VaultSettings vaultSettings, Guid vaultProfileId, string reRegisterAsAgentHostName)
        {
            var vaultProfileDto = this.UpdateVaultSettingsWithValuesFromVaultProfile(vaultSettings, vaultProfileId);

            // Get the existing computer with host name of the agent
            var vaultComputer = base.LoadComputersForVault(vaultSettings).SingleOrDefault(c => c.hostName.ToUpperInvariant() == reRegisterAsAgentHostName.ToUpperInvariant());
            if (vaultComputer == null)
            {
                throw new DataAccessException(DataAccessException.ReasonType.CannotFindComputerFromVaultThatHasMatchingHostName);
            }

            this.ReRegisterAgentToVaultWithoutSavingToDB(vaultSettings, vaultComputer);
            databaseFactory.GetSaveVaultRegistrationCommand().Execute(vaultSettings, agentId, vaultProfileDto);
        }

        private VaultProfileDto UpdateVaultSettingsWithValuesFromVaultProfile(VaultSettings vaultSettings, Guid vaultProfileId)
        {
            var vaultProfileDto = this.userRepositoryAccess.LoadVaultProfile(vaultProfileId);
            if (vaultProfileDto == null)
            {
                throw new DataAccessException(DataAccessException.ReasonType.CannotFindSpecifiedVaultProfile);
            }

            vaultSettings.account = vaultProfileDto.Account;
            vaultSettings.username = vaultProfileDto.UserName;
            vaultSettings.serverName = vaultProfileDto.VaultName;
            vaultSettings.password = EncryptionHelper.UnprotectVaultProfilePassword(vaultProfileDto.Password);
            vaultSettings.passwordChanged = true;
            // The profile stores its addresses as one comma-separated string.
            vaultSettings.networkAddresses = vaultProfileDto.IPAddress.Split(',');
            return vaultProfileDto;
        }

        private string RegisterAgentToVaultWithoutSavingSettingsToDB(VaultSettings vaultSettings)
        {
            base.RegisterToVault(vaultSettings, out string signature);
            vaultSettings.signature = signature;

            // call to get back the vault guid
            var vaultList = base.LoadVaultList();
            string vaultGuid = string.Empty;
            foreach (VaultSettings setting in vaultList)
            {
                // The computer ids are compared without regard to case. If no registration
                // matches, vaultGuid stays empty.
                if (setting.vaultComputerId.ToLower() == vaultSettings.vaultComputerId.ToLower())
                {
                    vaultGuid = new Guid(setting.vaultGuid).ToString();
                    break;
                }
            }

            vaultSettings.vaultGuid = vaultGuid;
            return signature;
        }

        private void ReRegisterAgentToVaultWithoutSavingToDB(VaultSettings vaultSettings, VaultComputer computer)
        {
            base.ReRegisterToVault(vaultSettings, computer);
            vaultSettings.vaultComputerId = computer.computerId;
            vaultSettings.computerName = computer.hostName;

            // call to get back the vault guid
            var vaultList = base.LoadVaultList();
            string vaultGuid = string.Empty;
            foreach (VaultSettings setting in vaultList)
            {
                if (setting.vaultComputerId.ToLower() == computer.computerId.ToLower())
                {
                    vaultGuid = new Guid(setting.vaultGuid).ToString();
                    break;
                }
            }

            vaultSettings.vaultGuid = vaultGuid;
        }

        /// <summary>
        /// Saves the vault registration's credentials, serial number, etc.
        /// </summary>
        /// <param name="vaultSettings">The vault registration settings.</param>
        /// <param name="signature">The signature.</param>
        public override void SaveVault(VaultSettings vaultSettings, out string signature)
        {
            // Make the data go from the database to the agent
            base.SaveVault(vaultSettings, out signature);
            vaultSettings.signature = signature;

            // Save to DB also
            databaseFactory.GetSaveVaultRegistrationCommand().Execute(vaultSettings, agentId, null);
        }

        /// <summary>
        /// Deletes a vault registration.
        /// </summary>
        /// <param name="vaultSettings">The vault settings.</param>
        public override void DeleteVault(VaultSettings vaultSettings)
        {
            // validate whether we'll be able to delete the requested vault registration
            this.databaseFactory.GetValidateVaultRegistrationDeletabilityCommand().Execute(this.agentId, vaultSettings.vaultComputerId);

            // Make the agent perform the delete operation
            // And then cleanup in DB if no error happened
            base.DeleteVault(vaultSettings);
            databaseFactory.GetDeleteVaultRegistrationCommand().Execute(vaultSettings, agentId);
        }

        /// <summary>
        /// Registers a new environment or updates an existing environment with the Web HBB services.
        /// </summary>
        /// <param name="environmentId">The environment id. Pass in null to register a new environment.</param>
        /// <param name="hostOrClusterName">Name of the host or cluster. If not a cluster, this is the NetBIOS name of the environment.</param>
        /// <param name="usernameAndDomain">The username and domain (username@DOMAIN) that will be used to manage the environment.</param>
        /// <param name="password">The password associated with the username and domain.</param>
        /// <returns>A result containing the FQDN of the environment.</returns>
        public override Environment RegisterEnvironment(string environmentId, string hostOrClusterName, string usernameAndDomain, string password)
        {
            // Validate data
            var saveEnvironmentCommand = databaseFactory.GetSaveEnvironmentCommand();
            // Validation runs before the agent call, so an invalid id or address is never
            // registered on the agent.
            saveEnvironmentCommand.ValidateEnvironmentIdAndAddress(agentId, environmentId, hostOrClusterName);

            Guid environmentIdGuid;
            // A null or empty id registers a new environment under a new Guid. Any other id must
            // parse as a Guid.
            if (string.IsNullOrEmpty(environmentId))
            {
                environmentIdGuid = Guid.NewGuid();
            }
            else
            {
                environmentIdGuid = new Guid(environmentId);
            }

            var result = base.RegisterEnvironment(environmentIdGuid.ToString(), hostOrClusterName, usernameAndDomain, password);

            // Save environment to DB
            saveEnvironmentCommand.Execute(this.agentId, environmentIdGuid, hostOrClusterName, result.fqdn, usernameAndDomain, result.isCluster, result.osMajorVersion, result.osMinorVersion, result.osType, result.osVersion);
            
            // Set the name to what was passed in
            result.name = hostOrClusterName;
            return result;
        }

        /// <summary>
        /// Sets the scheduler state.
        /// </summary>
        /// <param name="isEnabled">if set to <c>true</c> [is enabled].</param>
        public override void SetSchedulerState(bool isEnabled)
        {
            base.SetSchedulerState(isEnabled);
            this.databaseFactory.GetSaveAgentSchedulerStateCommand().Execute(this.agentId, isEnabled);
        }

        /// <summary>
        /// Recovers the coordinator using the provided details, including scanning results and source coordinator configuration.
        /// </summary>
        /// <param name="environments">The environments.</param>
        /// <param name="environmentCredentials">The environment credentials.</param>
        /// <param name="sourceCoordinatorConfig">The source coordinator configuration.</param>
        /// <param name="agentPrivateData">The agent private data.</param>
        /// <param name="vaults">The vaults.</param>
        /// <param name="jobs">The jobs.</param>
        /// <param name="agentInfo">Information about the agent.</param>
        /// <param name="sourceAgentId">ID of the source agent.</param>
        /// <param name="jobsToMarkAsDeleted">The collection of job ids to be marked as deleted</param>
        public override void RecoverCoordinator(
            Environment[] environments,
            EnvironmentRegistration[] environmentCredentials,
            CoordinatorConfiguration sourceCoordinatorConfig,
            CustomObject agentPrivateData,
            VaultSettings[] vaults,
            JobConfig[] jobs,
            AgentInfoDto agentInfo,
            Guid sourceAgentId,
            string[] jobsToMarkAsDeleted)
        {
            // We want to wrap saving to DB and the Agent within same transaction
            using (TransactionScope trans = new TransactionScope())
            {
                ISaveEnvironmentCommand saveEnvironmentDbCmd = databaseFactory.GetSaveEnvironmentCommand();

                foreach (var environment in environments)
                {
                    // Every environment must have exactly one credential entry whose id is the
                    // same Guid, or Single() throws.
                    var environmentCredential = environmentCredentials.Single(ec => new Guid(ec.id) == new Guid(environment.id));
                    string usernameAndDomain = CredentialsHelper.ConcatenateUserNameAndDomain(environmentCredential.credentials.username, environmentCredential.credentials.domain);

                    // Validate data before saving to DB
                    saveEnvironmentDbCmd.ValidateEnvironmentIdAndAddress(this.agentId, null, environment.name);

                    // Create new env id
                    Guid environmentIdGuid = Guid.NewGuid();

                    // Save to db
                    saveEnvironmentDbCmd.Execute(this.agentId, environmentIdGuid, environment.name, environment.fqdn, usernameAndDomain, environment.isCluster, environment.osMajorVersion, environment.osMinorVersion, environment.osType, environment.osVersion);

                    // Ensure coordinator configuration references the new env ids instead of the source ids
                    sourceCoordinatorConfig.nodeCredentials.Single(nc => nc.node.nodeId == environment.id).node.nodeId = environmentIdGuid.ToString();
                    environmentCredential.id = environmentIdGuid.ToString();
                    environment.id = environmentIdGuid.ToString();
                }

                // Save to DB
                this.databaseFactory.GetSaveCoordinatorConfigurationCommand().Execute(sourceCoordinatorConfig, this.agentId);

                // Update agent OS info in DB
                this.databaseFactory.GetUpdateAgentOsInfoCommand().Execute(agentInfo.OsType, agentInfo.OsVersion, agentInfo.OsMajorVersion, agentInfo.OsMinorVersion, this.agentId);

                // Scheduler should be disabled when agent is recovered
                this.databaseFactory.GetSaveAgentSchedulerStateCommand().Execute(this.agentId, false);

                // Save all vaults to DB
                foreach (var vault in vaults)
                {
                    this.databaseFactory.GetSaveVaultRegistrationCommand().Execute(vault, this.agentId, null);
                }

                // Save all jobs to DB
                foreach (var job in jobs)
                {
                    // Manually copy last job status info, because we won't get any status updates from the agent
                    // but we also don't want to lose this info after recovering.  We're doing this before saving
                    // this job to the database the first time, because if this operation fails then we won't
                    // leave a recovery in an 'unrecoverable' state.
                    this.databaseFactory.GetSaveJobConfigurationCommand().Execute(this.agentId, job, job.computerName);
                    this.databaseFactory.GetCopyJobStatusCommand().Execute(sourceAgentId, this.agentId, job.jobId);
                    this.databaseFactory.GetUpdateAgentCountsCommand().Execute(this.agentId);
                }

                this.databaseFactory.GetCopyRemovedSubJobsCommand().Execute(sourceAgentId, this.agentId);

                // Any agent failure rolls back every database write made above.
                try
                {
                    base.RecoverCoordinator(environments, environmentCredentials, sourceCoordinatorConfig, agentPrivateData, vaults, jobs, agentInfo, sourceAgentId, jobsToMarkAsDeleted);
                }
                catch
                {
                    trans.Rollback();
                    throw;
                }

                // Since the entire operation was completed successfully we now want to delete the agent record
                // itself which will clean-up all related records if possible.
                this.databaseFactory.GetDeleteAgentCommand().Execute(sourceAgentId);

                //Mark jobs as deleted.
                IMarkJobAsDeletedCommand markJobAsDeletedCommand = this.databaseFactory.GetMarkJobAsDeletedCommand();
                if(jobsToMarkAsDeleted != null)
                {
                    foreach (string toBeDeletedJobId in jobsToMarkAsDeleted)
                    {
                        markJobAsDeletedCommand.Execute(agentId, toBeDeletedJobId, null);
                    }
                }

                trans.Complete();
            }
        }

        public override Dictionary<Guid, Tuple<string, string, DateTimeOffset?>> LoadProtectedVirtualmachineList()
        {
            return this.databaseFactory.GetProtectedVirtualMachinesCommand().Execute(agentId);
        }

        public override Environment GetEnvironment(Guid environmentId)
        {
            var environment = this.GetEnvironmentFromDatabase(environmentId);

            if (this.FailOverToAgent && environment == null)
            {
                environment = base.GetEnvironment(environmentId);
            }

            return environment;
        }

        /// <summary>
        /// Gets the environment list.
        /// </summary>
        /// <returns></returns>
        public override ReadOnlyCollection<Environment> GetEnvironmentList()
        {
            var environments = this.GetEnvironmentListFromDatabase();

            if (this.FailOverToAgent && environments.Count == 0)
            {
                environments = base.GetEnvironmentList();
            }

            return environments;
        }

        private Environment GetEnvironmentFromDatabase(Guid environmentId)
        {
            return this.databaseFactory.GetLoadEnvironmentCommand().Execute(environmentId).ToSoapObject();
        }

        public override ReadOnlyCollection<Environment> GetEnvironmentListOfOfflineAgent()
        {
            return this.GetEnvironmentListFromDatabase();
        }

        /// <summary>
        /// Gets the schedulable files.
        /// </summary>
        /// <returns>
        /// The collection of schedulable files
        /// </returns>
        public override ReadOnlyCollection<string> GetSchedulableFiles()
        {
            var commands = this.GetSchedulableFilesFromAgent();

            var command = this.databaseFactory.GetGetCustomCommandsFromDatabaseCommand();
            var customCommands = command.Execute(this.agentId);

            // Files that already have a custom command are left out of the list. The names are
            // compared without regard to case.
            return new ReadOnlyCollection<string>(commands.Where(c => !customCommands.Any(j => j.FileToExecute.ToUpperInvariant() == c.ToUpperInvariant())).ToList());
        }

        /// <summary>
        /// Gets the custom command.
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="useCache"></param>
        /// <param name="maxValidityForCacheInHours"></param>
        /// <returns>
        /// The custom command information
        /// </returns>
        public override CustomCommandDto GetCustomCommand(Guid commandId, bool useCache, int maxValidityForCacheInHours)
        {
            var command = this.databaseFactory.GetCustomCommandFromDatabase();
            var cachedValue = command.Execute(this.agentId, commandId);

            // A command id with no database row is rejected before any agent call. The agent
            // lookup needs the FileToExecute that is stored in that row.
            if (cachedValue == null)
            {
                throw new ArgumentException("commandId");
            }

            // The cache is refreshed from the agent when useCache is false, when the command was
            // never cached, or when its age is past the limit. For example, with a last update at
            // 08:00 and a validity of 4 hours, the cached value is used until 12:00 UTC. After
            // that the next call goes back to the agent.
            if (useCache == false || cachedValue.LastCacheUpdate == null || cachedValue.LastCacheUpdate.Value.AddHours(maxValidityForCacheInHours) < DateTime.UtcNow)
            {
                // The agent's answer carries no database identity, so AgentId and CommandId are
                // copied from the cached row before saving. Without this the save could not match
                // the existing record.
                var originalCacheValue = cachedValue;
                cachedValue = base.GetCustomCommand(cachedValue.FileToExecute);

                cachedValue.AgentId = originalCacheValue.AgentId;
                cachedValue.CommandId = originalCacheValue.CommandId;
                this.databaseFactory.GetSaveCustomCommandCommand().Execute(cachedValue);
            }

            return cachedValue;
        }

        /// <summary>
        /// Gets the custom commands.
        /// </summary>
        /// <returns>
        /// The custom commands information
        /// </returns>
        public override ReadOnlyCollection<CustomCommandDto> GetCustomCommands()
        {
            var cachedCommands = this.databaseFactory.GetGetCustomCommandsFromDatabaseCommand().Execute(this.agentId);
            return cachedCommands;
        }

        /// <summary>
        /// Saves the custom command.
        /// </summary>
        /// <param name="customCommandDto"></param>
        /// <param name="useCache"></param>
        public override void SaveCustomCommand(CustomCommandDto customCommandDto, bool useCache)
        {
            try
            {
                this.SaveCustomCommand(customCommandDto);

                var newCacheValue = this.GetCustomCommand(customCommandDto.FileToExecute);
                customCommandDto.Signature = newCacheValue.Signature;

                if (useCache)
                {
                    this.databaseFactory.GetSaveCustomCommandCommand().Execute(customCommandDto);
                }
            }
            catch (BamsException ex)
            {
                // A signature mismatch on an existing command expires its cache entry so the next
                // read reloads it. The exception is still rethrown.
                if (customCommandDto.CommandId != Guid.Empty && ex.RootCause.ErrorCode == AgentStatusCodes.Errors.SignatureVerificationFailed)
                {
                    this.databaseFactory.GetExpireCustomCommandCommand().Execute(customCommandDto.CommandId);
                }

                throw;
            }
        }

        /// <summary>
        /// Deletes the Custom Command.
        /// </summary>
        /// <param name="commandId"></param>
        public override void DeleteCustomCommand(Guid commandId)
        {
            var command = this.databaseFactory.GetCustomCommandFromDatabase();
            var cachedValue = command.Execute(this.agentId, commandId);

            this.DeleteCustomCommand(cachedValue.FileToExecute);

            this.databaseFactory.GetDeleteCustomCommandCommand().Execute(commandId, this.agentId);
        }

        /// <summary>
        /// Gets the environment list from database.
        /// </summary>
        /// <returns>
        /// The Environment list
        /// </returns>
        private ReadOnlyCollection<Environment> GetEnvironmentListFromDatabase()
        {
            var environmentDtos = this.databaseFactory.GetLoadEnvironmentListCommand().Execute(this.agentId);

            IList<Environment> environments = new List<Environment>();

            foreach (var dto in environmentDtos)
            {
                environments.Add(dto.ToSoapObject());
            }

            return new ReadOnlyCollection<Environment>(environments);
        }

        /// <summary>
        /// This always replaces any retentions that are already there with the three fixed tiers.
        /// Callers invoke it only when there are none or the configuration was never synced.
        /// </summary>
        private void SetDefaultRetentionSettings(CoordinatorConfiguration coordinatorConfiguration)
        {
            var retentionSettings = new List<RetentionSettings>();

            var dailyRetention = new RetentionSettings
            {
                name = "Daily",
                onlineCopies = 7,
                onlineDays = 7,
                archiveDays = 0
            };
            retentionSettings.Add(dailyRetention);

            var weeklyRetention = new RetentionSettings
            {
                name = "Weekly",
                onlineCopies = 5,
                onlineDays = 31,
                archiveDays = 0
            };
            retentionSettings.Add(weeklyRetention);

            var monthlyRetention = new RetentionSettings
            {
                name = "Monthly",
                onlineCopies = 12,
                onlineDays = 365,
                archiveDays = 0
            };
            retentionSettings.Add(monthlyRetention);

            coordinatorConfiguration.retentions = retentionSettings.ToArray();
        }

        private void SetDefaultBandwidthThrottlingSettings(CoordinatorConfiguration coordinatorConfiguration)
        {
            // A missing throttling section is replaced whole with disabled defaults. An existing
            // section has only its empty fields filled, and its other values are kept.
            if (coordinatorConfiguration.bandwidthThrottling == null)
            {
                coordinatorConfiguration.bandwidthThrottling = new BandwidthThrottlingSettings();
                coordinatorConfiguration.bandwidthThrottling.daysOfWeek = "0000000";
                coordinatorConfiguration.bandwidthThrottling.disabled = true;
                coordinatorConfiguration.bandwidthThrottling.maxBandwidth = 32767000;
                coordinatorConfiguration.bandwidthThrottling.startTime = "00:00";
                coordinatorConfiguration.bandwidthThrottling.endTime = "00:00";
                return;
            }

            if (string.IsNullOrEmpty(coordinatorConfiguration.bandwidthThrottling.daysOfWeek))
            {
                coordinatorConfiguration.bandwidthThrottling.daysOfWeek = "0000000";
            }

            // Zero counts as unset, so a stored maxBandwidth of 0 is replaced by the default.
            if (coordinatorConfiguration.bandwidthThrottling.maxBandwidth == default(int))
            {
                coordinatorConfiguration.bandwidthThrottling.maxBandwidth = 32767000;
            }

            if (string.IsNullOrEmpty(coordinatorConfiguration.bandwidthThrottling.startTime))
            {
                coordinatorConfiguration.bandwidthThrottling.startTime = "00:00";
            }

            if (string.IsNullOrEmpty(coordinatorConfiguration.bandwidthThrottling.endTime))
            {
                coordinatorConfiguration.bandwidthThrottling.endTime = "00:00";
            }
        }

        /// <summary>
        /// Sets the AgentInfo object's IsRebootRequired to true.
        /// </summary>
        public override void SetIsRebootRequired()
        {
            databaseFactory.GetSetIsRebootRequiredCommand().Execute(this.agentId);
        }

        /// <summary>
        /// Starts the upgrade of an agent.
        /// </summary>
        public override void StartUpgrade()
        {
            base.StartUpgrade();

            var updateLastAdHocUpgradeTimeCommand = databaseFactory.GetUpdateLastAdHocUpgradeTimeCommand();
            updateLastAdHocUpgradeTimeCommand.AgentId = this.agentId;
            updateLastAdHocUpgradeTimeCommand.Execute();

            this.webCcDatabase.SetAdHocUpgradeStarted(this.agentId, true);
        }

        public override Collection<VaultSettings> LoadVaultList()
        {
            return LoadVaultListFromAgentAndSaveToDatabasePlusUpdateJobVaultRegistrationIds();
        }

        /// <summary>
        /// Clears all cached results of ransomware detection for job
        /// </summary>
        /// <param name="parameters">The parameters identifying the job.</param>
        public override void ClearRansomwareDetections(clearJobsRansomwareDetectionsParameters parameters)
        {
            base.ClearRansomwareDetections(parameters);
            // The result status is read back after clearing so the database has the cleared
            // ransomware flag.
            var status = base.LoadJobStatus(parameters.jobId, JobStatusType.Result.ToString());
            this.webCcDatabase.SetJobStatusResultAndRansomwareDetectedStatus(status, this.agentId);
        }

        private Collection<VaultSettings> LoadVaultListFromAgentAndSaveToDatabasePlusUpdateJobVaultRegistrationIds()
        {
            var vaultSettingsCollection = LoadVaultListFromAgent();

            try
            {
                webCcDatabase.SaveVaultRegistrationsToDatabase(agentId, vaultSettingsCollection);

                // A failure to link one job is logged, and the loop continues with the other jobs.
                // Database failures never stop the vault list coming from the agent.
                var jobInfoList = this.LoadJobInfoListFromDatabase();
                foreach (var jobInfo in jobInfoList)
                {
                    try
                    {
                        this.UpdateJobVaultRegistrationId(jobInfo.jobId);
                    }
                    catch (Exception ex)
                    {
                        LogManager.Logger.Error(ex, "Failed to associate vault registration for job {0} with jobId {1} and VaultComputerId {2}", jobInfo.name, jobInfo.jobId, jobInfo.vaultComputerId);
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Logger.Error(ex, "Either save vault registration to database failed or load job faild for agent: {0}", this.agentId);
            }

            return vaultSettingsCollection;
        }

        public virtual Collection<VaultSettings> LoadVaultListFromAgent()
        {
            return base.LoadVaultList();
        }

        public virtual void SaveRegistrationToDb(VaultSettings vaultSettings)
        {
            this.databaseFactory.GetSaveVaultRegistrationCommand().Execute(vaultSettings, this.agentId, null);
        }

        public virtual void UpdateJobVaultRegistrationId(string jobId)
        {
            this.webCcDatabase.UpdateJobVaultRegistrationId(this.agentId, jobId);
        }
    }
}

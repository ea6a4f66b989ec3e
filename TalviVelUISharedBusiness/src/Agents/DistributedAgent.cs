/*
 * Acts as the console-side proxy for a remote coordinator agent. Each operation converts business
 * objects to SOAP objects, hands them to the agentAccess inherited from AbstractAgent, and turns
 * the reply or failure back into business types or business exceptions. CreateJob and LoadJob each
 * load a fresh coordinator configuration first, because JobFactory needs it to build the job.
 * Saving a coordinator configuration writes the signature returned by the agent back into the
 * caller's object, so a later save carries the current signature. The restore, share and
 * rapid-restore entry points pass JobReference.Empty to the overloads that take a job reference;
 * they let business exceptions through and wrap any other failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Serialization;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Business.Agents.Configuration;
using TalviVel.UI.Shared.Business.Agents.DistributedAgents;
using TalviVel.UI.Shared.Business.Agents.HyperV;
using TalviVel.UI.Shared.Business.Common;
using TalviVel.UI.Shared.Business.Jobs;
using TalviVel.UI.Shared.Business.Jobs.Processing;
using TalviVel.UI.Shared.Business.Jobs.Restore;
using TalviVel.UI.Shared.Business.Jobs.Restore.HyperV;
using TalviVel.UI.Shared.Business.Log;
using static TalviVel.UI.Shared.Business.Log.LogType;
using TalviVel.UI.Shared.Business.Processes;
using TalviVel.UI.Shared.Business.Vaults;
using TalviVel.UI.Shared.DataAccess;
using TalviVel.UI.Shared.DataAccess.Agent;
using TalviVel.UI.Shared.Logging;
using Environment=TalviVel.UI.Shared.Business.Agents.DistributedAgents.Environment;
using JobConfig=TalviVel.Shared.AgentAPI.SOAP.JobConfig;
using CompositeProcess = TalviVel.UI.Shared.Business.Processes.CompositeProcess;
using CoordinatorConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.CoordinatorConfiguration;
using JobType = TalviVel.UI.Shared.Business.Jobs.JobType;
using LogFilterType = TalviVel.UI.Shared.Business.Log.LogFilterType;
using Credentials = TalviVel.UI.Shared.Business.Common.Credentials;
using AgentConfiguration = TalviVel.UI.Shared.Business.Agents.Configuration.AgentConfiguration;
using BackupOptions = TalviVel.UI.Shared.Business.Jobs.BackupOptions;

namespace TalviVel.UI.Shared.Business.Agents
{
	/// <summary>
	/// Subclasses supply composite process loading; everything else here goes through agentAccess.
	/// </summary>
	[Serializable]
	public abstract class DistributedAgent:AbstractAgent, IDistributedAgentInternal
	{
		/// <summary>
		/// Only forwards to AbstractAgent, which holds the agentAccess used by every method below.
		/// </summary>
		public DistributedAgent(IAgentAccess agentAccess, SystemInfo systemInfo) : base(agentAccess, systemInfo)
		{
		}

		#region get job config
		/// <summary>
		/// Loads the composite process collection of a coordinator job
		/// </summary>
		/// <param name="jobId">Job id of coordinator job</param>
		/// <returns>Local computer's job collection</returns>
		public abstract ReadOnlyCollection<CompositeProcess> LoadCompositeProcessCollection(string jobId);

		/// <summary>
		/// Use this method to get process info
		/// </summary>
		/// <param name="processId">process id</param>
		/// <returns>the process object for the id specified</returns>
		public abstract CompositeProcess LoadCompositeProcess(int processId);
		#endregion

		#region Hypervisor
		public abstract ReadOnlyCollection<HyperV.Node> GetNodeList(Guid environmentId);

		public abstract IEnumerable<HyperV.VirtualMachine> GetVirtualMachines(Guid? environmentId, Guid? jobId, bool isRestorable, HyperV.VirtualMachineProtectionStatus? protectionStatus, bool includeGuestInfo, bool includeBackupStatus, bool sorted);

		public abstract ReadOnlyCollection<HyperV.Volume> GetVolumeList(Guid environmentId);

		public abstract void VerifyCredentials(string hostname, Credentials credentials);

		public abstract ReadOnlyCollection<Jobs.Restore.HyperV.RestorePoint> LoadRestorePoints(List<Guid> backupPlanVmIds);
		#endregion

		#region Not supported by a distributed agent
		/// <summary>
		/// A distributed agent keeps no cached configuration, so it is always loaded from the agent.
		/// </summary>
		public override AgentConfiguration LoadAgentConfigurationWithCache(bool fromCache, int maxValidityHoursForCachedData)
		{
			return this.LoadAgentConfiguration();
		}

		public override IJob CreateDefaultJob(Guid vaultComputerId, string password, string passwordHint, int maxValidityHoursForCachedData)
		{
			throw new NotSupportedException("A distributed agent has no default job.");
		}

		public override IJob CreateJob(Guid vaultComputerId, int maxValidityHoursForCachedData, JobSettingsFromJobTemplate jobSettingsFromJobTemplate, TimeSpan scheduleStartTime)
		{
			throw new NotSupportedException("A distributed agent creates no job from a template.");
		}

		public override void ClearRansomwareDetections(string jobId)
		{
			throw new NotSupportedException("A distributed agent does not detect ransomware.");
		}

		public override List<Jobs.Search.UNCJobSearchSafesetEntry> SearchJobCatalog(List<string> filenames, DateTime from, DateTime to)
		{
			throw new NotSupportedException("A distributed agent does not search job catalogs.");
		}
		#endregion

		#region private methods
		/// <summary>
		/// Fixed fallback feature set that GetVaultFeatures uses when the agent call throws a
		/// BamsException. Every vault id gets the same three values.
		/// </summary>
		private static Pair[] GetDefaultVaultFeatures(string vaultComputerId)
		{
			return new[] { 
				new Pair
				{
					field = "MaxTaskNameLength",
					value = "40"
				}, 
				new Pair
				{
					field = "SupportRandomRestore",
					value = "1"
				}, 
				new Pair
				{
					field = "AcceptEncryptedDataOnly",
					value = "1"
				}};
		}
		#endregion

		#region Coordinator
		/// <summary>
		/// Saves supplied <see cref="CoordinatorConfiguration"/> instance to the underlying agent
		/// If information in supplied <see cref="CoordinatorConfiguration"/> is stale or corrupt
		/// then this method will throw an exception
		/// Side effects: supplied CoordinatorConfiguration argument will be re-loaded with new Signature after save
		/// </summary>
		/// <param name="coordinatorConfiguration">an instance of <see cref="CoordinatorConfiguration"/> to save to the agent</param>
		/// <param name="agentResponse">instance of <see cref="AlertStatus"/> containing any agent response</param>
		/// <returns>a instance of <see cref="CoordinatorConfiguration"/> containing the new configuration information saved to the underlying agent</returns>
		public CoordinatorConfiguration SaveCoordinatorConfiguration(CoordinatorConfiguration coordinatorConfiguration,
			out AlertStatus agentResponse)
		{
			// Checked before ToSoapObject is called, so a null argument fails here and not with a
			// NullReferenceException.
			if (coordinatorConfiguration == null)
			{
				throw new ArgumentNullException("coordinatorConfiguration");
			}
			var coordinatorSoap = coordinatorConfiguration.ToSoapObject();

			try
			{
				string newSignature;
				Result logicalError;
				// The agent reports a logical error through the out Result rather than by
				// throwing. That result reaches the caller only through agentResponse.
				agentAccess.SaveCoordinatorConfiguration(coordinatorSoap, out newSignature, out logicalError);
				// The new signature goes into both the SOAP copy and the caller's object. The
				// returned configuration and the argument then agree, and both can be saved again.
				coordinatorSoap.signature = newSignature;
				coordinatorConfiguration.Signature = newSignature;
				agentResponse = new AlertStatus(logicalError);
			}
				//send back actual business exception
			catch (DataAccessException de)
			{
				// Any DataAccessException from the save is wrapped in
				// AgentConfigurationBusinessException, with the original kept as the inner
				// exception.
				throw new AgentConfigurationBusinessException(
					AgentConfigurationBusinessException.ReasonType.CannotDeleteRetentionAssociatedWithJob, de);
			}

			// Builds a new business object from the SOAP copy that now holds the new signature;
			// the caller's argument is not returned.
			return new CoordinatorConfiguration(coordinatorSoap, this);
		}

		/// <summary>
		/// Loads coordinator configuration using configured agent access data
		/// </summary>
		/// <returns>a populated instance of <see cref="CoordinatorConfiguration"/> </returns>
		public CoordinatorConfiguration LoadCoordinatorConfiguration()
		{
			// Calls the agent every time; nothing is cached, so each call reflects the agent's
			// current state.
			var coordinatorSoap = agentAccess.LoadCoordinatorConfiguration();
			return new CoordinatorConfiguration(coordinatorSoap, this);
		}

		/// <summary>
		/// Gets the department (coordinator) configuration from the offline OB1 agent.
		/// </summary>
		/// <returns>a populated instance of <see cref="CoordinatorConfiguration"/> </returns>
		public CoordinatorConfiguration LoadCoordinatorConfigurationOfOfflineAgent()
		{
			// Same conversion as LoadCoordinatorConfiguration, but the data comes from the
			// offline-agent read on agentAccess.
			var coordinatorSoap = agentAccess.LoadCoordinatorConfigurationOfOfflineAgent();
			return new CoordinatorConfiguration(coordinatorSoap, this);
		}
		#endregion
		/// <summary>
		/// This override is a little bit "wrong" because a Distributed
		/// Agent is a client to an Agent. It's better to think of a distributed agent as a
		/// remote proxy for an Agent.
		/// This method should be implemented in specific classes of Remote Agents
		/// Be sure to read AgentFactory.SetupDistributedAgent before modifying this method
		/// </summary>
		/// <param name="jobType"></param>
		/// <param name="vaultReference"></param>
		/// <returns></returns>
		public override IJob CreateJob(JobType jobType, VaultReference vaultReference)
		{
			//we need to get the coordinator configuration to properly instantiate
			//the job
			var cc = new CoordinatorConfiguration(agentAccess.LoadCoordinatorConfiguration(), this);
			// JobFactory picks the concrete job type from jobType and binds it to this agent and
			// the configuration just loaded.
			return JobFactory.Create(jobType, cc, this, vaultReference);
		}

		/// <summary>
		/// This override is a little bit "wrong" because a Distributed
		/// Agent is a client to an Agent. It's better to think of a distributed agent as a
		/// remote proxy for an Agent.
		/// This method should be implemented in specific classes of Remote Agents
		/// Be sure to read AgentFactory.SetupDistributedAgent before modifying this method
		/// </summary>
		/// <param name="jobReference"></param>
		/// <returns></returns>
		public override IJob LoadJob(JobReference jobReference)
		{
			//we need to get the coordinator configuration to properly instantiate
			//the job
			var cc = new CoordinatorConfiguration(agentAccess.LoadCoordinatorConfiguration(), this);

			// The job configuration is read from the database, not from the live agent. The cast
			// assumes JobFactory.Load returns an AbstractJob; any other IJob throws
			// InvalidCastException here.
			var job = (AbstractJob)JobFactory.Load(
							agentAccess.LoadJobConfigurationFromDatabase(jobReference.JobId)
							, cc
							, this);
			//   Ensure we fill in the VaultName
			job.VaultName = LoadVaultRegistrationIntoDatabaseIfMissing(jobReference.JobId, job.VaultReference.VaultComputerId);
			return job;

		}

		/// <summary>
		/// Starts a backup on the Agent/Server that the implementation is connecting to.
		/// </summary>
		/// <param name="jobReference">The JobReference that specifies which job to back up.</param>
		/// <param name="backupOptions">BackupOptions to used for this backup. Must be instantiated.</param>
		/// <returns>The process id of the "process" that is doing the backup. This is used to get
		/// the status, logs, and to kill the backup.</returns>
		public override int StartBackup(JobReference jobReference, BackupOptions backupOptions)
		{
			// Both arguments are required; backupOptions is converted to SOAP inside the try.
			if (jobReference == null)
			{
				throw new ArgumentNullException("jobReference");
			}
			if (backupOptions == null)
			{
				throw new ArgumentNullException("backupOptions");
			}

			try
			{
				// The agent takes an array of backup options, and a single backup sends a
				// one-element array.
				var parameters = new JobStartParameters()
					{
						backup=new[]{backupOptions.ToSoapObject()}
					};

				// The operation is named by the enum's string form. The returned process id is
				// what status, log and StopRunningProcess calls use later.
				return agentAccess.RunProcess(jobReference.JobId, JobOperationTypes.Backup.ToString(),
				                              parameters);
			}
			catch (Exception ex) //if any exception or fault occurs
			{
				// Every failure is reported as StartBackupFailed, whether it comes from the SOAP
				// conversion or from the agent call, with the original kept as the inner
				// exception.
				throw new AgentBusinessException(AgentBusinessException.ReasonType.StartBackupFailed, ex);
			}
		}
		
		/// <summary>
		/// Always throws; callers must use the soft or scheduled deletion paths for distributed
		/// agents.
		/// </summary>
		public override void HardDeleteJobFromAgent(JobReference jobReference)
		{
			throw new NotSupportedException("Distributed agents support only soft and scheduled deletion.");
		}
		/// <summary>
		/// Saves an abstractJob.
		/// </summary>
		/// <param name="job">the job to save</param>
		/// <param name="environmentId"></param>
		/// <param name="isNew">whether or not this is a new job to create or existing job to edit</param>
		/// <param name="agentResponse"></param>
		public void SaveJob(AbstractJob job, Guid environmentId, bool isNew, out AlertStatus agentResponse)
		{
			if (job == null)
			{
				throw new ArgumentNullException("job");
			}

			Result resultStatus;
			var jobSoap =
				job.ToSoapObject();
			// The marker is set only when the job has a schedule; a job without one sends an empty
			// string.
			jobSoap.scheduleLoaded = jobSoap.schedule != null
										? DatabaseAssistedAgentAccess.ScheduleLoaded
										: string.Empty;
			// New jobs also pass the system name of the job's own agent, which an existing job
			// does not need. The early return keeps the two save paths apart.
			if (isNew)
			{
				agentAccess.SaveNewJobConfiguration(jobSoap, job.agent.SystemInfo.SystemName, environmentId, out resultStatus);
				agentResponse = new AlertStatus(resultStatus);
				return;
			}
			// Existing jobs are updated under the given environment id; the result status is
			// returned the same way as for new jobs.
			agentAccess.SaveExistingJobConfiguration(jobSoap, environmentId, out resultStatus);
			agentResponse = new AlertStatus(resultStatus);
		}

		#region Environment Related Methods

		/// <summary>
		/// Gets the list environments.
		/// </summary>
		/// <returns>List of Environments</returns>
		public ReadOnlyCollection<Environment> GetEnvironmentList()
		{
			// Live-agent variant; the conversion is shared with the offline list below.
			return ConvertToSbEnvironmentList(agentAccess.GetEnvironmentList());
		}

		/// <summary>
		/// Gets the  list of environments from the offline OB1 agent.
		/// </summary>
		/// <returns>List of environments</returns>
		public ReadOnlyCollection<Environment> GetEnvironmentListOfOfflineAgent()
		{
			return ConvertToSbEnvironmentList(agentAccess.GetEnvironmentListOfOfflineAgent());
		}

		/// <summary>
		/// Converts the service environments to UI.Shared.Business environments.
		/// </summary>
		/// <param name="environments">The environments.</param>
		/// <returns>List of Environments</returns>
		private static ReadOnlyCollection<Environment> ConvertToSbEnvironmentList(ReadOnlyCollection<TalviVel.Shared.AgentAPI.SOAP.Environment> environments)
		{
			// Builds a new list on every call. An empty input gives an empty collection, and a
			// null input throws when the foreach starts.
			IList<Environment> envList = new List<Environment>();
			foreach (var serviceEnv in environments)
			{
				envList.Add(new Environment(serviceEnv));
			}

			// Wrapped read-only so callers cannot add to or remove from the list.
			return new ReadOnlyCollection<Environment>(envList);
		}

		/// <summary>
		/// Gets the environment.
		/// </summary>
		/// <param name="environmentId">The environment id.</param>
		/// <returns>An environment</returns>
		public Environment GetEnvironment(Guid environmentId)
		{
			// Fetches a single environment by id and wraps it in a business Environment.
			return new Environment(agentAccess.GetEnvironment(environmentId));
		}

		/// <summary>
		/// Registers an Environment to the Agent.
		/// </summary>
		/// <param name="id">the environment's id</param>
		/// <param name="name">the environment's name</param>
		/// <param name="user">the environment's user name</param>
		/// <param name="password">the environment's password</param>
		public Environment RegisterEnvironment(string id, string name, string user, string password)
		{
			try
			{
				// The data-access reason codes are mapped one to one onto business reasons; the
				// same mapping is used in RecoverCoordinator.
				return new Environment(agentAccess.RegisterEnvironment(id, name, user, password));
			}
			catch (DataAccessException dae)
			{
				switch (dae.ErrorCode)
				{
					case DataAccessException.ReasonType.EnvironmentAlreadyRegisteredMultipleTimesWithAgent:
						throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.EnvironmentAlreadyRegisteredMultipleTimesWithAgent, dae);

					case DataAccessException.ReasonType.EnvironmentNotCurrentlyRegisteredWithAgent:
						throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.EnvironmentNotCurrentlyRegisteredWithAgent, dae);

					case DataAccessException.ReasonType.CannotRegisterNewEnvironmentThatIsAlreadyRegisteredWithAgent:
						throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.CannotRegisterNewEnvironmentThatIsAlreadyRegisteredWithAgent, dae);

					// Any other data-access failure becomes RegisterEnvironmentFailed, with the
					// original as the inner exception.
					default:
						throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.RegisterEnvironmentFailed, dae);
				}
			}
		}

		#endregion

		#region Process Methods

		/// <summary>
		/// Stop a running process
		/// </summary>
		/// <param name="processId">The process id of the running job entity</param>
		/// <param name="terminate">Should this process be forcibly terminated</param>
		public void StopRunningProcess(int processId, bool terminate)
		{
			// Passes terminate straight through; the id is the process id returned by StartBackup
			// or the restore methods.
			agentAccess.StopRunningProcess(processId, terminate);
		}
		#endregion

		#region Scheduler Methods
		/// <summary>
		/// Updates the scheduler state
		/// Enable or disables the scheduler execution
		/// </summary>
		/// <param name="isEnabled">True to enable scheduler execution, false to disable</param>
		public void SaveSchedulerState(bool isEnabled)
		{
			// Writes straight to the agent; IsSchedulerEnabled reads the state back from the agent
			// on every access.
			agentAccess.SetSchedulerState(isEnabled);
		}

		/// <summary>
		/// Gets a bool value telling if the scheduler is enabled
		/// </summary>
		public bool IsSchedulerEnabled
		{
			get { return agentAccess.IsSchedulerEnabled; }
		}
		#endregion

		#region needed for merge with agent 3.1 code
		/// <summary>Gets a list of available job logs</summary>
		/// <param name="jobId">job identifier/ </param>
		/// <param name="vmId">vm identifier/ </param>
		/// <param name="jobLogTypeFilters">a list of job log types to include in the output.
		///   If list provided, limit the output to just those types of log files
		///   If empty array or null provided, do not filter the output list
		///   </param>
		/// <param name="agentLogTypeFilters">a list of agent operation log types the client wants included in the output.
		///   If list provided, limit the output to just those types of log files
		///   If empty array or null provided, do not filter the output list
		///   </param>
		/// <returns>list of available job logs</returns>
		public List<ILogFile> GetLogFileList(string jobId, string vmId,
			List<TalviVel.UI.Shared.Business.Log.LogType.Job> jobLogTypeFilters,
			List<TalviVel.UI.Shared.Business.Log.LogType.Agent> agentLogTypeFilters)
		{
			// Builds a list of filter pairs for the agent. Job and agent log types share the key
			// "logtype", so several filters send repeated keys.
			var agentLogList = new List<ILogFile>();
			var filterParams = new PairList();
			var lParams = new List<Pair>();
			if (jobLogTypeFilters != null)
			{
				foreach (var jType in jobLogTypeFilters)
				{
					// Each filter value is sent as its enum name.
					lParams.Add(new Pair("logtype", jType.ToString()));
				}
			}

			if (agentLogTypeFilters != null)
			{
				foreach (var aType in agentLogTypeFilters)
				{
					lParams.Add(new Pair("logtype", aType.ToString()));
				}
			}
			// The job id and VM filters are added only when non-empty. With no filters at all, an
			// empty entries array is sent, which leaves the list unfiltered.
			if (!string.IsNullOrEmpty(jobId))
			{
				lParams.Add(new Pair("jobid", jobId));
			}

			if (!string.IsNullOrEmpty(vmId))
			{
				lParams.Add(new Pair("objectname", vmId));
			}

			filterParams.entries = lParams.ToArray();

			try
			{
				var bamsLogList = agentAccess.LoadJobLogFileList(filterParams);
				foreach (var logfile in bamsLogList)
				{
					// Reduces a full path to its last segment. For example, "C:\logs\job1.log" has
					// its last backslash at index 7, so the display name becomes "job1.log". The
					// full path is still passed as the third argument for later reads.
					var index = logfile.name.LastIndexOf("\\");
					// Index > 0 keeps the name unchanged when there is no backslash, or when the
					// only backslash is the first character.
					var filename = index > 0 ? logfile.name.Substring(index + "\\".Length) : logfile.name;
					var alogFile = new AgentLogFile(this
					    , new TalviVel.Shared.AgentAPI.SOAP.FileInfo
					       {
					           date = logfile.date,
					           name = filename,
					           size = logfile.size
					       }
					    , logfile.name);
					agentLogList.Add(alogFile);
				}
				return agentLogList;
			}
			catch (TalviVel.Shared.BamsException be)
			{
				// A root error code of -400 becomes LogBusinessException InvalidLogType; every
				// other BamsException is rethrown unchanged.
				if ((int)be.RootCause.ErrorCode == -400)
			{
					throw new LogBusinessException(LogBusinessException.ReasonType.InvalidLogType, be);
				}
				throw;
			}
		}

		/// <summary>Returns a filtered log page from the given log file.
		///       </summary>
		///       <param name="logName">the name of the log file to retrieve</param>
		///       <param name="filterType">the type of log</param>
		///       <param name="pageNumber">the page number for the desired page</param>
		///       <param name="pageSize">the number of lines per page</param>
		///       <param name="jobReference">job reference</param>
		///       <param name="culture">CultureInfo used to format date times</param>
		/// <returns><see cref="System.Object"/> containing the filtered log page</returns>
		public override LogPageContent GetFilteredLogPage(string logName, LogFilterType filterType, uint pageNumber,
			uint pageSize, JobReference jobReference, System.Globalization.CultureInfo culture)
		{
			// Only agent-level logs are read here: a non-null jobReference is rejected, so callers
			// must pass null.
			if (jobReference != null)
			{
				throw new ArgumentException("jobReference");
			}

			// Always requests a single page. The filter type is converted to the agent's own enum
			// and sent as a string.
			var browseInfo = new FilteredLogBrowseInfo
					             {
					                 loadType = BrowseLoadType.page.ToString(),
					                 type = LogFilterTypeExtensions.ToBamsLogFilterType(filterType).ToString(),
					                 page = pageNumber,
					                 pageSize = pageSize
					             };

			FilteredLogPage pageResult = null;
			try
			{
				pageResult = agentAccess.GetFilteredLogPage(logName, browseInfo);
			}
			catch (TalviVel.Shared.BamsException be)
			{
				// Load failures are wrapped with the log name so the caller can tell which log
				// failed.
				throw new LogBusinessException(LogBusinessException.ReasonType.FailedToLoadLog, logName, be);
			}
			// The culture is used only when LogPageContent formats the page.
			return new LogPageContent(pageResult,culture);
		}

		#endregion

		#region Relationship methods
		/// <summary>
		/// Takes a list of environments and a coordinator config and builds the appropriate
		/// soap objects and passes it on to the dataAccess.
		/// 
		/// Throws an exception if the agent is not a distributed agent
		/// </summary>
		/// <param name="environments">List of environments</param>
		/// <param name="environmentCredentials">List of environment credentials</param>
		/// <param name="sourceCoordinatorConfig">Coordinator configuration</param>
		/// <param name="agentPrivateData">Agent private encrypted data to store in the db</param>
		/// <param name="vaults">A collection of vaults.</param>
		/// <param name="jobs">A collection of jobs to restore (AbstractJob).</param>
		/// <param name="agentInfo">The source agent info used to generate private data.</param>
		/// <param name="sourceAgentId">The source agent uuid.</param>
		/// <param name="jobsToMarkAsDeleted">List of deleted job ids</param>
		public void RecoverCoordinator(List<Environment> environments, List<EnvironmentCredentials> environmentCredentials, 
			CoordinatorConfiguration sourceCoordinatorConfig, string agentPrivateData, VaultCollection vaults, List<AbstractJob> jobs , AgentInfo agentInfo, Guid sourceAgentId, string[] jobsToMarkAsDeleted)
		{
			// Every collection and object argument must be non-null. sourceAgentId and
			// jobsToMarkAsDeleted are passed on as given.
			if (environments == null)
			{
				throw new ArgumentException("RecoverCoordinator", "environments");
			}

			if (environmentCredentials == null)
			{
				throw new ArgumentException("RecoverCoordinator", "environmentCredentials");
			}

			if (sourceCoordinatorConfig == null)
			{
				throw new ArgumentException("RecoverCoordinator", "coordinatorConfig");
			}

			if (agentPrivateData == null)
			{
				throw new ArgumentException("RecoverCoordinator", "agentPrivateData");
			}

			if (vaults == null)
			{
				throw new ArgumentException("RecoverCoordinator", "vaults");
			}

			if (jobs == null)
			{
				throw new ArgumentException("RecoverCoordinator", "jobs");
			}

			if (agentInfo == null)
			{
				throw new ArgumentException("RecoverCoordinator", "agentInfo");
			}

			// Each business object is converted to its SOAP form before the single agent call; an
			// empty list becomes an empty array.
			var soapEnvironments = new List<TalviVel.Shared.AgentAPI.SOAP.Environment>();
			environments.ForEach(e =>
									{
										var soapEnvironment = e.ToSoapEnvironmentObject();
										soapEnvironments.Add(soapEnvironment);
									});
			

			var soapEnvironmentCredentials = new List<EnvironmentRegistration>();
			environmentCredentials.ForEach(ec =>
											{
												var environmentRegistration = ec.ToEnvironmentRegistrationSoapObject();
												soapEnvironmentCredentials.Add(environmentRegistration);
											});
			
			// The private data string is passed unchanged, wrapped as the xmlObject of a
			// CustomObject.
			var privateData = new CustomObject {xmlObject=agentPrivateData};

			var soapVaults = new List<VaultSettings>();
			foreach (var v in vaults)
			{
				soapVaults.Add(v.ToSoapObject());
			}

			var soapJobs = new List<JobConfig>();

			jobs.ForEach(j => soapJobs.Add(j.ToSoapObject()));

			try
			{
				// Environments, credentials, configuration, private data, vaults and jobs all go
				// to the agent in one agentAccess call.
				agentAccess.RecoverCoordinator(soapEnvironments.ToArray(), soapEnvironmentCredentials.ToArray(),
												sourceCoordinatorConfig.ToSoapObject(), privateData,
												soapVaults.ToArray(), soapJobs.ToArray(), agentInfo.ToDtoObject(),
												sourceAgentId, jobsToMarkAsDeleted);
			}
			catch (DataAccessException de)
			{
				// Same reason mapping as RegisterEnvironment, except that unknown failures become
				// RecoverCoordinatorFailed.
				switch (de.ErrorCode)
				{
					case DataAccessException.ReasonType.EnvironmentAlreadyRegisteredMultipleTimesWithAgent:
						throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.EnvironmentAlreadyRegisteredMultipleTimesWithAgent, de);

					case DataAccessException.ReasonType.EnvironmentNotCurrentlyRegisteredWithAgent:
						throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.EnvironmentNotCurrentlyRegisteredWithAgent, de);

					case DataAccessException.ReasonType.CannotRegisterNewEnvironmentThatIsAlreadyRegisteredWithAgent:
						throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.CannotRegisterNewEnvironmentThatIsAlreadyRegisteredWithAgent, de);

					default:
						throw new DistributedAgentBusinessException(DistributedAgentBusinessException.ReasonType.RecoverCoordinatorFailed, de);
				}
			}
		}
		#endregion

		#region VaultCollection

		/// <summary>
		/// Loads the vault collection.
		/// </summary>
		/// <returns />
		public override VaultCollection LoadVaultCollection()
		{
			// Vaults are read from the database rather than from the live agent, and each one is
			// bound to this agent.
			var soapVaultCollection = agentAccess.LoadVaultListFromDatabase();
			var vaults = new VaultCollection(this);

			foreach (var soapVault in soapVaultCollection)
			{
				var vault = new Vault(soapVault, this);
				vaults.Add(vault);
			}

			return vaults;
		}
		#endregion

		#region Vault Features

		public override VaultFeatures GetVaultFeatures(string vaultComputerId)
		{
			Pair[] feature;
			try
			{
				// Asks the agent which features the vault supports.
				feature = agentAccess.GetVaultSupportedFeatures(vaultComputerId);
			}
			catch (TalviVel.Shared.BamsException be)
			{
				// When the agent cannot answer, the failure is only traced, and the fixed default
				// set stands in so callers always get a VaultFeatures.
				LogManager.Logger.Trace("Hyper-V agent doesn't support BAMS all to get vault features");
				LogManager.Logger.Trace(be);
				feature = GetDefaultVaultFeatures(vaultComputerId);
			}
			var validationResult = new VaultFeatures(vaultComputerId, feature);
			return validationResult;
		}
		#endregion

		#region Vault

		/// <summary>
		/// Create a default vault.
		/// </summary>
		/// <param name="isNew">True if new, false if cloned</param>
		/// <returns>The created vault.</returns>
		public override Vault CreateVault(bool isNew)
		{
			// The vault is bound to this agent; isNew tells DistributedAgentVault whether it is
			// new or cloned.
			return new DistributedAgentVault(this, isNew);
		}

		/// <summary>
		/// Register new vault to Coordinator
		/// </summary>
		/// <param name="vault"></param>
		public override void RegisterToVault(Vault vault)
		{
			// Duplicate check against the vaults in the database. A vault counts as a duplicate
			// when account, user name and computer name all match exactly and at least one network
			// address is shared. Addresses are compared in upper case, so "nas01" matches "NAS01".
			var vaultInDb = agentAccess.LoadVaultListFromDatabase();
			//Check if there is another registered vault with the same cridential
			bool exist = vaultInDb.Any(
									x =>
									x.account == vault.Account &&
									x.username == vault.UserName &&
									x.computerName == vault.AgentHostName &&
									x.networkAddresses.Select(s => s.ToUpperInvariant()).Intersect(vault.NetworkAddressCollection.Select(s => s.ToString().ToUpperInvariant()).ToArray()).Any());

			if (exist)
			{
				// Rejects the duplicate before any registration reaches the agent.
				throw new VaultBusinessException(VaultBusinessException.ReasonType.CannotHaveDuplicateVaultRegistration);
			}

			// Registration itself happens in the base class, and only after the duplicate check
			// passes.
			base.RegisterToVault(vault);
		}
		#endregion

		#region restore jobs
		/// <summary>
		/// Starts a restore on the client.
		/// </summary>
		/// <param name="restoreOptionsArray">TheRestoreOptions associated with this restore operation.</param>
		/// <returns>returns the process Id of this restore job.</returns>
		public virtual int StartRestore(params AbstractRestoreOptions[] restoreOptionsArray)
		{
			// No job owns this restore, so the overload that takes a job reference is called with
			// JobReference.Empty.
			if (restoreOptionsArray == null)
			{
				throw new ArgumentNullException("restoreOptionsArray");
			}
			try
			{
				return StartRestore(JobReference.Empty, restoreOptionsArray);
			}
			catch (BusinessException)
			{
				// Business exceptions from the inner call pass through unchanged; any other
				// exception is wrapped as StartRestoreFailed.
				throw;
			}
			catch (Exception ex) //if any exception or fault occurs
			{
				throw new AgentBusinessException(AgentBusinessException.ReasonType.StartRestoreFailed, ex);
			}
		}

		/// <summary>
		/// Start share and requires a cross site sharing license
		/// </summary>
		/// <param name="restoreOptionsArray"></param>
		/// <returns>job id</returns>
		public virtual int StartShare(params AbstractRestoreOptions[] restoreOptionsArray)
		{
			if (restoreOptionsArray == null)
			{
				throw new ArgumentNullException("restoreOptionsArray");
			}
			try
			{
				// Calls the base class explicitly so that a subclass override of StartShare is not
				// re-entered.
				return base.StartShare(JobReference.Empty, restoreOptionsArray);
			}
			catch (BusinessException)
			{
				throw;
			}
			catch (Exception ex) //if any exception or fault occurs
			{
				// A failed share is also reported as StartRestoreFailed.
				throw new AgentBusinessException(AgentBusinessException.ReasonType.StartRestoreFailed, ex);
			}
		}

		/// <summary>
		/// Starts an Instant VM Recovery on the destination agent.
		/// </summary>
		/// <param name="restoreOptionsArray">TheRestoreOptions associated with this restore operation.</param>
		/// <returns>returns the process Id of this restore job.</returns>
		public virtual int StartRapidVmRestore(params AbstractRestoreOptions[] restoreOptionsArray)
		{
			if (restoreOptionsArray == null)
			{
				throw new ArgumentNullException("restoreOptionsArray");
			}
			try
			{
				// Same pattern as StartRestore: JobReference.Empty, and only non-business
				// exceptions are wrapped.
				return StartRapidVmRestore(JobReference.Empty, restoreOptionsArray);
			}
			catch (BusinessException)
			{
				throw;
			}
			catch (Exception ex) //if any exception or fault occurs
			{
				throw new AgentBusinessException(AgentBusinessException.ReasonType.StartRestoreFailed, ex);
			}
		}
		#endregion //restorepoints
	}
}

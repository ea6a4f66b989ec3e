/*
 * Saves one agent's job configuration, received as a SOAP JobConfig, into the LINQ to SQL tables
 * for jobs, encryption, processing options, sources, credentials, schedules and child jobs.
 * Execute stamps a shared save time and opens a transaction. It writes the Job row and submits it
 * so the job's surrogate id can be read back, then passes that id to each child-table helper. Each
 * helper loads the existing rows, updates matches in place or inserts new ones, and removes or
 * flags rows that are no longer present. Several helpers submit changes partway through, and the
 * surrounding TransactionScope is what keeps the whole save all-or-nothing.
 */
using System;
using Autofac;
using System.Linq;
using System.Xml.Linq;
using System.Data.Linq;
using System.Security.Cryptography;
using System.Collections.Generic;
using System.Transactions;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Utility.Extensions;
using TalviVel.UI.Shared.Utility.Xml;
using System.Data;
using JobSource = TalviVel.UI.Shared.DataAccess.Linq.JobSource;
using JobEncryption = TalviVel.Shared.AgentAPI.SOAP.JobEncryption;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
	/// <summary>
	/// Upserts a job and its dependent rows. Helpers are internal so they can be called one at a
	/// time, but they read saveDate, which only Execute assigns.
	/// </summary>
	class SaveJobConfigurationCommand : ISaveJobConfigurationCommand
	{
		/// <summary>
		/// Helpers read this field instead of the clock, so every row created or updated in one
		/// Execute call gets the same timestamp for CreatedOn, LastUpdatedOn and LastCacheUpdate.
		/// </summary>
		internal DateTime saveDate;
		private readonly IDatabaseFactory databaseFactory;
		/// <summary>
		/// Upper bound on the length of a child job's ComputerName; SetupSaveChildJobs cuts longer
		/// display names to this many characters.
		/// </summary>
		private static readonly int MAX_COMPUTER_NAME = 256;

		/// <summary>
		/// Purpose string passed with every username that SanitizeAppAwareSettings protects with
		/// the machine key.
		/// </summary>
		public const string AppAwareSettingsProtectPurpose = "AppAwareSettings";

		public SaveJobConfigurationCommand(IDatabaseFactory databaseFactory)
		{
			// Fails at construction rather than at the first Execute when no factory is supplied.
			this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
		}

		/// <summary>
		/// Order matters: the Job row must exist and be submitted before any child table is
		/// written, because every child row needs the job's surrogate id. Child jobs come last
		/// because they reuse the saved sources' include list. Any exception before
		/// scope.Complete() rolls back every SubmitChanges made in this call.
		/// </summary>
		public void Execute(Guid agentId, JobConfig jobConfig, string computerName)
		{
			// Captured once so that all rows touched by this save share one timestamp.
			saveDate = DateTime.UtcNow;

			using (var databaseContext = databaseFactory.GetDataContext())
			{
				using (var scope = new TransactionScope())
				{
					var dataContext = databaseContext.DataContext;

					// Single throws when no agent has this id, so an unknown agent aborts the save
					// before anything is written.
					var surrogateId = databaseContext.GetTable<Linq.Agent>().Single(agent => agent.agentID == agentId).AgentSurrogateID;
					// Vault GUIDs are compared as lower-cased strings, so the match does not
					// depend on the case of the incoming vaultComputerId text.
					var vaultRegId = databaseContext.GetTable<VaultRegistration>().Where(vr => vr.AgentSurrogateID == surrogateId
						&& vr.VaultComputerId.ToString().ToLower() == (jobConfig.vaultComputerId ?? string.Empty).ToLower()
					).SingleOrDefault();
					// The job's vault registration stays null when no registration matches, and
					// the job is still saved.
					int? vaultRegistrationId;
					if (vaultRegId == null)
						vaultRegistrationId = null;
					else
						vaultRegistrationId = vaultRegId.VaultRegistrationId;

					// Job
					SetupSaveJob(databaseContext, vaultRegistrationId, agentId, jobConfig, computerName);
					// Submitting here assigns the database-generated surrogate id to a newly
					// inserted job, so the query that follows can read it back.
					dataContext.SubmitChanges();
					var jobSurrogateId = databaseContext
						.GetTable<Job>().Where(job => job.AgentId == agentId && job.JobId == jobConfig.jobId)
						.Select(job => job.JobSurrogateID).SingleOrDefault();

					// JobEncryption
					if (jobConfig.encryption != null)
					{
						// Encryption settings are only added or updated here; when
						// jobConfig.encryption is null, an existing encryption row is left as it
						// is.
						SetupSaveJobEncryption(databaseContext, jobConfig.encryption, jobSurrogateId);
						dataContext.SubmitChanges();
					}

					// JobProcessing
					if (jobConfig.processing != null)
					{
						// Passes the job type because the retention lookup searches by policy id
						// for download jobs and by retention name otherwise.
						SetupSaveJobProcessingOptions(databaseContext, agentId, jobConfig.processing, jobSurrogateId, jobConfig.Type);
						dataContext.SubmitChanges();
					}

					// JobSource
					if (jobConfig.sources != null)
					{
                        // File-level copy jobs can carry several sources of the same DataSource
                        // type, so they are matched by position within each type. Other jobs match
                        // one row per type.
                        if (jobConfig.Type == JobTypeName.Esxvmfilelevelcopy)
                        {
							// This path and the one below submit their own changes, so no
							// SubmitChanges follows either call here.
							SaveJobSourcesWithSameDataSourceType(databaseContext, jobConfig.sources, jobSurrogateId);
                        }
                        else
                        {
							// Receives the raw DataContext too, because it submits several times
							// partway through to obtain generated credential ids.
							SaveJobSource(dataContext, databaseContext, jobConfig.sources, jobSurrogateId);
						}
                    }
					// Job Schedule
					if (jobConfig.scheduleLoaded == Agent.DatabaseAssistedAgentAccess.ScheduleLoaded)
						SetupSaveJobSchedules(dataContext, databaseContext, jobConfig.schedule, jobConfig.jobId, agentId, jobConfig.Type);

					// Save the child jobs last
					if (jobConfig.Type == JobTypeName.DownloadObjects || jobConfig.Type == JobTypeName.DownloadSessions)
					{
						SetupSaveChildJobs(databaseContext, vaultRegistrationId, agentId, jobConfig, computerName, jobSurrogateId);
						dataContext.SubmitChanges();
					}

					// Commits every SubmitChanges above as one transaction; leaving the scope
					// without this call rolls them all back.
					scope.Complete();
				}
			}
		}

		/// <summary>
		/// Finds the job by agent id plus the agent's own job id string. SingleOrDefault throws if
		/// more than one row matches. Nothing is submitted here; Execute submits afterwards.
		/// </summary>
		internal void SetupSaveJob(IDataContextAccess dataContextAccess, int? vaultRegistrationId,
			Guid agentId, JobConfig jobConfig, string computerName)
		{
			var job = dataContextAccess.GetTable<Job>().Where(j => j.AgentId == agentId && j.JobId == jobConfig.jobId).SingleOrDefault();

			// Identity fields (AgentId, JobId, Name, CreatedOn) are set only on insert; an
			// existing job keeps its stored Name and CreatedOn.
			if (job == null)
			{
				var newJob = new Job();
				SetJobValues(vaultRegistrationId, newJob, jobConfig);

				newJob.AgentId = agentId;
				newJob.ComputerName = computerName;
				newJob.CreatedOn = this.saveDate;
				newJob.Name = jobConfig.name;
				newJob.JobId = jobConfig.jobId;
				newJob.Signature = jobConfig.signature;

				dataContextAccess.GetTableForModification<Job>().InsertOnSubmit(newJob);
			}
			else
			{
				SetJobValues(vaultRegistrationId, job, jobConfig);

				// A null computerName keeps the stored value, so callers that don't know the
				// computer leave it unchanged.
				job.ComputerName = computerName == null ? job.ComputerName : computerName;
				job.Signature = jobConfig.signature;
			}
		}

		/// <summary>
		/// Shared by SetupSaveJob and SetupSaveChildJobs, so parent and child jobs get identical
		/// settings. jobConfig.log must not be null, because its members are read directly.
		/// </summary>
		internal void SetJobValues(int? vaultRegistrationId, Job job, JobConfig jobConfig)
		{
			job.Description = jobConfig.description ?? string.Empty;
			job.NativeJob =  jobConfig.nativeJob;
			job.Type = jobConfig.Type.ToString();
			// An empty or null id is stored as null. Any other text must parse as a GUID,
			// otherwise the Guid constructor throws and the transaction rolls back.
			job.VaultComputerId = string.IsNullOrEmpty(jobConfig.vaultComputerId) ? default(Guid?) : new Guid(jobConfig.vaultComputerId);
			job.VaultRegistrationId = vaultRegistrationId;
			job.LastUpdatedOn = this.saveDate;
			job.Applicationawareness = jobConfig.ApplicationAwareness;
			job.BypassSatellite = jobConfig.BypassSatellite;
			// customInfo is serialized under a temporary root name and parsed back into an
			// XElement so it can be stored in an XML column.
			job.CustomInfo = jobConfig.customInfo == null ? null : XElement.Parse(XmlHelper.Serialize("customInfoTemp",(jobConfig.customInfo)));
			job.LogCreateLog = jobConfig.log.createLog;
			job.LogFormat = jobConfig.log.format;
			job.LogLevel = jobConfig.log.level;
			// Convert.ToInt16 throws OverflowException for values outside -32768..32767, which
			// aborts the save.
			job.LogMaxCopies = Convert.ToInt16(jobConfig.log.maxLogCopies);
			job.LogPurgeExpiredOnly = jobConfig.log.purgeExpiredOnly;
			job.LastCacheUpdate = this.saveDate;
			job.ForceExpiry = false;
			job.EnableSqlApplicationAwareness = jobConfig.EnableSqlApplicationAwareness;
			// Fed from the same ApplicationAwareness value as Applicationawareness two lines up,
			// so the two columns always agree after a save.
			job.EnableVMApplicationAwareness = jobConfig.ApplicationAwareness;
			job.SqlVolumes = jobConfig.SqlVolumes;
			job.NumberOfRetries = jobConfig.NumberOfRetries;
			job.DelayBeforeRetry = jobConfig.DelayBeforeRetry;
			job.DeleteOracleArchiveLogs = jobConfig.DeleteOracleArchiveLogs;
			job.NumberOfDaysToKeepArchivedOracleLogs = jobConfig.NumberOfDaysToKeepArchivedOracleLogs;
			// A missing ransomware parameters object reads as disabled instead of throwing.
			job.EnableRansomwareDetection = jobConfig.ransomwareDetectionParameters?.ransomwaredetectionenabled ?? false;
			// Verification is enabled only when the value was actually sent (Specified flag) and
			// is true; an unspecified true still stores false.
			job.EnableBackupVerification = jobConfig.verifyBackupEnabledSpecified && jobConfig.verifyBackupEnabled;
			job.IsEntireServerIncluded = jobConfig.IsEntireServerIncluded();
        }

		/// <summary>
		/// At most one encryption row per job: the existing row is updated, otherwise a new one is
		/// queued for insert and submitted by Execute.
		/// </summary>
		internal void SetupSaveJobEncryption(IDataContextAccess dataContextAccess,
			JobEncryption jobEncryption, int jobSurrogateId)
		{
			var jobEncryptionEntry = dataContextAccess.GetTable<Linq.JobEncryption>().Where(jobEncryptionEntry => jobEncryptionEntry.JobSurrogateId == jobSurrogateId).SingleOrDefault();

			if (jobEncryptionEntry == null)
			{
				var newJobEncryption = new Linq.JobEncryption();
				SetJobEncryptionValues(newJobEncryption, jobEncryption);

				newJobEncryption.CreatedOn = this.saveDate;
				newJobEncryption.JobSurrogateId = jobSurrogateId;

				dataContextAccess.GetTableForModification<Linq.JobEncryption>().InsertOnSubmit(newJobEncryption);
			}
			else
			{
				SetJobEncryptionValues(jobEncryptionEntry, jobEncryption);
			}
		}

		internal void SetJobEncryptionValues(Linq.JobEncryption jobEncryption, JobEncryption jobEncryptionSOAP)
		{
			// The method enum is stored by name, not by numeric value.
			jobEncryption.EncryptionMethod = jobEncryptionSOAP.Method.ToString();
			jobEncryption.PasswordHint = jobEncryptionSOAP.PasswordHint;
			jobEncryption.LastUpdatedOn = this.saveDate;
			jobEncryption.LastCacheUpdate = this.saveDate;
		}

		/// <summary>
		/// Syncs the job's source rows with the incoming array, keyed by DataSource type name. Rows
		/// whose type is no longer sent are deleted together with their credentials. Matching rows
		/// are updated and new types are inserted. Only the first credential of each source is
		/// kept.
		/// </summary>
		internal void SaveJobSource(DataContext dataContext, IDataContextAccess dataContextAccess, TalviVel.Shared.AgentAPI.SOAP.JobSource[] jobSourcesSOAP, int jobSurrogateId)
		{
			var jobSourceTable = dataContextAccess.GetTableForModification<JobSource>();
			var credentialTable = dataContextAccess.GetTableForModification<Linq.Credential>();

			// Loaded once; this snapshot is used both for the delete pass and for matching below.
			var jobSourceRows = dataContextAccess.GetTable<JobSource>().Where(rows => rows.JobSurrogateId == jobSurrogateId).ToList();

			// For example, stored types {A, B, C} and incoming {A, C} select the B row for
			// deletion.
			var jobSourceRowsToDelete = jobSourceRows.Where(rows => rows.JobSurrogateId == jobSurrogateId)
			.Select(rows => new { rows, del = jobSourcesSOAP.Select(jobSource => jobSource.DataSource.ToString()) })
			.Where(a => !a.del.Contains(a.rows.DataSource)).Select(a => a.rows).ToList(); //Determing which ones to delete

			var credentialIdsToDelete = jobSourceRowsToDelete.Select(r => r.CredentialsId);

			// The credentials are queued for deletion before their source rows, and both go in the
			// one SubmitChanges below.
			dataContextAccess.GetTable<Linq.Credential>().Where(rows => credentialIdsToDelete.Contains(rows.CredentialsId)).ToList().ForEach(credentialTable.DeleteOnSubmit);
			jobSourceRowsToDelete.ForEach(jobSourceTable.DeleteOnSubmit);

			dataContext.SubmitChanges();

			// Remove an empty ObjectSelector item
			if ((jobSourcesSOAP.Length > 1) && (jobSourcesSOAP[0].DataSource.ToString().IndexOf("EXCH") > -1))
			{
				var newJobSourceList = new List<TalviVel.Shared.AgentAPI.SOAP.JobSource>(jobSourcesSOAP);

				newJobSourceList.Remove(newJobSourceList.Find(delegate(TalviVel.Shared.AgentAPI.SOAP.JobSource p) { return (p.include == null); }));

				jobSourcesSOAP = newJobSourceList.ToArray();
			}

			foreach (var jobSourceSOAP in jobSourcesSOAP)
			{
				// Single below throws if more than one stored row has the same type, which this
				// path assumes never happens.
				var matchingJobSourceRows = jobSourceRows.Where(row => row.JobSurrogateId == jobSurrogateId && row.DataSource == jobSourceSOAP.DataSource.ToString()).ToList();
					
				if (matchingJobSourceRows.Any())
				{
					var jobSourceRowForEdit = matchingJobSourceRows.Single();

					if (jobSourceSOAP.credentials != null && jobSourceSOAP.credentials.Any())
					{
						if (jobSourceRowForEdit.CredentialsId != null)
						{
							var matchingCredentialQuery = dataContextAccess.GetTable<Linq.Credential>()
								.Where(row => row.CredentialsId == jobSourceRowForEdit.CredentialsId).First();
							// The existing credential row is reused and overwritten in place, so
							// its id and the source's link to it stay the same.
							PopulateCredentials(matchingCredentialQuery, jobSourceSOAP.credentials[0]);
							dataContext.SubmitChanges();
						}
						else
						{
							var credentials = new Linq.Credential();
							PopulateCredentials(credentials, jobSourceSOAP.credentials[0]);
							credentials.CreatedOn = this.saveDate;
							credentialTable.InsertOnSubmit(credentials);
							// Submitting right away makes the database assign CredentialsId, which
							// the source row needs before it can link to it.
							dataContext.SubmitChanges();

							jobSourceRowForEdit.CredentialsId = credentials.CredentialsId;
						}
					}
					else
					{ //Handling null credentials
						if (jobSourceRowForEdit.CredentialsId != null)
						{
							// The foreign key is cleared before the credential is deleted, so the
							// source row no longer points at it when the delete is submitted.
							var credentials = dataContextAccess.GetTable<Linq.Credential>().Where(row => 
							row.CredentialsId == jobSourceRowForEdit.CredentialsId).ToList().Single();
							jobSourceRowForEdit.CredentialsId = null;

							credentialTable.DeleteOnSubmit(credentials);
							dataContext.SubmitChanges();
						}

						jobSourceRowForEdit.CredentialsId = null;
					}

					// Runs for every matched row whatever happened to its credentials, so the XML
					// and flags are refreshed on each save.
					PopulateJobSource(jobSourceRowForEdit, jobSourceSOAP, jobSurrogateId);
				}
				else
				{
					var jobSourceRow = new JobSource();

					if (jobSourceSOAP.credentials != null && jobSourceSOAP.credentials.Any())
					{
						var credentials = new Linq.Credential();
						PopulateCredentials(credentials, jobSourceSOAP.credentials[0]);
						credentials.CreatedOn = this.saveDate;
						credentialTable.InsertOnSubmit(credentials);
						dataContext.SubmitChanges();

						jobSourceRow.CredentialsId = credentials.CredentialsId;
					}
					// The new row has no JobSourceId until the final SubmitChanges below.
					PopulateJobSource(jobSourceRow, jobSourceSOAP, jobSurrogateId);
					jobSourceRow.CreatedOn = this.saveDate;
					jobSourceTable.InsertOnSubmit(jobSourceRow);
				}
			}
			// Writes all source inserts and updates queued in the loop.
			dataContext.SubmitChanges();
		}

		/// <summary>
		/// Used when one job can have several sources of the same DataSource type. All sources
		/// share a single credential chosen by ConsolidateCredentials. Stored rows are matched by
		/// position within each type, leftover rows are deleted, and credentials no longer used are
		/// removed last.
		/// </summary>
		internal void SaveJobSourcesWithSameDataSourceType(IDataContextAccess db, TalviVel.Shared.AgentAPI.SOAP.JobSource[] jobSourcesSoap, int jobSurrogateId)
		{
			var jobSourceTable = db.GetTableForModification<JobSource>();

			List<JobSource> rowsInDb = db
				.GetTable<JobSource>()
				.Where(rows => rows.JobSurrogateId == jobSurrogateId)
				.ToList();

			// Get current list of CredentialIDs for cleanup later
			List<int?> credentialIdsInDb = rowsInDb.Select(js => js.CredentialsId).ToList();

			// Consolidate and update the credentials...
			int? credentialIdInUse = ConsolidateCredentials(db, jobSourcesSoap, jobSurrogateId);

			// Prepare for processing row operations...
			var processedRowIds = new List<int>();
			// Incremented on every source; the position used for a type counts only earlier
			// sources of that same type.
			int loopCounter = 0;

			// Example: incoming types [A, B, A]. The first A takes the first stored A row, B the
			// first stored B row, and the second A counts one earlier A and takes the second
			// stored A row; if only one stored A row exists, the second A is inserted.
			foreach (var jobSource in jobSourcesSoap)
			{
				// Prepare the current row to be worked on for UPDATE or INSERT
				var jobSourceRow = rowsInDb
					.Where(js => (js.DataSource == jobSource.DataSource.ToString()))
					.ElementAtOrDefault(jobSourcesSoap.Take(loopCounter++).Count(js => js.DataSource.ToString() == jobSource.DataSource.ToString()));

				// ElementAtOrDefault returns null when fewer stored rows of this type exist than
				// the position asks for, which sends this source to the insert branch.
				if (jobSourceRow != null)
				{
					// UPDATE
					jobSourceRow.CredentialsId = credentialIdInUse;
					PopulateJobSource(jobSourceRow, jobSource, jobSurrogateId);
				}
				else
				{
					// INSERT
					jobSourceRow = new JobSource
					{
						CredentialsId = credentialIdInUse
					};
					// A new row added here records JobSourceId 0 in processedRowIds, because its
					// id is only assigned on the SubmitChanges below.
					PopulateJobSource(jobSourceRow, jobSource, jobSurrogateId);
					jobSourceRow.CreatedOn = this.saveDate;
					jobSourceTable.InsertOnSubmit(jobSourceRow);
				}

				// Keep track of processed rowIds
				processedRowIds.Add(jobSourceRow.JobSourceId);
			}

			// Save all the existing row changes first...
			db.DataContext.SubmitChanges();

			// Then, delete all unneeded rows...
			RemoveDeletedJobSources(db, rowsInDb, processedRowIds);

			// And cleanup leftover credentialIds as well.
			CleanupCredentials(db, credentialIdsInDb, credentialIdInUse);
		}

		/// <summary>
		/// Deletes credentials that this job's source rows pointed to before the save, except the
		/// one now in use. It runs after RemoveDeletedJobSources so that no deleted source row
		/// still references them. Distinct collapses several sources that shared one credential.
		/// </summary>
		private static void CleanupCredentials(IDataContextAccess db, IEnumerable<int?> jobCredentialIds, int? credentialIdInUse)
		{
			// A null credentialIdInUse keeps every non-null old id for deletion; null entries are
			// dropped because null equals null.
			var credentialIdsToDelete = jobCredentialIds.Where(id => id != credentialIdInUse).Distinct().ToList();
			if (!credentialIdsToDelete.Any())
				return;

			// The join against the Credential table skips ids that no longer have a row.
			var credentialsToDelete = credentialIdsToDelete
				.Join(
					db.GetTable<Linq.Credential>(),
					id => id,
					cr => cr.CredentialsId,
					(id, cr) => cr)
				.ToList();

			if (!credentialsToDelete.Any())
				return;

			var credentialTable = db.GetTableForModification<Linq.Credential>();

			credentialsToDelete.ForEach(credentialTable.DeleteOnSubmit);

			db.DataContext.SubmitChanges();
		}

		/// <summary>
		/// Deletes stored rows whose id was not among those processed. Zeros in processedJobSources
		/// come from rows inserted in this save and match nothing, so they never save a stored row
		/// from deletion.
		/// </summary>
		private static void RemoveDeletedJobSources(IDataContextAccess db,
			IEnumerable<JobSource> jobSourcesInDb, IReadOnlyCollection<int> processedJobSources)
		{
			var jobSourceTable = db.GetTableForModification<Linq.JobSource>();

			var jobSourceRowsToDelete = jobSourcesInDb
				.Where(js => processedJobSources.All(id => (id == 0 || id != js.JobSourceId)))
				.ToList();

			if (!jobSourceRowsToDelete.Any())
				return;

			// Each row's credential link is cleared and saved before the row itself is deleted;
			// the orphaned credentials are removed afterwards by CleanupCredentials.
			jobSourceRowsToDelete.ForEach(js => js.Credential = null);
			db.DataContext.SubmitChanges();

			jobSourceRowsToDelete.ForEach(jobSourceTable.DeleteOnSubmit);
			db.DataContext.SubmitChanges();
		}

		/// <summary>
		/// Picks the first credential sent on any source and the first credential linked to any
		/// stored source of this job. If both exist, the stored one is overwritten in place. If
		/// only the sent one exists, a new row is inserted. If nothing was sent, the result is
		/// null, which leaves every source without a credential.
		/// </summary>
		private int? ConsolidateCredentials(IDataContextAccess db, IEnumerable<TalviVel.Shared.AgentAPI.SOAP.JobSource> jobSources, int jobSurrogateId)
		{
			int? credentialId = null;
			var credentialTable = db.GetTableForModification<Linq.Credential>();

			var credentialInSoap = jobSources
				.Where(js => js.credentials != null)
				.SelectMany(js => js.credentials)
				.FirstOrDefault();

			var credentialMatch = (from js in db.GetTable<JobSource>()
				join c in db.GetTable<Linq.Credential>() on js.CredentialsId equals c.CredentialsId
				where js.JobSurrogateId == jobSurrogateId
				select c)
				.FirstOrDefault();

			if (credentialMatch != null && credentialInSoap != null)
			{
				PopulateCredentials(credentialMatch, credentialInSoap);
				// Submitted immediately, so the update is saved before the caller assigns this id
				// to the source rows.
				db.DataContext.SubmitChanges();
				credentialId = credentialMatch.CredentialsId;
			}
			else if (credentialMatch == null && credentialInSoap != null)
			{
				credentialMatch = new Linq.Credential();
				PopulateCredentials(credentialMatch, credentialInSoap);
				credentialMatch.CreatedOn = this.saveDate;
				credentialTable.InsertOnSubmit(credentialMatch);

				// The insert must be submitted here for CredentialsId to be generated before it is
				// returned.
				db.DataContext.SubmitChanges();
				credentialId = credentialMatch.CredentialsId;
			}

			return credentialId;
		}

		/// <summary>
		/// Copies identity fields only; the SOAP object's password is not copied into the row.
		/// </summary>
		internal void PopulateCredentials(Linq.Credential credentials, Credentials credentialsSOAP)
		{
			credentials.CredentialConsumer = credentialsSOAP.Consumer.ToString();
			credentials.CredentialMethod = credentialsSOAP.Method.ToString();
			credentials.Profile = credentialsSOAP.profile;
			credentials.UserName = credentialsSOAP.username;
			credentials.Domain = credentialsSOAP.domain;
			credentials.LastCacheUpdate = this.saveDate;
		}

		/// <summary>
		/// Nested SOAP objects are serialized under temporary root names and parsed into XElement
		/// columns; null parts become null columns. JobSurrogateId is set every time, which also
		/// links newly created rows to the job.
		/// </summary>
		internal void PopulateJobSource(JobSource jobSource, TalviVel.Shared.AgentAPI.SOAP.JobSource jobSourceSOAP, int jobSurrogateId)
		{
			jobSource.DataSource = jobSourceSOAP.DataSource.ToString();
			jobSource.IncludeSelectionItems = jobSourceSOAP.include == null ? null : XElement.Parse(XmlHelper.Serialize("includeSelectionItemsTemp", jobSourceSOAP.include));
			jobSource.ExcludeSelectionItems = jobSourceSOAP.exclude == null ? null : XElement.Parse(XmlHelper.Serialize("excludeSelectionItemsTemp", jobSourceSOAP.exclude));
			jobSource.Parameters = jobSourceSOAP.parameters == null ? null : XElement.Parse(XmlHelper.Serialize("parametersTemp", (jobSourceSOAP.parameters)));
			jobSource.TopLevelContainer = jobSourceSOAP.topLevelContainer == null ? null : XElement.Parse(XmlHelper.Serialize("topLevelContainerTemp", jobSourceSOAP.topLevelContainer));
			jobSource.AppAwareSettings = SanitizeAppAwareSettings(jobSourceSOAP);
			jobSource.ReplaceLockedFiles = jobSourceSOAP.ReplaceLockedFiles;
			jobSource.UseOriginalDirectories = jobSourceSOAP.UseOriginalDirectories;
			jobSource.CreateSubDirectories = jobSourceSOAP.CreateSubDirectories;
			jobSource.LastCacheUpdate = this.saveDate;
			jobSource.JobSurrogateId = jobSurrogateId;
		}

		/// <summary>
		/// Builds the stored app-aware XML from either the Hyper-V or the vCenter settings; Hyper-V
		/// wins if both are present, and null is returned if neither is. Usernames are protected
		/// with the machine key and passwords are set to null before serializing, so the stored XML
		/// has no passwords. The incoming SOAP object is modified in place.
		/// </summary>
		internal XElement SanitizeAppAwareSettings(TalviVel.Shared.AgentAPI.SOAP.JobSource jobSourceSoap)
		{
			XElement result = null;

			var vcenter = jobSourceSoap.VCenterVMsAppAwareSettings;
			var hyperv = jobSourceSoap.HyperVAppAwareSettings;
			if (hyperv != null)
			{
				hyperv.genericusername = Utility.EncryptionHelper.ProtectDataUsingMachineKey(hyperv.genericusername, AppAwareSettingsProtectPurpose);
				hyperv.genericpassword = null;

				if (hyperv.vmsettings != null)
				{
					foreach (var vm in hyperv.vmsettings)
					{
						vm.username = Utility.EncryptionHelper.ProtectDataUsingMachineKey(vm.username, AppAwareSettingsProtectPurpose);
						vm.password = null;
					}
				}

				result = XElement.Parse(XmlHelper.Serialize("appAwareSettingsTemp", hyperv));
			}
			else if (vcenter != null)
			{
				vcenter.genericusername = Utility.EncryptionHelper.ProtectDataUsingMachineKey(vcenter.genericusername, AppAwareSettingsProtectPurpose);
				vcenter.genericpassword = null;

				if (vcenter.vmsettings != null)
				{
					foreach (var vm in vcenter.vmsettings)
					{
						vm.username = Utility.EncryptionHelper.ProtectDataUsingMachineKey(vm.username, AppAwareSettingsProtectPurpose);
						vm.password = null;
					}
				}

				result = XElement.Parse(XmlHelper.Serialize("appAwareSettingsTemp", vcenter));
			}

			return result;
		}

		/// <summary>
		/// The retention id is resolved before any row is touched, so a missing retention setting
		/// throws before an insert or update is queued. Execute submits the change.
		/// </summary>
		internal void SetupSaveJobProcessingOptions(IDataContextAccess dataContextAccess,
			Guid agentId, JobProcessing jobProcessing, int jobSurrogateId, JobTypeName jobType)
		{
			var jobProcessingOptionEntry = dataContextAccess.GetTable<Linq.JobProcessingOption>()
				.Where(jobProcessingOptionEntry => jobProcessingOptionEntry.JobSurrogateId == jobSurrogateId).SingleOrDefault();

			// Download jobs look up retention by RetentionPolicyId when it is non-empty; all other
			// cases look it up by the retentionId name.
			var agentRetentionSettingsId = this.GetAgentRetentionSettingsId(dataContextAccess, agentId, jobProcessing.RetentionPolicyId, jobProcessing.retentionId, jobType);

			if (jobProcessingOptionEntry == null)
			{
				var newJobProcessingOption = new Linq.JobProcessingOption();
				SetJobProcessingOptionValues(newJobProcessingOption, jobProcessing);
				newJobProcessingOption.CreatedOn = this.saveDate;
				newJobProcessingOption.AgentRetentionSettingsId = agentRetentionSettingsId;
				newJobProcessingOption.JobSurrogateId = jobSurrogateId;

				dataContextAccess.GetTableForModification<Linq.JobProcessingOption>().InsertOnSubmit(newJobProcessingOption);
			}
			else
			{
				SetJobProcessingOptionValues(jobProcessingOptionEntry, jobProcessing);
				jobProcessingOptionEntry.AgentRetentionSettingsId = agentRetentionSettingsId;
			}
		}

		internal void SetJobProcessingOptionValues(Linq.JobProcessingOption jobProcessingOption, JobProcessing jobProcessingSOAP)
		{
			jobProcessingOption.BackupOpenFiles = jobProcessingSOAP.backupOpenFiles;
			jobProcessingOption.CompressionLevel = jobProcessingSOAP.compressionLevel;
			jobProcessingOption.CreateLocalCatalog = jobProcessingSOAP.createLocalCatalog;
			// Throws OverflowException for values outside the Int16 range.
			jobProcessingOption.DeferAfter = Convert.ToInt16(jobProcessingSOAP.deferAfter);
			jobProcessingOption.DeltaBlockSize = jobProcessingSOAP.deltaBlockSize;
			jobProcessingOption.DeltaProcessing = jobProcessingSOAP.deltaProcessing;
			// Null destination and name encoding are stored as empty strings, not null.
			jobProcessingOption.Destination = (jobProcessingSOAP.destination == null ? string.Empty : jobProcessingSOAP.destination);
			jobProcessingOption.DisablePreScan = jobProcessingSOAP.disablePrescan;
			jobProcessingOption.NameEncoding = (jobProcessingSOAP.nameEncoding == null ? string.Empty : jobProcessingSOAP.nameEncoding);
			jobProcessingOption.QuickFileScan = jobProcessingSOAP.quickFileScan;
			jobProcessingOption.LastCacheUpdate = this.saveDate;
		}

		/// <summary>
		/// Schedules are matched to stored rows purely by index in the loaded list. Example: 3
		/// incoming and 5 stored update stored rows 0-2 and delete 3-4; 5 incoming and 2 stored
		/// update rows 0-1 and insert 3 new ones. A null array skips the loop and deletes every
		/// stored schedule.
		/// </summary>
		internal void SetupSaveJobSchedules(DataContext dataContext, IDataContextAccess dataContextAccess,
			ScheduleEntry[] jobSchedules, string jobId, Guid agentId, JobTypeName jobType)
		{
			var jobScheduleEntries = dataContextAccess.GetTable<JobSchedule>()
				.Where(row => row.JobId == jobId && row.AgentId == agentId).ToList();

			var jobScheduleTable = dataContextAccess.GetTableForModification<JobSchedule>();
			var count0 = 0;

			while (jobSchedules != null && count0 < jobSchedules.Count())
			{
				var jobSchedule = jobSchedules[count0];

				if (jobScheduleEntries.Count <= count0)
				{					
					var newSchedule = new JobSchedule();
					SetJobScheduleValues(dataContextAccess, newSchedule, jobSchedule, jobId, agentId, jobType);
					newSchedule.CreatedOn = this.saveDate;
					jobScheduleTable.InsertOnSubmit(newSchedule);
				}
				else
				{
					SetJobScheduleValues(dataContextAccess, jobScheduleEntries[count0], jobSchedule, jobId, agentId, jobType);
				}

				// Submitted after each entry, so each schedule is written before the next
				// retention lookup.
				dataContext.SubmitChanges();
				count0++;
			}

			// Whatever stored rows lie past the last incoming index are deleted in one batch.
			if (jobScheduleEntries.Count > count0)
			{
				var jsDeleteList = new List<JobSchedule>();
				while (count0 < jobScheduleEntries.Count)
				{
					jsDeleteList.Add(jobScheduleEntries[count0]);
					count0++;
				}
				jsDeleteList.ForEach(jobScheduleTable.DeleteOnSubmit);
				dataContext.SubmitChanges();
			}
		}

		/// <summary>
		/// Sets the key columns (JobId, AgentId) on every call, so inserted and updated rows end up
		/// with the same identity. Rows saved here are always marked as not custom.
		/// </summary>
		internal void SetJobScheduleValues(IDataContextAccess dataContextAccess,
			JobSchedule jobSchedule, ScheduleEntry jobScheduleSOAP, string jobId, Guid agentId, JobTypeName jobType)
		{
			jobSchedule.JobId = jobId;
			jobSchedule.AgentId = agentId;
			jobSchedule.IsCustomJob = false;
			jobSchedule.ScheduleType = jobScheduleSOAP.cycle.type;
			jobSchedule.DaysOfWeek = jobScheduleSOAP.cycle.daysOfWeek;
			jobSchedule.DaysOfMonth = jobScheduleSOAP.cycle.daysOfMonth;
			jobSchedule.LastDayOfMonth = jobScheduleSOAP.cycle.lastDayOfMonth;
			// Hour and minute are stored as text.
			jobSchedule.Hour = jobScheduleSOAP.cycle.hour.ToString();
			jobSchedule.Minute = jobScheduleSOAP.cycle.minute.ToString();
			jobSchedule.Custom = jobScheduleSOAP.cycle.custom;
			jobSchedule.Enabled = jobScheduleSOAP.enabled;
			jobSchedule.Operation = jobScheduleSOAP.operation;

			// Each schedule resolves its own retention setting; a missing one throws and rolls
			// back the whole save.
			jobSchedule.AgentRetentionSettingsId = GetAgentRetentionSettingsId(dataContextAccess, agentId,
				jobScheduleSOAP.options.RetentionPolicyId, jobScheduleSOAP.options.retention, jobType);

			jobSchedule.CompressionLevel = jobScheduleSOAP.options.compressionLevel;
			jobSchedule.DeltaProcessing = jobScheduleSOAP.options.deltaProcessing;
			jobSchedule.QuickFileScan = jobScheduleSOAP.options.quickFileScan;
			jobSchedule.DeferAfter = (short)jobScheduleSOAP.options.deferAfter;
			jobSchedule.BackupType = jobScheduleSOAP.options.backupType;
			jobSchedule.IncludeTransactionLogs = jobScheduleSOAP.options.IncludeTransactionLogs;
			jobSchedule.DeleteDataSourceLogs = jobScheduleSOAP.options.deleteDataSourceLogs;
			jobSchedule.ValidateExchangeDB = jobScheduleSOAP.options.ValidateExchangeDB;
			jobSchedule.LastCacheUpdate = this.saveDate;
			jobSchedule.Identifier = jobScheduleSOAP.identifier;
			jobSchedule.TruncateSqlLogs = jobScheduleSOAP.options.TruncateSqlLogs;
			jobSchedule.StartHour = jobScheduleSOAP.cycle.StartHour;
			jobSchedule.EndHour = jobScheduleSOAP.cycle.EndHour;
			jobSchedule.IntervalHour = jobScheduleSOAP.cycle.IntervalHour;
		}

		/// <summary>
		/// Returns the retention setting id for the agent. Download jobs with a non-empty policyId
		/// are matched by PolicyId; every other case is matched by name. A result of 0 means
		/// nothing matched and becomes a DataAccessException. SingleOrDefault throws if more than
		/// one setting matches.
		/// </summary>
		private int GetAgentRetentionSettingsId(IDataContextAccess dataContextAccess, Guid agentId, Guid policyId, string name, JobTypeName jobType)
		{
			int agentRetentionSettingsId;
			if ((jobType == JobTypeName.DownloadSessions || jobType == JobTypeName.DownloadObjects) && policyId != Guid.Empty)
			{
				var agents = dataContextAccess.GetTable<Linq.Agent>().Where(a => a.agentID == agentId).ToList();
				agentRetentionSettingsId = agents.SelectMany(agent => dataContextAccess.GetTable<AgentRetentionSetting>()
						.Where(ars => ars.AgentSurrogateID == agent.AgentSurrogateID && ars.PolicyId == policyId))
						.Select(agentRetentionSetting => agentRetentionSetting.AgentRetentionSettingsId)
						.SingleOrDefault();
			}
			else
			{
				var agents = dataContextAccess.GetTable<Linq.Agent>().Where(a => a.agentID == agentId).ToList();
				agentRetentionSettingsId = agents.SelectMany(agent => dataContextAccess.GetTable<AgentRetentionSetting>()
						.Where(ars => ars.AgentSurrogateID == agent.AgentSurrogateID && ars.Name == name))
						.Select(agentRetentionSetting => agentRetentionSetting.AgentRetentionSettingsId)
						.SingleOrDefault();
			}

			if (agentRetentionSettingsId == 0)
			{
				throw new DataAccessException(DataAccessException.ReasonType.AgentRetentionDoesNotExist);
			}
			return agentRetentionSettingsId;
		}

		/// <summary>
		/// Keeps one child job per item in the first source's include list, matched by the first
		/// spec's name. Missing children are inserted with a fresh GUID job id. Stored children
		/// whose name is no longer listed are flagged IsDeleted instead of removed. Nothing is
		/// submitted here; Execute submits afterwards.
		/// </summary>
		internal void SetupSaveChildJobs(IDataContextAccess dataContextAccess, int? vaultRegistrationId,
			Guid agentId, JobConfig jobConfig, string computerName, int jobSurrogateId)
		{
			var jobTable = dataContextAccess.GetTableForModification<Linq.Job>();
			var jobSourceRows = dataContextAccess.GetTable<Job>().Where(rows => rows.ParentJobSurrogateId == jobSurrogateId).ToList();

			foreach (var includeItem in jobConfig.sources[0].include)
			{
				// Try to get a child job.
				var jobSourceRow =
					jobSourceRows.Where(row => row.Name == includeItem.specs.First().name).FirstOrDefault();

				var jobName = includeItem.specs.First().name;
				var computerNameTmp = includeItem.specs.First().displayName;

				// Display names longer than 256 characters are cut to their first 256; a null name
				// stays null.
				computerNameTmp = computerNameTmp?.Substring(0, Math.Min(computerNameTmp.Length, MAX_COMPUTER_NAME));

				if (jobSourceRow != null)
				{
					SetJobValues(vaultRegistrationId, jobSourceRow, jobConfig);
					jobSourceRow.Name = jobName;
					jobSourceRow.ComputerName = computerNameTmp;
					// A child that is listed again is revived if an earlier save had flagged it
					// deleted.
					jobSourceRow.IsDeleted = false;
				}
				else
				{
					var newChildJob = new Job
					{
						ParentJobSurrogateId = jobSurrogateId,
						AgentId = agentId,
						JobId = Guid.NewGuid().ToString(),
						Name = jobName,
						ComputerName = computerNameTmp,
						CreatedOn = this.saveDate,
					};
					SetJobValues(vaultRegistrationId, newChildJob, jobConfig);
					jobTable.InsertOnSubmit(newChildJob);
				}
			}

			// Children named in the list (including ones just re-enabled above) are skipped; only
			// names missing from the list are flagged.
			jobSourceRows
				.Select(rows => new { rows, del = jobConfig.sources[0].include.Select(includeItem => includeItem.specs.First().name) })
				.Where(a => !a.del.Contains(a.rows.Name)).Select(a => a.rows)
				.ToList()
				.ForEach(j => { 
					j.IsDeleted = true;
				});
		}
	}
}

/*
 * Saves a coordinator agent's configuration into the LINQ to SQL tables inside one ambient
 * transaction. Execute stamps a single UTC save time, stores the incoming configuration and
 * resolves the agent's surrogate id into fields that every helper reads, so helpers only work
 * after Execute has set them. It then upserts bandwidth throttling, notification and credential
 * rows and retention policies, sets the agent signature, updates environment credentials and
 * optionally renames or redescribes the agent. Retention policies missing from the input are
 * soft-deleted, but the whole save fails if a live job still uses one. Helpers call SubmitChanges
 * themselves so later steps can see earlier rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq;
using System.Globalization;
using System.Linq;
using System.Transactions;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Helpers;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Keeps per-call state in fields, so one instance must not run two Execute calls at the same
    /// time.
    /// </summary>
    public class SaveCoordinatorConfigurationCommand : ISaveCoordinatorConfigurationCommand
    {
        /// <summary>
        /// Set by Execute, then read by the helpers.
        /// </summary>
        internal CoordinatorConfiguration coordinatorConfiguration;
        /// <summary>
        /// Surrogate key of the agent row, used as the foreign key on every settings row written
        /// here.
        /// </summary>
        internal int coordinatorSurrogateId;
        /// <summary>
        /// One timestamp for the whole call, so CreatedOn, LastCacheUpdate and DeletionDate values
        /// written together all match.
        /// </summary>
        internal DateTime saveDate;
        readonly IDatabaseFactory databaseFactory;

        public SaveCoordinatorConfigurationCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null) throw new ArgumentNullException("databaseFactory");
            this.databaseFactory = databaseFactory;
        }

        public void Execute(CoordinatorConfiguration configuration, Guid agentId)
        {
            // Captured before any work so all rows share the same time.
            saveDate = DateTime.UtcNow;
            coordinatorConfiguration = configuration;

            using (var dataContextAccess = databaseFactory.GetDataContext())
            {
                // Every SubmitChanges below runs inside this scope; an exception before Complete
                // leaves the scope uncompleted and the transaction is rolled back.
                using (var transactionScope = new TransactionScope())
                {
                    var dataContext = dataContextAccess.DataContext;

                    // Single throws when the agent id matches no row or several rows, which aborts
                    // the save before anything is written.
                    coordinatorSurrogateId = dataContextAccess.GetTable<TalviVel.UI.Shared.DataAccess.Linq.Agent>()
                        .Where(agent => agent.agentID == agentId)
                        .Select(agent => agent.AgentSurrogateID)
                        .Single();

                    // A null section is skipped and its stored rows are left as they are.
                    if (coordinatorConfiguration.bandwidthThrottling != null)
                    {
                        InsertOrUpdateBandwidthThrottling(dataContext, dataContextAccess);
                    }

                    if (coordinatorConfiguration.notification != null)
                    {
                        InsertOrUpdateNotifications(dataContext, dataContextAccess);
                    }

                    // Runs even when retentions is null; then the keep list is empty and every
                    // non-deleted retention of the agent becomes a deletion candidate.
                    InsertUpdateOrRemoveRetentionSettings(dataContext, dataContextAccess);

                    // The signature is copied even when it is null.
                    dataContextAccess.GetTable<TalviVel.UI.Shared.DataAccess.Linq.Agent>()
                        .Where(row => row.AgentSurrogateID == coordinatorSurrogateId)
                        .Single()
                        .Signature = coordinatorConfiguration.signature;

                    // Flushes the signature change before the environment credential step, which
                    // may create credentials through a helper.
                    dataContext.SubmitChanges();

                    if (coordinatorConfiguration.nodeCredentials != null)
                    {
                        InsertOrUpdateEnvironmentCredentials(dataContext, dataContextAccess);
                    }

                    // these values are also saved as part of the TS, but in edit scenarios (e.g. edit agent settings) they are expected to be saved
                    if (coordinatorConfiguration.AgentDescription != null)
                    {
                        // Passes the data context's connection so the command works on the same
                        // connection, inside the open transaction scope.
                        databaseFactory.GetUpdateAgentDescriptionCommand((IDbConnection) dataContext.Connection)
                            .Execute(agentId, coordinatorConfiguration.AgentDescription);
                    }
                    if (coordinatorConfiguration.AgentName != null)
                    {
                        databaseFactory.GetUpdateAgentNameCommand((IDbConnection) dataContext.Connection)
                            .Execute(agentId, coordinatorConfiguration.AgentName);
                    }

                    // Only reached when every step succeeded, so the save commits as a whole or
                    // not at all.
                    transactionScope.Complete();
                }
            }
        }

        /// <summary>
        /// Expects at most one throttling row per agent; SingleOrDefault throws if there are more.
        /// An existing row is updated in place, otherwise a new one is inserted and saved by the
        /// SubmitChanges at the end.
        /// </summary>
        internal void InsertOrUpdateBandwidthThrottling(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            var existingList = dataContextAccess.GetTable<AgentBandwidthThrottlingSetting>()
                .Where(row => row.AgentSurrogateID == coordinatorSurrogateId).SingleOrDefault();

            if (existingList != null)
            {
                PopulateAgentBandwidthThrottlingSettings(existingList);
            }
            else
            {
                var agentBandwidthThrottlingSetting = new AgentBandwidthThrottlingSetting();
                PopulateAgentBandwidthThrottlingSettings(agentBandwidthThrottlingSetting);

                agentBandwidthThrottlingSetting.AgentSurrogateID = coordinatorSurrogateId;
                // LastCacheUpdate was just set to saveDate by the populate call, so CreatedOn
                // equals saveDate.
                agentBandwidthThrottlingSetting.CreatedOn = agentBandwidthThrottlingSetting.LastCacheUpdate;

                dataContextAccess.GetTableForModification<AgentBandwidthThrottlingSetting>().InsertOnSubmit(agentBandwidthThrottlingSetting);
            }

            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Requires bandwidthThrottling to be non-null, which Execute checks before calling.
        /// </summary>
        internal void PopulateAgentBandwidthThrottlingSettings(AgentBandwidthThrottlingSetting agentBandwidthThrottlingSetting)
        {
            agentBandwidthThrottlingSetting.DaysOfWeek = coordinatorConfiguration.bandwidthThrottling.daysOfWeek;
            agentBandwidthThrottlingSetting.Disabled = coordinatorConfiguration.bandwidthThrottling.disabled;
            agentBandwidthThrottlingSetting.EndTime = coordinatorConfiguration.bandwidthThrottling.endTime;
            // Convert.ToInt32 throws if maxBandwidth cannot be represented as an Int32.
            agentBandwidthThrottlingSetting.MaxBandwidth =
                Convert.ToInt32(coordinatorConfiguration.bandwidthThrottling.maxBandwidth);
            agentBandwidthThrottlingSetting.StartTime = coordinatorConfiguration.bandwidthThrottling.startTime;
            agentBandwidthThrottlingSetting.LastCacheUpdate = saveDate;
        }

        /// <summary>
        /// Loads all of the agent's retention rows, deleted ones included, so a policy removed
        /// earlier can be matched by name and brought back.
        /// </summary>
        internal void InsertUpdateOrRemoveRetentionSettings(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            var existingAllRetentions = dataContextAccess.GetTable<AgentRetentionSetting>()
                .Where(row => row.AgentSurrogateID == coordinatorSurrogateId).ToList();

            var agentRetentionSettingsTable = dataContextAccess.GetTableForModification<AgentRetentionSetting>();
            var retentionPolicyIdsToKeep = new List<Guid>();

            if (coordinatorConfiguration.retentions != null)
            {
                foreach (var retentionSettingSOAP in coordinatorConfiguration.retentions)
                {
                    // Names are compared after upper-casing both in the current culture, so
                    // "Daily" matches "DAILY". SingleOrDefault throws if two stored rows share a
                    // name ignoring case.
                    var existingRetention =
                        existingAllRetentions.Where(r =>
                            r.Name.ToUpper(CultureInfo.CurrentCulture) == retentionSettingSOAP.name.ToUpper(CultureInfo.CurrentCulture)).
                            SingleOrDefault();

                    if (existingRetention != null)
                    {
                        // Matching a soft-deleted row revives it with a fresh PolicyId, because
                        // the populate call checks IsDeleted.
                        PopulateRetentionSettings(retentionSettingSOAP, existingRetention);
                    }
                    else
                    {
                        AgentRetentionSetting newRetentionSettings = new AgentRetentionSetting();
                        PopulateRetentionSettings(retentionSettingSOAP, newRetentionSettings);

                        // Only new rows take the incoming name; a matched row keeps its stored
                        // casing.
                        newRetentionSettings.Name = retentionSettingSOAP.name;
                        newRetentionSettings.AgentSurrogateID = coordinatorSurrogateId;
                        newRetentionSettings.CreatedOn = saveDate;
                        agentRetentionSettingsTable.InsertOnSubmit(newRetentionSettings);
                    }

                    // Reads PolicyId after the populate call, which may have just set a new Guid,
                    // so newly created and revived policies are kept.
                    retentionPolicyIdsToKeep.Add(retentionSettingSOAP.PolicyId);
                }
            }
            
            // The retention settings to be deleted are not passed in 
            // so we need to compare what is in the database versus what is to be kept
            // then remove those that are not to be kept
            var retentionSettingsRowsToDelete = existingAllRetentions
                .Where(r => !r.IsDeleted)
                .Where(r => !retentionPolicyIdsToKeep.Contains(r.PolicyId))
                .ToList();

            // Any exception thrown here happens before this method's SubmitChanges and before the
            // transaction completes.
            MarkDeletedRetentions(dataContext, dataContextAccess, agentRetentionSettingsTable, retentionSettingsRowsToDelete);

            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Checks every obsolete row first and throws on the first one still used by a non-deleted
        /// job, so either all rows are marked deleted or none are. Marking only changes the tracked
        /// entities; the caller's SubmitChanges writes it.
        /// </summary>
        internal void MarkDeletedRetentions(DataContext dataContext,
                                            IDataContextAccess dataContextAccess,
                                            ITable agentRetentionSettingsTable,
                                            IList<AgentRetentionSetting> obsoleteRows)
        {
            foreach (var retention in obsoleteRows)
            {
                // Queries are rebuilt for each row and only run when Any is evaluated below.
                IQueryable<JobSchedule> usedScheduleRetentions = dataContextAccess.GetTable<JobSchedule>();
                IQueryable<Job> jobs = dataContextAccess.GetTable<Job>();

                // A schedule is linked to a job by the pair of job id and agent id.
                var lockedJobRetentionSettings = usedScheduleRetentions
                    .Join(jobs, u => new { jobId = u.JobId, agentId = u.AgentId }, j => new { jobId = j.JobId, agentId = j.AgentId }, (schedule, job) => new { usedScheduleRetentions = schedule, job })
                    .Where(h => h.usedScheduleRetentions.AgentRetentionSettingsId == retention.AgentRetentionSettingsId)
                    .Select(r => new { r.job, lockedRetentions = r.usedScheduleRetentions });

                IQueryable<JobProcessingOption> usedProcessingOptions = dataContextAccess.GetTable<JobProcessingOption>();
                // A processing option is linked to a job through the job surrogate id.
                var lockedJobProcessingSettings = usedProcessingOptions
                    .Join(jobs, usedProcessingOptionsRetention => usedProcessingOptionsRetention.JobSurrogateId, job => job.JobSurrogateID, (usedProcessingOptionsRetention, job) => new { usedProcessingOptionsRetention, job })
                    .Where(h => h.usedProcessingOptionsRetention.AgentRetentionSettingsId == retention.AgentRetentionSettingsId)
                    .Select(p => new { p.job, lockedProcessingOptions = p.usedProcessingOptionsRetention });

                // Uses of the retention by jobs that are already deleted do not block removal.
                if (lockedJobRetentionSettings.Any(r => r.job.IsDeleted == false) || lockedJobProcessingSettings.Any(p => p.job.IsDeleted == false))
                {
                    throw new DataAccessException(DataAccessException.ReasonType.CannotDeleteRetentionAssociatedWithJob);
                }
            }

            // Soft delete: the rows stay and carry saveDate as their deletion date.
            obsoleteRows.ToList().ForEach(row => { row.IsDeleted = true; row.DeletionDate = saveDate; });
        }


        /// <summary>
        /// Updates or creates the credential first and saves it, so its id is there before the
        /// notification row is linked to it. An existing notification row is updated; otherwise a
        /// new one is inserted.
        /// </summary>
        internal void InsertOrUpdateNotifications(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            var existingNotification =
                dataContextAccess.GetTable<AgentNotificationSetting>().Where(row => row.AgentSurrogateID == coordinatorSurrogateId).SingleOrDefault();

            var credential = new Credential();
            // With no existing notification the id is 0, so the lookup below only finds a row if a
            // credential with id 0 exists.
            var credentialId = existingNotification == null ? 0 : Convert.ToInt32(existingNotification.CredentialsId);
            var existingCredential =
                dataContextAccess.GetTable<Credential>().Where(row => row.CredentialsId == Convert.ToInt32(credentialId)).SingleOrDefault();
            var credentialsTable = dataContextAccess.GetTableForModification<Credential>();

            if (existingCredential != null)
            {
                PopulateCredentials(coordinatorConfiguration.notification.credentials, existingCredential);
            }
            else
            {
                PopulateCredentials(coordinatorConfiguration.notification.credentials, credential);

                credential.CreatedOn = credential.LastCacheUpdate;

                credentialsTable.InsertOnSubmit(credential);
            }
            // Saves the credential before the notification step reads credential.CredentialsId.
            dataContext.SubmitChanges();

            if (existingNotification != null)
            {
                PopulateAgentNotificationSetting(existingNotification);

                // The local credential is only inserted in the branch above; when the existing
                // credential was updated instead, the link is only changed if this id is above
                // zero.
                if (credential.CredentialsId > 0)
                {
                    existingNotification.CredentialsId = credential.CredentialsId;
                }
            }
            else
            {
                var agentNotificationSettings = dataContextAccess.GetTableForModification<AgentNotificationSetting>();
                var agentNotificationSetting = new AgentNotificationSetting();
                PopulateAgentNotificationSetting(agentNotificationSetting);

                agentNotificationSetting.AgentSurrogateID = coordinatorSurrogateId;
                agentNotificationSetting.CredentialsId = credential.CredentialsId;
                agentNotificationSetting.CreatedOn = agentNotificationSetting.LastCacheUpdate;

                agentNotificationSettings.InsertOnSubmit(agentNotificationSetting);
            }
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Only updates environments that already exist for this agent; nodes with no matching
        /// environment row are skipped. new Guid throws if a nodeId is not a valid Guid string.
        /// </summary>
        void InsertOrUpdateEnvironmentCredentials(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            foreach (var environmentCredentialSOAP in coordinatorConfiguration.nodeCredentials)
            {
                var existingEnvironment = dataContextAccess.GetTable<TalviVel.UI.Shared.DataAccess.Linq.Environment>()
                    .Where(row =>
                           row.AgentSurrogateID == coordinatorSurrogateId &&
                           row.EnvironmentId == new Guid(environmentCredentialSOAP.node.nodeId)).FirstOrDefault();

                if (existingEnvironment != null)
                {
                    var domainAndUser = environmentCredentialSOAP.credentials.username;
                    // tee up the domain being part of the username
                    // domain\User.
                    if (!string.IsNullOrEmpty(environmentCredentialSOAP.credentials.domain))
                    {
                        // Example: domain "CORP" and username "svc" give "CORP\svc"; a username
                        // that already contains "CORP\" is used as it is. The Contains check is
                        // case-sensitive.
                        var domainUserName = environmentCredentialSOAP.credentials.domain + "\\";

                        if (!environmentCredentialSOAP.credentials.username.Contains(domainUserName))
                        {
                            domainAndUser = domainUserName + environmentCredentialSOAP.credentials.username;
                        }
                    }

                    // Populate environment row
                    existingEnvironment.Name = environmentCredentialSOAP.node.dnsHostName;
                    // May point the environment at a different credential row than before; the old
                    // row is not changed.
                    existingEnvironment.CredentialsId = insertOrUpdateCredentials(existingEnvironment.CredentialsId, domainAndUser, dataContextAccess);
                }
            }
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Returns the given id when that credential row already holds the same user name and
        /// domain split from domainAndUser; otherwise it has the helper create a new credential and
        /// returns the id the helper gives back.
        /// </summary>
        private static int insertOrUpdateCredentials(int credentialsId, string domainAndUser, IDataContextAccess dataContextAccess)
        {
            var result = credentialsId;

            DataContext dataContext = dataContextAccess.DataContext;

            var domain = CredentialsHelper.ExtractDomain(domainAndUser);
            var userName = CredentialsHelper.ExtractUsername(domainAndUser);

            var existingCredential = dataContextAccess.GetTable<Credential>()
                .Where(row => row.CredentialsId == credentialsId && row.UserName == userName && row.Domain == domain).FirstOrDefault();

            if (existingCredential == null)
            {
                result = CredentialsHelper.CreateNewCredential(domainAndUser, dataContextAccess);
            }
            return result;
        }

        /// <summary>
        /// A null domain, method or username is stored as an empty string; Profile is copied as is.
        /// </summary>
        internal void PopulateCredentials(Credentials soapCredentials, Credential credential)
        {
            credential.CredentialConsumer = soapCredentials.Consumer.ToString();
            credential.Domain = soapCredentials.domain != null ? soapCredentials.domain : string.Empty;
            credential.CredentialMethod = soapCredentials.method != null ? soapCredentials.method : string.Empty;
            credential.Profile = soapCredentials.profile;
            credential.UserName = soapCredentials.username != null ? soapCredentials.username : string.Empty;
            credential.LastCacheUpdate = saveDate;
        }

        /// <summary>
        /// Requires notification to be non-null, which Execute checks.
        /// </summary>
        internal void PopulateAgentNotificationSetting(AgentNotificationSetting agentNotificationSetting)
        {
            agentNotificationSetting.FromAddress = coordinatorConfiguration.notification.fromAddress != null ? coordinatorConfiguration.notification.fromAddress : string.Empty;
            agentNotificationSetting.MailOnError = coordinatorConfiguration.notification.MailOnError;
            agentNotificationSetting.MailOnFailure = coordinatorConfiguration.notification.mailOnFailure;
            agentNotificationSetting.MailOnSuccess = coordinatorConfiguration.notification.mailOnSuccess;
            agentNotificationSetting.MailServerAddress = coordinatorConfiguration.notification.mailServerAddress != null ? coordinatorConfiguration.notification.mailServerAddress : string.Empty;
            // Convert.ToInt32 throws if the port cannot be represented as an Int32.
            agentNotificationSetting.MailServerPort = Convert.ToInt32(coordinatorConfiguration.notification.MailServerPort);
            // Recipients are joined with commas, so ["a", "b"] is stored as "a,b"; a null list
            // becomes an empty string.
            agentNotificationSetting.Recipients = coordinatorConfiguration.notification.recipients != null ? string.Join(",", coordinatorConfiguration.notification.recipients) : string.Empty;
            agentNotificationSetting.LastCacheUpdate = saveDate;
        }

        /// <summary>
        /// Convert.ToInt16 throws for counts or days above 32767 or below -32768.
        /// </summary>
        internal void PopulateRetentionSettings(RetentionSettings soapRetentionSettings, AgentRetentionSetting dbAgentRetentionSettings)
        {
            dbAgentRetentionSettings.OnlineCopies = Convert.ToInt16(soapRetentionSettings.onlineCopies);
            dbAgentRetentionSettings.OnlineDays = Convert.ToInt16(soapRetentionSettings.onlineDays);
            dbAgentRetentionSettings.ArchiveDays = Convert.ToInt16(soapRetentionSettings.archiveDays);

            // Checks IsDeleted before it is cleared below, so this order must stay. An empty
            // incoming PolicyId or a revived row gets a new Guid and a fresh CreatedOn.
            if (soapRetentionSettings.PolicyId == Guid.Empty || dbAgentRetentionSettings.IsDeleted)
            {
                dbAgentRetentionSettings.PolicyId = Guid.NewGuid();
                // Writes the assigned id back into the incoming object, so the caller's
                // configuration ends up with the stored PolicyId.
                soapRetentionSettings.PolicyId = dbAgentRetentionSettings.PolicyId;
                dbAgentRetentionSettings.CreatedOn = saveDate;
            }
            else
            {
                dbAgentRetentionSettings.PolicyId = soapRetentionSettings.PolicyId;
            }

            soapRetentionSettings.id = dbAgentRetentionSettings.PolicyId.ToString();
            dbAgentRetentionSettings.AgentRetentionId = "0";
            dbAgentRetentionSettings.LastCacheUpdate = saveDate;
            dbAgentRetentionSettings.DeletionDate = null;
            // Also clears the deleted state, which revives a soft-deleted row matched by name.
            dbAgentRetentionSettings.IsDeleted = false;
        }
    }
}

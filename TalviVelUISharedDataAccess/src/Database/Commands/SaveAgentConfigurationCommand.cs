/*
 * Saves an agent's configuration, received as a SOAP object, into the database tables for that
 * agent. Execute looks up the agent's surrogate key and stamps one UTC save time. It then calls
 * one insert-or-update helper for each non-null configuration section, and each helper copies
 * fields through a Populate method and calls SubmitChanges. All of these submits run inside one
 * TransactionScope, so they commit together only when Execute reaches Complete. The helpers read
 * the configuration, surrogate key, agent id and save time from instance fields that Execute sets
 * first, so they must not be called before it.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using TalviVel.Shared;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.UI.Shared.DataAccess.Linq;
using System.Transactions;
using TalviVel.Shared.Constants;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Keeps per-call state in fields, so one instance should run one Execute at a time.
    /// </summary>
    public class SaveAgentConfigurationCommand : ISaveAgentConfigurationCommand
    {
        private readonly IDatabaseFactory databaseFactory;
        /// <summary>
        /// Set by Execute. Each Populate method reads its section from here rather than taking it
        /// as a parameter.
        /// </summary>
        internal AgentConfiguration AgentConfiguration;
        /// <summary>
        /// Database key of the agent row for AgentId. Every helper filters and links its rows by
        /// this key.
        /// </summary>
        internal int AgentSurrogateId;
        /// <summary>
        /// One UTC timestamp per Execute, written to every LastCacheUpdate. New rows copy it into
        /// CreatedOn, so all rows from one save share the same time.
        /// </summary>
        internal DateTime DateSave;
        internal Guid AgentId;


        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="databaseFactory"></param>
        public SaveAgentConfigurationCommand(IDatabaseFactory databaseFactory)
        {
            // A null factory is rejected here, so Execute can call it without a check.
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Performs Insert/update operation in the database for all of the passed configuration
        /// </summary>
        /// <param name="agentConfig"></param>
        /// <param name="agentId"></param>
        public void Execute(AgentConfiguration agentConfig, Guid agentId)
        {
            // These fields are set before any helper runs, because every helper and Populate
            // method reads them.
            DateSave = DateTime.UtcNow;
            AgentConfiguration = agentConfig;
            AgentId = agentId;
            using (IDataContextAccess dbaccess = databaseFactory.GetDataContext())
            {
                // Every SubmitChanges below runs inside this scope. An exception before Complete
                // leaves the scope undone, which rolls back every section written so far.
                using (TransactionScope scope = new TransactionScope())
                {
                    DataContext dbcontext = dbaccess.DataContext;
                    // First throws InvalidOperationException when no agent row matches agentId, so
                    // an unknown agent aborts the save before any write.
                    AgentSurrogateId = dbaccess.GetTable<Linq.Agent>().Where(agent => agent.agentID == agentId)
                        .Select(agent => agent.AgentSurrogateID).ToList().First();
                    if (AgentConfiguration.fileLockManager != null)
                    {
                        InsertOrUpdateFileLockManager(dbcontext, dbaccess);
                    }
                    if (AgentConfiguration.agentBehavior != null)
                    {
                        InsertOrUpdateAgentBehavior(dbcontext, dbaccess);
                    }
                    if (AgentConfiguration.bandwidthThrottling != null)
                    {
                        InsertOrUpdateBandwidthThrottling(dbcontext, dbaccess);
                    }
                    if (AgentConfiguration.notification != null)
                    {
                        InsertOrUpdateNotifications(dbcontext, dbaccess);
                    }
                    // A present list, even an empty one, is merged by the helper. A null list
                    // deletes every plugin row of the agent.
                    if (AgentConfiguration.plugins != null)
                    {
                        InsertUpdateOrRemovePluginSettings(dbcontext, dbaccess);
                    }
                    else
                    {
                        // Rows are materialised first so that DeleteOnSubmit is called on tracked
                        // entities, not during the query.
                        var pluginRows = dbaccess.GetTable<AgentPluginSetting>().Where(row => row.AgentSurrogateID == AgentSurrogateId).ToList();
                        ITable pluginTableModification = dbaccess.GetTableForModification<AgentPluginSetting>();
                        pluginRows.ForEach(pluginTableModification.DeleteOnSubmit);
                        dbcontext.SubmitChanges();
                    }
                    // Null retentions differ from an empty list. Null deletes the rows outright
                    // here, while an empty list makes the helper soft-delete every row through its
                    // IsDeleted flag.
                    if (AgentConfiguration.retentions != null)
                    {
                        InsertUpdateOrRemoveRetentionSettings(dbcontext, dbaccess);
                    }
                    else
                    {
                        var retentionRows = dbaccess.GetTable<AgentRetentionSetting>().Where(row => row.AgentSurrogateID == AgentSurrogateId).ToList();
                        ITable retentionTableModification = dbaccess.GetTableForModification<AgentRetentionSetting>();
                        retentionRows.ForEach(retentionTableModification.DeleteOnSubmit);
                        dbcontext.SubmitChanges();
                    }
                    if (AgentConfiguration.autoUpgradeSettings != null)
                    {
                        // This runs before InsertOrUpdateAgentData, which touches the same Agent
                        // row. The data context tracks one object per row, so both changes go to
                        // the same entity.
                        SaveAutoUpgradeSettings(dbcontext, dbaccess, AgentSurrogateId, AgentConfiguration.autoUpgradeSettings);
                    }
                    // Runs on every save, whichever sections were null, so the signature, expiry
                    // flag and service priority are always refreshed.
                    InsertOrUpdateAgentData(dbcontext, dbaccess);
                    scope.Complete();
                }
            }
        }

        internal void SaveAutoUpgradeSettings(DataContext dataContext, IDataContextAccess dataContextAccess, int agentSurrogateId,
             AutoUpgradeSettings autoUpgradeSettings)
        {
            // Single throws when there is no agent row or more than one, which also aborts the
            // transaction.
            dataContextAccess.GetTable<Linq.Agent>().Where(row => row.AgentSurrogateID == agentSurrogateId).Single().IsAutoUpgradeEnabled = autoUpgradeSettings.autoUpgrade;
            dataContext.SubmitChanges();
        }

        internal void InsertOrUpdateAgentData(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            // A surrogate key matches at most one agent. If it matches none, both Populate calls
            // get null and return without changes, and the submit then writes nothing for the
            // agent.
            List<Linq.Agent> agentRows = dataContextAccess.GetTable<Linq.Agent>()
                   .Where(row => row.AgentSurrogateID == AgentSurrogateId).ToList();
            PopulateAgentRefreshData(agentRows.SingleOrDefault());
            PopulateAgentSettingsData(agentRows.SingleOrDefault());
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Merges incoming retention settings into the agent's retention rows, matching them by
        /// name. Matched rows are updated and unmatched names are added as new rows. Stored names
        /// absent from the input are kept but marked deleted.
        /// </summary>
        internal void InsertUpdateOrRemoveRetentionSettings(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            // Rows are reached through the agent's EntitySet association, so rows added to it are
            // inserted on submit without a separate InsertOnSubmit.
            EntitySet<AgentRetentionSetting> agentRetentionSettingsRows = dataContextAccess.GetTable<Linq.Agent>().Where(agent => agent.AgentSurrogateID == AgentSurrogateId).Single().AgentRetentionSettings;
            List<string> activeRetentionNames = new List<string>();
            foreach (RetentionSettings retentionSettingSOAP in AgentConfiguration.retentions)
            {
                // Names are compared after current-culture upper-casing, so an incoming "Daily"
                // updates a stored "DAILY". SingleOrDefault throws if two stored names upper-case
                // to the same value.
                var agentRetentionSettingRow = agentRetentionSettingsRows.SingleOrDefault(r => r.Name.ToUpper(System.Globalization.CultureInfo.CurrentCulture) == retentionSettingSOAP.name.ToUpper(System.Globalization.CultureInfo.CurrentCulture));
                if (agentRetentionSettingRow != null)
                {
                    // Passing false clears IsDeleted, so a name that was soft-deleted earlier and
                    // now arrives again is revived.
                    PopulateRetentionSettings(retentionSettingSOAP, agentRetentionSettingRow, false);
                }
                else
                {
                    agentRetentionSettingRow = new AgentRetentionSetting();
                    PopulateRetentionSettings(retentionSettingSOAP, agentRetentionSettingRow, false);
                    agentRetentionSettingRow.Name = retentionSettingSOAP.name;
                    agentRetentionSettingRow.AgentSurrogateID = AgentSurrogateId;
                    // LastCacheUpdate was just set to DateSave by PopulateRetentionSettings, so
                    // CreatedOn equals the save time.
                    agentRetentionSettingRow.CreatedOn = agentRetentionSettingRow.LastCacheUpdate;
                    // Once added, the new row is in the set, so a repeated name later in the input
                    // updates this row instead of adding a second one.
                    agentRetentionSettingsRows.Add(agentRetentionSettingRow);
                }
                // Collected in upper case to match the comparison in the next loop.
                activeRetentionNames.Add(retentionSettingSOAP.name.ToUpper(System.Globalization.CultureInfo.CurrentCulture));
            }
            // ToList takes a snapshot before rows are changed. For example, stored rows A and B
            // with input A leave B marked deleted.
            foreach (var row in agentRetentionSettingsRows
                .Where(r => !activeRetentionNames.Contains(r.Name.ToUpper(System.Globalization.CultureInfo.CurrentCulture)))
                .ToList())
            {
                // A null SOAP object skips the field copy, so only IsDeleted and DeletionDate
                // change on the row.
                PopulateRetentionSettings(null, row, true);
            }
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Merges incoming plugin settings with the agent's stored plugin rows, matched by exact
        /// PluginName. Each plugin saves its credential first, because a new plugin row needs the
        /// credential's database id.
        /// </summary>
        internal void InsertUpdateOrRemovePluginSettings(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            // Read once before the loop. The delete step after the loop depends on this snapshot.
            IEnumerable<AgentPluginSetting> existingPluginSettingsRows = dataContextAccess.GetTable<AgentPluginSetting>().Where(row => row.AgentSurrogateID == AgentSurrogateId).ToList();
            ITable pluginTableModification = dataContextAccess.GetTableForModification<AgentPluginSetting>();
            foreach (PluginSettings pluginSettingSoap in AgentConfiguration.plugins)
            {
                Credential credentialsRow = new Credential();
                AgentPluginSetting agentPluginSettingRow =
                    existingPluginSettingsRows.SingleOrDefault(row => row.PluginName == pluginSettingSoap.id);
                // With no stored plugin row, or no credential link, the lookup uses id 0.
                int credId = agentPluginSettingRow?.CredentialsId ?? 0;
                Credential existingCredentialRow = dataContextAccess.GetTable<Credential>().Where(row => row.CredentialsId == credId).SingleOrDefault();
                ITable credentialTableModification = dataContextAccess.GetTableForModification<Credential>();
                // An existing credential is updated in place and credentialsRow stays unsaved.
                // Otherwise a new credential is filled and queued for insert.
                if (existingCredentialRow != null)
                {
                    PopulateCredentials(pluginSettingSoap.credentials, existingCredentialRow);
                }
                else
                {
                    PopulateCredentials(pluginSettingSoap.credentials, credentialsRow);
                    credentialsRow.CreatedOn = credentialsRow.LastCacheUpdate;
                    credentialTableModification.InsertOnSubmit(credentialsRow);
                }
                // This submit makes the database assign the new credential's id, which the plugin
                // row below needs.
                dataContext.SubmitChanges();

                if (agentPluginSettingRow != null)
                {
                    PopulateAgentPluginSettings(pluginSettingSoap, agentPluginSettingRow);
                    // credentialsRow has a positive id only if it was just inserted. For example,
                    // a stored plugin whose credential row is missing gets its link moved to the
                    // new credential, and a plugin whose credential was updated keeps its link.
                    if (credentialsRow.CredentialsId > 0)
                    {
                        agentPluginSettingRow.CredentialsId = credentialsRow.CredentialsId;
                    }
                }
                else
                {
                    AgentPluginSetting soapAgentPluginSettings = new AgentPluginSetting();
                    PopulateAgentPluginSettings(pluginSettingSoap, soapAgentPluginSettings);
                    soapAgentPluginSettings.AgentSurrogateID = AgentSurrogateId;
                    soapAgentPluginSettings.CredentialsId = credentialsRow.CredentialsId;
                    soapAgentPluginSettings.CreatedOn = soapAgentPluginSettings.LastCacheUpdate;
                    pluginTableModification.InsertOnSubmit(soapAgentPluginSettings);
                }
                // For the WindowsFileSystem plugin this may queue a backup-verification insert,
                // which the next submit writes.
                InsertOrUpdateAgentBackupVerificationSettings(pluginSettingSoap, dataContextAccess);
                dataContext.SubmitChanges();
            }
            // Runs once after the loop, so every cached row whose PluginName is absent from the
            // incoming plugin ids is queued for deletion exactly once, also for an empty list; the
            // list was read before the loop, so rows inserted by the loop are never in it.
            existingPluginSettingsRows.Where(rows => rows.AgentSurrogateID == AgentSurrogateId)
            .Select(rows => new
            {
                rows,
                del = AgentConfiguration.plugins.Select(plugins => plugins.id)
            })
            .Where(a => !a.del.Contains(a.rows.PluginName))
            .Select(a => a.rows)
            .ToList()
            .ForEach(pluginTableModification.DeleteOnSubmit);
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Saves backup-verification settings for one plugin, only for the WindowsFileSystem plugin
        /// and only when the agent has an AgentBackupVerify feature option.
        /// </summary>
        internal void InsertOrUpdateAgentBackupVerificationSettings(PluginSettings pluginSetting, IDataContextAccess dataContextAccess)
        {
            if (pluginSetting.id != nameof(DataSourceType.WindowsFileSystem)) return;

            //Cannot proceed further if the feature is disabled.
            if (!dataContextAccess.GetTable<FeatureOption>().Where(o => o.AgentId == AgentId && o.Key == FeatureType.AgentBackupVerify.ToString()).Select(o => o.Value).Any())
                return;

            // SingleOrDefault allows at most one verification row per agent and throws if there
            // are more.
            var agentRow =
                dataContextAccess.GetTable<AgentBackupVerifySettings>().Where(bv => bv.AgentSurrogateID == AgentSurrogateId)
                    .SingleOrDefault();

            if (agentRow != null)
            {
                PopulateAgentBackupVerifySettingsData(pluginSetting, agentRow);
                // An update is submitted here. The insert branch below only queues the row, and
                // the caller's SubmitChanges writes it.
                dataContextAccess.DataContext.SubmitChanges();
            }
            else
            {
                var backupVerifyTable = dataContextAccess.GetTableForModification<AgentBackupVerifySettings>();
                // CreatedOn is set from DateSave directly, because
                // PopulateAgentBackupVerifySettingsData does not set LastCacheUpdate.
                agentRow = new AgentBackupVerifySettings
                {
                    CreatedOn = DateSave,
                    AgentSurrogateID = AgentSurrogateId
                };
                PopulateAgentBackupVerifySettingsData(pluginSetting, agentRow);
                backupVerifyTable.InsertOnSubmit(agentRow);
            }
        }

        /// <summary>
        /// Saves the single notification row of the agent and its linked credential, following the
        /// same credential-first order as the plugin merge.
        /// </summary>
        internal void InsertOrUpdateNotifications(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            AgentNotificationSetting existingNotificationSettingsRow = dataContextAccess.GetTable<AgentNotificationSetting>().Where(row => row.AgentSurrogateID == AgentSurrogateId).SingleOrDefault();
            Credential credentialsRow = new Credential();
            // With no notification row or no credential link, the credential lookup uses id 0.
            int credID = existingNotificationSettingsRow?.CredentialsId ?? 0;
            Credential existingCredentialRow = dataContextAccess.GetTable<Credential>().Where(row => row.CredentialsId == credID).SingleOrDefault();
            ITable credentialTableModification = dataContextAccess.GetTableForModification<Credential>();
            if (existingCredentialRow != null)
            {
                PopulateCredentials(AgentConfiguration.notification.credentials, existingCredentialRow);
            }
            else
            {
                PopulateCredentials(AgentConfiguration.notification.credentials, credentialsRow);
                credentialsRow.CreatedOn = credentialsRow.LastCacheUpdate;
                credentialTableModification.InsertOnSubmit(credentialsRow);
            }
            // Inserts a new credential, if one was queued, so its id is known before the
            // notification row is linked.
            dataContext.SubmitChanges();
            if (existingNotificationSettingsRow != null)
            {
                PopulateAgentNotificationSetting(existingNotificationSettingsRow);
                // Positive only when the credential was just inserted, so an existing notification
                // row is relinked only in that case.
                if (credentialsRow.CredentialsId > 0)
                {
                    existingNotificationSettingsRow.CredentialsId = credentialsRow.CredentialsId;
                }
            }
            else
            {
                ITable notificationTableModification = dataContextAccess.GetTableForModification<AgentNotificationSetting>();
                AgentNotificationSetting agentNotificationSettingRow = new AgentNotificationSetting();
                PopulateAgentNotificationSetting(agentNotificationSettingRow);
                agentNotificationSettingRow.AgentSurrogateID = AgentSurrogateId;
                agentNotificationSettingRow.CredentialsId = credentialsRow.CredentialsId;
                agentNotificationSettingRow.CreatedOn = agentNotificationSettingRow.LastCacheUpdate;
                notificationTableModification.InsertOnSubmit(agentNotificationSettingRow);
            }
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Keeps one throttling row per agent. If several exist, only the first returned is
        /// updated; with none, a new one is inserted.
        /// </summary>
        internal void InsertOrUpdateBandwidthThrottling(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            var existingBandwidthThrottlingSettingsRows = dataContextAccess.GetTable<AgentBandwidthThrottlingSetting>()
                .Where(row => row.AgentSurrogateID == AgentSurrogateId)
                .ToList();
            if (existingBandwidthThrottlingSettingsRows.Any())
            {
                PopulateAgentBandwidthThrottlingSettings(existingBandwidthThrottlingSettingsRows.First());
            }
            else
            {
                ITable bandwidthThrottlingSettingsTableModification = dataContextAccess.GetTableForModification<AgentBandwidthThrottlingSetting>();
                AgentBandwidthThrottlingSetting agentBandwidthThrottlingSettingRow = new AgentBandwidthThrottlingSetting();
                PopulateAgentBandwidthThrottlingSettings(agentBandwidthThrottlingSettingRow);
                agentBandwidthThrottlingSettingRow.AgentSurrogateID = AgentSurrogateId;
                agentBandwidthThrottlingSettingRow.CreatedOn = agentBandwidthThrottlingSettingRow.LastCacheUpdate;
                bandwidthThrottlingSettingsTableModification.InsertOnSubmit(agentBandwidthThrottlingSettingRow);
            }
            dataContext.SubmitChanges();
        }

        /*
        Insert or Update Agent behavior setting in the Data storage layer using Agent soap object
        */
        internal void InsertOrUpdateAgentBehavior(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            // Same single-row pattern as throttling: update the first existing behavior row, or
            // insert one.
            var existingAgentBehaviorRows = dataContextAccess.GetTable<AgentBehaviorSetting>()
                               .Where(row => row.AgentSurrogateID == AgentSurrogateId)
                               .ToList();
            if (existingAgentBehaviorRows.Any())
            {
                PopulateAgentBehaviourSettings(existingAgentBehaviorRows.First());
            }
            else
            {
                ITable agentBehaviourSettingsTableModification = dataContextAccess.GetTableForModification<AgentBehaviorSetting>();
                AgentBehaviorSetting agentBehaviourSettingRow = new AgentBehaviorSetting();
                PopulateAgentBehaviourSettings(agentBehaviourSettingRow);
                agentBehaviourSettingRow.AgentSurrogateID = AgentSurrogateId;
                agentBehaviourSettingRow.CreatedOn = agentBehaviourSettingRow.LastCacheUpdate;
                agentBehaviourSettingsTableModification.InsertOnSubmit(agentBehaviourSettingRow);
            }
            dataContext.SubmitChanges();
        }

        /*
        Insert or Update File lock manager setting in the Data storage layer using Agent soap object
        */
        internal void InsertOrUpdateFileLockManager(DataContext dataContext, IDataContextAccess dataContextAccess)
        {
            // Same single-row pattern for file lock manager settings.
            var existingFileLockManagerRows = dataContextAccess.GetTable<AgentFileLockManagerSetting>()
                               .Where(row => row.AgentSurrogateID == AgentSurrogateId).ToList();
            if (existingFileLockManagerRows.Any())
            {
                PopulateFileLockManagerSettings(existingFileLockManagerRows.First());
            }
            else
            {
                ITable fileLockManagerSettingsTableModification = dataContextAccess.GetTableForModification<AgentFileLockManagerSetting>();
                AgentFileLockManagerSetting agentFileLockManagerSettingRow = new AgentFileLockManagerSetting();
                PopulateFileLockManagerSettings(agentFileLockManagerSettingRow);
                agentFileLockManagerSettingRow.AgentSurrogateID = AgentSurrogateId;
                agentFileLockManagerSettingRow.CreatedOn = agentFileLockManagerSettingRow.LastCacheUpdate;
                fileLockManagerSettingsTableModification.InsertOnSubmit(agentFileLockManagerSettingRow);
            }
            dataContext.SubmitChanges();
        }

        /// <summary>
        /// Copies SOAP credentials onto a credential row. Null domain, method and user name become
        /// empty strings, while Profile is copied as it is, null included. Consumer is stored as
        /// its ToString text.
        /// </summary>
        internal void PopulateCredentials(Credentials soapCredentials, Credential credentials)
        {
            credentials.CredentialConsumer = soapCredentials.Consumer.ToString();
            credentials.Domain = soapCredentials.domain ?? String.Empty;
            credentials.CredentialMethod = soapCredentials.method ?? String.Empty;
            credentials.Profile = soapCredentials.profile;
            credentials.UserName = soapCredentials.username ?? String.Empty;
            credentials.LastCacheUpdate = DateSave;
        }

        /*
        SOAP agent file lock managersettings to linq object existing settings
        */
        internal void PopulateFileLockManagerSettings(AgentFileLockManagerSetting agentFileLockManagerSetting)
        {
            agentFileLockManagerSetting.Name = AgentConfiguration.fileLockManager.name;
            agentFileLockManagerSetting.AbortOptions = AgentConfiguration.fileLockManager.abortOptions;
            agentFileLockManagerSetting.ActivityTimeout = AgentConfiguration.fileLockManager.activityTimeout;
            agentFileLockManagerSetting.CacheFileLocation = AgentConfiguration.fileLockManager.cacheFileLocation;
            agentFileLockManagerSetting.CacheSize = AgentConfiguration.fileLockManager.cacheSize;
            agentFileLockManagerSetting.QuiescentWaitPeriod = AgentConfiguration.fileLockManager.quiescentWaitPeriod;
            agentFileLockManagerSetting.LastCacheUpdate = DateSave;
        }

        /*
        SOAP Agent behaviors setting to linq object existing settings
        */
        internal void PopulateAgentBehaviourSettings(AgentBehaviorSetting agentBehaviourSetting)
        {
            // Convert.ToInt16 throws OverflowException for an interval outside -32768..32767, and
            // that aborts the whole save.
            agentBehaviourSetting.NetworkDetectionInterval = System.Convert.ToInt16(AgentConfiguration.agentBehavior.networkDetectionInterval);
            agentBehaviourSetting.PreventShutdown = AgentConfiguration.agentBehavior.preventShutdown;
            agentBehaviourSetting.PreventSleep = AgentConfiguration.agentBehavior.preventSleep;
            agentBehaviourSetting.PromptForBackupOnShutdown = AgentConfiguration.agentBehavior.promptForBackupOnShutdown;
            agentBehaviourSetting.PromptPreventShutdown = AgentConfiguration.agentBehavior.promptPreventShutdown;
            agentBehaviourSetting.PromptRestartFailedJobs = AgentConfiguration.agentBehavior.promptRestartFailedJobs;
            agentBehaviourSetting.PromptRestartMissedJobs = AgentConfiguration.agentBehavior.promptRestartMissedJobs;
            agentBehaviourSetting.RestartFailedJobs = AgentConfiguration.agentBehavior.restartFailedJobs;
            agentBehaviourSetting.RestartMissedJobs = AgentConfiguration.agentBehavior.restartMissedJobs;
            agentBehaviourSetting.UseBackupController = AgentConfiguration.agentBehavior.useBackupController;
            agentBehaviourSetting.LastCacheUpdate = DateSave;
        }

        internal void PopulateAgentBandwidthThrottlingSettings(AgentBandwidthThrottlingSetting agentBandwidthThrottlingSetting)
        {
            agentBandwidthThrottlingSetting.DaysOfWeek = AgentConfiguration.bandwidthThrottling.daysOfWeek;
            agentBandwidthThrottlingSetting.Disabled = AgentConfiguration.bandwidthThrottling.disabled;
            agentBandwidthThrottlingSetting.EndTime = AgentConfiguration.bandwidthThrottling.endTime;
            agentBandwidthThrottlingSetting.MaxBandwidth = AgentConfiguration.bandwidthThrottling.maxBandwidth;
            agentBandwidthThrottlingSetting.StartTime = AgentConfiguration.bandwidthThrottling.startTime;
            agentBandwidthThrottlingSetting.LastCacheUpdate = DateSave;
        }

        internal void PopulateAgentNotificationSetting(AgentNotificationSetting agentNotificationSetting)
        {
            // Null addresses are stored as empty strings.
            agentNotificationSetting.FromAddress = (AgentConfiguration.notification.fromAddress != null ? AgentConfiguration.notification.fromAddress : String.Empty);
            agentNotificationSetting.MailOnError = AgentConfiguration.notification.MailOnError;
            agentNotificationSetting.MailOnFailure = AgentConfiguration.notification.mailOnFailure;
            agentNotificationSetting.MailOnSuccess = AgentConfiguration.notification.mailOnSuccess;
            agentNotificationSetting.MailServerAddress = (AgentConfiguration.notification.mailServerAddress != null ? AgentConfiguration.notification.mailServerAddress : String.Empty);
            // Convert.ToInt32 throws OverflowException if the port value does not fit in an int.
            agentNotificationSetting.MailServerPort = Convert.ToInt32(AgentConfiguration.notification.MailServerPort);
            // Recipients are stored as one comma-joined string. For example, ["a@x","b@x"] becomes
            // "a@x,b@x", and a null list stays null.
            agentNotificationSetting.Recipients = AgentConfiguration.notification.recipients != null ? String.Join(",", AgentConfiguration.notification.recipients) : null;
            agentNotificationSetting.LastCacheUpdate = DateSave;
        }

        /// <summary>
        /// Also overwrites PluginName with the SOAP id, which for matched rows is the same value.
        /// </summary>
        internal void PopulateAgentPluginSettings(PluginSettings pluginSettingSoap, AgentPluginSetting agentPluginSettings)
        {
            agentPluginSettings.PluginName = pluginSettingSoap.id;
            agentPluginSettings.AuthenticationServerAddress = pluginSettingSoap.AuthenticationServerAddress ?? String.Empty;
            agentPluginSettings.EnableApplicationAwareness = pluginSettingSoap.EnableApplicationAwareness;
            agentPluginSettings.EnableCBT = pluginSettingSoap.EnableCBT;
            agentPluginSettings.IsVCenterConnection = pluginSettingSoap.IsVCenterConnection;
            agentPluginSettings.RetryTimeout = pluginSettingSoap.retryTimeout;
            agentPluginSettings.LastCacheUpdate = DateSave;
        }

        internal void PopulateRetentionSettings(RetentionSettings soapRetentionSettings, AgentRetentionSetting agentRetentionSettings, bool isDeleted)
        {
            if (soapRetentionSettings != null)
            {
                // Each count and day value must fit Int16, or Convert throws OverflowException.
                agentRetentionSettings.OnlineCopies = Convert.ToInt16(soapRetentionSettings.onlineCopies);
                agentRetentionSettings.OnlineDays = Convert.ToInt16(soapRetentionSettings.onlineDays);
                agentRetentionSettings.ArchiveDays = Convert.ToInt16(soapRetentionSettings.archiveDays);
                agentRetentionSettings.AgentRetentionId = soapRetentionSettings.id;
                agentRetentionSettings.LastCacheUpdate = DateSave;
                // A policy id is created once for a row and kept on later saves, so it stays
                // stable for a setting.
                if (agentRetentionSettings.PolicyId == Guid.Empty)
                {
                    agentRetentionSettings.PolicyId = Guid.NewGuid();
                }
            }
            // The flag and date change only on a transition. Repeated saves of a deleted row keep
            // its first DeletionDate, and reviving a row clears the date. DeletionDate takes the
            // current UTC time at this call, not DateSave.
            if (agentRetentionSettings.IsDeleted != isDeleted)
            {
                agentRetentionSettings.IsDeleted = isDeleted;
                agentRetentionSettings.DeletionDate = isDeleted ? (DateTime?)DateTime.UtcNow : null;
            }
        }

        /*
        Update the agents signature, expiry flag and last cache update
        */
        internal void PopulateAgentRefreshData(Linq.Agent agentRow)
        {
            if (agentRow == null)
            {
                return;
            }
            agentRow.Signature = AgentConfiguration.signature;
            // Clears ForceExpiry every time a configuration is saved.
            agentRow.ForceExpiry = false;
            agentRow.LastCacheUpdate = DateSave;
        }

        internal void PopulateAgentSettingsData(Linq.Agent agentRow)
        {
            if (agentRow == null)
            {
                return;
            }
            // Convert.ToByte throws OverflowException when the priority lies outside 0–255.
            agentRow.ServicePriority = Convert.ToByte(AgentConfiguration.servicePriority);
        }

        internal void PopulateAgentBackupVerifySettingsData(PluginSettings pluginSettingSoap, AgentBackupVerifySettings agentBackupVerifyRow)
        {
            // When verification is disabled, the host and datastore are cleared to null rather
            // than keeping the plugin's values.
            agentBackupVerifyRow.Enabled = AgentConfiguration.verifyBackupEnabled;
            agentBackupVerifyRow.HostForBackupVerification = AgentConfiguration.verifyBackupEnabled ? pluginSettingSoap.HostForBackupVerification : null;
            agentBackupVerifyRow.DataStoreForBackupVerification = AgentConfiguration.verifyBackupEnabled ? pluginSettingSoap.DatastoreForBackupVerification : null;
        }
    }
}

/*
 * Loads every plugin settings row of an agent, each with its optional credential, plus the agent's
 * backup verification row, and merges them into a list of DTOs. Two queries run in one data
 * context: a left-joined list of settings and credentials, and a single lookup of verification
 * settings. The merge happens in memory after both queries are materialized. Credential mapping
 * reuses LoadAgentNotificationSettingsCommand.CredentialsFromRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using System.Data.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Loads the plugin settings of an agent with their credentials. The backup verification host
    /// and datastore belong to the WindowsFileSystem plugin, as SaveAgentConfigurationCommand
    /// stores them.
    /// </summary>
    public class LoadAgentPluginSettingsCommand : ILoadAgentPluginSettingsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadAgentPluginSettingsCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        /// <summary>
        /// Returns an empty list, never null, when the agent has no plugin rows or the ID matches
        /// no agent.
        /// </summary>
        public List<AgentPluginSettingsDto> Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                // This is the same left join as the notification loader, so the credential is null
                // when none is linked. ToList runs the query at once, so the later Select works on
                // in-memory rows.
                var rows = (from agent in dataContext.GetTable<Linq.Agent>()
                            join settings in dataContext.GetTable<AgentPluginSetting>() on agent.AgentSurrogateID equals settings.AgentSurrogateID
                            join credential in dataContext.GetTable<Credential>() on settings.CredentialsId equals (int?)credential.CredentialsId into credentials
                            from credential in credentials.DefaultIfEmpty()
                            where agent.agentID == agentId
                            select new { settings, credential }).ToList();
                // SingleOrDefault gives null when the agent has no verification row and throws
                // when it has more than one.
                var backupVerify = (from agent in dataContext.GetTable<Linq.Agent>()
                                    join verify in dataContext.GetTable<AgentBackupVerifySettings>() on agent.AgentSurrogateID equals verify.AgentSurrogateID
                                    where agent.agentID == agentId
                                    select verify).SingleOrDefault();

                return rows.Select(row =>
                {
                    // The verification host and datastore go only to the WindowsFileSystem row,
                    // and only when a verification row exists. For example, with rows for
                    // WindowsFileSystem and another plugin and a verification row present, the
                    // first gets the host and the second gets null. PluginName must equal the enum
                    // member name exactly.
                    var isVerifyPlugin = backupVerify != null && row.settings.PluginName == nameof(DataSourceType.WindowsFileSystem);
                    return new AgentPluginSettingsDto
                    {
                        Id = row.settings.AgentSurrogateID,
                        PluginName = row.settings.PluginName,
                        AuthenticationServerAddress = row.settings.AuthenticationServerAddress,
                        EnableApplicationAwareness = row.settings.EnableApplicationAwareness,
                        EnableCbt = row.settings.EnableCBT,
                        IsVCenterConnection = row.settings.IsVCenterConnection,
                        RetryTime = row.settings.RetryTimeout,
                        CredDto = LoadAgentNotificationSettingsCommand.CredentialsFromRow(row.credential),
                        CreatedOn = row.settings.CreatedOn,
                        LastUpdatedOn = row.settings.LastCacheUpdate,
                        HostForBackupVerification = isVerifyPlugin ? backupVerify.HostForBackupVerification : null,
                        DataStoreForBackupVerification = isVerifyPlugin ? backupVerify.DataStoreForBackupVerification : null
                    };
                }).ToList();
            }
        }
    }
}

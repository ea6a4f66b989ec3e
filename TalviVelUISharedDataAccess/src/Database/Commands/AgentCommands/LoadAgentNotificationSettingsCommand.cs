/*
 * Reads an agent's notification settings row together with the credential it points to, then maps
 * both into DTOs. Execute joins Agent to AgentNotificationSetting on the surrogate key. It then
 * outer-joins Credential on the nullable CredentialsId, so a settings row without a credential
 * still comes back. CredentialsFromRow is internal and static, and the plugin settings loader in
 * this assembly reuses it for its own credential rows.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// Loads the e-mail notification settings of an agent with their credential.
    /// </summary>
    public class LoadAgentNotificationSettingsCommand : ILoadAgentNotificationSettingsCommand
    {
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// A null factory is rejected here rather than failing later inside Execute.
        /// </summary>
        public LoadAgentNotificationSettingsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Null when the agent has no notification settings.
        /// </summary>
        public AgentNotificationSettingsDto Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                // CredentialsId is compared as int? to match the nullable foreign key.
                // DefaultIfEmpty makes this a left outer join, so credential is null when
                // CredentialsId is null or matches nothing. SingleOrDefault throws if the agent
                // has more than one settings row.
                var row = (from agent in dataContext.GetTable<Linq.Agent>()
                           join settings in dataContext.GetTable<AgentNotificationSetting>() on agent.AgentSurrogateID equals settings.AgentSurrogateID
                           join credential in dataContext.GetTable<Credential>() on settings.CredentialsId equals (int?)credential.CredentialsId into credentials
                           from credential in credentials.DefaultIfEmpty()
                           where agent.agentID == agentId
                           select new { settings, credential }).SingleOrDefault();
                // A null row also covers an agent ID that matches no agent at all.
                if (row == null)
                {
                    return null;
                }

                // The anonymous row is already in memory here, so CredentialsFromRow runs as
                // ordinary code and not as part of the SQL query. id carries the agent surrogate
                // key, and lastUpdatedOn comes from LastCacheUpdate.
                return new AgentNotificationSettingsDto
                {
                    id = row.settings.AgentSurrogateID,
                    fromAddress = row.settings.FromAddress,
                    mailOnError = row.settings.MailOnError,
                    mailOnFailure = row.settings.MailOnFailure,
                    mailOnSuccess = row.settings.MailOnSuccess,
                    mailServerAddress = row.settings.MailServerAddress,
                    mailServerPort = row.settings.MailServerPort,
                    recipients = row.settings.Recipients,
                    credDto = CredentialsFromRow(row.credential),
                    createdOn = row.settings.CreatedOn,
                    lastUpdatedOn = row.settings.LastCacheUpdate
                };
            }
        }

        /// <summary>
        /// Null for no credential row.
        /// </summary>
        internal static CredentialDto CredentialsFromRow(Credential credential)
        {
            // LastUpdatedOn is taken from the row's LastCacheUpdate column, the same mapping the
            // settings DTOs use.
            return credential == null ? null : new CredentialDto
            {
                CredentialsId = credential.CredentialsId,
                CredentialConsumer = credential.CredentialConsumer,
                CredentialMethod = credential.CredentialMethod,
                Profile = credential.Profile,
                UserName = credential.UserName,
                Domain = credential.Domain,
                LastUpdatedOn = credential.LastCacheUpdate
            };
        }
    }
}

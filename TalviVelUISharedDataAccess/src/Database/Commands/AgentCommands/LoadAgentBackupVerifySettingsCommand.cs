/*
 * Loads an agent's backup-verification settings by joining the agent table to the settings table
 * on the surrogate key and projecting the matching row into a DTO. The result is null when the
 * agent does not exist or has no settings row.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public class LoadAgentBackupVerifySettingsCommand : ILoadAgentBackupVerifySettingsCommand
    {
        private readonly IWebCcDatabase webCcDatabase;

        public LoadAgentBackupVerifySettingsCommand(IWebCcDatabase webCcDatabase)
        {
            this.webCcDatabase = webCcDatabase ?? throw new ArgumentNullException("webCcDatabase");
        }

        public AgentBackupVerifySettingsDto Execute(Guid agentId)
        {
            using (var context = webCcDatabase.GetDataContext())
            {
                var agents = context.GetTable<DataAccess.Linq.Agent>();
                var backupverifySettings = context.GetTable<DataAccess.Linq.AgentBackupVerifySettings>();

                // SingleOrDefault materializes the DTO inside the using block, before the context
                // is disposed. More than one joined row for the agent makes it throw.
                return (from agent in agents
                        join backupVerify in backupverifySettings
                             on agent.AgentSurrogateID equals backupVerify.AgentSurrogateID
                        where agent.agentID == agentId
                        select new AgentBackupVerifySettingsDto
                        {
                            Enabled = backupVerify.Enabled,
                            DataStoreForBackupVerification = backupVerify.DataStoreForBackupVerification,
                            HostForBackupVerification = backupVerify.HostForBackupVerification,
                            CreatedOn = backupVerify.CreatedOn
                        }).SingleOrDefault();
            }
        }
    }
}

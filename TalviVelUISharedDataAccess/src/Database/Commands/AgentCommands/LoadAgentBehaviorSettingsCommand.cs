/*
 * Loads one agent's behavior settings by agent GUID. It joins agent rows to behavior-setting rows
 * on the surrogate key, keeps the requested agent, and maps the match into a DTO. The data context
 * comes from the injected factory and is disposed once the query has run.
 */
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using System;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public class LoadAgentBehaviorSettingsCommand : ILoadAgentBehaviorSettingsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadAgentBehaviorSettingsCommand(IDatabaseFactory databaseFactory)
        {
            // Rejecting null here means Execute can use the factory without checking it.
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        public AgentBehaviorSettingsDto Execute(Guid agentID)
        {
            using (var dataContext = databaseFactory.GetDataContext())
            {
                // SelectMany with an inner Where works as an inner join, so an agent with no
                // settings row yields nothing. The DTO id is the surrogate key, not agentID, and
                // lastUpdatedOn is read from LastCacheUpdate.
                var query = dataContext.GetTable<Linq.Agent>()
                    .SelectMany(agent => dataContext.GetTable<AgentBehaviorSetting>().Where(ab => ab.AgentSurrogateID == agent.AgentSurrogateID),
                        (agent, ab) => new { agent, ab })
                    .Where(input => input.agent.agentID == agentID)
                    .Select(input => new AgentBehaviorSettingsDto
                    {
                        id = input.ab.AgentSurrogateID,
                        networkDetectionInterval = input.ab.NetworkDetectionInterval,
                        preventShutdown = input.ab.PreventShutdown,
                        promptPreventShutdown = input.ab.PromptPreventShutdown,
                        promptForBackupOnShutdown = input.ab.PromptForBackupOnShutdown,
                        preventSleep = input.ab.PreventSleep,
                        restartFailedJobs = input.ab.RestartFailedJobs,
                        promptRestartFailedJobs = input.ab.PromptRestartFailedJobs,
                        restartMissedJobs = input.ab.RestartMissedJobs,
                        promptRestartMissedJobs = input.ab.PromptRestartMissedJobs,
                        useBackupController = input.ab.UseBackupController,
                        createdOn = input.ab.CreatedOn,
                        lastUpdatedOn = input.ab.LastCacheUpdate
                    });

                // The query is deferred, so it runs here inside the using block. It returns null
                // when nothing matches and throws when more than one row matches.
                return query.SingleOrDefault();
            }
        }
    }
}

/*
 * Reads one agent's file lock manager settings by the agent's Guid and maps the joined row to a
 * DTO. Each call opens a data context from the injected factory and disposes it once the query has
 * run.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public class LoadAgentFileLockManagerSettingsCommand : ILoadAgentFileLockManagerSettingsCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        /// <summary>
        /// The factory is required because every Execute call opens its own data context from it.
        /// </summary>
        public LoadAgentFileLockManagerSettingsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }
            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Returns null when no agent has this ID or the agent has no settings row. SingleOrDefault
        /// throws if the join yields more than one row. The DTO id holds the surrogate key, not the
        /// Guid, and lastUpdatedOn is filled from LastCacheUpdate.
        /// </summary>
        public AgentFileLockManagerSettingsDto Execute(Guid agentID)
        {
            // SingleOrDefault runs the query inside this using block, so the rows are read before
            // the context is disposed.
            using (var dataContext = databaseFactory.GetDataContext())
            {
                // join agent to agentfilelockmanagersettings to get the rows for the specific agentID  

               return dataContext.GetTable<Linq.Agent>().SelectMany(agent=> dataContext.GetTable<AgentFileLockManagerSetting>().Where(aflm => aflm.AgentSurrogateID == agent.AgentSurrogateID),
        (agent, aflm) => new { agent, aflm }).Where(agent=>agent.agent.agentID==agentID).Select(flm => new AgentFileLockManagerSettingsDto()
    {
        id = flm.aflm.AgentSurrogateID,
        name = flm.aflm.Name,
        abortOptions = flm.aflm.AbortOptions,
        cacheFileLocation = flm.aflm.CacheFileLocation,
        cacheSize = flm.aflm.CacheSize,
        activityTimeout = flm.aflm.ActivityTimeout,
        quiescentWaitPeriod = flm.aflm.QuiescentWaitPeriod,
        createdOn = flm.aflm.CreatedOn,
        lastUpdatedOn = flm.aflm.LastCacheUpdate,
    }).SingleOrDefault();

            }
        }
    }
}

/*
 * Reads one agent's refresh data (ForceExpiry, LastCacheUpdate, Signature) by its Guid, using a
 * data context from the injected IWebCcDatabase.
 */
using System;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public class LoadAgentRefreshDataCommand : ILoadAgentRefreshDataCommand
    {
        private readonly IWebCcDatabase webCcDatabase;

        public LoadAgentRefreshDataCommand(IWebCcDatabase webCcDatabase)
        {
            this.webCcDatabase = webCcDatabase ?? throw new ArgumentNullException(nameof(webCcDatabase));
        }

        /// <summary>
        /// Single throws when no agent or more than one matches the ID, unlike the loaders that
        /// return null. AgentId is copied from the argument rather than read from the row.
        /// </summary>
        public AgentRefreshDataDto Execute(Guid agentId)
        {
            using (var dataContext = webCcDatabase.GetDataContext())
            {
                return dataContext.GetTable<Linq.Agent>()
                    .Where(agent => agent.agentID == agentId)
                    .Select(agent =>
                        new AgentRefreshDataDto
                        {
                            AgentId = agentId,
                            ForceExpiry = agent.ForceExpiry,
                            LastCacheUpdate = agent.LastCacheUpdate,
                            Signature = agent.Signature,
                        })
                    .Single();
            }
        }
    }
}

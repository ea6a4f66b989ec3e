/*
 * Loads an agent's settings, which here are only its service priority, projected straight from the
 * agent row into a DTO.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public class LoadAgentSettingsCommand : ILoadAgentSettingsCommand
    {
        private readonly IWebCcDatabase webCcDatabase;

        public LoadAgentSettingsCommand(IWebCcDatabase webCcDatabase)
        {
            this.webCcDatabase = webCcDatabase ?? throw new ArgumentNullException("webCcDatabase");
        }

        public AgentSettingsDto Execute(Guid agentId)
        {
            using (var context = webCcDatabase.GetDataContext())
            {
                // The projection is evaluated before the context is disposed. An unknown agent ID
                // yields null instead of an error, and duplicate IDs make SingleOrDefault throw.
                return context.GetTable<DataAccess.Linq.Agent>().Where(agent => agent.agentID == agentId).Select(agent => new AgentSettingsDto
                    {
                        ServicePriority = agent.ServicePriority,
                    }).SingleOrDefault();
            }
        }
    }
}

/*
 * Reports whether an agent is mid-upgrade by loading its row through a data context from the
 * injected database and checking its upgrade status. An unknown agent ID is logged and raised as
 * an InvalidOperationException rather than answered with false.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    public class GetAgentUpgradingCommand : IGetAgentUpgradingCommand
    {
        private readonly IWebCcDatabase webCcDatabase;

        public GetAgentUpgradingCommand(IWebCcDatabase webCcDatabase)
        {
            if (webCcDatabase == null)
            {
                throw new ArgumentNullException("webCcDatabase");
            }
            this.webCcDatabase = webCcDatabase;
        }

        public bool Execute(Guid agentId)
        {
            using (var context = webCcDatabase.GetDataContext())
            {
                // SingleOrDefault yields null when no row matches and throws if more than one row
                // has this ID.
                var agent = context.GetTable<DataAccess.Linq.Agent>().SingleOrDefault(a => a.agentID == agentId);
                if (agent == null)
                {
                    LogManager.Logger.Error(string.Format("Can't find an agent with ID {0}", agentId));
                    throw new InvalidOperationException("agentId");
                }

                return agent.UpgradeStatus == "Upgrading" || agent.UpgradeStatus == "PendingReboot";
            }
        }
    }
}

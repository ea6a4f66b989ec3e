using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentUpgradeCommands
{
    /// <summary>
    /// Provides functionality for Agent upgrades for agent heartbeating.
    /// </summary>
    internal class GetAgentUpgradeCommand : IGetAgentUpgradeCommand
    {
        /// <summary>
        /// Holds the kit type name "Standard" for this command.
        /// </summary>
        private const string StandardKitTypeName = "Standard";

        private readonly IDatabaseFactory databaseFactory;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="GetAgentUpgradeCommand" /> class.
        /// </summary>
        /// <param name="databaseFactory">The database factory.</param>
        /// <exception cref="System.ArgumentNullException">databaseFactory</exception>
        public GetAgentUpgradeCommand(IDatabaseFactory databaseFactory)
        {
            // Null is logged before throwing so misconfigured construction shows up in the logs.
            if (databaseFactory == null)
            {
                LogManager.Logger.Error("Constructed GetAgentUpgradeCommand with null database factory");
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// The active standard kit assigned to the agent's company for the agent's operating
        /// system and architecture. Null when the agent is unknown or no such kit is assigned.
        /// </summary>
        public AgentUpgradeDto Execute(Guid agentId, string fileHostPublicUrl)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var upgrade = (from agent in dataContext.GetTable<Linq.Agent>()
                               join os in dataContext.GetTable<OSSuperType>() on agent.osType equals os.OSType
                               join companyUpgrade in dataContext.GetTable<CompanyAgentUpgrade>() on agent.companyID equals companyUpgrade.CompanyId
                               join agentUpgrade in dataContext.GetTable<AgentUpgrade>() on companyUpgrade.AgentUpgradeId equals agentUpgrade.AgentUpgradeId
                               where agent.agentID == agentId
                                     && companyUpgrade.OperatingSystem == os.OSSuperType1
                                     && companyUpgrade.Architecture == agent.architecture
                                     && companyUpgrade.AgentKitType == StandardKitTypeName
                                     && agentUpgrade.IsActive
                               select agentUpgrade).FirstOrDefault();

                return upgrade?.ToDto(fileHostPublicUrl);
            }
        }
  }
}

/*
 * Loads every environment that belongs to one agent and returns them as EnvironmentDto objects.
 * The agent is matched by its public id, and its environments are reached through the agent
 * surrogate key. A data context from the injected factory lives only for the length of the call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.Linq;
using Environment = TalviVel.UI.Shared.DataAccess.Linq.Environment;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class LoadEnvironmentListCommand : ILoadEnvironmentListCommand
    {
        private IDatabaseFactory databaseFactory;

        public LoadEnvironmentListCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
                throw new ArgumentNullException("databaseFactory");
            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Returns an empty list, not null, when the agent is unknown or has no environments.
        /// </summary>
        public ICollection<EnvironmentDto> Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                // Both filters sit in one where clause, so this behaves as an inner join. Rows
                // pair each environment only with the one agent whose id is agentId.
                var columnQuery = from agent in dataContext.GetTable<Linq.Agent>()
                                  from env in dataContext.GetTable<Environment>()
                                  where env.AgentSurrogateID == agent.AgentSurrogateID
                                  && agent.agentID == agentId
                                  select new
                                  {
                                      agent = agent,
                                      env = env
                                  };

                // ToList runs the query while the context is still open, so callers get a filled
                // collection that does not depend on the disposed context.
                return columnQuery.Select(x => new EnvironmentDto
                {
                    EnvironmentId = x.env.EnvironmentId, 
                    AgentId = x.agent.agentID.ToString(),
                    Name = x.env.Name,
                    FQDN = x.env.FQDN,
                    IsCluster = x.env.IsCluster,
                    OsMajorVersion = x.env.OsMajorVersion,
                    OsMinorVersion = x.env.OsMinorVersion,
                    OsType = x.env.OsType,
                    OsVersion = x.env.OsVersion
                }).ToList();
            }
        }
    }
}

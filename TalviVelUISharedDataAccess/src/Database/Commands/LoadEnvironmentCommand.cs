/*
 * Loads one environment by its id, together with the id of the agent that owns it, and returns it
 * as an EnvironmentDto. Each call takes a new data context from the injected factory and disposes
 * it at the end, so the query must finish inside the using block.
 */
using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.Linq;
using Environment = TalviVel.UI.Shared.DataAccess.Linq.Environment;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    public class LoadEnvironmentCommand : ILoadEnvironmentCommand
    {
        private IDatabaseFactory databaseFactory;

        public LoadEnvironmentCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
                throw new ArgumentNullException("databaseFactory");
            this.databaseFactory = databaseFactory;
        }
        
        /// <summary>
        /// Returns null when no environment has this id. SingleOrDefault throws if the join yields
        /// more than one row.
        /// </summary>
        public EnvironmentDto Execute(Guid environmentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                // The two tables are joined on the agent surrogate key, so an environment with no
                // matching agent row is not returned.
                var columnQuery = from agent in dataContext.GetTable<Linq.Agent>()
                                  from env in dataContext.GetTable<Environment>()
                                  where env.EnvironmentId == environmentId
                                  && env.AgentSurrogateID == agent.AgentSurrogateID
                                  select new
                                  {
                                      agent = agent,
                                      env = env
                                  };

                // SingleOrDefault runs the query here, before the data context is disposed.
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
                }).SingleOrDefault();
            }
        }
    }
}

using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Database;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess
{
    /// <summary>
    /// Looks up an agent's SOAP URL in the presence record the agent keeps in the database.
    /// </summary>
    public class DatabaseAgentLocator : IAgentLocator
    {
        private readonly IDatabaseFactory databaseFactory;

        public DatabaseAgentLocator(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        /// <summary>
        /// Null when the agent has no presence record or no URL in it.
        /// </summary>
        public string LookupUrl(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<AgentPresence>().Where(p => p.AgentID == agentId).Select(p => p.Url).SingleOrDefault();
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// The feature options an agent reported, as feature name and option value pairs.
    /// </summary>
    public class LoadFeaturesCommand : ILoadFeaturesCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadFeaturesCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public KeyValuePair<string, string>[] Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<FeatureOption>().Where(f => f.AgentId == agentId).ToList()
                    .Select(f => new KeyValuePair<string, string>(f.Key, f.Value)).ToArray();
            }
        }
    }
}

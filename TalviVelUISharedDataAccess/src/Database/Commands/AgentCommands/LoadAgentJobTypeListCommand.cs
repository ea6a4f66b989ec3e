using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// The job types an agent reported, with their data sources as stored XML.
    /// </summary>
    public class LoadAgentJobTypeListCommand : ILoadAgentJobTypeListCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadAgentJobTypeListCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public List<JobTypeDto> Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<JobType>().Where(t => t.AgentId == agentId).ToList()
                    .Select(t => new JobTypeDto(t.AgentId, t.Name, t.DataSources)).ToList();
            }
        }
    }
}

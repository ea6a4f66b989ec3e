using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// The agent's custom jobs: the jobs its schedule entries mark as custom, one per job id.
    /// </summary>
    public class LoadCustomJobInfoByAgentIdCommand : ILoadCustomJobInfoByAgentIdCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadCustomJobInfoByAgentIdCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public IList<JobInfoDto> Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<JobSchedule>().Where(s => s.AgentId == agentId && s.IsCustomJob)
                    .Select(s => s.JobId).Distinct().ToList()
                    .Select(jobId => new JobInfoDto { Id = jobId, Name = jobId, AgentId = agentId, IsCustomJob = true }).ToList();
            }
        }
    }
}

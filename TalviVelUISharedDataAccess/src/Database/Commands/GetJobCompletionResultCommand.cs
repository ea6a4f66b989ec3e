using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// The result of the job's last status of this type; null when none is stored.
    /// </summary>
    public class GetJobCompletionResultCommand : IGetJobCompletionResultCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetJobCompletionResultCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public string Execute(string jobID, Guid agentID, string type)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return dataContext.GetTable<JobStatus>().Where(s => s.AgentId == agentID && s.JobId == jobID && s.Type == type)
                    .Select(s => s.Result).SingleOrDefault();
            }
        }
    }
}

using System;
using TalviVel.Shared.AgentAPI.SOAP;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Caches in the database a job the agent has just saved. The configuration command inserts a
    /// job it does not hold yet and updates one it does.
    /// </summary>
    public class SaveJobCommand : ISaveJobCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public SaveJobCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public void ExecuteSaveNewJob(Guid agentId, JobConfig jobConfig, string computerName)
        {
            new SaveJobConfigurationCommand(this.databaseFactory).Execute(agentId, jobConfig, computerName);
        }

        public void ExecuteSaveExistingJob(Guid agentId, JobConfig jobConfig, string computerName)
        {
            new SaveJobConfigurationCommand(this.databaseFactory).Execute(agentId, jobConfig, computerName);
        }
    }
}

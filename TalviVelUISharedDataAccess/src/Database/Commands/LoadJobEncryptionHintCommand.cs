using System;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// The passphrase hint cached for a job; null when none is stored.
    /// </summary>
    public class LoadJobEncryptionHintCommand : ILoadJobEncryptionHintCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadJobEncryptionHintCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public string Execute(string jobId, Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                return (from job in dataContext.GetTable<Job>()
                        join encryption in dataContext.GetTable<JobEncryption>() on job.JobSurrogateID equals encryption.JobSurrogateId
                        where job.JobId == jobId && job.AgentId == agentId
                        select encryption.PasswordHint).SingleOrDefault();
            }
        }
    }
}

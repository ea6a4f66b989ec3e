using System;
using System.Collections.ObjectModel;
using System.Linq;
using TalviVel.Shared.AgentAPI.SOAP;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.Utility;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// The agent's undeleted top-level jobs as the agent lists them, optionally only those backing
    /// up to one vault computer.
    /// </summary>
    public class LoadJobInfoListCommand : ILoadJobInfoListCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public LoadJobInfoListCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public ReadOnlyCollection<JobInfo> Execute(Guid agentId)
        {
            return this.Execute(agentId, null);
        }

        public ReadOnlyCollection<JobInfo> Execute(Guid agentId, string vaultComputerId)
        {
            Guid? vaultComputer = string.IsNullOrEmpty(vaultComputerId) ? (Guid?)null : new Guid(vaultComputerId);
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var jobs = dataContext.GetTable<Linq.Job>().Where(j => j.AgentId == agentId && !j.IsDeleted && j.ParentJobSurrogateId == null);
                if (vaultComputer.HasValue)
                {
                    jobs = jobs.Where(j => j.VaultComputerId == vaultComputer);
                }

                return new ReadOnlyCollection<JobInfo>(jobs.ToList().Select(j => new JobInfo
                {
                    jobId = j.JobId,
                    name = j.Name,
                    description = j.Description,
                    type = EnumParser.Parse(j.Type, JobTypeName.JOB_TYPE_UNKNOWN),
                    computerName = j.ComputerName,
                    vaultComputerId = j.VaultComputerId.HasValue ? j.VaultComputerId.Value.ToString() : string.Empty,
                    nativeJob = j.NativeJob
                }).ToList());
            }
        }
    }
}

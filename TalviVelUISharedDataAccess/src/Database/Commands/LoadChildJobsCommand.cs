#region USING DIRECTIVES

using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.Shared.Constants;
using TalviVel.UI.Shared.DataAccess.DataTransferObjects;
using TalviVel.UI.Shared.DataAccess.Linq;
using TalviVel.UI.Shared.Logging;
using TalviVel.UI.Shared.Utility;
using static System.String;

#endregion

namespace TalviVel.UI.Shared.DataAccess.Database.Commands
{
    /// <summary>
    /// Loads child jobs, those with a parent job, selected by job id or by the virtual machine id
    /// they are named after, each with the id and name of its parent.
    /// </summary>
    public class LoadChildJobsCommand : ILoadChildJobsCommand
    {
        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// Throws ArgumentNullException at construction so a missing factory fails here and not at
        /// first use.
        /// </summary>
        public LoadChildJobsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// A null agent id means any agent; with neither job ids nor virtual machine ids every
        /// child job is loaded.
        /// </summary>
        public IList<JobInfoDto> Execute(Guid? agentId, IEnumerable<string> childJobIds, IEnumerable<string> VMIds)
        {
            var jobIds = childJobIds?.ToList() ?? new List<string>();
            var vmIds = VMIds?.ToList() ?? new List<string>();
            var result = new List<JobInfoDto>();
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var children = from child in dataContext.GetTable<Job>()
                               join parent in dataContext.GetTable<Job>() on child.ParentJobSurrogateId equals (int?)parent.JobSurrogateID
                               where agentId == null || child.AgentId == agentId
                               select new { child.AgentId, child.JobId, child.Name, ParentJobId = parent.JobId, ParentJobName = parent.Name };
                if (jobIds.Any() || vmIds.Any())
                {
                    children = children.Where(c => jobIds.Contains(c.JobId) || vmIds.Contains(c.Name));
                }

                var loadJobs = new LoadJobsCommand(this.databaseFactory);
                foreach (var child in children.ToList())
                {
                    foreach (var job in loadJobs.Execute(null, null, child.AgentId, child.JobId))
                    {
                        job.ParentJobId = child.ParentJobId;
                        job.ParentJobName = child.ParentJobName;
                        result.Add(job);
                    }
                }
            }

            return result;
        }
    }
}

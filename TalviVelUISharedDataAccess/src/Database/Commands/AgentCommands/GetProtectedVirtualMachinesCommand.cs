using System;
using System.Collections.Generic;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.AgentCommands
{
    /// <summary>
    /// The virtual machines protected by the agent's backup plans. Each plan keeps one undeleted
    /// child job per machine, named with the machine's id. The value holds the plan's job id, the
    /// plan's name and its pending vault deletion time, if any.
    /// </summary>
    public class GetProtectedVirtualMachinesCommand : IGetProtectedVirtualMachinesCommand
    {
        private readonly IDatabaseFactory databaseFactory;

        public GetProtectedVirtualMachinesCommand(IDatabaseFactory databaseFactory)
        {
            this.databaseFactory = databaseFactory ?? throw new ArgumentNullException("databaseFactory");
        }

        public Dictionary<Guid, Tuple<string, string, DateTimeOffset?>> Execute(Guid agentId)
        {
            using (var dataContext = this.databaseFactory.GetDataContext())
            {
                var rows = (from child in dataContext.GetTable<Job>()
                            join plan in dataContext.GetTable<Job>() on child.ParentJobSurrogateId equals (int?)plan.JobSurrogateID
                            where child.AgentId == agentId && !child.IsDeleted && !plan.IsDeleted
                            select new
                            {
                                child.Name,
                                plan.JobId,
                                PlanName = plan.Name,
                                DeletionTime = dataContext.GetTable<ScheduledDeletion>()
                                    .Where(d => d.AgentId == agentId && d.JobId == plan.JobId && d.TimeCancelled == null)
                                    .Select(d => d.ScheduledDeletionTime).FirstOrDefault()
                            }).ToList();

                var result = new Dictionary<Guid, Tuple<string, string, DateTimeOffset?>>();
                foreach (var row in rows)
                {
                    Guid vmId;
                    if (Guid.TryParse(row.Name, out vmId))
                    {
                        result[vmId] = Tuple.Create(row.JobId, row.PlanName, row.DeletionTime);
                    }
                }

                return result;
            }
        }
    }
}

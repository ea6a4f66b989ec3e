/*
 * Looks up the job id of the child job that holds one VM's backup under a backup plan. Execute
 * checks that all three ids are set. Then, inside one data context, a first query finds the parent
 * job's surrogate id from the plan id, and a second query finds the child under that parent whose
 * Name equals the VM id.
 */
using TalviVel.UI.Shared.DataAccess.Linq;
using System;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    public class GetChildJobIdForVMCommand : IGetChildJobIdForVMCommand
    {
        private IDatabaseFactory databaseFactory;
        public Guid AgentId { get; set; }
        public Guid VMId { get; set; } 
        public Guid BackupPlanId { get; set; }

        public GetChildJobIdForVMCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        /// <summary>
        /// Checks run in the order AgentId, BackupPlanId, VMId, so the first empty one is the one
        /// reported.
        /// </summary>
        public string Execute()
        {
            if (AgentId == Guid.Empty)
            {
                throw new ArgumentException("AgentId");
            }
            if (BackupPlanId == Guid.Empty)
            {
                throw new ArgumentException("BackupPlanId");
            }
            if (VMId == Guid.Empty) 
            {
                throw new ArgumentException("VMId");
            }

            // The plan and VM Guids are passed as strings from ToString, the hyphenated lowercase
            // form, because the queries compare them with text columns.
            return Execute(AgentId, VMId.ToString(), BackupPlanId.ToString());
        }

        private string Execute(Guid agentId, string vmId, string backupPlanId)
        {
            string jobId = null;

            using (var dataContext = databaseFactory.GetDataContext())
            {
                var parentJobSurragateId =
                    (from j in dataContext.GetTable<Job>()
                        where j.AgentId == agentId && j.JobId == backupPlanId
                        select j.JobSurrogateID).SingleOrDefault();

                // Returns null when no child matches; more than one match in either query makes
                // SingleOrDefault throw.
                jobId =
                    (from j in dataContext.GetTable<Job>()
                     where j.AgentId == agentId && j.Name == vmId && j.ParentJobSurrogateId == parentJobSurragateId
                     select j.JobId).SingleOrDefault();
                return jobId;
            }
        }
    }
}

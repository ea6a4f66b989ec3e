/*
 * Links a job to the vault registration that matches both the job's vault computer and its agent.
 * It finds the job by job ID and agent, reads the agent's surrogate ID, finds the registration
 * with that surrogate and vault computer, and stores that registration's ID on the job.
 */
using System;
using System.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.WebCcCommands
{
    internal class UpdateJobVaultRegistrationIdCommand
    {
        private IWebCcDatabase webCcDatabase;

        public UpdateJobVaultRegistrationIdCommand(IWebCcDatabase webCcDatabase)
        {
            if (webCcDatabase == null)
            {
                throw new System.ArgumentNullException("webCcDatabase");
            }

            this.webCcDatabase = webCcDatabase;
        }

        internal void Execute(Guid agentId, string jobId)
        {
            // An empty job ID is rejected as well as a null one.
            if (string.IsNullOrEmpty(jobId))
            {
                throw new System.ArgumentNullException("jobId");
            }

            using (var dataContextAccess = this.webCcDatabase.GetDataContext())
            {
                // Each of the three Single calls throws unless exactly one row matches. The chain
                // therefore needs one job, one agent and one registration.
                var job = dataContextAccess.GetTable<Linq.Job>().Single(j => j.JobId == jobId && j.AgentId == agentId);
                var vaultComputerId = job.VaultComputerId;
                var agentSurrogateId =
                    dataContextAccess.GetTable<Linq.Agent>().Single(a => a.agentID == agentId).AgentSurrogateID;
                var vaultRegistration =
                    dataContextAccess.GetTable<Linq.VaultRegistration>().Single(v => v.AgentSurrogateID == agentSurrogateId && v.VaultComputerId == vaultComputerId);

                job.VaultRegistrationId = vaultRegistration.VaultRegistrationId;
                // Only the job entity was modified, so this saves just its new
                // VaultRegistrationId.
                dataContextAccess.DataContext.SubmitChanges();
            }
        }
    }
}

using System;
using System.Data.Linq;
using System.Linq;
using TalviVel.UI.Shared.DataAccess.Linq;

namespace TalviVel.UI.Shared.DataAccess.Database.Commands.JobCommands
{
    /// <summary>
    /// Retrieves the 'unpaired' logical jobs for a given source agent so they may be used to replicate them on the target agent.
    /// </summary>
    internal class CopyRemovedSubJobsCommand : ICopyRemovedSubJobsCommand
    {
        /// <summary>
        /// Constructor that creates a <c cref="CopyRemovedSubJobsCommand">CopyRemovedSubJobsCommand</c> object using the
        /// specified <see cref="IDatabaseFactory"/>.
        /// </summary>
        /// <param name="databaseFactory"> The database factory for data access. </param>
        /// <exception cref="ArgumentNullException"> Thrown when the <paramref name="databaseFactory"/> is null. </exception>
        public CopyRemovedSubJobsCommand(IDatabaseFactory databaseFactory)
        {
            if (databaseFactory == null)
            {
                throw new ArgumentNullException("databaseFactory");
            }

            this.databaseFactory = databaseFactory;
        }

        private IDatabaseFactory databaseFactory;

        /// <summary>
        /// Executes the command against the database context.
        /// </summary>
        /// <param name="sourceAgentId"> The agent ID of the source agent whose 'unpaired' jobs are to be copied. </param>
        /// <param name="targetAgentId"> The agent ID of the agent to which the 'unpaired' jobs are to be copied. </param>
        public void Execute(Guid sourceAgentId, Guid targetAgentId)
        {
            // Validation opens and disposes its own data context, so an agent removed between the
            // check and the copy below is not caught by the check.
            ValidateArguments(sourceAgentId, targetAgentId);

            using (var context = this.databaseFactory.GetDataContext())
            {
                // Inserts go through this modifiable table, while the lookups below use read
                // tables from the same context; nothing is written until the single SubmitChanges
                // at the end.
                var copiedJobs = context.GetTableForModification<Job>();

                // lets find jobs from the source agent that aren't paired to a job from the target agent
                // and duplicate those jobs over to the new agent.
                var subJobs = from j in context.GetTable<Job>()
                              join p in context.GetTable<Job>()
                              on j.ParentJobSurrogateId ?? 0 equals p.JobSurrogateID
                              where j.AgentId == sourceAgentId && j.ParentJobSurrogateId != null && j.IsDeleted == true && p.IsDeleted == false
                              select j;

                // The query runs against the database while the loop body issues further queries
                // on the same context, so each iteration's lookups see the database as it was
                // before any of this loop's inserts.
                foreach (var subJob in subJobs)
                {
                    // The clone keeps the source's IsDeleted value, which the query restricted to
                    // true, so every copy lands on the target already marked deleted.
                    var newJob = Clone(subJob);
                    newJob.AgentId = targetAgentId;
                    // A fresh job id keeps the copy distinct from the source row, which keeps the
                    // same agent-independent fields.
                    newJob.JobId = Guid.NewGuid().ToString();

                    // Get the target agent's correct parent job id (should map back to same logical job)
                    var parentId = context.GetTable<Job>().Where(j => j.AgentId == sourceAgentId && j.JobId == subJob.JobId).Select(j => j.ParentJobSurrogateId).First();
                    // Single throws if the parent surrogate id matches no row, or more than one.
                    var jobId = context.GetTable<Job>().Where(j => j.JobSurrogateID == parentId).Select(k => k.JobId).Single();
                    // Single throws unless the target agent has exactly one job with the parent's
                    // job id, so a target lacking the paired parent aborts the whole copy before
                    // anything is submitted.
                    var parentJobOnTarget = context.GetTable<Job>().Where(j => j.JobId == jobId && j.AgentId == targetAgentId).Single();
                    // First throws when the target parent has no non-deleted child; the new job
                    // then takes that child's parent link and vault identifiers rather than the
                    // source's.
                    var correctParent = context.GetTable<Job>().Where(j => j.ParentJobSurrogateId == parentJobOnTarget.JobSurrogateID && j.IsDeleted == false).First();

                    newJob.ParentJobSurrogateId = correctParent.ParentJobSurrogateId;
                    newJob.VaultComputerId = correctParent.VaultComputerId;
                    newJob.VaultRegistrationId = correctParent.VaultRegistrationId;

                    copiedJobs.InsertOnSubmit(newJob);
                }
                // One submit for all clones, so a failure in any lookup above leaves nothing
                // inserted.
                context.DataContext.SubmitChanges();
            }
        }

        /// <summary>
        /// Validate the parameters to the Execute method.
        /// </summary>
        /// <param name="sourceAgentId"> The agent ID of the source agent whose 'unpaired' jobs are to be copied. </param>
        /// <param name="targetAgentId"> The agent ID of the agent to which the 'unpaired' jobs are to be copied. </param>
        /// <exception cref="ArgumentException"> Thrown when the specified agent ID's don't exist, or the source and target
        /// are the same. </exception>
        private void ValidateArguments(Guid sourceAgentId, Guid targetAgentId)
        {
            // Copying an agent onto itself is rejected before any database access.
            if (sourceAgentId == targetAgentId)
            {
                throw new ArgumentException("sourceAgentId/targetAgentId");
            }

            using (var context = this.databaseFactory.GetDataContext())
            {
                // SingleOrDefault also throws if more than one agent row shares the id.
                if (context.GetTable<Linq.Agent>().Where(a => a.agentID == sourceAgentId).SingleOrDefault() == null)
                {
                    throw new ArgumentException("sourceAgentId");
                }

                if (context.GetTable<Linq.Agent>().Where(a => a.agentID == targetAgentId).SingleOrDefault() == null)
                {
                    throw new ArgumentException("targetAgentId");
                }
            }
        }

        /// <summary>
        /// Make a fresh duplicate of aJob.
        /// </summary>
        /// <param name="source"> The source Job object to be cloned. </param>
        /// <returns> Newly created Job object. </returns>
        private Job Clone(Job source)
        {
            return new Job()
            {
                AgentId = source.AgentId,
                Applicationawareness = source.Applicationawareness,
                BypassSatellite = source.BypassSatellite,
                ComputerName = source.ComputerName,
                CreatedOn = DateTime.UtcNow,
                CustomInfo = source.CustomInfo,
                DeletionDate = source.DeletionDate,
                Description = source.Description,
                ForceExpiry = source.ForceExpiry,
                IsDeleted = source.IsDeleted,
                JobEncryption = source.JobEncryption,
                JobId = source.JobId,
                JobLastBackup = source.JobLastBackup,
                JobProcessingOption = source.JobProcessingOption,
                ParentJobSurrogateId = source.ParentJobSurrogateId, // overwritten later
                LastBackupStatus = source.LastBackupStatus,
                LastCacheUpdate = source.LastCacheUpdate,
                LastUpdatedOn = source.LastUpdatedOn,
                LogCreateLog = source.LogCreateLog,
                LogFormat = source.LogFormat,
                LogLevel = source.LogLevel,
                LogMaxCopies = source.LogMaxCopies,
                Name = source.Name,
                LogPurgeExpiredOnly = source.LogPurgeExpiredOnly,
                NativeJob = source.NativeJob,
                Signature = source.Signature,
                Type = source.Type,
                VaultComputerId = source.VaultComputerId, // overwritten later
                VaultRegistrationId = source.VaultRegistrationId // overwritten later
            };
        }
    }
}
